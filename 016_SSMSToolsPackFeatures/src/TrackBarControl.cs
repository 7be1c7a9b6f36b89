/*
 * A horizontal bar drawn on one docked panel holds a fraction between 0 and 1 and reports it to
 * subscribers of valueChanged. In the H and V modes, the user presses, drags and releases on the
 * panel. The pixel marker follows the mouse, and the release point sets the fraction, which is
 * then raised along with the mode. In the preset mode, clicks step through presetValues instead
 * and show an image for the chosen value. ApplyFraction sets the value from code, moves the marker
 * and repaints, but raises no event.
 */
using System;

using System.Collections.Generic;

using System.ComponentModel;

using System.Drawing;

using System.Threading;

using System.Windows.Forms;

internal sealed partial class TrackBarControl : UserControl
{
    private const int HMode = 1;

    private const int PresetMode = 2;

    private const int VMode = 3;

    /// <summary>
    /// Set by a press outside the preset mode and cleared on release; mouse moves are ignored while
    /// it is false.
    /// </summary>
    private bool isDragging;

    /// <summary>
    /// Pixel x where the white part of the bar ends and the coloured part begins.
    /// </summary>
    private int markerPosition;

    private IList<double> presetValues;

    private int presetIndex;

    private bool isHovering;

    private EventHandler<SampleEventArgs> valueChanged;

    private double fraction;

    private int mode;

    private IContainer components;

    private Panel panColor;

    private ToolTip toolTip;

    internal TrackBarControl()
    {
        // Must run first, because the marker calculation below reads panColor.Width.
        InitializeComponent();

        InitializePresets();

        isDragging = false;

        markerPosition = Convert.ToInt32(panColor.Width * GetFraction());

        SetMode(HMode);
    }

    /// <summary>
    /// Subscribes without a lock. It combines handler with the delegate last read and stores the
    /// result only if the field still holds that delegate. If another thread changed the field
    /// meanwhile, CompareExchange returns the newer value and the loop retries on it.
    /// </summary>
    internal void AddValueChanged(EventHandler<SampleEventArgs> handler)
    {
        var current = valueChanged;

        EventHandler<SampleEventArgs> original;

        do
        {
            original = current;

            var combined = (EventHandler<SampleEventArgs>)Delegate.Combine(original, handler);

            current = Interlocked.CompareExchange(ref valueChanged, combined, original);
        }
        while (current != original);
    }

    internal void RemoveValueChanged(EventHandler<SampleEventArgs> handler)
    {
        // Same retry loop as AddValueChanged, with the handler removed instead of added.
        var current = valueChanged;

        EventHandler<SampleEventArgs> original;

        do
        {
            original = current;

            var remaining = (EventHandler<SampleEventArgs>)Delegate.Remove(original, handler);

            current = Interlocked.CompareExchange(ref valueChanged, remaining, original);
        }
        while (current != original);
    }

    internal double GetFraction()
    {
        return fraction;
    }

    private void SetFraction(double value)
    {
        fraction = value;
    }

    internal int GetMode()
    {
        return mode;
    }

    internal void SetMode(int value)
    {
        mode = value;
    }

    /// <summary>
    /// Clamps, so 1.7 becomes 1.0. With a width of 102, a value of 0.25 gives 25.5, which
    /// Convert.ToInt32 rounds to the even 26. No valueChanged event is raised.
    /// </summary>
    internal void ApplyFraction(double value)
    {
        SetFraction(Math.Min(Math.Max(value, 0.0), 1.0));

        UpdateToolTip();

        markerPosition = Convert.ToInt32(GetFraction() * panColor.Width);

        if (GetMode() == PresetMode)
        {
            panColor.BackgroundImage = ScaleFormatter.e(GetFraction());
        }

        Refresh();
    }

    /// <summary>
    /// Only the three mode constants set a tooltip; any other mode value leaves the previous text
    /// in place.
    /// </summary>
    private void UpdateToolTip()
    {
        if (GetMode() == PresetMode)
        {
            toolTip.SetToolTip(panColor, ScaleFormatter.a(GetFraction()));
        }
        else if (GetMode() == HMode)
        {
            toolTip.SetToolTip(panColor, "H: " + ScaleFormatter.FormatScaled(GetFraction()));
        }
        else if (GetMode() == VMode)
        {
            toolTip.SetToolTip(panColor, "V: " + ScaleFormatter.FormatScaled(GetFraction()));
        }
    }

    private void OnValueChanged()
    {
        UpdateToolTip();

        // With no subscribers the field is null, and nothing is raised.
        valueChanged?.Invoke(this, new SampleEventArgs(GetFraction(), GetMode()));
    }

    private void OnPanelMouseDown(object sender, MouseEventArgs e)
    {
        // A left click steps forward and a right click steps back, both wrapping. With three
        // presets, a left click at index 2 gives 0, and a right click at 0 gives 2. Other buttons
        // keep the index but still reapply it and raise the event.
        if (GetMode() == PresetMode)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (presetIndex == presetValues.Count - 1)
                {
                    presetIndex = 0;
                }
                else
                {
                    presetIndex++;
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                if (presetIndex == 0)
                {
                    presetIndex = presetValues.Count - 1;
                }
                else
                {
                    presetIndex--;
                }
            }

            SetFraction(presetValues[presetIndex]);

            panColor.BackgroundImage = ScaleFormatter.e(GetFraction());

            OnValueChanged();

            return;
        }

        // Clears any preset image so the painted fill is visible. The event waits for the release.
        panColor.BackgroundImage = null;

        isDragging = true;

        markerPosition = e.X;

        Refresh();
    }

    private void OnPanelMouseUp(object sender, MouseEventArgs e)
    {
        isDragging = false;

        if (GetMode() == PresetMode)
        {
            return;
        }

        var panel = sender as Panel;

        // Clamps to 0 through Width. With width 100, a release at x=150 gives marker 100 and
        // fraction 1.0, and a release at x=-5 gives 0.
        markerPosition = Math.Min(Math.Max(e.X, 0), panel.Width);

        SetFraction(markerPosition * 1.0 / panel.Width);

        Refresh();

        OnValueChanged();
    }

    private void OnPanelMouseMove(object sender, MouseEventArgs e)
    {
        if (!isDragging || GetMode() == PresetMode)
        {
            return;
        }

        var panel = sender as Panel;

        // Uses the marker from the previous event; the release recomputes the fraction from its
        // own point.
        SetFraction(markerPosition * 1.0 / panel.Width);

        if (e.X < 0)
        {
            markerPosition = 0;
        }
        else if (e.X > panel.Width - 1)
        {
            markerPosition = panel.Width - 1;
        }
        else
        {
            markerPosition = e.X;
        }

        Refresh();
    }

    private void OnPanelPaint(object sender, PaintEventArgs e)
    {
        if (GetMode() == PresetMode)
        {
            return;
        }

        var panel = sender as Panel;

        // The fraction is compared with ConstantProvider.fq(7) and fq(5): below the first gives
        // green, from the first up to the second gives orange, and anything else gives dark red.
        Brush brush = Brushes.DarkRed;

        if (GetFraction() < ConstantProvider.fq(7))
        {
            brush = Brushes.DarkGreen;
        }
        else if (GetFraction() >= ConstantProvider.fq(7) && GetFraction() < ConstantProvider.fq(5))
        {
            brush = Brushes.DarkOrange;
        }

        var rectangle = new Rectangle(0, 0, markerPosition, panel.Height);

        var rectangle2 = new Rectangle(markerPosition, 0, panel.Width - markerPosition, panel.Height);

        e.Graphics.FillRectangle(Brushes.White, rectangle);

        e.Graphics.FillRectangle(brush, rectangle2);

        if (isHovering)
        {
            var marker = new Rectangle(markerPosition, 0, 1, panel.Height);

            brush = Brushes.Black;

            // At fraction 1 the marker equals Width. The line is therefore moved to Width-3, the
            // last column inside the single-pixel border.
            if (GetFraction() >= 1.0)
            {
                marker = new Rectangle(panel.Width - 3, 0, 1, panel.Height);
            }

            e.Graphics.FillRectangle(brush, marker);
        }
    }

    private void OnPanelMouseEnter(object sender, EventArgs e)
    {
        isHovering = true;

        Refresh();
    }

    private void OnPanelMouseLeave(object sender, EventArgs e)
    {
        isHovering = false;

        Refresh();
    }

    protected override void Dispose(bool disposing)
    {
        // components owns the tooltip, so disposing it also disposes the tooltip.
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// The panel fills the control and carries every mouse and paint handler, so each handler
    /// receives panColor as sender.
    /// </summary>
    private void InitializeComponent()
    {
        components = new Container();

        panColor = new Panel();

        toolTip = new ToolTip(components);

        SuspendLayout();

        panColor.BackColor = Color.White;

        panColor.BorderStyle = BorderStyle.FixedSingle;

        panColor.Dock = DockStyle.Fill;

        panColor.Location = new Point(0, 0);

        panColor.Name = "panColor";

        panColor.Size = new Size(102, 38);

        panColor.TabIndex = 1;

        panColor.MouseLeave += OnPanelMouseLeave;

        panColor.Paint += OnPanelPaint;

        panColor.MouseMove += OnPanelMouseMove;

        panColor.MouseDown += OnPanelMouseDown;

        panColor.MouseUp += OnPanelMouseUp;

        panColor.MouseEnter += OnPanelMouseEnter;

        toolTip.AutoPopDelay = 10000;

        toolTip.InitialDelay = 1000;

        toolTip.ReshowDelay = 60;

        AutoScaleDimensions = new SizeF(6.0F, 13.0F);

        AutoScaleMode = AutoScaleMode.Font;

        BackColor = Color.White;

        Controls.Add(panColor);

        DoubleBuffered = true;

        Name = "colgrad";

        Size = new Size(102, 38);

        ResumeLayout(false);
    }
}
