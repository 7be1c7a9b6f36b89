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
    public void UpdateLevels(Measurement sample)
    {
        double ratio;

        panelRange.BackColor = Color.FromArgb(-2039584);

        stMemUsed.Text = "Memory Used " + sample.Second.ToString("N2");
        stTotalHeading.Text = "Start " + ((TallyMap<double>) sample).First.ToString("N2");
        stRatioHeading3.Text = "Cache Hit " + sample.Depth.ToString("N2");
        stNearZeroHeading4.Text = "" + sample.Entries.ToString("N2");
        stUsedHeading2.Text = "Total Memory " + ((TallyMap<double>) sample).Second.ToString("N2");
        stUsedHeading2.Left = panelStatMemory.Width - stUsedHeading2.Width - 19;
        stRatio.Text = "" + sample.High.ToString("N2");


        // Position of High within the First..Second span as a fraction; e.g. First 0, Second 200,
        // High 50 gives 0.25, so the marker sits a quarter of the bar width from its left edge.
        ratio = (sample.High - ((TallyMap<double>) sample).First)/
                (((TallyMap<double>) sample).Second - ((TallyMap<double>) sample).First);


        // Equal First and Second divide by zero; the marker then falls back to the bar's left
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

        // Same mapping for Entries, placing the second marker and its label.
        ratio = (sample.Entries - ((TallyMap<double>) sample).First)/
                (((TallyMap<double>) sample).Second - ((TallyMap<double>) sample).First);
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
