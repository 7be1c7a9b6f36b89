using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SSMSToolsPackFeatures.Licensing;

internal sealed partial class LicenseForm : Form
{
	private ConfirmHandler confirmHandler;

	private Font fixedDpiFont;

	private IContainer components;

	private Panel panel1;

	private Label label1;

	private Label label2;

	private Button buttonActivateTrial;

	private Button buttonActivateSubscription;

	private CheckBox checkBoxDisplayAtStartup;

	private Label labelEmail;

	private Button buttonClose;

	private TextBox textBoxMessages;

	private Panel panelSubscriptionKey;

	private TextBox textBoxKey;

	private Button buttonActivateSub;

	private Label labelForget;

	private Label labelForget1;

	private Label labelForget2;

	[DllImport("user32.dll")]
	public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

	[DllImport("user32.dll")]
	private static extern bool ReleaseCapture();

	private void panel1_MouseDown(object sender, MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Left)
		{
			ReleaseCapture();
			SendMessage(base.Handle, 161, 2, 0);
		}
	}

	private void buttonClose_Click(object sender, EventArgs e)
	{
		LicensingSettings.GetInstance().ShowAtStartup = !checkBoxDisplayAtStartup.Checked;
		LicensingSettings.GetInstance().Save();
	}

	private void buttonActivateSubscription_Click(object sender, EventArgs e)
	{
		textBoxMessages.Font = fixedDpiFont;
		try
		{
			confirmHandler.a();
		}
		catch (Exception ex)
		{
			textBoxMessages.Text = "Licensing. Error marking as closed!" + Environment.NewLine;
			textBoxMessages.Text += StringTable.fj(42006);
			textBoxMessages.Text = textBoxMessages.Text + Environment.NewLine + Environment.NewLine + "Contact support";
			textBoxMessages.Text = textBoxMessages.Text + Environment.NewLine + ex.Message;
		}
	}

	private void buttonActivateTrial_Click(object sender, EventArgs e)
	{
		textBoxMessages.Font = fixedDpiFont;
		try
		{
			Silent.ActivateDemo();
			textBoxMessages.Font = new Font(textBoxMessages.Font.FontFamily, ConstantProvider.fp(21));
			textBoxMessages.Text = "Free one-week trial has been activated. Enjoy your trial period!" + Environment.NewLine + "Contact support";
		}
		catch (Exception ex)
		{
			textBoxMessages.Text = "Licensing. Error activating demo!" + Environment.NewLine;
			textBoxMessages.Text = textBoxMessages.Text + "Please activate again, in few minutes" + Silent.Source;
			textBoxMessages.Text = textBoxMessages.Text + Environment.NewLine + Environment.NewLine + StringTable.fj(42197);
			textBoxMessages.Text = textBoxMessages.Text + Environment.NewLine + ex.Message;
		}
	}

	private void buttonActivate_Click(object sender, EventArgs e)
	{
		textBoxMessages.Font = fixedDpiFont;
		if (!Guid.TryParse(textBoxKey.Text, out var _))
		{
			textBoxMessages.Text = "Licensing. Your Key must be a valid subscription key!" + Environment.NewLine + StringTable.fj(42292);
			return;
		}
		try
		{
			Silent.Activate(textBoxKey.Text);
			textBoxMessages.Font = new Font(textBoxMessages.Font.FontFamily, ConstantProvider.fp(21));
			textBoxMessages.Text = "Licensing. Subscription has been activated!" + Environment.NewLine + StringTable.fj(42345) + Environment.NewLine + Environment.NewLine + "Your subscription period is up to 1 year." + Environment.NewLine + StringTable.fj(42387);
		}
		catch (Exception ex)
		{
			textBoxMessages.Text = "Licensing. Error activating subscription!" + Environment.NewLine;
			if (Silent.UseAlternate)
			{
				textBoxMessages.Text = textBoxMessages.Text + StringTable.fj(42459) + textBoxKey.Text + StringTable.fj(42506) + Silent.Source;
			}
			else
			{
				textBoxMessages.Text = textBoxMessages.Text + StringTable.fj(42517) + textBoxKey.Text + StringTable.fj(42506) + Silent.Source;
			}
			textBoxMessages.Text = textBoxMessages.Text + Environment.NewLine + Environment.NewLine + "Contact support";
			textBoxMessages.Text = textBoxMessages.Text + Environment.NewLine + StringTable.fj(42615);
			textBoxMessages.Text = textBoxMessages.Text + Environment.NewLine + ex.Message;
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
		this.panel1 = new System.Windows.Forms.Panel();
		this.label1 = new System.Windows.Forms.Label();
		this.label2 = new System.Windows.Forms.Label();
		this.buttonActivateTrial = new System.Windows.Forms.Button();
		this.buttonActivateSubscription = new System.Windows.Forms.Button();
		this.checkBoxDisplayAtStartup = new System.Windows.Forms.CheckBox();
		this.labelEmail = new System.Windows.Forms.Label();
		this.buttonClose = new System.Windows.Forms.Button();
		this.textBoxMessages = new System.Windows.Forms.TextBox();
		this.panelSubscriptionKey = new System.Windows.Forms.Panel();
		this.textBoxKey = new System.Windows.Forms.TextBox();
		this.buttonActivateSub = new System.Windows.Forms.Button();
		this.labelForget = new System.Windows.Forms.Label();
		this.labelForget1 = new System.Windows.Forms.Label();
		this.labelForget2 = new System.Windows.Forms.Label();
		this.panel1.SuspendLayout();
		this.panelSubscriptionKey.SuspendLayout();
		base.SuspendLayout();
		this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.label1);
		this.panel1.Controls.Add(this.label2);
		this.panel1.Controls.Add(this.buttonActivateTrial);
		this.panel1.Controls.Add(this.buttonActivateSubscription);
		this.panel1.Controls.Add(this.checkBoxDisplayAtStartup);
		this.panel1.Controls.Add(this.labelEmail);
		this.panel1.Controls.Add(this.buttonClose);
		this.panel1.Controls.Add(this.textBoxMessages);
		this.panel1.Controls.Add(this.panelSubscriptionKey);
		this.panel1.Controls.Add(this.buttonActivateSub);
		this.panel1.Controls.Add(this.labelForget);
		this.panel1.Controls.Add(this.labelForget1);
		this.panel1.Controls.Add(this.labelForget2);
		this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panel1.Location = new System.Drawing.Point(0, 0);
		this.panel1.Name = "panel1";
		this.panel1.Size = new System.Drawing.Size(ConstantProvider.fn(468), ConstantProvider.fn(39));
		this.panel1.TabIndex = ConstantProvider.fn(223);
		this.panel1.MouseDown += new System.Windows.Forms.MouseEventHandler(panel1_MouseDown);
		this.label1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
		this.label1.AutoSize = true;
		this.label1.Font = new System.Drawing.Font("Segoe UI", ConstantProvider.fp(6), System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)ConstantProvider.fn(62));
		this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
		this.label1.Location = new System.Drawing.Point(ConstantProvider.fn(28), ConstantProvider.fn(469));
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(ConstantProvider.fn(123), ConstantProvider.fn(36));
		this.label1.TabIndex = ConstantProvider.fn(149);
		this.label1.Text = "00.123.456.789";
		this.label1.TextAlign = (System.Drawing.ContentAlignment)ConstantProvider.fn(34);
		this.label1.Visible = false;
		this.label2.BackColor = System.Drawing.Color.FromArgb(0, ConstantProvider.fn(131), ConstantProvider.fn(132));
		this.label2.Dock = System.Windows.Forms.DockStyle.Top;
		this.label2.Font = new System.Drawing.Font("Segoe UI", ConstantProvider.fp(22), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)ConstantProvider.fn(62));
		this.label2.ForeColor = System.Drawing.Color.White;
		this.label2.Location = new System.Drawing.Point(0, 0);
		this.label2.Name = "label2";
		this.label2.Size = new System.Drawing.Size(ConstantProvider.fn(470), ConstantProvider.fn(375));
		this.label2.TabIndex = ConstantProvider.fn(42);
		this.label2.Text = "DiffLib License";
		this.label2.TextAlign = (System.Drawing.ContentAlignment)ConstantProvider.fn(44);
		this.label2.MouseDown += new System.Windows.Forms.MouseEventHandler(panel1_MouseDown);
		this.buttonActivateTrial.Anchor = System.Windows.Forms.AnchorStyles.Right;
		this.buttonActivateTrial.BackColor = System.Drawing.SystemColors.Control;
		this.buttonActivateTrial.FlatAppearance.BorderColor = System.Drawing.Color.Black;
		this.buttonActivateTrial.Font = new System.Drawing.Font("Segoe UI", ConstantProvider.fp(10), System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)ConstantProvider.fn(62));
		this.buttonActivateTrial.ForeColor = System.Drawing.SystemColors.ControlText;
		this.buttonActivateTrial.Location = new System.Drawing.Point(ConstantProvider.fn(311), ConstantProvider.fn(100));
		this.buttonActivateTrial.Margin = new System.Windows.Forms.Padding(2);
		this.buttonActivateTrial.Name = "buttonActivateTrial";
		this.buttonActivateTrial.Size = new System.Drawing.Size(ConstantProvider.fn(343), ConstantProvider.fn(270));
		this.buttonActivateTrial.TabIndex = 3;
		this.buttonActivateTrial.Text = "Activate 7 Days Trial!";
		this.buttonActivateTrial.UseVisualStyleBackColor = false;
		this.buttonActivateTrial.Click += new System.EventHandler(buttonActivateTrial_Click);
		this.buttonActivateSubscription.BackColor = System.Drawing.Color.FromArgb(0, ConstantProvider.fn(131), ConstantProvider.fn(132));
		this.buttonActivateSubscription.FlatAppearance.BorderColor = System.Drawing.Color.Black;
		this.buttonActivateSubscription.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.buttonActivateSubscription.Font = new System.Drawing.Font("Lucida Sans Unicode", ConstantProvider.fp(12), System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, (byte)ConstantProvider.fn(62));
		this.buttonActivateSubscription.ForeColor = System.Drawing.Color.White;
		this.buttonActivateSubscription.Location = new System.Drawing.Point(ConstantProvider.fn(65), ConstantProvider.fn(103));
		this.buttonActivateSubscription.Margin = new System.Windows.Forms.Padding(2);
		this.buttonActivateSubscription.Name = "buttonActivateSubscription";
		this.buttonActivateSubscription.Size = new System.Drawing.Size(ConstantProvider.fn(343), ConstantProvider.fn(68));
		this.buttonActivateSubscription.TabIndex = 0;
		this.buttonActivateSubscription.Text = "Register subscription key >";
		this.buttonActivateSubscription.UseVisualStyleBackColor = false;
		this.buttonActivateSubscription.Click += new System.EventHandler(buttonActivateSubscription_Click);
		this.checkBoxDisplayAtStartup.Anchor = System.Windows.Forms.AnchorStyles.Right;
		this.checkBoxDisplayAtStartup.AutoSize = true;
		this.checkBoxDisplayAtStartup.Location = new System.Drawing.Point(ConstantProvider.fn(415), ConstantProvider.fn(37));
		this.checkBoxDisplayAtStartup.Name = "checkBoxDisplayAtStartup";
		this.checkBoxDisplayAtStartup.Size = new System.Drawing.Size(ConstantProvider.fn(162), ConstantProvider.fn(78));
		this.checkBoxDisplayAtStartup.TabIndex = 5;
		this.checkBoxDisplayAtStartup.Text = "Don't show at startup";
		this.checkBoxDisplayAtStartup.UseVisualStyleBackColor = true;
		this.labelEmail.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
		this.labelEmail.AutoSize = true;
		this.labelEmail.Location = new System.Drawing.Point(ConstantProvider.fn(58), ConstantProvider.fn(37));
		this.labelEmail.Name = "labelEmail";
		this.labelEmail.Size = new System.Drawing.Size(ConstantProvider.fn(275), ConstantProvider.fn(36));
		this.labelEmail.TabIndex = ConstantProvider.fn(223);
		this.labelEmail.Text = "registered license email";
		this.labelEmail.TextAlign = (System.Drawing.ContentAlignment)ConstantProvider.fn(34);
		this.labelEmail.MouseDown += new System.Windows.Forms.MouseEventHandler(panel1_MouseDown);
		this.buttonClose.Anchor = System.Windows.Forms.AnchorStyles.Right;
		this.buttonClose.BackColor = System.Drawing.SystemColors.Control;
		this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.buttonClose.FlatAppearance.BorderColor = System.Drawing.Color.Black;
		this.buttonClose.Font = new System.Drawing.Font("Segoe UI", ConstantProvider.fp(6), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)ConstantProvider.fn(62));
		this.buttonClose.ForeColor = System.Drawing.SystemColors.ControlText;
		this.buttonClose.Location = new System.Drawing.Point(ConstantProvider.fn(471), ConstantProvider.fn(472));
		this.buttonClose.Margin = new System.Windows.Forms.Padding(2);
		this.buttonClose.Name = "buttonClose";
		this.buttonClose.Size = new System.Drawing.Size(ConstantProvider.fn(60), ConstantProvider.fn(65));
		this.buttonClose.TabIndex = 6;
		this.buttonClose.Text = "×";
		this.buttonClose.UseVisualStyleBackColor = false;
		this.buttonClose.Click += new System.EventHandler(buttonClose_Click);
		this.textBoxMessages.Anchor = System.Windows.Forms.AnchorStyles.Right;
		this.textBoxMessages.BackColor = System.Drawing.SystemColors.Window;
		this.textBoxMessages.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.textBoxMessages.Font = new System.Drawing.Font("Segoe UI", ConstantProvider.fp(9), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)ConstantProvider.fn(62));
		this.textBoxMessages.ForeColor = System.Drawing.Color.DarkRed;
		this.textBoxMessages.Location = new System.Drawing.Point(ConstantProvider.fn(415), ConstantProvider.fn(383));
		this.textBoxMessages.Multiline = true;
		this.textBoxMessages.Name = "textBoxMessages";
		this.textBoxMessages.ReadOnly = true;
		this.textBoxMessages.Size = new System.Drawing.Size(ConstantProvider.fn(341), ConstantProvider.fn(212));
		this.textBoxMessages.TabIndex = 4;
		this.panelSubscriptionKey.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
		this.panelSubscriptionKey.BackColor = System.Drawing.Color.White;
		this.panelSubscriptionKey.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.panelSubscriptionKey.Controls.Add(this.textBoxKey);
		this.panelSubscriptionKey.Location = new System.Drawing.Point(ConstantProvider.fn(65), ConstantProvider.fn(430));
		this.panelSubscriptionKey.Name = "panelSubscriptionKey";
		this.panelSubscriptionKey.Size = new System.Drawing.Size(ConstantProvider.fn(171), ConstantProvider.fn(58));
		this.panelSubscriptionKey.TabIndex = ConstantProvider.fn(162);
		this.textBoxKey.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this.textBoxKey.Font = new System.Drawing.Font("Segoe UI", ConstantProvider.fp(6), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)ConstantProvider.fn(62));
		this.textBoxKey.ForeColor = System.Drawing.SystemColors.ControlText;
		this.textBoxKey.Location = new System.Drawing.Point(3, 3);
		this.textBoxKey.Name = "textBoxKey";
		this.textBoxKey.Size = new System.Drawing.Size(ConstantProvider.fn(125), ConstantProvider.fn(36));
		this.textBoxKey.TabIndex = 2;
		this.textBoxKey.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		this.buttonActivateSub.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
		this.buttonActivateSub.BackColor = System.Drawing.SystemColors.Control;
		this.buttonActivateSub.FlatAppearance.BorderColor = System.Drawing.Color.Black;
		this.buttonActivateSub.Font = new System.Drawing.Font("Segoe UI", ConstantProvider.fp(10), System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)ConstantProvider.fn(62));
		this.buttonActivateSub.ForeColor = System.Drawing.SystemColors.ControlText;
		this.buttonActivateSub.Location = new System.Drawing.Point(ConstantProvider.fn(89), ConstantProvider.fn(250));
		this.buttonActivateSub.Margin = new System.Windows.Forms.Padding(2);
		this.buttonActivateSub.Name = "buttonActivateSub";
		this.buttonActivateSub.Size = new System.Drawing.Size(ConstantProvider.fn(421), ConstantProvider.fn(68));
		this.buttonActivateSub.TabIndex = 1;
		this.buttonActivateSub.Text = "Activate";
		this.buttonActivateSub.UseVisualStyleBackColor = false;
		this.buttonActivateSub.Click += new System.EventHandler(buttonActivate_Click);
		this.labelForget.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
		this.labelForget.Location = new System.Drawing.Point(ConstantProvider.fn(290), ConstantProvider.fn(473));
		this.labelForget.Name = "labelForget";
		this.labelForget.Size = new System.Drawing.Size(ConstantProvider.fn(421), ConstantProvider.fn(263));
		this.labelForget.TabIndex = ConstantProvider.fn(156);
		this.labelForget.Text = "Registered before and forgot your licensed email? Email us, please!";
		this.labelForget.TextAlign = (System.Drawing.ContentAlignment)ConstantProvider.fn(34);
		this.labelForget.MouseDown += new System.Windows.Forms.MouseEventHandler(panel1_MouseDown);
		this.labelForget1.Location = new System.Drawing.Point(ConstantProvider.fn(134), ConstantProvider.fn(170));
		this.labelForget1.Name = "labelForget1";
		this.labelForget1.Size = new System.Drawing.Size(ConstantProvider.fn(110), ConstantProvider.fn(263));
		this.labelForget1.TabIndex = ConstantProvider.fn(152);
		this.labelForget1.Text = "previous registered email?";
		this.labelForget1.TextAlign = (System.Drawing.ContentAlignment)ConstantProvider.fn(34);
		this.labelForget1.MouseDown += new System.Windows.Forms.MouseEventHandler(panel1_MouseDown);
		this.labelForget2.Anchor = System.Windows.Forms.AnchorStyles.Right;
		this.labelForget2.Location = new System.Drawing.Point(ConstantProvider.fn(474), ConstantProvider.fn(170));
		this.labelForget2.Name = "labelForget2";
		this.labelForget2.Size = new System.Drawing.Size(ConstantProvider.fn(282), ConstantProvider.fn(263));
		this.labelForget2.TabIndex = ConstantProvider.fn(154);
		this.labelForget2.Text = "Forgot your licensed email and subscription key? Email us, please!";
		this.labelForget2.TextAlign = (System.Drawing.ContentAlignment)ConstantProvider.fn(34);
		this.labelForget2.MouseDown += new System.Windows.Forms.MouseEventHandler(panel1_MouseDown);
		base.AutoScaleDimensions = new System.Drawing.SizeF(ConstantProvider.fp(7), ConstantProvider.fp(8));
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = System.Drawing.SystemColors.Control;
		base.CancelButton = this.buttonClose;
		base.ClientSize = new System.Drawing.Size(ConstantProvider.fn(468), ConstantProvider.fn(39));
		base.Controls.Add(this.panel1);
		base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		base.MaximizeBox = false;
		base.MinimizeBox = false;
		base.Name = "SilentForm";
		base.ShowIcon = false;
		base.ShowInTaskbar = false;
		base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "_";
		base.TopMost = true;
		this.panel1.ResumeLayout(false);
		this.panel1.PerformLayout();
		this.panelSubscriptionKey.ResumeLayout(false);
		this.panelSubscriptionKey.PerformLayout();
		base.ResumeLayout(false);
	}
}
