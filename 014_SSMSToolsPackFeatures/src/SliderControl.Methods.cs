/*
 * Implements a horizontal slider drawn on one docked panel, whose mouse handlers turn pointer
 * positions into a value and report it through a ValueChanged delegate. In modes other than 2 the
 * user drags a marker: the pixel position is clamped to the panel, scaled by an upper bound from
 * ResourceLookup, and painted as a white area left of the marker and a colored area right of it.
 * In mode 2, clicks step through a preset list instead, and a background image stands in for the
 * painted bar. Every handler reads the value, marker position and mode, and UpdateValue sets them
 * from calling code.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

internal sealed partial class SliderControl : UserControl
{
    private bool isDragging;
    /// <summary>
    /// Pixel x of the marker inside the panel, kept in step with currentValue by scaling against
    /// the panel width.
    /// </summary>
    private int markerPosition;
    /// <summary>
    /// Together with presetIndex, read only by the mode 2 click handling.
    /// </summary>
    private IList<double> presets;
    private int presetIndex;
    private bool isHovering;
    /// <summary>
    /// Combined delegate of all subscribers, swapped atomically by AddValueChanged and
    /// RemoveValueChanged.
    /// </summary>
    private EventHandler<ValueChangedArgs> valueChanged;
    private double currentValue;
    private int mode;
    private IContainer components;
    private Panel panel;
    private ToolTip toolTip;

    internal SliderControl()
        : base()
    {
        // Must run before the marker position is computed, because that reads the panel width; the
        // control then starts in mode 1, the drag mode.
        this.InitializeComponent();
        this.InitializePresets();
        this.isDragging = false;
        this.markerPosition = Convert.ToInt32(this.panel.Width * this.GetValue());
        this.SetMode(1);
    }

    internal void AddValueChanged(EventHandler<ValueChangedArgs> handler)
    {
        EventHandler<ValueChangedArgs> current = this.valueChanged;
        EventHandler<ValueChangedArgs> previous;
        do
        {
            previous = current;
            EventHandler<ValueChangedArgs> combined = (EventHandler<ValueChangedArgs>)Delegate.Combine(previous, handler);
            // Stores the combined delegate only if the field still holds previous; otherwise it
            // returns the newer value and the loop retries, so a handler added concurrently is not
            // lost.
            current = Interlocked.CompareExchange(ref this.valueChanged, combined, previous);
        }
        while (current != previous);
    }

    internal void RemoveValueChanged(EventHandler<ValueChangedArgs> handler)
    {
        EventHandler<ValueChangedArgs> current = this.valueChanged;
        EventHandler<ValueChangedArgs> previous;
        do
        {
            previous = current;
            // Same retry loop as AddValueChanged, so a concurrent add or remove is not
            // overwritten.
            EventHandler<ValueChangedArgs> remaining = (EventHandler<ValueChangedArgs>)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref this.valueChanged, remaining, previous);
        }
        while (current != previous);
    }

    internal double GetValue()
    {
        return this.currentValue;
    }

    private void SetValue(double newValue)
    {
        this.currentValue = newValue;
    }

    internal int GetMode()
    {
        return this.mode;
    }

    internal void SetMode(int newMode)
    {
        this.mode = newMode;
    }

    internal void UpdateValue(double newValue)
    {
        // Clamps between two bounds from ResourceLookup, so a value above the upper bound is
        // stored as that bound; the marker is then placed at value times panel width.
        this.SetValue(Math.Min(Math.Max(newValue, ResourceLookup.GetDoubleAt(2)), ResourceLookup.GetDoubleAt(7)));
        this.UpdateToolTip();
        this.markerPosition = Convert.ToInt32(this.GetValue() * this.panel.Width);
        if (this.GetMode() == 2)
        {
            this.panel.BackgroundImage = (Image)NumberFormatter.GetImage(this.GetValue());
        }
        this.Refresh();
    }

    private void UpdateToolTip()
    {
        if (this.GetMode() == 2)
        {
            this.toolTip.SetToolTip(this.panel, NumberFormatter.FormatValue(this.GetValue()));
        }
        else if (this.GetMode() == 1)
        {
            // Modes 1 and 3 differ only in the resource string put before the scaled value; any
            // other mode leaves the tooltip unchanged.
            this.toolTip.SetToolTip(this.panel, ResourceStringLoader.GetString(18277) + NumberFormatter.FormatScaled(this.GetValue()));
        }
        else if (this.GetMode() == 3)
        {
            this.toolTip.SetToolTip(this.panel, ResourceStringLoader.GetString(18182) + NumberFormatter.FormatScaled(this.GetValue()));
        }
    }

    private void RaiseValueChanged()
    {
        this.UpdateToolTip();
        // Copied to a local so a concurrent removal cannot turn the field null between the check
        // and the call.
        EventHandler<ValueChangedArgs> handler = this.valueChanged;
        if (handler != null)
        {
            handler(this, new ValueChangedArgs(this.GetValue(), this.GetMode()));
        }
    }

    private void Panel_MouseDown(object sender, MouseEventArgs e)
    {
        if (this.GetMode() == 2)
        {
            // One configured button steps forward and the other steps back, both wrapping; with
            // three presets, stepping forward from index 2 gives 0.
            if ((int)e.Button == ResourceLookup.GetIntAt(215))
            {
                if (this.presetIndex == this.presets.Count - 1)
                {
                    this.presetIndex = 0;
                }
                else
                {
                    this.presetIndex += 1;
                }
            }
            else if ((int)e.Button == ResourceLookup.GetIntAt(353))
            {
                if (this.presetIndex == 0)
                {
                    this.presetIndex = this.presets.Count - 1;
                }
                else
                {
                    this.presetIndex -= 1;
                }
            }
            // Any other button keeps the index but still reapplies the preset and raises the
            // event.
            this.SetValue(this.presets[this.presetIndex]);
            this.panel.BackgroundImage = (Image)NumberFormatter.GetImage(this.GetValue());
            this.RaiseValueChanged();
            return;
        }

        // Outside mode 2 the image is cleared so the painted bar shows; the value does not change
        // until the mouse moves or is released.
        this.panel.BackgroundImage = null;
        this.isDragging = true;
        this.markerPosition = e.X;
        this.Refresh();
    }

    private void Panel_MouseUp(object sender, MouseEventArgs e)
    {
        this.isDragging = false;
        if (this.GetMode() == 2)
        {
            return;
        }

        Panel source = sender as Panel;
        // Clamps into the panel: with width 100, x of -5 gives 0 and x of 150 gives 99.
        if (e.X < 0)
        {
            this.markerPosition = 0;
        }
        else if (e.X > source.Width - 1)
        {
            this.markerPosition = source.Width - 1;
        }
        else
        {
            this.markerPosition = e.X;
        }
        // Value is marker times the upper bound over width; with width 100 and marker 99 it is
        // 0.99 of that bound.
        this.SetValue(this.markerPosition * ResourceLookup.GetDoubleAt(7) / source.Width);
        this.Refresh();
        this.RaiseValueChanged();
    }

    private void Panel_MouseMove(object sender, MouseEventArgs e)
    {
        if (!this.isDragging || this.GetMode() == 2)
        {
            return;
        }

        Panel source = sender as Panel;
        // The value comes from the marker left by the previous event; the new pointer position
        // only moves the marker, and MouseUp computes the final value.
        this.SetValue(this.markerPosition * ResourceLookup.GetDoubleAt(7) / source.Width);
        if (e.X >= 0)
        {
            if (e.X > source.Width - 1)
            {
                this.markerPosition = source.Width - 1;
            }
            else
            {
                this.markerPosition = e.X;
            }
        }
        else
        {
            this.markerPosition = 0;
        }
        this.Refresh();
    }

    private void Panel_Paint(object sender, PaintEventArgs e)
    {
        if (this.GetMode() == 2)
        {
            return;
        }

        Panel source = sender as Panel;
        Brush brush = Brushes.DarkRed;
        // Below the first threshold the bar is green, from it up to the second threshold it is
        // orange, and otherwise red.
        if (this.GetValue() < ResourceLookup.GetDoubleAt(6))
        {
            brush = Brushes.DarkGreen;
        }
        else if (this.GetValue() >= ResourceLookup.GetDoubleAt(6) && this.GetValue() < ResourceLookup.GetDoubleAt(3))
        {
            brush = Brushes.DarkOrange;
        }

        Rectangle leftArea = new Rectangle(0, 0, this.markerPosition, source.Height);
        Rectangle rightArea = new Rectangle(this.markerPosition, 0, source.Width - this.markerPosition, source.Height);
        // The left of the marker is white and the right is colored.
        e.Graphics.FillRectangle(Brushes.White, leftArea);
        e.Graphics.FillRectangle(brush, rightArea);

        if (this.isHovering)
        {
            Rectangle marker = new Rectangle(this.markerPosition, 0, 1, source.Height);
            brush = Brushes.Black;
            if (this.GetValue() >= ResourceLookup.GetDoubleAt(7))
            {
                // At or above the upper bound the line is drawn 3 pixels left of the right edge
                // instead of at the marker.
                marker = new Rectangle(source.Width - 3, 0, 1, source.Height);
            }
            e.Graphics.FillRectangle(brush, marker);
        }
    }

    private void Panel_MouseEnter(object sender, EventArgs e)
    {
        this.isHovering = true;
        this.Refresh();
    }

    private void Panel_MouseLeave(object sender, EventArgs e)
    {
        this.isHovering = false;
        this.Refresh();
    }

    protected override void Dispose(bool disposing)
    {
        // The container owns the tooltip, so disposing it releases the tooltip too.
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the one docked panel that receives every mouse and paint event, and a tooltip owned
    /// by components, with layout suspended until all properties are set.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        this.panel = new Panel();
        this.toolTip = new ToolTip(this.components);
        this.SuspendLayout();
        this.panel.BackColor = Color.White;
        this.panel.BorderStyle = BorderStyle.FixedSingle;
        this.panel.Dock = DockStyle.Fill;
        this.panel.Location = new Point(0, 0);
        this.panel.Name = ResourceStringLoader.GetString(18236);
        this.panel.Size = new Size(ResourceLookup.GetIntAt(100), 8);
        this.panel.TabIndex = 1;
        this.panel.MouseLeave += new EventHandler(this.Panel_MouseLeave);
        this.panel.Paint += new PaintEventHandler(this.Panel_Paint);
        this.panel.MouseMove += new MouseEventHandler(this.Panel_MouseMove);
        this.panel.MouseDown += new MouseEventHandler(this.Panel_MouseDown);
        this.panel.MouseUp += new MouseEventHandler(this.Panel_MouseUp);
        this.panel.MouseEnter += new EventHandler(this.Panel_MouseEnter);
        this.toolTip.AutoPopDelay = ResourceLookup.GetIntAt(340);
        this.toolTip.InitialDelay = ResourceLookup.GetIntAt(341);
        this.toolTip.ReshowDelay = ResourceLookup.GetIntAt(66);
        this.AutoScaleDimensions = new SizeF(ResourceLookup.GetFloatAt(7), ResourceLookup.GetFloatAt(8));
        this.AutoScaleMode = AutoScaleMode.Font;
        this.BackColor = Color.White;
        this.Controls.Add(this.panel);
        this.DoubleBuffered = true;
        this.Name = ResourceStringLoader.GetString(18231);
        this.Size = new Size(ResourceLookup.GetIntAt(100), 8);
        this.ResumeLayout(false);
    }
}
