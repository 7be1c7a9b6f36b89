/*
 * Shows the constructor's text in a borderless, centered box. OK is both the accept and the cancel
 * button, so Enter and Escape each close it with an OK result.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public class MessageDialog : Form
{
	private IContainer components;
	private Label messageLabel;
	private Panel buttonsPanel;
	private Button okButton;
	private Panel messagePanel;
	private Label titleLabel;
	private Panel messageTextPanel;

	public MessageDialog(string message)
	{
		this.InitializeComponent();
		this.messageLabel.Text = message;
	}

	private void TitleLabel_MouseDown(object sender, MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Left)
		{
			// Mouse capture is released before the native message goes to the form's own handle.
			NativeMethods.ReleaseCapture();
			NativeMethods.SendMessage(base.Handle, 161, 2, 0);
		}
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.messageLabel = new System.Windows.Forms.Label();
		this.buttonsPanel = new System.Windows.Forms.Panel();
		this.okButton = new System.Windows.Forms.Button();
		this.messagePanel = new System.Windows.Forms.Panel();
		this.titleLabel = new System.Windows.Forms.Label();
		this.messageTextPanel = new System.Windows.Forms.Panel();
		this.buttonsPanel.SuspendLayout();
		this.messagePanel.SuspendLayout();
		this.messageTextPanel.SuspendLayout();
		base.SuspendLayout();
		this.messageLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
		this.messageLabel.BackColor = System.Drawing.Color.White;
		this.messageLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.messageLabel.ForeColor = System.Drawing.Color.DarkRed;
		this.messageLabel.Location = new System.Drawing.Point(38, 0);
		this.messageLabel.Margin = new System.Windows.Forms.Padding(0);
		this.messageLabel.Name = "MessageLabel";
		this.messageLabel.Size = new System.Drawing.Size(222, 223);
		this.messageLabel.TabIndex = 0;
		this.messageLabel.TextAlign = ContentAlignment.MiddleCenter;
		this.buttonsPanel.Controls.Add(this.okButton);
		this.buttonsPanel.Dock = DockStyle.Bottom;
		this.buttonsPanel.Location = new System.Drawing.Point(0, 224);
		this.buttonsPanel.Name = "ButtonsPanel";
		this.buttonsPanel.Size = new System.Drawing.Size(66, 225);
		this.buttonsPanel.TabIndex = 1;
		this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		this.okButton.DialogResult = DialogResult.OK;
		this.okButton.Location = new System.Drawing.Point(226, 38);
		this.okButton.Name = "OKButton";
		this.okButton.Size = new System.Drawing.Size(227, 84);
		this.okButton.TabIndex = 0;
		this.okButton.Text = "OK";
		this.okButton.UseVisualStyleBackColor = true;
		this.messagePanel.BorderStyle = BorderStyle.FixedSingle;
		this.messagePanel.Controls.Add(this.messageTextPanel);
		this.messagePanel.Controls.Add(this.titleLabel);
		this.messagePanel.Controls.Add(this.buttonsPanel);
		this.messagePanel.Dock = DockStyle.Fill;
		this.messagePanel.Location = new System.Drawing.Point(0, 0);
		this.messagePanel.Name = "MessagePanel";
		this.messagePanel.Size = new System.Drawing.Size(228, 168);
		this.messagePanel.TabIndex = 2;
		this.titleLabel.BackColor = System.Drawing.Color.FromArgb(0, 131, 132);
		this.titleLabel.Dock = DockStyle.Top;
		this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.titleLabel.ForeColor = System.Drawing.Color.White;
		this.titleLabel.Location = new System.Drawing.Point(0, 0);
		this.titleLabel.Margin = new System.Windows.Forms.Padding(0);
		this.titleLabel.Name = "TitleLabel";
		this.titleLabel.Size = new System.Drawing.Size(66, 59);
		this.titleLabel.TabIndex = 1;
		this.titleLabel.Text = "Message";
		this.titleLabel.TextAlign = ContentAlignment.MiddleCenter;
		this.titleLabel.MouseDown += new MouseEventHandler(this.TitleLabel_MouseDown);
		this.messageTextPanel.BackColor = System.Drawing.Color.White;
		this.messageTextPanel.Controls.Add(this.messageLabel);
		this.messageTextPanel.Dock = DockStyle.Fill;
		this.messageTextPanel.Location = new System.Drawing.Point(0, 59);
		this.messageTextPanel.Name = "MessageTextPanel";
		this.messageTextPanel.Size = new System.Drawing.Size(66, 134);
		this.messageTextPanel.TabIndex = 35;
		base.AcceptButton = this.okButton;
		this.AutoScaleDimensions = new System.Drawing.SizeF(7f, 8f);
		this.AutoScaleMode = AutoScaleMode.Font;
		base.CancelButton = this.okButton;
		base.ClientSize = new System.Drawing.Size(228, 168);
		base.Controls.Add(this.messagePanel);
		base.FormBorderStyle = FormBorderStyle.None;
		base.Name = "TransparentMessageForm";
		base.ShowInTaskbar = false;
		base.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "Message";
		this.buttonsPanel.ResumeLayout(false);
		this.messagePanel.ResumeLayout(false);
		this.messageTextPanel.ResumeLayout(false);
		base.ResumeLayout(false);
	}
}
