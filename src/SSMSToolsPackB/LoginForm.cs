/*
 * Collects a user name, host and password in a dialog and exposes each one as a property that
 * reads the matching text box's current text. The constructor builds the controls first and only
 * then sets the user name hint.
 */
using System.Drawing;
using System.Windows.Forms;

public class LoginForm : Form
{
    public LoginForm()
    {
        this.InitializeComponent();
        // Runs after InitializeComponent because the text box must exist before its window handle
        // can receive the hint.
        AppInfo.SetCueBanner(this.userNameTextBox.Handle, StringTable.Get(9425));
    }

    public string UserName
    {
        get { return this.userNameTextBox.Text; }
    }

    public string Host
    {
        get { return this.hostTextBox.Text; }
    }

    public string Password
    {
        get { return this.passwordTextBox.Text; }
    }

    protected override void Dispose(bool disposing)
    {
        // Managed components are released only on an explicit dispose, not from the finalizer
        // path.
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources =
            new System.ComponentModel.ComponentResourceManager(typeof(LoginForm));
        this.okButton = new System.Windows.Forms.Button();
        this.cancelButton = new System.Windows.Forms.Button();
        this.label1 = new System.Windows.Forms.Label();
        this.label2 = new System.Windows.Forms.Label();
        this.passwordTextBox = new System.Windows.Forms.TextBox();
        this.label3 = new System.Windows.Forms.Label();
        this.hostTextBox = new System.Windows.Forms.TextBox();
        this.userNameTextBox = new System.Windows.Forms.TextBox();
        this.descriptionLabel = new System.Windows.Forms.Label();
        this.colorPanel = new System.Windows.Forms.Panel();
        this.SuspendLayout();
        this.okButton.Anchor = (System.Windows.Forms.AnchorStyles)IntTable.GetInt(22);
        this.okButton.DialogResult = (System.Windows.Forms.DialogResult)IntTable.GetInt(1);
        this.okButton.Location = new System.Drawing.Point(IntTable.GetInt(66), IntTable.GetInt(67));
        this.okButton.Name = StringTable.Get(9423);
        this.okButton.Size = new System.Drawing.Size(IntTable.GetInt(68), IntTable.GetInt(39));
        this.okButton.TabIndex = IntTable.GetInt(5);
        this.okButton.Text = StringTable.Get(9461);
        this.okButton.UseVisualStyleBackColor = IntTable.GetInt(1) != 0;
        this.cancelButton.Anchor = (System.Windows.Forms.AnchorStyles)IntTable.GetInt(22);
        this.cancelButton.DialogResult = (System.Windows.Forms.DialogResult)IntTable.GetInt(5);
        this.cancelButton.Location = new System.Drawing.Point(IntTable.GetInt(69), IntTable.GetInt(67));
        this.cancelButton.Name = StringTable.Get(9462);
        this.cancelButton.Size = new System.Drawing.Size(IntTable.GetInt(68), IntTable.GetInt(39));
        this.cancelButton.TabIndex = IntTable.GetInt(4);
        this.cancelButton.Text = StringTable.Get(9440);
        this.cancelButton.UseVisualStyleBackColor = IntTable.GetInt(1) != 0;
        this.label1.Anchor = (System.Windows.Forms.AnchorStyles)IntTable.GetInt(22);
        this.label1.AutoSize = IntTable.GetInt(1) != 0;
        this.label1.Location = new System.Drawing.Point(IntTable.GetInt(70), IntTable.GetInt(71));
        this.label1.Name = StringTable.Get(9449);
        this.label1.Size = new System.Drawing.Size(IntTable.GetInt(72), IntTable.GetInt(9));
        this.label1.TabIndex = IntTable.GetInt(73);
        this.label1.Text = StringTable.Get(9489);
        this.label2.Anchor = (System.Windows.Forms.AnchorStyles)IntTable.GetInt(22);
        this.label2.AutoSize = IntTable.GetInt(1) != 0;
        this.label2.Location = new System.Drawing.Point(IntTable.GetInt(70), IntTable.GetInt(74));
        this.label2.Name = StringTable.Get(9496);
        this.label2.Size = new System.Drawing.Size(IntTable.GetInt(75), IntTable.GetInt(9));
        this.label2.TabIndex = IntTable.GetInt(76);
        this.label2.Text = StringTable.Get(9472);
        this.passwordTextBox.Anchor = (System.Windows.Forms.AnchorStyles)IntTable.GetInt(22);
        this.passwordTextBox.Location = new System.Drawing.Point(IntTable.GetInt(77), IntTable.GetInt(78));
        this.passwordTextBox.Name = StringTable.Get(9481);
        this.passwordTextBox.PasswordChar = (char)IntTable.GetInt(79);
        this.passwordTextBox.Size = new System.Drawing.Size(IntTable.GetInt(80), IntTable.GetInt(14));
        this.passwordTextBox.TabIndex = IntTable.GetInt(81);
        this.label3.Anchor = (System.Windows.Forms.AnchorStyles)IntTable.GetInt(22);
        this.label3.AutoSize = IntTable.GetInt(1) != 0;
        this.label3.Location = new System.Drawing.Point(IntTable.GetInt(70), IntTable.GetInt(82));
        this.label3.Name = StringTable.Get(9528);
        this.label3.Size = new System.Drawing.Size(IntTable.GetInt(83), IntTable.GetInt(9));
        this.label3.TabIndex = IntTable.GetInt(84);
        this.label3.Text = StringTable.Get(9504);
        this.hostTextBox.Anchor = (System.Windows.Forms.AnchorStyles)IntTable.GetInt(22);
        this.hostTextBox.Location = new System.Drawing.Point(IntTable.GetInt(77), IntTable.GetInt(85));
        this.hostTextBox.Name = StringTable.Get(9515);
        this.hostTextBox.Size = new System.Drawing.Size(IntTable.GetInt(80), IntTable.GetInt(14));
        this.hostTextBox.TabIndex = IntTable.GetInt(86);
        this.userNameTextBox.Anchor = (System.Windows.Forms.AnchorStyles)IntTable.GetInt(22);
        this.userNameTextBox.Location = new System.Drawing.Point(IntTable.GetInt(77), IntTable.GetInt(87));
        this.userNameTextBox.Name = StringTable.Get(9562);
        this.userNameTextBox.Size = new System.Drawing.Size(IntTable.GetInt(88), IntTable.GetInt(14));
        this.userNameTextBox.TabIndex = IntTable.GetInt(89);
        this.descriptionLabel.Anchor = (System.Windows.Forms.AnchorStyles)IntTable.GetInt(22);
        this.descriptionLabel.Location = new System.Drawing.Point(IntTable.GetInt(0), IntTable.GetInt(5));
        this.descriptionLabel.Name = StringTable.Get(9584);
        this.descriptionLabel.Size = new System.Drawing.Size(IntTable.GetInt(90), IntTable.GetInt(91));
        this.descriptionLabel.TabIndex = IntTable.GetInt(92);
        this.descriptionLabel.Text = resources.GetString(StringTable.Get(9593));
        this.descriptionLabel.TextAlign = (System.Drawing.ContentAlignment)IntTable.GetInt(33);
        this.colorPanel.BackColor = System.Drawing.Color.FromArgb(IntTable.GetInt(0), IntTable.GetInt(19), IntTable.GetInt(20));
        this.colorPanel.Dock = (System.Windows.Forms.DockStyle)IntTable.GetInt(5);
        this.colorPanel.Location = new System.Drawing.Point(IntTable.GetInt(0), IntTable.GetInt(93));
        this.colorPanel.Margin = new System.Windows.Forms.Padding(IntTable.GetInt(5));
        this.colorPanel.Name = StringTable.Get(9573);
        this.colorPanel.Size = new System.Drawing.Size(IntTable.GetInt(90), IntTable.GetInt(11));
        this.colorPanel.TabIndex = IntTable.GetInt(94);
        this.AutoScaleDimensions = new System.Drawing.SizeF(IntTable.GetFloat(1), IntTable.GetFloat(2));
        this.AutoScaleMode = (System.Windows.Forms.AutoScaleMode)IntTable.GetInt(1);
        CancelButton = this.cancelButton;
        ClientSize = new System.Drawing.Size(IntTable.GetInt(90), IntTable.GetInt(95));
        this.Controls.Add(this.colorPanel);
        this.Controls.Add(this.descriptionLabel);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.passwordTextBox);
        this.Controls.Add(this.cancelButton);
        this.Controls.Add(this.label3);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.hostTextBox);
        this.Controls.Add(this.userNameTextBox);
        FormBorderStyle = (System.Windows.Forms.FormBorderStyle)IntTable.GetInt(11);
        this.Name = StringTable.Get(9578);
        StartPosition = (System.Windows.Forms.FormStartPosition)IntTable.GetInt(1);
        this.Text = StringTable.Get(9628);
        this.ResumeLayout(IntTable.GetInt(0) != 0);
        this.PerformLayout();
    }

    private System.ComponentModel.IContainer components;

    private System.Windows.Forms.Button okButton;

    private System.Windows.Forms.Button cancelButton;

    private System.Windows.Forms.Label label1;

    private System.Windows.Forms.Label label2;

    private System.Windows.Forms.TextBox passwordTextBox;

    private System.Windows.Forms.Label label3;

    private System.Windows.Forms.TextBox hostTextBox;

    private System.Windows.Forms.TextBox userNameTextBox;

    private System.Windows.Forms.Label descriptionLabel;

    private System.Windows.Forms.Panel colorPanel;
}
