/*
 * A horizontal bar control that holds one double value and a display mode, and reports changes to
 * subscribers through MeasurementArgs. In the mode equal to ResourceTables.GetInt(4), mouse clicks
 * step through a list of preset values and the panel shows an image built from the value. In the
 * other modes, pressing, dragging and releasing the mouse moves a thumb whose x position is scaled
 * into the value, and Paint draws the bar. All mouse and paint handlers are attached to
 * panelContainer, so their sender is that panel.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using SSMSToolsPack.Logging;

internal sealed partial class ValueBar : UserControl
{

  private bool m_bDraggingThumb;
  private int m_iThumbCurrentX;
  /// <summary>
  /// Preset values that mouse clicks step through in the image mode; m_iSelectedColorIndex is the
  /// current position in it.
  /// </summary>
  private IList<double> m_ShadesList;
  private int m_iSelectedColorIndex;
  private bool m_bMouseOverControl;
  /// <summary>
  /// Kept private and reached only through AddValueChanged and RemoveValueChanged; it is raised
  /// after mouse input, never by SetValueClamped.
  /// </summary>
  private event EventHandler<MeasurementArgs> m_ColorSelectedEvent;
  private double m_dCurrentColor;
  /// <summary>
  /// Starts at 1 from the constructor; only modes 1 and 3 get a numeric tooltip.
  /// </summary>
  private int m_iDisplayMode;
  private IContainer components;
  private Panel panelContainer;
  private ToolTip colorRangePicker_ToolTip;

  [Timing(RuntimeName = "ColorRangePicker.es", Category = "Time", Name = "Method--Constructor")]
  internal ValueBar()
  {
    InitializeComponent();
    InitializeShades();
    m_bDraggingThumb = false;
    // The thumb position is the panel width times the current value, and it is computed before the
    // display mode is set.
    m_iThumbCurrentX = Convert.ToInt32(panelContainer.Width * GetValue());
    SetDisplayMode(1);
  }

  [Timing(RuntimeName = "ColorRangePicker.es", Category = "Time", Name = "Method--Add Value Changed")]
  internal void AddValueChanged(EventHandler<MeasurementArgs> handler)
  {
    m_ColorSelectedEvent += handler;
  }

  [Timing(RuntimeName = "ColorRangePicker.es", Category = "Time", Name = "Method--Remove Value Changed")]
  internal void RemoveValueChanged(EventHandler<MeasurementArgs> handler)
  {
    m_ColorSelectedEvent -= handler;
  }

  [Timing(RuntimeName = "ColorRangePicker.es", Category = "Time", Name = "Method--Get Color Alpha Scale Value")]
  internal double GetValue()
  {
    return m_dCurrentColor;
  }

  [Timing(RuntimeName = "ColorRangePicker.es", Category = "Time", Name = "Method--Set Color Alpha Scale Value")]
  private void SetColorAlphaScaleValue(double value)
  {
    m_dCurrentColor = value;
  }

  [Timing(RuntimeName = "ColorRangePicker.es", Category = "Time", Name = "Method--Get Color Shade Mode")]
  internal int GetDisplayMode()
  {
    return m_iDisplayMode;
  }

  [Timing(RuntimeName = "ColorRangePicker.es", Category = "Time", Name = "Method--Set Color Shade Mode")]
  internal void SetDisplayMode(int index)
  {
    m_iDisplayMode = index;
  }

  [Timing(RuntimeName = "ColorRangePicker.es", Category = "Time", Name = "Method--Select Color Aplha Value")]
  internal void SetValueClamped(double value)
  {
    // Limits the value to the range from GetDouble(2) to GetDouble(7): a value below the lower
    // bound becomes GetDouble(2), and one above the upper bound becomes GetDouble(7).
    SetColorAlphaScaleValue(Math.Min(Math.Max(value, ResourceTables.GetDouble(2)), ResourceTables.GetDouble(7)));
    colorRangePicker_BuildToolTip();
    // The thumb follows the clamped value, so with a panel 200 pixels wide a value of 0.25 puts it
    // at x = 50.
    m_iThumbCurrentX = Convert.ToInt32(GetValue() * panelContainer.Width);

    if (GetDisplayMode() == ResourceTables.GetInt(4))
    {
      panelContainer.BackgroundImage = DoubleFormatter.CreateColorImage(GetValue());
    }

    // No change event is raised here, so setting the value from code does not notify subscribers.
    this.Refresh();
  }

  [Timing(RuntimeName = "ColorRangePicker.es", Category = "Time", Name = "Method--Build ToolTip")]
  private void colorRangePicker_BuildToolTip()
  {

    // The tooltip text depends on the mode; in any mode other than the image mode, 1 or 3, the
    // existing tooltip is left as it is.
    if (GetDisplayMode() == ResourceTables.GetInt(4))
    {
      colorRangePicker_ToolTip.SetToolTip(panelContainer, DoubleFormatter.FormatColorName(GetValue()));
      return;
    }

    if (GetDisplayMode() == 1)
    {
      colorRangePicker_ToolTip.SetToolTip(panelContainer, $"Fade - G to R: {DoubleFormatter.FormatDouble(GetValue())}");
      return;
    }
    if (GetDisplayMode() == 3)
    {
        colorRangePicker_ToolTip.SetToolTip(panelContainer, $"Fade - R to G: {DoubleFormatter.FormatDouble(GetValue())}");
    }
  }

  [Timing(RuntimeName = "ColorRangePicker.es", Category = "Time", Name = "Control Raise Event")]
  private void ColorRangePicker_RaiseEvent()
  {
    colorRangePicker_BuildToolTip();

    MeasurementArgs e = new MeasurementArgs(GetValue(), GetDisplayMode());

    // The null-conditional call makes raising with no subscribers a no-op.
    m_ColorSelectedEvent?.Invoke(this, e);
  }

  [Timing(RuntimeName = "ColorRangePicker.es", Category = "Time", Name = "Event--Mouse button down and control clicked")]
  private void ColorRangePicker_MouseDown(object sender, MouseEventArgs e)
  {
    if (GetDisplayMode() == ResourceTables.GetInt(4))
    {
      // The raw button value is compared with two table entries: one steps forward and the other
      // steps back, and both wrap around the list.
      if ((int)e.Button == ResourceTables.GetInt(215))
      {
        // Wraps from the last entry back to the first, so with 5 shades index 4 becomes 0.
        if (m_iSelectedColorIndex == m_ShadesList.Count - 1)
        {
          m_iSelectedColorIndex = 0;
        }
        else
        {
          m_iSelectedColorIndex = m_iSelectedColorIndex + 1;
        }
      }
      else if ((int)e.Button == ResourceTables.GetInt(353))
      {
        if (m_iSelectedColorIndex == 0)
        {
          m_iSelectedColorIndex = m_ShadesList.Count - 1;
        }
        else
        {
          m_iSelectedColorIndex = m_iSelectedColorIndex - 1;
        }
      }

      // This runs for any button, so a button matching neither entry reapplies the current shade
      // and still raises the event.
      SetColorAlphaScaleValue(m_ShadesList[m_iSelectedColorIndex]);
      panelContainer.BackgroundImage = DoubleFormatter.CreateColorImage(GetValue());
      ColorRangePicker_RaiseEvent();
      return;
    }

    // Outside the image mode, pressing clears the image and starts a drag at the pressed x; the
    // value is not changed until the mouse moves or is released.
    panelContainer.BackgroundImage = null;
    m_bDraggingThumb = true;
    m_iThumbCurrentX = e.X;

    this.Refresh();
  }

  [Timing(RuntimeName = "ColorRangePicker.es", Category = "Time", Name = "Event--MouseUp")]
  private void ColorRangePicker_MouseUp(object sender, MouseEventArgs e)
  {
    // Dragging ends in every mode, so a later move does nothing until the next press.
    m_bDraggingThumb = false;

    if (GetDisplayMode() == ResourceTables.GetInt(4))
    {
      return;
    }

    // The release x is kept between 0 and the full width, whereas MouseMove keeps it at most width
    // minus 1.
    m_iThumbCurrentX = Math.Max(0, Math.Min(e.X, panelContainer.Width));

    Panel pColorAlpha = sender as Panel;

    // Uses the release position, kept inside the panel, scaled by GetDouble(7) over the panel width, and then raises
    // the change event.
    SetColorAlphaScaleValue(m_iThumbCurrentX * ResourceTables.GetDouble(7) / pColorAlpha.Width);

    this.Refresh();

    ColorRangePicker_RaiseEvent();
  }

  [Timing(RuntimeName = "ColorRangePicker.es", Category = "Time", Name = "Event--Mouse Move and Dragging")]
  private void ColorRangePicker_MouseMove(object sender, MouseEventArgs e)
  {
    // Moves are ignored unless a press started a drag outside the image mode.
    if (!m_bDraggingThumb || GetDisplayMode() == ResourceTables.GetInt(4))
    {
      return;
    }

    Panel pColorAlpha = sender as Panel;
    int iWidth = pColorAlpha.Width;

    // The value is computed from the thumb x stored by the previous event, and this event's x is
    // stored only afterwards; MouseUp sets the final value from the release point.
    SetColorAlphaScaleValue(m_iThumbCurrentX * ResourceTables.GetDouble(7) / iWidth);

    // Keeps the thumb inside the panel: with a width of 200, an x of 250 gives 199 and an x of -5
    // gives 0.
    if (e.X < 0)
    {
      m_iThumbCurrentX = 0;
    }
    else
    {
      if (e.X > iWidth - 1)
      {
        m_iThumbCurrentX = iWidth - 1;
      }
      else
      {
        m_iThumbCurrentX = e.X;
      }
    }


    this.Refresh();
  }

  [Timing(RuntimeName = "ColorRangePicker.es", Category = "Time", Name = "Event--Paint")]
  private void ColorRangePicker_Paint(object sender, PaintEventArgs e)
  {
    // In the image mode nothing is drawn, so the background image shows instead.
    if (GetDisplayMode() == ResourceTables.GetInt(4))
    {
      return;
    }

    Panel pColorAlpha = sender as Panel;

    // The colour is chosen by the value: dark green below GetDouble(6), dark orange from
    // GetDouble(6) up to GetDouble(3), and dark red otherwise.
    Brush HighLightColor = Brushes.DarkRed;
    if (GetValue() < ResourceTables.GetDouble(6))
    {
      HighLightColor = Brushes.DarkGreen;
    }
    else if (GetValue() >= ResourceTables.GetDouble(6) && GetValue() < ResourceTables.GetDouble(3))
    {
      HighLightColor = Brushes.DarkOrange;
    }

    // The area left of the thumb is white and the area from the thumb to the right edge is filled
    // with the chosen colour.
    Rectangle rectBack = new Rectangle(0, 0, m_iThumbCurrentX, pColorAlpha.Height);
    Rectangle rectFront = new Rectangle(m_iThumbCurrentX, 0, pColorAlpha.Width - m_iThumbCurrentX, pColorAlpha.Height);
    e.Graphics.FillRectangle(Brushes.White, rectBack);
    e.Graphics.FillRectangle(HighLightColor, rectFront);

    // While the pointer is over the panel, a 1-pixel black line marks the thumb; at or above
    // GetDouble(7) it is drawn 3 pixels from the right edge.
    if (m_bMouseOverControl)
    {
      Rectangle rectMark = new Rectangle(m_iThumbCurrentX, 0, 1, pColorAlpha.Height);
      HighLightColor = Brushes.Black;
      if (GetValue() >= ResourceTables.GetDouble(7))
      {
        rectMark = new Rectangle(pColorAlpha.Width - 3, 0, 1, pColorAlpha.Height);
      }
      e.Graphics.FillRectangle(HighLightColor, rectMark);
    }
  }

  [Timing(RuntimeName = "ColorRangePicker.es", Category = "Time", Name = "Event--When Shown")]
  private void ColorRangePicker_MouseEnter(object sender, EventArgs e)
  {
    // Repainting at once makes the thumb marker appear as the pointer enters.
    m_bMouseOverControl = true;
    this.Refresh();
  }

  [Timing(RuntimeName = "ColorRangePicker.es", Category = "Time", Name = "Event--CheckBox Bring Back Control")]
  private void ColorRangePicker_MouseLeave(object sender, EventArgs e)
  {
    m_bMouseOverControl = false;
    this.Refresh();
  }

  protected override void Dispose(bool disposing)
  {
    // components owns the tooltip, so disposing it also releases the tooltip.
    if (disposing && (components != null))
    {
      components.Dispose();
    }
    base.Dispose(disposing);
  }

  [Timing(RuntimeName = "ColorRangePicker.es", Category = "Time", Name = "Method--Initialize Component")]
  private void InitializeComponent()
  {
    this.components = new System.ComponentModel.Container();
    this.panelContainer = new System.Windows.Forms.Panel();
    this.colorRangePicker_ToolTip = new System.Windows.Forms.ToolTip(this.components);
    this.SuspendLayout();
    // 
    // panelContainer
    // 
    this.panelContainer.BackColor = System.Drawing.Color.White;
    this.panelContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
    this.panelContainer.Dock = System.Windows.Forms.DockStyle.Fill;
    this.panelContainer.Location = new System.Drawing.Point(0, 0);
    this.panelContainer.Name = "panelContainer";
    this.panelContainer.Size = new System.Drawing.Size(ResourceTables.GetInt(100), 8);
    this.panelContainer.TabIndex = 1;
    this.panelContainer.MouseLeave += new System.EventHandler(this.ColorRangePicker_MouseLeave);
    this.panelContainer.Paint += new System.Windows.Forms.PaintEventHandler(this.ColorRangePicker_Paint);
    this.panelContainer.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ColorRangePicker_MouseMove);
    this.panelContainer.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ColorRangePicker_MouseDown);
    this.panelContainer.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ColorRangePicker_MouseUp);
    this.panelContainer.MouseEnter += new System.EventHandler(this.ColorRangePicker_MouseEnter);
    // 
    // colorRangePicker_ToolTip
    // 
    this.colorRangePicker_ToolTip.AutoPopDelay = ResourceTables.GetInt(340);
    this.colorRangePicker_ToolTip.InitialDelay = ResourceTables.GetInt(341);
    this.colorRangePicker_ToolTip.ReshowDelay = ResourceTables.GetInt(66);
    // 
    // ValueBar
    // 
    this.AutoScaleDimensions = new System.Drawing.SizeF(ResourceTables.GetFloat(7), ResourceTables.GetFloat(8));
    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
    this.BackColor = System.Drawing.Color.White;
    this.Controls.Add(this.panelContainer);
    this.DoubleBuffered = true;
    this.Name = "ColorRangePicker";
    this.Size = new System.Drawing.Size(ResourceTables.GetInt(100), 8);
    this.ResumeLayout(false);

  }
}
