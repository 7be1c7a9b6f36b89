using System;
using System.Drawing;
using System.Windows.Forms;

public partial class RangeMeterControl
{
    public RangeMeterControl()
    {
        InitializeComponent();
        Dock = DockStyle.Fill;
    }

    /// <summary>
    ///     Update the controls
    /// </summary>
    public void UpdateLevels(MeasurementRecord sample)
    {
        double ratio;

        panelRange.BackColor = Color.FromArgb(-2039584);

        stMemUsed.Text = "Memory Used " + sample.Primary.ToString("N2");
        stTotalHeading.Text = "Start " + ((FrequencyTracker<double>) sample).Primary.ToString("N2");
        stRatioHeading3.Text = "Cache Hit " + sample.Offset.ToString("N2");
        stNearZeroHeading4.Text = "" + sample.Secondary.ToString("N2");
        stUsedHeading2.Text = "Total Memory " + ((FrequencyTracker<double>) sample).Secondary.ToString("N2");
        stUsedHeading2.Left = panelStatMemory.Width - stUsedHeading2.Width - 19;
        stRatio.Text = "" + sample.Counts.ToString("N2");


        // Position of Counts within the minimum..maximum span as a fraction; e.g. minimum 0, maximum 200,
        // Counts 50 gives 0.25, so the marker sits a quarter of the bar width from its left edge.
        ratio = (sample.Counts - ((FrequencyTracker<double>) sample).Primary)/
                (((FrequencyTracker<double>) sample).Secondary - ((FrequencyTracker<double>) sample).Primary);


        // Equal minimum and maximum divide by zero; the marker then falls back to the bar's left
        // edge.
        if ((double.IsNaN(ratio) || double.IsInfinity(ratio)))
        {
            ratio = 0;
        }

        panelEndRatio.Left = panelRange.Left + Convert.ToInt32(ratio*panelRange.Width);


        // Past 65% the marker is pulled left by the bar's offset.
        if (ratio > .65)
        {
            panelEndRatio.Left -= panelRange.Left;
        }

        // The reading goes on whichever side of the marker keeps it inside the panel: left of it
        // near the right edge, otherwise just right of it.
        if (panelEndRatio.Left > (panelStatMemory.Width - stRatio.Width))
        {
            stRatio.Left = panelEndRatio.Left - stRatio.Width;
        }
        else
        {
            stRatio.Left = panelEndRatio.Right;
        }

        // Same mapping for Secondary, placing the second marker and its label.
        ratio = (sample.Secondary - ((FrequencyTracker<double>) sample).Primary)/
                (((FrequencyTracker<double>) sample).Secondary - ((FrequencyTracker<double>) sample).Primary);
        if ((double.IsNaN(ratio) || double.IsInfinity(ratio)))
        {
            ratio = 0;
        }

        panelStart.Left = panelRange.Left + Convert.ToInt32(ratio*panelRange.Width);

        if (ratio > .65)
        {
            panelStart.Left -= panelRange.Left;
        }

        if (panelStart.Left > (panelStatMemory.Width - stNearZeroHeading4.Width))
        {
            stNearZeroHeading4.Left = panelStart.Left - stNearZeroHeading4.Width;
        }
        else
        {
            stNearZeroHeading4.Left = panelStart.Right;
        }
    }
}
