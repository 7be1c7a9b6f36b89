/*
 * A white, double-buffered user control that shows a 22x22 picture box and a bordered panel, both
 * anchored bottom-left, with one tooltip text shared across the picture, the panel and the control
 * itself. ApplyValue stores a numeric value before calling f, and a flag picks one of two bitmaps.
 */
using SSMSToolsPackFeatures.Properties;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Security.Permissions;
using System.Windows.Forms;

namespace SSMSToolsPackFeatures
{
	internal sealed partial class ImageTooltipControl : UserControl
	{
		private string tooltipText;
		private double value;
		private IContainer components;
		private PictureBox pictureBox;
		private Panel innerPanel;
		private ToolTip toolTip;

		internal ImageTooltipControl()
		{
			
			this.InitializeComponent();
		}

		internal double GetValue()
		{
			
			return this.value;
		}

		private void SetValue(double a)
		{
			
			this.value = a;
		}

		internal void ApplyValue(double a)
		{
			
			this.SetValue(a);
			this.f();
		}

		internal string GetTooltipText()
		{
			
			return this.tooltipText;
		}

		internal void SetTooltipText(string a)
		{
			
			this.tooltipText = a;
			// A ToolTip binds text per control, so registering it on all three shows it wherever
			// the pointer rests.
			this.toolTip.SetToolTip(this.pictureBox, this.tooltipText);
			this.toolTip.SetToolTip(this.innerPanel, this.tooltipText);
			this.toolTip.SetToolTip(this, this.tooltipText);
		}

		internal void SetPictureImage(bool a)
		{
			
			if (a)
			{
				this.pictureBox.Image = Resources.LoadBitmap16();
				return;
			}
			this.pictureBox.Image = Resources.LoadBitmap17();
		}

		protected override void Dispose(bool disposing)
		{
			// The tooltip was built with components as its container, so disposing components also
			// disposes the tooltip.
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			
			this.components = new Container();
			this.toolTip = new ToolTip(this.components);
			this.pictureBox = new PictureBox();
			this.innerPanel = new Panel();
		    ((ISupportInitialize)pictureBox).BeginInit();
			this.SuspendLayout();
			this.AutoScaleMode = AutoScaleMode.None;
			this.BackColor = Color.White;
			this.pictureBox.BackColor = Color.White;
			this.pictureBox.Location = new Point(8, 8);
			this.pictureBox.Name = "pb1";
			this.pictureBox.Size = new Size(22, 22);
			this.pictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
			this.pictureBox.TabIndex = 1;
			this.pictureBox.TabStop = false;
			this.pictureBox.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.innerPanel.Location = new Point(113, 8);
			this.innerPanel.Name = "panInner";
			this.innerPanel.Size = new Size(33, 22);
			this.innerPanel.TabIndex = 8;
			this.innerPanel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			this.innerPanel.BackColor = Color.White;
			this.innerPanel.BorderStyle = BorderStyle.FixedSingle;
			this.Controls.Add(this.innerPanel);
			this.Controls.Add(this.pictureBox);
			this.CausesValidation = false;
			this.DoubleBuffered = true;
			this.Name = "TabItemControl";
			this.Size = new Size(107, 264);
		    ((ISupportInitialize)pictureBox).EndInit();
			this.ResumeLayout(false);
		}
	}
}
