using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;
using SSMSToolsPackB12.Properties;

public class SettingsDialog : Form
{
	protected ApplicationSettingsBase settings;
	private IContainer components;
	private Button cmdCancel;
	private Button cmdOk;
	private Button cmdApply;
	private Button cmdResetDialog;
	private Panel panelBottomSpace;

	public SettingsDialog()
	{
		this.InitializeComponent();
	}

	protected void SubscribeSettingEvents()
	{
		settings.SettingChanging += new SettingChangingEventHandler(settings_SettingChanging);
	}

	void settings_SettingChanging(object sender, SettingChangingEventArgs e)
	{
		if (ApplicationState.ProtectedSettings.Contains(e.SettingName))
		{
			e.Cancel = true;
		}
	}

	protected virtual bool SaveSettings()
	{
		settings.Save();
		return true;
	}

	protected virtual void OnSettingsReset()
	{
	}

	protected virtual void ResetSettings()
	{
		if (MessageBox.Show(Resources.ResetDialogWarrningMessage, Resources.ResetDialogMessage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
		{
			return;
		}
		settings.Reset();
		this.OnSettingsReset();
		this.DialogResult = DialogResult.OK;
		base.Close();
	}

	private void cmdReset_Click(object sender, EventArgs e)
	{
		this.ResetSettings();
	}

	private void cmdApply_Click(object sender, EventArgs e)
	{
		this.SaveSettings();
	}

	private void cmdOk_Click(object sender, EventArgs e)
	{
		if (!this.SaveSettings())
		{
			return;
		}
		this.DialogResult = DialogResult.OK;
		base.Close();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.cmdCancel = new Button();
		this.cmdOk = new Button();
		this.cmdApply = new Button();
		this.cmdResetDialog = new Button();
		this.panelBottomSpace = new Panel();
		this.SuspendLayout();
		//
		// cmdCancel
		//
		this.cmdCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.cmdCancel.BackColor = System.Drawing.SystemColors.Control;
		this.cmdCancel.DialogResult = DialogResult.Cancel;
		this.cmdCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
		this.cmdCancel.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.cmdCancel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.cmdCancel.Location = new System.Drawing.Point(271, 12);
		this.cmdCancel.Margin = new Padding(2);
		this.cmdCancel.Name = "cmdCancel";
		this.cmdCancel.Size = new System.Drawing.Size(75, 23);
		this.cmdCancel.TabIndex = 1;
		this.cmdCancel.Text = "Cancel";
		this.cmdCancel.UseVisualStyleBackColor = false;
		//
		// cmdOk
		//
		this.cmdOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.cmdOk.BackColor = System.Drawing.SystemColors.Control;
		this.cmdOk.FlatAppearance.BorderColor = System.Drawing.Color.Black;
		this.cmdOk.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.cmdOk.ForeColor = System.Drawing.SystemColors.ControlText;
		this.cmdOk.Location = new System.Drawing.Point(109, 12);
		this.cmdOk.Margin = new Padding(2);
		this.cmdOk.Name = "cmdOk";
		this.cmdOk.Size = new System.Drawing.Size(75, 23);
		this.cmdOk.TabIndex = 2;
		this.cmdOk.Text = "OK";
		this.cmdOk.UseVisualStyleBackColor = false;
		this.cmdOk.Click += new EventHandler(this.cmdOk_Click);
		//
		// cmdApply
		//
		this.cmdApply.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.cmdApply.BackColor = System.Drawing.SystemColors.Control;
		this.cmdApply.FlatAppearance.BorderColor = System.Drawing.Color.Black;
		this.cmdApply.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.cmdApply.ForeColor = System.Drawing.SystemColors.ControlText;
		this.cmdApply.Location = new System.Drawing.Point(190, 12);
		this.cmdApply.Margin = new Padding(2);
		this.cmdApply.Name = "cmdApply";
		this.cmdApply.Size = new System.Drawing.Size(75, 23);
		this.cmdApply.TabIndex = 3;
		this.cmdApply.Text = "Apply";
		this.cmdApply.UseVisualStyleBackColor = false;
		this.cmdApply.Click += new EventHandler(this.cmdApply_Click);
		//
		// cmdResetDialog
		//
		this.cmdResetDialog.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
		this.cmdResetDialog.BackColor = System.Drawing.SystemColors.Control;
		this.cmdResetDialog.FlatAppearance.BorderColor = System.Drawing.Color.Black;
		this.cmdResetDialog.Font = new System.Drawing.Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
		this.cmdResetDialog.ForeColor = System.Drawing.SystemColors.ControlText;
		this.cmdResetDialog.Location = new System.Drawing.Point(12, 12);
		this.cmdResetDialog.Margin = new Padding(2);
		this.cmdResetDialog.Name = "cmdResetDialog";
		this.cmdResetDialog.Size = new System.Drawing.Size(90, 23);
		this.cmdResetDialog.TabIndex = 4;
		this.cmdResetDialog.Text = "Reset";
		this.cmdResetDialog.UseVisualStyleBackColor = false;
		this.cmdResetDialog.Click += new EventHandler(this.cmdReset_Click);
		//
		// panelBottomSpace
		//
		this.panelBottomSpace.BackColor = System.Drawing.Color.FromArgb(((byte)(0)), ((byte)(19)), ((byte)(20)));
		this.panelBottomSpace.Dock = DockStyle.Bottom;
		this.panelBottomSpace.Location = new System.Drawing.Point(0, 45);
		this.panelBottomSpace.Margin = new Padding(2);
		this.panelBottomSpace.Name = "panelBottomSpace";
		this.panelBottomSpace.Size = new System.Drawing.Size(358, 5);
		this.panelBottomSpace.TabIndex = 5;
		//
		// SettingsDialog
		//
		this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.cmdCancel;
		this.ClientSize = new System.Drawing.Size(358, 50);
		this.Controls.Add(this.cmdResetDialog);
		this.Controls.Add(this.cmdApply);
		this.Controls.Add(this.cmdOk);
		this.Controls.Add(this.cmdCancel);
		this.Controls.Add(this.panelBottomSpace);
		this.Margin = new Padding(2);
		this.MinimumSize = new System.Drawing.Size(374, 89);
		this.Name = "Dialog";
		this.ShowIcon = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "Dialog";
		this.ResumeLayout(false);
	}

}
