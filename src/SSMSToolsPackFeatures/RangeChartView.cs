/*
 * Shows one item's duration and CPU figures as two horizontal range bars, each with two thin
 * marker panels placed between a low and a high value. SetDataSource does all the work. It writes
 * the label texts from the LayoutSettings members. For each of four values it turns the value's
 * offset within its range into a fraction of the bar's width and moves that value's marker there.
 * It then puts the marker's label on whichever side keeps it inside panel1. Positions come from
 * the current control widths, so calling it again after a resize places everything anew.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

public partial class RangeChartView : UserControl
{
    /// <summary>
    /// Creates the controls from the designer.
    /// </summary>
    public RangeChartView()
    {
        InitializeComponent();
        // Replaces the font-based scaling that InitializeComponent set, so designer pixel
        // positions are not rescaled.
        this.AutoScaleMode = AutoScaleMode.None;
        this.Dock = DockStyle.Fill;
    }

    /// <summary>
    /// Every position below reads panel1, bar and label widths, so the results depend on the
    /// control's size at the time of the call.
    /// </summary>
    public void SetDataSource(LayoutSettings controlDataSource)
    {
        // The duration bar, CPU bar and legend text share one color, replacing their designer
        // colors.
        this.panelDurationBar.BackColor = Color.FromArgb(0x00, 0x7F, 0x7F);
        this.lblLegend.ForeColor = this.panelDurationBar.BackColor;
        this.panelCpuBar.BackColor = this.panelDurationBar.BackColor;

        this.lblType.Text = $"Type: {controlDataSource.Primary}";
        this.lblLineAndStatement.Text = $"Line #{controlDataSource.Secondary}";
        this.lblMinDuration.Text = $"Min Duration: {controlDataSource.ExtraRange.Value} ({controlDataSource.ExtraRange.Key})";
        this.lblMaxDuration.Text = $"Max Duration: {controlDataSource.HighRange.Value} ({controlDataSource.HighRange.Key})";
        // The "#" format rounds to a whole number and prints nothing at all for zero.
        this.lblAvgDuration.Text = $"Avg Duration: {controlDataSource.Width:#}";
        this.lblSecondDuration.Text = $"Duration: {controlDataSource.Height:#}";
        // Right-aligns the max label 16 pixels in from panel1's right edge.
        this.lblMaxDuration.Left = this.panel1.Width - this.lblMaxDuration.Width - 16;
        double avgDurationDiff = controlDataSource.Width - controlDataSource.ExtraRange.Value;
        // The fraction is (value - ExtraRange.Value) / (HighRange.Value - ExtraRange.Value),
        // computed in double. For example, ExtraRange 100, HighRange 300 and Width 200 give 0.5.
        // With the designed bar at left 46 and width 520, the marker lands at 46 + 260 = 306.
        double avgDurationWidthPercent = (avgDurationDiff / ((controlDataSource.HighRange.Value - controlDataSource.ExtraRange.Value) * 1D));
        // Equal range ends give 0/0 or x/0, which is NaN or infinity. The marker is then put at
        // the fixed fraction 0.375 of the bar.
        if (double.IsNaN(avgDurationWidthPercent) || double.IsInfinity(avgDurationWidthPercent))
            avgDurationWidthPercent = 0.375D;
        this.panelAvgTimingBar.Left = this.panelDurationBar.Left + Convert.ToInt32(avgDurationWidthPercent * this.panelDurationBar.Width);
        // Above 1.875 the bar's left offset is taken off again. Values from 1 to 1.875 and
        // negative fractions still land beyond the bar's ends.
        if (avgDurationWidthPercent > 1.875D)
            this.panelAvgTimingBar.Left = this.panelAvgTimingBar.Left - this.panelDurationBar.Left;
        // If a label starting at the marker would run past panel1's right edge, it is placed to
        // the marker's left instead.
        if (this.panelAvgTimingBar.Left > this.panel1.Width - this.lblAvgDuration.Width)
            this.lblAvgDuration.Left = this.panelAvgTimingBar.Left - this.lblAvgDuration.Width;
        else
            this.lblAvgDuration.Left = this.panelAvgTimingBar.Right;

        // Same placement for Height on the duration bar.
        double secondDurationDiff = controlDataSource.Height - controlDataSource.ExtraRange.Value;
        double secondDurationWidthPercent = (secondDurationDiff / ((controlDataSource.HighRange.Value - controlDataSource.ExtraRange.Value) * 1D));
        if (double.IsNaN(secondDurationWidthPercent) || double.IsInfinity(secondDurationWidthPercent))
            secondDurationWidthPercent = 0.375D;
        this.panelSecondTimingBar.Left = this.panelDurationBar.Left + Convert.ToInt32(secondDurationWidthPercent * this.panelDurationBar.Width);
        if (secondDurationWidthPercent > 1.875D)
            this.panelSecondTimingBar.Left = this.panelSecondTimingBar.Left - this.panelDurationBar.Left;
        if (this.panelSecondTimingBar.Left > this.panel1.Width - this.lblSecondDuration.Width)
            this.lblSecondDuration.Left = this.panelSecondTimingBar.Left - this.lblSecondDuration.Width;
        else
            this.lblSecondDuration.Left = this.panelSecondTimingBar.Right;

        // The CPU bar uses MidRange as its low end and LowRange as its high end.
        this.lblMinCpu.Text = $"Min Cpu: {controlDataSource.MidRange.Value} ({controlDataSource.MidRange.Key})";
        this.lblMaxCpu.Text = $"Max Cpu: {controlDataSource.LowRange.Value} ({controlDataSource.LowRange.Key})";
        this.lblAvgCpu.Text = $"Avg Cpu: {controlDataSource.Scale:#}";
        this.lblSecondCpu.Text = $"Cpu: {controlDataSource.Offset2:#}";
        this.lblMaxCpu.Left = this.panel1.Width - this.lblMaxCpu.Width - 16;
        // Same placement for Scale on the CPU bar.
        double avgCpuDiff = controlDataSource.Scale - controlDataSource.MidRange.Value;
        double avgCpuWidthPercent = (avgCpuDiff / ((controlDataSource.LowRange.Value - controlDataSource.MidRange.Value) * 1D));
        if (double.IsNaN(avgCpuWidthPercent) || double.IsInfinity(avgCpuWidthPercent))
            avgCpuWidthPercent = 0.375D;
        this.panelAvgCpuBar.Left = this.panelCpuBar.Left + Convert.ToInt32(avgCpuWidthPercent * this.panelCpuBar.Width);
        if (avgCpuWidthPercent > 1.875D)
            this.panelAvgCpuBar.Left = this.panelAvgCpuBar.Left - this.panelCpuBar.Left;
        if (this.panelAvgCpuBar.Left > this.panel1.Width - this.lblAvgCpu.Width)
            this.lblAvgCpu.Left = this.panelAvgCpuBar.Left - this.lblAvgCpu.Width;
        else
            this.lblAvgCpu.Left = this.panelAvgCpuBar.Right;

        // Same placement for Offset2 on the CPU bar.
        double secondCpuDiff = controlDataSource.Offset2 - controlDataSource.MidRange.Value;
        double secondCpuWidthPercent = (secondCpuDiff / ((controlDataSource.LowRange.Value - controlDataSource.MidRange.Value) * 1D));
        if (double.IsNaN(secondCpuWidthPercent) || double.IsInfinity(secondCpuWidthPercent))
            secondCpuWidthPercent = 0.375D;
        this.panelSecondCpuBar.Left = this.panelCpuBar.Left + Convert.ToInt32(secondCpuWidthPercent * this.panelCpuBar.Width);
        if (secondCpuWidthPercent > 1.875D)
            this.panelSecondCpuBar.Left = this.panelSecondCpuBar.Left - this.panelCpuBar.Left;
        if (this.panelSecondCpuBar.Left > this.panel1.Width - this.lblSecondCpu.Width)
            this.lblSecondCpu.Left = this.panelSecondCpuBar.Left - this.lblSecondCpu.Width;
        else
            this.lblSecondCpu.Left = this.panelSecondCpuBar.Right;
    }
}
