/*
 * Shows a small white control with an info icon and a bordered panel that share one tooltip text.
 * The icon switches between active and inactive images, and a stored width can be updated before
 * the layout is refreshed.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class InfoTipControl : UserControl
{
	private string tipText;
	private double tipWidth;
	private IContainer components;
	private PictureBox picImage;
	private Panel pnlColor;
	private ToolTip tipToolTip;

	internal InfoTipControl()
	{
		this.InitializeComponent();
	}

	internal double GetTipWidth()
	{
		return this.tipWidth;
	}

	private void SetTipWidth(double a)
	{
		this.tipWidth = a;
	}

	internal void UpdateWidth(double a)
	{
		this.SetTipWidth(a);
		this.RefreshLayout();
	}

	protected override void Dispose(bool a)
	{
		if (a && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(a);
	}

	internal string GetTipText()
	{
		return this.tipText;
	}

	internal void SetTipText(string a)
	{
		this.tipText = a;
		// The same text is attached to the icon, the panel and the control itself, so hovering
		// over any of them shows it.
		this.tipToolTip.SetToolTip(this.picImage, this.tipText);
		this.tipToolTip.SetToolTip(this.pnlColor, this.tipText);
		this.tipToolTip.SetToolTip(this, this.tipText);
	}

	internal void SetIconState(bool a)
	{
		if (a)
		{
			this.picImage.Image = SSMSToolsPackFeatures.Properties.Resources.InfoIconActive;
		}
		else
		{
			this.picImage.Image = SSMSToolsPackFeatures.Properties.Resources.InfoIconInactive;
		}
	}

	private void InitializeComponent()
	{
		this.components = new Container();
		this.picImage = new PictureBox();
		this.pnlColor = new Panel();
		this.tipToolTip = new ToolTip(this.components);
		((ISupportInitialize)this.picImage).BeginInit();
		this.SuspendLayout();
		this.picImage.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
		this.picImage.BackColor = Color.White;
		this.picImage.Location = new Point(17, 17);
		this.picImage.Name = "picImage";
		this.picImage.Size = new Size(28, 28);
		this.picImage.SizeMode = PictureBoxSizeMode.StretchImage;
		this.picImage.TabIndex = 1;
		this.picImage.TabStop = false;
		this.pnlColor.Anchor = (AnchorStyles.Left | AnchorStyles.Top);
		this.pnlColor.BackColor = Color.White;
		this.pnlColor.BorderStyle = BorderStyle.FixedSingle;
		this.pnlColor.Location = new Point(117, 17);
		this.pnlColor.Name = "pnlColor";
		this.pnlColor.Size = new Size(38, 28);
		this.pnlColor.TabIndex = 17;
		this.AutoScaleMode = AutoScaleMode.None;
		this.BackColor = Color.White;
		this.CausesValidation = false;
		this.Controls.Add(this.pnlColor);
		this.Controls.Add(this.picImage);
		this.DoubleBuffered = true;
		this.Name = "BackgroundControl";
		this.Size = new Size(111, 263);
		((ISupportInitialize)this.picImage).EndInit();
		this.ResumeLayout(false);
	}
}
