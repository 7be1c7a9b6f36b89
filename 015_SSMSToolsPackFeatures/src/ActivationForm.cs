/*
 * A borderless, always-on-top licensing dialog in which each button handler calls into
 * licenseChecker or Silent and writes the outcome, or the exception message, into the read-only
 * responseBox. Every handler except Quit first resets responseBox to defaultFont, and a successful
 * activation then enlarges it to 21 points. Quit persists the startup preference through
 * LicensingSettings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SSMSToolsPackFeatures.Licensing;

internal sealed class ActivationForm : Form
{
	private LicenseChecker licenseChecker;

	private Font defaultFont;

	private System.ComponentModel.IContainer components;

	private Panel bodyPanel;

	private Label licenseTextLabel;

	private Label titleBarLabel;

	private Button monthlyPurchaseButton;

	private Button monthlyTrialButton;

	private CheckBox trialNextStartCheckBox;

	private Label startupLabel;

	private Button quitButton;

	private TextBox responseBox;

	private Panel inputLabelPanel;

	private TextBox licenseInput;

	private Button activateButton;

	private Label contentLabel;

	private Label contentLabel2;

	private Label contentLabel3;

	/// <summary>
	/// Hooked to the panel, title bar and text labels, so those areas let the user drag the
	/// borderless form. Only left-button presses are passed to the Dyad calls, along with the form
	/// handle.
	/// </summary>
	private void DragArea_MouseDown(object sender, MouseEventArgs e)
	{
		if (e.Button == MouseButtons.Left)
		{
			Dyad.e();
			Dyad.c(Handle, ResourceTables.GetInt(144), 2, 0);
		}
	}

	private void QuitButton_Click(object sender, EventArgs e)
	{
		// The value is stored inverted: a checked box saves ShowAtStartup as false, and an
		// unchecked box saves it as true. It must be set before Save, or the old value is written.
		LicensingSettings.Instance().ShowAtStartup = !trialNextStartCheckBox.Checked;
		LicensingSettings.Instance().Save();
	}

	private void TrialButton_Click(object sender, EventArgs e)
	{
		// Resets any 21-point font left by an earlier success, so error text shows at the normal
		// size.
		responseBox.Font = defaultFont;
		try
		{
			licenseChecker.GetFirst();
		}
		catch (Exception exception)
		{
			responseBox.Text = "An unexpected error occurred, please contact support" + Environment.NewLine;
			responseBox.Text += "The trial could not be started.";
			responseBox.Text += Environment.NewLine + Environment.NewLine + "Please see exception below:";
			responseBox.Text += Environment.NewLine + exception.Message;
		}
	}

	private void PurchaseButton_Click(object sender, EventArgs e)
	{
		responseBox.Font = defaultFont;
		try
		{
			Silent.ActivateDemo();
			responseBox.Font = new Font(responseBox.Font.FontFamily, 21f);
			responseBox.Text = "Activation was successful! Thanks for being a customer!" + Environment.NewLine + "If you need any support, don't hesitate to reach out!";
		}
		catch (Exception exception)
		{
			responseBox.Text = "An unknown error occured, please see below." + Environment.NewLine;
			responseBox.Text += "Machine ID: " + Silent.MachineId;
			responseBox.Text += Environment.NewLine + Environment.NewLine + "Please see exception below:";
			responseBox.Text += Environment.NewLine + exception.Message;
		}
	}

	private void ActivateButton_Click(object sender, EventArgs e)
	{
		responseBox.Font = defaultFont;
		// The parsed Guid is not used; this only rejects malformed keys before any activation
		// call. Parsing ignores case.
		if (!Guid.TryParse(licenseInput.Text, out var result))
		{
			responseBox.Text = "The license key you typed in is not a valid Guid format." + Environment.NewLine + "Please check your input and try again, Guid's aren't case sensitive!";
			return;
		}
		try
		{
			// The raw text is passed on, not the parsed Guid, so its original format and case are
			// kept.
			Silent.Activate(licenseInput.Text);
			responseBox.Font = new Font(responseBox.Font.FontFamily, 21f);
			responseBox.Text = "Congratulations, activation was successful! You rock!" + Environment.NewLine + "Your license key has been registered on this machine." + Environment.NewLine + Environment.NewLine + "Please restart SQL Server Management Studio" + Environment.NewLine + "to enable all features.";
		}
		catch (Exception exception)
		{
			responseBox.Text = "An error occured while contacting our servers, please see below." + Environment.NewLine;
			// UseFallback chooses only the scheme shown in the message. The typed key and
			// MachineId are embedded in the address either way.
			if (Silent.UseFallback)
			{
				responseBox.Text = responseBox.Text + "Error connecting to http://" + licenseInput.Text + ".license.product.example/activate/" + Silent.MachineId;
			}
			else
			{
				responseBox.Text = responseBox.Text + "Error connecting to https://" + licenseInput.Text + ".license.product.example/activate/" + Silent.MachineId;
			}
			responseBox.Text += Environment.NewLine + Environment.NewLine + "Please see exception below:";
			responseBox.Text += Environment.NewLine + "Details:";
			responseBox.Text += Environment.NewLine + exception.Message;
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

	/// <summary>
	/// Layout is suspended while the controls are added to bodyPanel, which fills the form. It is
	/// resumed at the end.
	/// </summary>
	private void InitializeComponent()
	{
		bodyPanel = new Panel();
		licenseTextLabel = new Label();
		titleBarLabel = new Label();
		monthlyPurchaseButton = new Button();
		monthlyTrialButton = new Button();
		trialNextStartCheckBox = new CheckBox();
		startupLabel = new Label();
		quitButton = new Button();
		responseBox = new TextBox();
		inputLabelPanel = new Panel();
		licenseInput = new TextBox();
		activateButton = new Button();
		contentLabel = new Label();
		contentLabel2 = new Label();
		contentLabel3 = new Label();
		bodyPanel.SuspendLayout();
		inputLabelPanel.SuspendLayout();
		SuspendLayout();
		bodyPanel.BorderStyle = BorderStyle.FixedSingle;
		bodyPanel.Controls.Add(licenseTextLabel);
		bodyPanel.Controls.Add(titleBarLabel);
		bodyPanel.Controls.Add(monthlyPurchaseButton);
		bodyPanel.Controls.Add(monthlyTrialButton);
		bodyPanel.Controls.Add(trialNextStartCheckBox);
		bodyPanel.Controls.Add(startupLabel);
		bodyPanel.Controls.Add(quitButton);
		bodyPanel.Controls.Add(responseBox);
		bodyPanel.Controls.Add(inputLabelPanel);
		bodyPanel.Controls.Add(activateButton);
		bodyPanel.Controls.Add(contentLabel);
		bodyPanel.Controls.Add(contentLabel2);
		bodyPanel.Controls.Add(contentLabel3);
		bodyPanel.Dock = DockStyle.Fill;
		bodyPanel.Location = new Point(0, 0);
		bodyPanel.Name = "bodyPanel";
		bodyPanel.Size = new Size(469, 34);
		bodyPanel.TabIndex = 217;
		bodyPanel.MouseDown += DragArea_MouseDown;
		licenseTextLabel.Anchor = AnchorStyles.Bottom;
		licenseTextLabel.AutoSize = true;
		licenseTextLabel.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 60);
		licenseTextLabel.ForeColor = SystemColors.ControlText;
		licenseTextLabel.Location = new Point(22, -4066);
		licenseTextLabel.Name = "licenseTextLabel";
		licenseTextLabel.Size = new Size(119, 31);
		licenseTextLabel.TabIndex = 144;
		licenseTextLabel.Text = "LICENSE KEY ->";
		licenseTextLabel.TextAlign = ContentAlignment.MiddleCenter;
		licenseTextLabel.Visible = false;
		titleBarLabel.BackColor = Color.FromArgb(0, 127, 128);
		titleBarLabel.Dock = DockStyle.Top;
		titleBarLabel.Font = new Font("Segoe UI", 21.75f, FontStyle.Regular, GraphicsUnit.Point, 60);
		titleBarLabel.ForeColor = Color.White;
		titleBarLabel.Location = new Point(0, 0);
		titleBarLabel.Name = "titleBarLabel";
		titleBarLabel.Size = new Size(471, 372);
		titleBarLabel.TabIndex = 41;
		titleBarLabel.Text = "Your SSMS Tools Pack Trial Has Expired";
		titleBarLabel.TextAlign = ContentAlignment.MiddleCenter;
		titleBarLabel.MouseDown += DragArea_MouseDown;
		monthlyPurchaseButton.Anchor = AnchorStyles.Right;
		monthlyPurchaseButton.BackColor = SystemColors.Control;
		monthlyPurchaseButton.FlatAppearance.BorderColor = Color.Black;
		monthlyPurchaseButton.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 60);
		monthlyPurchaseButton.ForeColor = SystemColors.ControlText;
		monthlyPurchaseButton.Location = new Point(313, 98);
		monthlyPurchaseButton.Margin = new Padding(2);
		monthlyPurchaseButton.Name = "monthlyPurchaseButton";
		monthlyPurchaseButton.Size = new Size(339, 271);
		monthlyPurchaseButton.TabIndex = 3;
		monthlyPurchaseButton.Text = "Purchase Monthly Subscription";
		monthlyPurchaseButton.UseVisualStyleBackColor = false;
		monthlyPurchaseButton.Click += PurchaseButton_Click;
		monthlyTrialButton.BackColor = Color.FromArgb(0, 127, 128);
		monthlyTrialButton.FlatAppearance.BorderColor = Color.Black;
		monthlyTrialButton.FlatStyle = FlatStyle.Flat;
		monthlyTrialButton.Font = new Font("Segoe UI", 12f, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, 60);
		monthlyTrialButton.ForeColor = Color.White;
		monthlyTrialButton.Location = new Point(63, 101);
		monthlyTrialButton.Margin = new Padding(2);
		monthlyTrialButton.Name = "monthlyTrialButton";
		monthlyTrialButton.Size = new Size(339, 66);
		monthlyTrialButton.TabIndex = 0;
		monthlyTrialButton.Text = "Start Trial";
		monthlyTrialButton.UseVisualStyleBackColor = false;
		monthlyTrialButton.Click += TrialButton_Click;
		trialNextStartCheckBox.Anchor = AnchorStyles.Right;
		trialNextStartCheckBox.AutoSize = true;
		trialNextStartCheckBox.Location = new Point(412, 32);
		trialNextStartCheckBox.Name = "trialNextStartCheckbox";
		trialNextStartCheckBox.Size = new Size(157, 76);
		trialNextStartCheckBox.TabIndex = 5;
		trialNextStartCheckBox.Text = "Startup On Launch";
		trialNextStartCheckBox.UseVisualStyleBackColor = true;
		startupLabel.Anchor = AnchorStyles.Bottom;
		startupLabel.AutoSize = true;
		startupLabel.Location = new Point(56, 32);
		startupLabel.Name = "startupLabel";
		startupLabel.Size = new Size(276, 31);
		startupLabel.TabIndex = 217;
		startupLabel.Text = "Show on Next Startup? -->";
		startupLabel.TextAlign = ContentAlignment.MiddleCenter;
		startupLabel.MouseDown += DragArea_MouseDown;
		quitButton.Anchor = AnchorStyles.Right;
		quitButton.BackColor = SystemColors.Control;
		quitButton.DialogResult = DialogResult.Cancel;
		quitButton.FlatAppearance.BorderColor = Color.Black;
		quitButton.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 60);
		quitButton.ForeColor = SystemColors.ControlText;
		quitButton.Location = new Point(472, 473);
		quitButton.Margin = new Padding(2);
		quitButton.Name = "quitButton";
		quitButton.Size = new Size(58, 63);
		quitButton.TabIndex = 6;
		quitButton.Text = "Quit";
		quitButton.UseVisualStyleBackColor = false;
		quitButton.Click += QuitButton_Click;
		responseBox.Anchor = AnchorStyles.Right;
		responseBox.BackColor = SystemColors.Window;
		responseBox.BorderStyle = BorderStyle.FixedSingle;
		responseBox.Font = new Font("Segoe UI", 11.25f, FontStyle.Regular, GraphicsUnit.Point, 60);
		responseBox.ForeColor = Color.DarkRed;
		responseBox.Location = new Point(412, 381);
		responseBox.Multiline = true;
		responseBox.Name = "responseBox";
		responseBox.ReadOnly = true;
		responseBox.Size = new Size(337, 259);
		responseBox.TabIndex = 4;
		inputLabelPanel.Anchor = AnchorStyles.Bottom;
		inputLabelPanel.BackColor = Color.White;
		inputLabelPanel.BorderStyle = BorderStyle.FixedSingle;
		inputLabelPanel.Controls.Add(licenseInput);
		inputLabelPanel.Location = new Point(63, 427);
		inputLabelPanel.Name = "inputLabelPanel";
		inputLabelPanel.Size = new Size(166, 56);
		inputLabelPanel.TabIndex = 157;
		licenseInput.BorderStyle = BorderStyle.None;
		licenseInput.Font = new Font("Segoe UI", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 60);
		licenseInput.ForeColor = SystemColors.ControlText;
		licenseInput.Location = new Point(3, 3);
		licenseInput.Name = "licenseInputLabel";
		licenseInput.Size = new Size(121, 31);
		licenseInput.TabIndex = 2;
		licenseInput.TextAlign = HorizontalAlignment.Center;
		activateButton.Anchor = AnchorStyles.Bottom;
		activateButton.BackColor = SystemColors.Control;
		activateButton.FlatAppearance.BorderColor = Color.Black;
		activateButton.Font = new Font("Segoe UI", 9.75f, FontStyle.Bold, GraphicsUnit.Point, 60);
		activateButton.ForeColor = SystemColors.ControlText;
		activateButton.Location = new Point(87, 250);
		activateButton.Margin = new Padding(2);
		activateButton.Name = "activateButton";
		activateButton.Size = new Size(462, 66);
		activateButton.TabIndex = 1;
		activateButton.Text = "Activate License Key";
		activateButton.UseVisualStyleBackColor = false;
		activateButton.Click += ActivateButton_Click;
		contentLabel.Anchor = AnchorStyles.Bottom;
		contentLabel.Location = new Point(291, 474);
		contentLabel.Name = "contentLabel";
		contentLabel.Size = new Size(462, 264);
		contentLabel.TabIndex = 151;
		contentLabel.Text = "Thanks for choosing SSMS Tools Pack as an essential part of your SQL Server tooling.  Your 30-day trial has expired.\r\n\r\nOnly one monthly fee of $5 stands in the way of being able to use the features you enjoyed during your trial period.\r\n\r\nShow custom T-SQL object definition view tooltip when hovering in Object Explorer:";
		contentLabel.TextAlign = ContentAlignment.MiddleCenter;
		contentLabel.MouseDown += DragArea_MouseDown;
		contentLabel2.Location = new Point(38, 165);
		contentLabel2.Name = "contentLabel2";
		contentLabel2.Size = new Size(106, 264);
		contentLabel2.TabIndex = 147;
		contentLabel2.Text = "If this is the first time you have seen this window and would like to purchase, please visit https://product.example to learn more.  If you would like to purchase or are currently in a trial, please visit https://product.example/purchase";
		contentLabel2.TextAlign = ContentAlignment.MiddleCenter;
		contentLabel2.MouseDown += DragArea_MouseDown;
		contentLabel3.Anchor = AnchorStyles.Right;
		contentLabel3.Location = new Point(475, 165);
		contentLabel3.Name = "contentLabel3";
		contentLabel3.Size = new Size(283, 264);
		contentLabel3.TabIndex = 149;
		contentLabel3.Text = "Copy License Key to Clipboard when right-clicking the objects in Object Explorer: ";
		contentLabel3.TextAlign = ContentAlignment.MiddleCenter;
		contentLabel3.MouseDown += DragArea_MouseDown;
		AutoScaleDimensions = new SizeF(7f, 15f);
		AutoScaleMode = AutoScaleMode.Font;
		BackColor = SystemColors.Control;
		CancelButton = quitButton;
		ClientSize = new Size(469, 34);
		Controls.Add(bodyPanel);
		FormBorderStyle = FormBorderStyle.None;
		MaximizeBox = false;
		MinimizeBox = false;
		Name = "LicensingForm";
		ShowIcon = false;
		ShowInTaskbar = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = "Licensing SSMS Tools Pack";
		TopMost = true;
		bodyPanel.ResumeLayout(performLayout: false);
		bodyPanel.PerformLayout();
		inputLabelPanel.ResumeLayout(performLayout: false);
		inputLabelPanel.PerformLayout();
		ResumeLayout(false);
	}
}
