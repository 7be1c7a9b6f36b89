/*
 * Draws a tab header whose background and border depend on the edge it is docked to, with one
 * child label for the tab text. The fill color comes from GetBackColor, which prefers a non-empty
 * accent color over the stored back color. The setters only store values, so a repaint must follow
 * before a change shows. Each background paint also resizes the label font in pixels from the
 * label's height and copies the fill color onto the label. A size change forces an immediate
 * Refresh.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualStudio.PlatformUI.Shell.Controls;

internal sealed class TabHeaderControl : UserControl
{
	/// <summary>
	/// Starts as Color.Empty, so with no accent color set, GetBackColor returns Empty.
	/// </summary>
	private Color backColor = Color.Empty;

	private bool hideBorder;

	private GroupControlTabItem tabItem;

	private bool active;

	private Color accentColor;

	private IContainer components;

	private Label tabLabel;

	public GroupControlTabItem GetTabItem()
	{
		return tabItem;
	}

	public void SetTabItem(GroupControlTabItem value)
	{
		tabItem = value;
	}

	public bool GetActive()
	{
		return active;
	}

	public void SetActive(bool value)
	{
		active = value;
	}

	public TabHeaderControl(bool hideBorder)
	{
		InitializeComponent();
		this.hideBorder = hideBorder;
		SetStyle(ControlStyles.DoubleBuffer, value: true);
		SetStyle(ControlStyles.OptimizedDoubleBuffer, value: true);
		SetStyle(ControlStyles.ResizeRedraw, value: true);
		SetStyle(ControlStyles.UserPaint, value: true);
		// The label is 33 high from InitializeComponent, so this gives 33 points; 5 is the floor.
		// The first background paint replaces it with a pixel-sized font.
		int fontSize = tabLabel.Height;
		if (fontSize <= 0)
		{
			fontSize = 5;
		}
		tabLabel.Font = new Font(tabLabel.Font.Name, Convert.ToSingle(fontSize * 1.0));
		tabLabel.BackColor = GetBackColor();
	}

	public Color GetBackColor()
	{
		// Accent wins whenever set; for example, accent Red with back Blue gives Red.
		return (GetAccentColor() != Color.Empty) ? GetAccentColor() : backColor;
	}

	public void SetBackColor(Color value)
	{
		backColor = value;
	}

	public Color GetAccentColor()
	{
		return accentColor;
	}

	public void SetAccentColor(Color value)
	{
		accentColor = value;
	}

	protected override void OnPaintBackground(PaintEventArgs e)
	{
		// Height 33 gives 24.75 px; height 0 is raised to 5, giving 3.75 px. The font is rebuilt
		// only when unit or size differs, so an unchanged paint allocates no new Font.
		float fontSize = Convert.ToSingle(Math.Max(5, tabLabel.Height) * 0.75);
		if (tabLabel.Font.Unit != GraphicsUnit.Pixel || (tabLabel.Font.Unit == GraphicsUnit.Pixel && tabLabel.Font.Size != fontSize))
		{
			tabLabel.Font = new Font(tabLabel.Font.Name, fontSize, GraphicsUnit.Pixel);
		}
		if (tabLabel.BackColor != GetBackColor())
		{
			tabLabel.BackColor = GetBackColor();
		}
		if (Dock == DockStyle.Top)
		{
			tabLabel.Visible = true;
			if (hideBorder)
			{
				// Each branch fills the whole client area with the system control color, then
				// paints the tab color over a shifted rectangle. Starting one row above the top
				// and two rows shorter leaves the bottom rows in the control color.
				Rectangle rectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y - 1, ClientRectangle.Width, ClientRectangle.Height - 2);
				using (Brush brush = new SolidBrush(SystemColors.Control))
				{
					e.Graphics.FillRectangle(brush, ClientRectangle);
				}
				using (Brush brush = new SolidBrush(GetBackColor()))
				{
					e.Graphics.FillRectangle(brush, rectangle);
				}
			}
			else
			{
				Rectangle rectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y - 1, ClientRectangle.Width - 1, ClientRectangle.Height - 2);
				using (Brush brush = new SolidBrush(SystemColors.Control))
				{
					e.Graphics.FillRectangle(brush, ClientRectangle);
				}
				using (Brush brush = new SolidBrush(GetBackColor()))
				{
					e.Graphics.FillRectangle(brush, rectangle);
				}
				using (Pen pen = new Pen(SystemColors.ControlDark))
				{
					e.Graphics.DrawLine(pen, ClientRectangle.Left, ClientRectangle.Bottom - 1, ClientRectangle.Right, ClientRectangle.Bottom - 1);
					// The outline's top edge sits above the client area, so only its sides and
					// bottom appear.
					e.Graphics.DrawRectangle(pen, ClientRectangle.X, ClientRectangle.Y - 1, ClientRectangle.Width - 1, ClientRectangle.Height - 2);
				}
			}
		}
		else if (Dock == DockStyle.Bottom)
		{
			tabLabel.Visible = false;
			Rectangle rectangle = new Rectangle(ClientRectangle.X, ClientRectangle.Y + 1, ClientRectangle.Width - 1, ClientRectangle.Height);
			using (Brush brush = new SolidBrush(SystemColors.Control))
			{
				e.Graphics.FillRectangle(brush, ClientRectangle);
			}
			using (Brush brush = new SolidBrush(GetBackColor()))
			{
				e.Graphics.FillRectangle(brush, rectangle);
			}
			using (Pen pen = new Pen(SystemColors.ControlDark))
			{
				e.Graphics.DrawRectangle(pen, ClientRectangle.X, ClientRectangle.Y + 1, ClientRectangle.Width - 2, ClientRectangle.Height - 1);
			}
			e.Graphics.DrawLine(Pens.White, ClientRectangle.X, ClientRectangle.Bottom - 1, ClientRectangle.Width - 2, ClientRectangle.Bottom - 1);
		}
		else if (Dock == DockStyle.Fill)
		{
			tabLabel.Visible = false;
			Rectangle rectangle = new Rectangle(ClientRectangle.X + 2, ClientRectangle.Y + 2, ClientRectangle.Width - 1, ClientRectangle.Height - 1);
			using (Brush brush = new SolidBrush(SystemColors.Control))
			{
				e.Graphics.FillRectangle(brush, ClientRectangle);
			}
			using (Brush brush = new SolidBrush(GetBackColor()))
			{
				e.Graphics.FillRectangle(brush, rectangle);
			}
			using (Pen pen = new Pen(SystemColors.ControlDark))
			{
				e.Graphics.DrawRectangle(pen, ClientRectangle.X + 1, ClientRectangle.Y + 1, ClientRectangle.Width - 2, ClientRectangle.Height - 2);
			}
			e.Graphics.DrawLine(Pens.White, ClientRectangle.X + 1, ClientRectangle.Bottom - 1, ClientRectangle.Width - 1, ClientRectangle.Bottom - 1);
		}
		else
		{
			// Any other dock value fills everything with the tab color and draws no border.
			tabLabel.Visible = true;
			using (Brush brush = new SolidBrush(GetBackColor()))
			{
				e.Graphics.FillRectangle(brush, ClientRectangle);
			}
		}
	}

	public void ApplyLabelStyle(string text, Color color)
	{
		tabLabel.Text = text;
		tabLabel.ForeColor = color;
	}

	private void HandleSizeChanged(object sender, EventArgs e)
	{
		// Refresh repaints synchronously, so the font and label color are recomputed for the new
		// size.
		Refresh();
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
	/// The label is anchored only to the top, so resizing keeps its horizontal position
	/// proportional.
	/// </summary>
	private void InitializeComponent()
	{
		tabLabel = new Label();
		this.SuspendLayout();
		tabLabel.Anchor = AnchorStyles.Top;
		tabLabel.FlatStyle = FlatStyle.Flat;
		tabLabel.Location = new System.Drawing.Point(31, -1);
		tabLabel.Margin = new Padding(0);
		tabLabel.Name = "httTabLabel";
		tabLabel.Size = new Size(32, 33);
		tabLabel.TabIndex = 0;
		Controls.Add(tabLabel);
		DoubleBuffered = true;
		Name = "httTabLabel";
		Size = new Size(34, 35);
		SizeChanged += HandleSizeChanged;
		this.ResumeLayout(performLayout: false);
	}
}
