/*
 * A Windows Forms control showing a status image in a picture box beside a bordered panel, with
 * one tooltip text shared by the control and both children. The constructor must build the
 * children before any setter runs.
 */
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class StatusIndicator : UserControl
{
    private string tooltipText;
    private double scaleFactor;
    private System.ComponentModel.IContainer components;
    private PictureBox activeShapePictureBox;
    private Panel defaultButtonPanel;
    private ToolTip toolTip;

	internal StatusIndicator()
	{
		InitializeComponent();
	}

	internal double GetScaleFactor()
	{
		return this.scaleFactor;
	}

	private void StoreScaleFactor(double value)
	{
		this.scaleFactor = value;
	}

	internal void SetScaleFactor(double value)
	{
		this.StoreScaleFactor(value);
		this.f();
	}

	internal string GetTooltipText()
	{
		return this.tooltipText;
	}

	internal void SetTooltipText(string value)
	{
		this.tooltipText = value;
		// Each child gets the text too, since a ToolTip shows only for the control under the
		// pointer.
		this.toolTip.SetToolTip(this, this.tooltipText);
		this.toolTip.SetToolTip(this.activeShapePictureBox, this.tooltipText);
		this.toolTip.SetToolTip(this.defaultButtonPanel, this.tooltipText);
	}

	internal void SetStatusImage(bool value)
	{
		if (value)
		{
			this.activeShapePictureBox.Image = (Image)global::SSMSToolsPackFeatures.Properties.Resources.q();
			return;
		}
		this.activeShapePictureBox.Image = (Image)global::SSMSToolsPackFeatures.Properties.Resources.r();
	}

	override protected void Dispose(bool disposing)
	{
		if (disposing)
		{
			// The tooltip was created with components as its container, so this also disposes it.
			if (this.components != null)
			{
				this.components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.activeShapePictureBox = new PictureBox();
		this.defaultButtonPanel = new Panel();
		this.toolTip = new ToolTip(this.components);
		((System.ComponentModel.ISupportInitialize)this.activeShapePictureBox).BeginInit();
		this.SuspendLayout();
		this.activeShapePictureBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.activeShapePictureBox.BackColor = Color.White;
		this.activeShapePictureBox.Location = new Point(8, 8);
		this.activeShapePictureBox.Name = "_ActiveShapePictureBox";
		this.activeShapePictureBox.Size = new Size(22, 22);
		this.activeShapePictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
		this.activeShapePictureBox.TabIndex = 1;
		this.activeShapePictureBox.TabStop = false;
		this.defaultButtonPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.defaultButtonPanel.BackColor = Color.White;
		this.defaultButtonPanel.BorderStyle = BorderStyle.FixedSingle;
		this.defaultButtonPanel.Location = new Point(113, 8);
		this.defaultButtonPanel.Name = "_DefaultButtonPanel";
		this.defaultButtonPanel.Size = new Size(33, 22);
		this.defaultButtonPanel.TabIndex = 8;
		this.AutoScaleMode = AutoScaleMode.None;
		this.BackColor = global::System.Drawing.Color.White; 
		this.CausesValidation = false;
		this.Controls.Add(this.defaultButtonPanel);
		this.Controls.Add(this.activeShapePictureBox);
		this.DoubleBuffered = true;
		this.Name = "UC_ColorOptionRow";
		this.Size = new Size(107, 264);
		((System.ComponentModel.ISupportInitialize)this.activeShapePictureBox).EndInit();
		this.ResumeLayout(false);
	}
}
