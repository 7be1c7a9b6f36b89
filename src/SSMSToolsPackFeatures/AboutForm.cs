using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

internal sealed class AboutForm : Form
{
	private IContainer components;

	private Panel mainPanel;

	private Label titleLabel;

	private LinkLabel companyLink;

	private Button okButton;

	private Label copyrightLabel;

	public AboutForm()
	{
		this.InitializeComponent();
		this.titleLabel.Text += this.GetVersion();
		this.copyrightLabel.Text = this.GetCopyright();
		this.companyLink.Text = this.GetCompany();
	}

	public string GetVersion()
	{
		return Assembly.GetExecutingAssembly().GetName().Version.ToString(3);
	}

	public string GetCopyright()
	{
		object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
		// An assembly without the attribute yields an empty label instead of an index error.
		if (customAttributes.Length == 0)
		{
			return "";
		}
		return ((AssemblyCopyrightAttribute)customAttributes[0]).Copyright;
	}

	public string GetCompany()
	{
		object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
		if (customAttributes.Length == 0)
		{
			return "";
		}
		return ((AssemblyCompanyAttribute)customAttributes[0]).Company;
	}

	private void OnLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
	{
		// The text opened is whatever GetCompany placed in the link.
		Process.Start((sender as Control).Text);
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
		checked
		{
			this.mainPanel = new Panel();
			this.titleLabel = new Label();
			this.companyLink = new LinkLabel();
			this.okButton = new Button();
			this.copyrightLabel = new Label();
			this.mainPanel.SuspendLayout();
			this.SuspendLayout();
			this.mainPanel.BorderStyle = BorderStyle.FixedSingle;
			this.mainPanel.Controls.Add(this.titleLabel);
			this.mainPanel.Controls.Add(this.companyLink);
			this.mainPanel.Controls.Add(this.okButton);
			this.mainPanel.Controls.Add(this.copyrightLabel);
			this.mainPanel.Dock = DockStyle.Fill;
			this.mainPanel.Location = new Point(0, 0);
			this.mainPanel.Name = "RTFMap";
			this.mainPanel.Size = new Size(536, 383);
			this.mainPanel.TabIndex = 0;
			this.titleLabel.Anchor = AnchorStyles.Top;
			this.titleLabel.BackColor = Color.FromArgb(0, 131, 132);
			this.titleLabel.Font = new Font("Microsoft Sans Serif", 24f, FontStyle.Regular, GraphicsUnit.Point, 162);
			this.titleLabel.ForeColor = Color.White;
			this.titleLabel.Location = new Point(0, 0);
			this.titleLabel.Margin = new Padding(0);
			this.titleLabel.Name = "TitleLabel";
			this.titleLabel.Padding = new Padding(0, 0, 0, 35);
			this.titleLabel.Size = new Size(588, 23);
			this.titleLabel.TabIndex = 50;
			this.titleLabel.Text = "About";
			this.titleLabel.TextAlign = ContentAlignment.MiddleCenter;
			this.companyLink.ActiveLinkColor = Color.FromArgb(0, 131, 132);
			this.companyLink.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.companyLink.AutoSize = true;
			this.companyLink.BackColor = SystemColors.Control;
			this.companyLink.DisabledLinkColor = Color.FromArgb(0, 131, 132);
			this.companyLink.Font = new Font("Microsoft Sans Serif", 19f, FontStyle.Regular, GraphicsUnit.Point, 162);
			this.companyLink.ForeColor = Color.FromArgb(0, 131, 132);
			this.companyLink.LinkColor = Color.FromArgb(0, 131, 132);
			this.companyLink.Location = new Point(29, 337);
			this.companyLink.Margin = new Padding(45, 0, 17, 0);
			this.companyLink.Name = "GEnUKORdtdv";
			this.companyLink.Size = new Size(174, 78);
			this.companyLink.TabIndex = 44;
			this.companyLink.TabStop = true;
			this.companyLink.Text = "Company";
			this.companyLink.TextAlign = ContentAlignment.BottomCenter;
			this.companyLink.VisitedLinkColor = Color.FromArgb(0, 131, 132);
			this.companyLink.LinkClicked += this.OnLinkClicked;
			this.okButton.Anchor = AnchorStyles.Right;
			this.okButton.BackColor = SystemColors.Control;
			this.okButton.DialogResult = DialogResult.None;
			this.okButton.FlatAppearance.BorderColor = Color.Black;
			this.okButton.Font = new Font("Microsoft Sans Serif", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 162);
			this.okButton.ForeColor = SystemColors.ControlText;
			this.okButton.Location = new Point(127, 41);
			this.okButton.Margin = new Padding(4);
			this.okButton.Name = "OkButton";
			this.okButton.Size = new Size(60, 65);
			this.okButton.TabIndex = 0;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = false;
			this.copyrightLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.copyrightLabel.AutoSize = true;
			this.copyrightLabel.Font = new Font("Microsoft Sans Serif", 19f, FontStyle.Regular, GraphicsUnit.Point, 162);
			this.copyrightLabel.Location = new Point(29, 175);
			this.copyrightLabel.Margin = new Padding(45, 0, 17, 0);
			this.copyrightLabel.Name = "CopyrightLabel";
			this.copyrightLabel.Size = new Size(346, 78);
			this.copyrightLabel.TabIndex = 63;
			this.copyrightLabel.Text = "Copyright";
			this.copyrightLabel.TextAlign = ContentAlignment.BottomCenter;
			base.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new SizeF(7f, 8f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = SystemColors.Control;
			base.CancelButton = this.okButton;
			base.ClientSize = new Size(536, 383);
			base.Controls.Add(this.mainPanel);
			base.FormBorderStyle = FormBorderStyle.None;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "GRGh";
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = "About";
			this.mainPanel.ResumeLayout(false);
			this.mainPanel.PerformLayout();
			base.ResumeLayout(false);
		}
	}
}
