using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

public class SettingsDialog : Form
{
    protected ApplicationSettingsBase appSettings;
    private IContainer components;
    private Button cancelButton;
    private Button okButton;
    private Button applyButton;
    private Button resetButton;
    private Panel bottomPanel;

    public SettingsDialog()
    {
        InitializeComponent();
    }

    protected void HookSettingChanging()
    {
        appSettings.SettingChanging += OnSettingChanging;
    }

    private void OnSettingChanging(object sender, SettingChangingEventArgs e)
    {
        if (TextFormatter.ProtectedSettingNames.Contains(e.SettingName))
        {
            e.Cancel = true;
        }
    }

    protected virtual bool SaveSettings()
    {
        appSettings.Save();
        return true;
    }

    protected virtual void OnApplied()
    {
    }

    protected virtual void ResetSettings()
    {
        if ((int)MessageBox.Show(
                StringLookup.GetString(34082),
                StringLookup.GetString(34128),
                (MessageBoxButtons)ConstantReader.GetInt32(12),
                (MessageBoxIcon)ConstantReader.GetInt32(46)) == ConstantReader.GetInt32(18))
        {
            return;
        }

        appSettings.Reset();
        OnApplied();
        DialogResult = DialogResult.OK;
        Close();
    }

    private void ResetButton_Click(object sender, EventArgs e)
    {
        ResetSettings();
    }

    private void ApplyButton_Click(object sender, EventArgs e)
    {
        SaveSettings();
    }

    private void OkButton_Click(object sender, EventArgs e)
    {
        if (SaveSettings())
        {
            DialogResult = DialogResult.OK;
            Close();
        }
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
        this.cancelButton = new Button();
        this.okButton = new Button();
        this.applyButton = new Button();
        this.resetButton = new Button();
        this.bottomPanel = new Panel();
        this.SuspendLayout();
        //
        // cancelButton
        //
        this.cancelButton.Anchor = (AnchorStyles)ConstantReader.GetInt32(47);
        this.cancelButton.BackColor = SystemColors.Control;
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.FlatAppearance.BorderColor = Color.Black;
        this.cancelButton.Font = new Font(StringLookup.GetString(34148), ConstantReader.GetSingle(3), FontStyle.Regular, GraphicsUnit.Point, (byte)ConstantReader.GetInt32(48));
        this.cancelButton.ForeColor = SystemColors.ControlText;
        this.cancelButton.Location = new Point(ConstantReader.GetInt32(49), ConstantReader.GetInt32(50));
        this.cancelButton.Margin = new Padding(2);
        this.cancelButton.Name = StringLookup.GetString(33968);
        this.cancelButton.Size = new Size(ConstantReader.GetInt32(51), ConstantReader.GetInt32(52));
        this.cancelButton.TabIndex = 1;
        this.cancelButton.Text = StringLookup.GetString(33939);
        this.cancelButton.UseVisualStyleBackColor = false;
        //
        // okButton
        //
        this.okButton.Anchor = (AnchorStyles)ConstantReader.GetInt32(47);
        this.okButton.BackColor = SystemColors.Control;
        this.okButton.FlatAppearance.BorderColor = Color.Black;
        this.okButton.Font = new Font(StringLookup.GetString(34148), ConstantReader.GetSingle(3), FontStyle.Regular, GraphicsUnit.Point, (byte)ConstantReader.GetInt32(48));
        this.okButton.ForeColor = SystemColors.ControlText;
        this.okButton.Location = new Point(ConstantReader.GetInt32(53), ConstantReader.GetInt32(50));
        this.okButton.Margin = new Padding(2);
        this.okButton.Name = StringLookup.GetString(34007);
        this.okButton.Size = new Size(ConstantReader.GetInt32(51), ConstantReader.GetInt32(52));
        this.okButton.TabIndex = 2;
        this.okButton.Text = StringLookup.GetString(33989);
        this.okButton.UseVisualStyleBackColor = false;
        this.okButton.Click += new EventHandler(this.OkButton_Click);
        //
        // applyButton
        //
        this.applyButton.Anchor = (AnchorStyles)ConstantReader.GetInt32(47);
        this.applyButton.BackColor = SystemColors.Control;
        this.applyButton.FlatAppearance.BorderColor = Color.Black;
        this.applyButton.Font = new Font(StringLookup.GetString(34148), ConstantReader.GetSingle(3), FontStyle.Regular, GraphicsUnit.Point, (byte)ConstantReader.GetInt32(48));
        this.applyButton.ForeColor = SystemColors.ControlText;
        this.applyButton.Location = new Point(ConstantReader.GetInt32(54), ConstantReader.GetInt32(50));
        this.applyButton.Margin = new Padding(2);
        this.applyButton.Name = StringLookup.GetString(33997);
        this.applyButton.Size = new Size(ConstantReader.GetInt32(51), ConstantReader.GetInt32(52));
        this.applyButton.TabIndex = 3;
        this.applyButton.Text = StringLookup.GetString(33990);
        this.applyButton.UseVisualStyleBackColor = false;
        this.applyButton.Click += new EventHandler(this.ApplyButton_Click);
        //
        // resetButton
        //
        this.resetButton.Anchor = (AnchorStyles)ConstantReader.GetInt32(22);
        this.resetButton.BackColor = SystemColors.Control;
        this.resetButton.FlatAppearance.BorderColor = Color.Black;
        this.resetButton.Font = new Font(StringLookup.GetString(34148), ConstantReader.GetSingle(3), FontStyle.Regular, GraphicsUnit.Point, (byte)ConstantReader.GetInt32(48));
        this.resetButton.ForeColor = SystemColors.ControlText;
        this.resetButton.Location = new Point(ConstantReader.GetInt32(32), ConstantReader.GetInt32(50));
        this.resetButton.Margin = new Padding(2);
        this.resetButton.Name = StringLookup.GetString(33962);
        this.resetButton.Size = new Size(ConstantReader.GetInt32(55), ConstantReader.GetInt32(52));
        this.resetButton.TabIndex = ConstantReader.GetInt32(12);
        this.resetButton.Text = StringLookup.GetString(33921);
        this.resetButton.UseVisualStyleBackColor = false;
        this.resetButton.Click += new EventHandler(this.ResetButton_Click);
        //
        // bottomPanel
        //
        this.bottomPanel.BackColor = Color.FromArgb(0, ConstantReader.GetInt32(19), ConstantReader.GetInt32(20));
        this.bottomPanel.Dock = DockStyle.Bottom;
        this.bottomPanel.Location = new Point(0, ConstantReader.GetInt32(56));
        this.bottomPanel.Margin = new Padding(2);
        this.bottomPanel.Name = StringLookup.GetString(33928);
        this.bottomPanel.Size = new Size(ConstantReader.GetInt32(57), ConstantReader.GetInt32(11));
        this.bottomPanel.TabIndex = ConstantReader.GetInt32(11);
        //
        // SettingsDialog
        //
        this.AutoScaleDimensions = new SizeF(ConstantReader.GetSingle(1), ConstantReader.GetSingle(2));
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = SystemColors.Control;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new Size(ConstantReader.GetInt32(57), ConstantReader.GetInt32(58));
        this.Controls.Add(this.resetButton);
        this.Controls.Add(this.applyButton);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.bottomPanel);
        this.Margin = new Padding(2);
        this.MinimumSize = new Size(ConstantReader.GetInt32(59), ConstantReader.GetInt32(60));
        this.Name = StringLookup.GetString(34115);
        this.ShowIcon = false;
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = StringLookup.GetString(34163);
        this.ResumeLayout(false);
    }
}
