/*
 * A WinForms slider that holds a value from 0 to 1 and reports changes through ValueChanged,
 * passing the value together with the current Mode. In modes other than 2, pressing on the inner
 * panel starts a drag, MouseMove tracks the marker and the value live, and MouseUp sets the final
 * value and raises the event. Paint then fills white left of the marker and a coloured band to its
 * right. In mode 2 nothing is drawn: clicks step through the preset list in a loop and swap the
 * panel's background image.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class ImageSlider : UserControl
{
	private bool isDragging;

	private int markerPosition;

	private IList<double> values;

	private int valueIndex;

	private bool isMouseOver;

	private IContainer components;

	private Panel imagePanel;

	private ToolTip toolTip;

	internal event EventHandler<SampleArgs> ValueChanged;

	internal ImageSlider()
	{
		this.InitializeComponent();
		this.LoadPresets();
		this.isDragging = false;
		this.markerPosition = Convert.ToInt32(this.imagePanel.Width * this.Value);
		this.Mode = 1;
	}

	internal double Value { get; private set; }

	internal int Mode { get; set; }

	internal void SetValue(double value)
	{
		// Clamps the input, so 1.4 becomes 1.0 and -0.2 becomes 0.0; unlike the mouse handlers,
		// SetValue never raises ValueChanged.
		this.Value = Math.Min(Math.Max(value, 0.0), 1.0);
		this.UpdateToolTip();
		this.markerPosition = Convert.ToInt32(this.Value * this.imagePanel.Width);
		if (this.Mode == 2)
		{
			this.imagePanel.BackgroundImage = ValueFormatter.GetPresetImage(this.Value);
		}
		this.Refresh();
	}

	private void UpdateToolTip()
	{
		if (this.Mode == 2)
		{
			this.toolTip.SetToolTip(this.imagePanel, ValueFormatter.FormatPreset(this.Value));
		}
		else if (this.Mode == 1)
		{
			this.toolTip.SetToolTip(this.imagePanel, "Main hue: " + ValueFormatter.FormatScaled(this.Value));
		}
		else if (this.Mode == 3)
		{
			this.toolTip.SetToolTip(this.imagePanel, "Contrast: " + ValueFormatter.FormatScaled(this.Value));
		}
	}

	private void OnValueChanged()
	{
		this.UpdateToolTip();
		this.ValueChanged?.Invoke(this, new SampleArgs(this.Value, this.Mode));
	}

	private void Panel_MouseDown(object sender, MouseEventArgs e)
	{
		if (this.Mode == 2)
		{
			if (e.Button == MouseButtons.Left)
			{
				// Left click moves forward and right click moves back, both wrapping around; with
				// four presets, index 3 goes to 0 and index 0 goes back to 3.
				if (this.valueIndex == this.values.Count - 1)
				{
					this.valueIndex = 0;
				}
				else
				{
					this.valueIndex++;
				}
			}
			else if (e.Button == MouseButtons.Right)
			{
				if (this.valueIndex == 0)
				{
					this.valueIndex = this.values.Count - 1;
				}
				else
				{
					this.valueIndex--;
				}
			}
			// Any other button leaves the index unchanged, but the preset is still reapplied and
			// the event still fires.
			this.Value = this.values[this.valueIndex];
			this.imagePanel.BackgroundImage = ValueFormatter.GetPresetImage(this.Value);
			this.OnValueChanged();
		}
		else
		{
			this.imagePanel.BackgroundImage = null;
			this.isDragging = true;
			// Only the marker moves here; Value and the event wait for MouseMove and MouseUp.
			this.markerPosition = e.X;
			this.Refresh();
		}
	}

	private void Panel_MouseUp(object sender, MouseEventArgs e)
	{
		this.isDragging = false;
		if (this.Mode == 2)
		{
			return;
		}
		Panel panel = sender as Panel;
		this.markerPosition = Math.Min(Math.Max(e.X, 0), panel.Width - 1);
		// MouseUp clamps e.X to the panel as MouseMove does, so releasing outside the panel keeps
		// the value between 0 and 1.
		this.Value = this.markerPosition * 1.0 / panel.Width;
		this.Refresh();
		this.OnValueChanged();
	}

	private void Panel_MouseMove(object sender, MouseEventArgs e)
	{
		// Movement counts only after a MouseDown outside mode 2 has started a drag.
		if (!this.isDragging || this.Mode == 2)
		{
			return;
		}
		Panel panel = sender as Panel;
		if (e.X < 0)
		{
			this.markerPosition = 0;
		}
		else if (e.X > panel.Width - 1)
		{
			this.markerPosition = panel.Width - 1;
		}
		else
		{
			this.markerPosition = e.X;
		}
		// Dividing by Width rather than Width - 1 means the last pixel of an 85-pixel panel gives
		// 84/85 ≈ 0.988, so a drag never reaches 1.0.
		this.Value = this.markerPosition * 1.0 / panel.Width;
		this.Refresh();
	}

	private void Panel_Paint(object sender, PaintEventArgs e)
	{
		if (this.Mode == 2)
		{
			return;
		}
		Panel panel = sender as Panel;
		Brush brush = Brushes.DarkRed;
		// The band is dark green below 0.25, dark orange from 0.25 up to 0.5, and dark red from
		// 0.5 up.
		if (this.Value < 0.25)
		{
			brush = Brushes.DarkGreen;
		}
		else if (this.Value >= 0.25 && this.Value < 0.5)
		{
			brush = Brushes.DarkOrange;
		}
		Rectangle rect = new Rectangle(0, 0, this.markerPosition, panel.Height);
		Rectangle rect2 = new Rectangle(this.markerPosition, 0, panel.Width - this.markerPosition, panel.Height);
		e.Graphics.FillRectangle(Brushes.White, rect);
		e.Graphics.FillRectangle(brush, rect2);
		if (this.isMouseOver)
		{
			Rectangle rect3 = new Rectangle(this.markerPosition, 0, 1, panel.Height);
			brush = Brushes.Black;
			// At 1.0 the marker sits at x = Width, outside the panel, so the line is drawn at
			// Width - 3 (82 for 85 pixels) to keep it visible.
			if (this.Value >= 1.0)
			{
				rect3 = new Rectangle(panel.Width - 3, 0, 1, panel.Height);
			}
			e.Graphics.FillRectangle(brush, rect3);
		}
	}

	private void Panel_MouseEnter(object sender, EventArgs e)
	{
		this.isMouseOver = true;
		this.Refresh();
	}

	private void Panel_MouseLeave(object sender, EventArgs e)
	{
		this.isMouseOver = false;
		this.Refresh();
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
	/// The panel fills the control and receives every mouse and paint event, so all handlers above
	/// read its size and coordinates.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new Container();
		this.imagePanel = new Panel();
		this.toolTip = new ToolTip(this.components);
		this.SuspendLayout();
		this.imagePanel.BackColor = Color.White;
		this.imagePanel.BorderStyle = BorderStyle.FixedSingle;
		this.imagePanel.Dock = DockStyle.Fill;
		this.imagePanel.Location = new Point(0, 0);
		this.imagePanel.Name = "imgMainHue";
		this.imagePanel.Size = new Size(85, 8);
		this.imagePanel.TabIndex = 1;
		this.imagePanel.MouseLeave += this.Panel_MouseLeave;
		this.imagePanel.Paint += this.Panel_Paint;
		this.imagePanel.MouseMove += this.Panel_MouseMove;
		this.imagePanel.MouseDown += this.Panel_MouseDown;
		this.imagePanel.MouseUp += this.Panel_MouseUp;
		this.imagePanel.MouseEnter += this.Panel_MouseEnter;
		this.toolTip.AutoPopDelay = 5000;
		this.toolTip.InitialDelay = 500;
		this.toolTip.ReshowDelay = 10;
		this.AutoScaleDimensions = new SizeF(6f, 12f);
		this.AutoScaleMode = AutoScaleMode.Font;
		this.BackColor = Color.White;
		this.Controls.Add(this.imagePanel);
		this.DoubleBuffered = true;
		this.Name = "WpfAlphaRegenerator SliderControl WinForms";
		this.Size = new Size(85, 8);
		this.ResumeLayout(performLayout: false);
	}
}
