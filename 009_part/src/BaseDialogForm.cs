/*
 * Base settings dialog that ties its OK, Apply and Reset buttons to overridable save, apply and
 * reset steps on an ApplicationSettingsBase supplied by a subclass. Apply saves and stays open. OK
 * saves and closes with DialogResult.OK only when SaveSettings returns true. Reset asks for
 * confirmation, restores defaults, applies them and closes. Subclasses must assign Settings before
 * any button is used.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

public class BaseDialogForm : Form
{
    protected ApplicationSettingsBase Settings;

    private IContainer components;

    private Button buttonCancel;

    private Button buttonOK;

    private Button buttonApply;

    private Button buttonReset;

    private Panel panelButton;

	public BaseDialogForm()
    {
        this.InitializeComponent();
    }

    protected void HookSettingChanging()
    {
        // Settings must already be set here; each call subscribes the handler once more.
        this.Settings.SettingChanging += new SettingChangingEventHandler(this.Settings_SettingChanging);
	}

    private void Settings_SettingChanging(object sender, SettingChangingEventArgs e)
    {
		// Cancelling keeps the stored value, so settings named in ServerNames cannot be changed
		// through Settings once hooked.
		if (GarveBexUtil.ServerNames.Contains(e.SettingName))
		{
			e.Cancel = true;
		}
	}

	protected virtual bool SaveSettings()
	{
		this.Settings.Save();
		return true;
	}

	protected virtual void ApplyChanges()
	{
	}

	protected virtual void ResetSettings()
	{
		if (MessageBox.Show(StringTable.fe(10467), StringTable.fe(10481), MessageBoxButtons.YesNo, (MessageBoxIcon)ConstantTable.fi(46)) == DialogResult.No)
		{
			return;
		}
		this.Settings.Reset();
		this.ApplyChanges();
		this.DialogResult = DialogResult.OK;
		this.Close();
	}

	private void buttonReset_Click(object sender, EventArgs e)
	{
		this.ResetSettings();
	}

	private void buttonApply_Click(object sender, EventArgs e)
	{
		this.SaveSettings();
	}

	private void buttonOK_Click(object sender, EventArgs e)
	{
		// An override returning false keeps the dialog open.
		bool flag = this.SaveSettings();
		if (!flag)
		{
			return;
		}
		this.DialogResult = DialogResult.OK;
		this.Close();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.buttonCancel = new Button();
		this.buttonOK = new Button();
		this.buttonApply = new Button();
		this.buttonReset = new Button();
		this.panelButton = new Panel();
		this.SuspendLayout();
		this.buttonCancel.Anchor = (AnchorStyles)ConstantTable.fi(47);
		this.buttonCancel.BackColor = SystemColors.Control;
		this.buttonCancel.DialogResult = DialogResult.Cancel;
		this.buttonCancel.FlatAppearance.BorderColor = Color.Black;
		this.buttonCancel.Font = new Font(StringTable.fe(10583), ConstantTable.fk(3), FontStyle.Regular, GraphicsUnit.Point, (byte)ConstantTable.fi(48));
		this.buttonCancel.ForeColor = SystemColors.ControlText;
		this.buttonCancel.Location = new Point(ConstantTable.fi(49), ConstantTable.fi(50));
		this.buttonCancel.Margin = new Padding(2);
		this.buttonCancel.Name = StringTable.fe(10412);
		this.buttonCancel.Size = new Size(ConstantTable.fi(51), ConstantTable.fi(52));
		this.buttonCancel.TabIndex = 1;
		this.buttonCancel.Text = StringTable.fe(10398);
		this.buttonCancel.UseVisualStyleBackColor = false;
		this.buttonOK.Anchor = (AnchorStyles)ConstantTable.fi(47);
		this.buttonOK.BackColor = SystemColors.Control;
		this.buttonOK.FlatAppearance.BorderColor = Color.Black;
		this.buttonOK.Font = new Font(StringTable.fe(10583), ConstantTable.fk(3), FontStyle.Regular, GraphicsUnit.Point, (byte)ConstantTable.fi(48));
		this.buttonOK.ForeColor = SystemColors.ControlText;
		this.buttonOK.Location = new Point(ConstantTable.fi(53), ConstantTable.fi(50));
		this.buttonOK.Margin = new Padding(2);
		this.buttonOK.Name = StringTable.fe(10368);
		this.buttonOK.Size = new Size(ConstantTable.fi(51), ConstantTable.fi(52));
		this.buttonOK.TabIndex = 2;
		this.buttonOK.Text = StringTable.fe(10571);
		this.buttonOK.UseVisualStyleBackColor = false;
		this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
		this.buttonApply.Anchor = (AnchorStyles)ConstantTable.fi(47);
		this.buttonApply.BackColor = SystemColors.Control;
		this.buttonApply.FlatAppearance.BorderColor = Color.Black;
		this.buttonApply.Font = new Font(StringTable.fe(10583), ConstantTable.fk(3), FontStyle.Regular, GraphicsUnit.Point, (byte)ConstantTable.fi(48));
		this.buttonApply.ForeColor = SystemColors.ControlText;
		this.buttonApply.Location = new Point(ConstantTable.fi(54), ConstantTable.fi(50));
		this.buttonApply.Margin = new Padding(2);
		this.buttonApply.Name = StringTable.fe(10594);
		this.buttonApply.Size = new Size(ConstantTable.fi(51), ConstantTable.fi(52));
		this.buttonApply.TabIndex = 3;
		this.buttonApply.Text = StringTable.fe(10618);
		this.buttonApply.UseVisualStyleBackColor = false;
		this.buttonApply.Click += new EventHandler(this.buttonApply_Click);
		this.buttonReset.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
		this.buttonReset.BackColor = SystemColors.Control;
		this.buttonReset.FlatAppearance.BorderColor = Color.Black;
		this.buttonReset.Font = new Font(StringTable.fe(10583), ConstantTable.fk(3), FontStyle.Regular, GraphicsUnit.Point, (byte)ConstantTable.fi(48));
		this.buttonReset.ForeColor = SystemColors.ControlText;
		this.buttonReset.Location = new Point(ConstantTable.fi(32), ConstantTable.fi(50));
		this.buttonReset.Margin = new Padding(2);
		this.buttonReset.Name = StringTable.fe(10609);
		this.buttonReset.Size = new Size(ConstantTable.fi(55), ConstantTable.fi(52));
		this.buttonReset.TabIndex = 4;
		this.buttonReset.Text = StringTable.fe(10564);
		this.buttonReset.UseVisualStyleBackColor = false;
		this.buttonReset.Click += new EventHandler(this.buttonReset_Click);
		this.panelButton.BackColor = Color.FromArgb(0, ConstantTable.fi(19), ConstantTable.fi(20));
		this.panelButton.Dock = DockStyle.Bottom;
		this.panelButton.Location = new Point(0, ConstantTable.fi(56));
		this.panelButton.Margin = new Padding(2);
		this.panelButton.Name = StringTable.fe(10391);
		this.panelButton.Size = new Size(ConstantTable.fi(57), ConstantTable.fi(11));
		this.panelButton.TabIndex = ConstantTable.fi(11);
		this.AutoScaleDimensions = new SizeF(ConstantTable.fk(1), ConstantTable.fk(2));
		this.AutoScaleMode = AutoScaleMode.Font;
		this.BackColor = SystemColors.Control;
		this.CancelButton = this.buttonCancel;
		this.ClientSize = new Size(ConstantTable.fi(57), ConstantTable.fi(58));
		this.Controls.Add(this.buttonReset);
		this.Controls.Add(this.buttonApply);
		this.Controls.Add(this.buttonOK);
		this.Controls.Add(this.buttonCancel);
		this.Controls.Add(this.panelButton);
		this.Margin = new Padding(2);
		this.MinimumSize = new Size(ConstantTable.fi(59), ConstantTable.fi(60));
		this.Name = StringTable.fe(10406);
		this.ShowIcon = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = StringTable.fe(10422);
		this.ResumeLayout(false);
	}
}
