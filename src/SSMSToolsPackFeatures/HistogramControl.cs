/*
 * Shows a frequency distribution for one series as a Windows Forms control. It has a header check
 * box that expands or collapses the control, a summary panel with a ratio bar, two alternate bar
 * strips for the most and least frequent values, and a details panel whose content depends on the
 * summary type. Callers set the series with ShowSeries before calling LoadData, because LoadData
 * picks its branch from the series' Color. LoadData turns the summary's Counts into key/count
 * pairs sorted by count, descending, fills the details panel through a Setup overload and passes
 * the pairs to Display. Display builds both strips at once and keeps their extreme counts in
 * fields, which ShowBars reads when the radio buttons switch strips.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

public class HistogramControl : UserControl
{
    private ToolTip toolTip;
    /// <summary>
    /// Size applied when the header is checked; starts as the designer size and grows or shrinks by
    /// the details control's height change in the MeasurementRecord and LayoutSettings Setup
    /// overloads.
    /// </summary>
    private Size mSizeWithExpandedHistogram;
    /// <summary>
    /// Collapsed size, fixed at 190 by 211 in the constructor and also applied there, so the
    /// control starts collapsed.
    /// </summary>
    private Size mSizeWithoutHistoram;
    /// <summary>
    /// max and min are the largest and smallest counts in the top strip, and dataMax and dataMin
    /// those of the bottom strip; Display writes them and ShowBars reads them.
    /// </summary>
    private long max;
    private long min;
    private long dataMax;
    private long dataMin;
    /// <summary>
    /// Text put on the clipboard by the copy button; filled at the end of LoadData.
    /// </summary>
    private string dataToolTipText = "";
    private bool mIsExpanded;
    private HistogramSeries mGraphType;
    private int mSelectedIndex;
    private System.ComponentModel.IContainer components;
    private Label averageLabel;
    private Label statsLabel;
    private Label rangeLabel;
    private Panel ratioPanel;
    private Panel ratioBar;
    private Panel topBarsPanel;
    private Panel detailsPanel;
    private RadioButton bottomBarsRadioButton;
    private RadioButton topBarsRadioButton;
    private Panel histogramPanel;
    private Panel summaryPanel;
    private Panel bottomBarsPanel;
    private Label maxLabel;
    private Label minLabel;
    private Label binsLabel;
    private CheckBox headerCheckBox;
    private TextBox keyTextBox;
    private Label countLabel;
    private Label positionLabel;
    private Panel upperLinePanel;
    private Panel lowerLinePanel;
    private Panel colorPanel;
    private Button copyButton;

    public event EventHandler SelectionChanged;

    public HistogramControl()
    {
        this.InitializeComponent();
        this.mSizeWithExpandedHistogram = new Size(this.Width, this.Height);
        this.mSizeWithoutHistoram = new Size(190, 211);
        // Each radio button's Tag holds the bar count of its strip for binsLabel; Display
        // overwrites both. They must be set before the next Checked assignment, whose handler
        // calls ToString on the Tag.
        this.topBarsRadioButton.Tag = 0;
        this.bottomBarsRadioButton.Tag = 0;
        // Setting Checked raises OnTopBarsCheckedChanged, which calls ShowBars(true) and blanks
        // the hover readouts.
        this.topBarsRadioButton.Checked = true;
        this.keyTextBox.Text = "";
        // Kept hidden until LoadData has built the text the button copies.
        this.copyButton.Visible = false;
        this.toolTip = new ToolTip();
        this.toolTip.InitialDelay = 0;
        this.toolTip.ReshowDelay = 0;
        this.toolTip.AutoPopDelay = 20000;
        this.toolTip.SetToolTip(this.copyButton, "Copy");
        this.Size = mSizeWithoutHistoram;
    }

    public bool IsExpanded
    {
        get { return mIsExpanded; }
        private set { mIsExpanded = value; }
    }

    public HistogramSeries Series
    {
        get { return mGraphType; }
        private set { mGraphType = value; }
    }

    public int SelectedIndex
    {
        get { return mSelectedIndex; }
        private set { mSelectedIndex = value; }
    }

    public void ShowSeries(string name, string value, int index, HistogramSeries series)
    {
        // Series must be set here before LoadData runs, since LoadData branches on Series.Color;
        // the same value becomes the ARGB colour of the side strip.
        this.SelectedIndex = index;
        this.Series = series;
        this.headerCheckBox.Text = name + " " + value + " distribution";
        this.colorPanel.BackColor = Color.FromArgb(series.Color);
    }

    public void LoadData(SpanDescriptor summary)
    {
        // Stays null when no branch matches, including a summary of neither temporal type in the
        // shared date/time branch; Display then only clears both strips.
        List<KeyValuePair<string, long>> source = null;
        this.IsExpanded = true;
        this.ShowSummary(summary);
        // The series Color chooses how summary is cast and which Setup overload fills the details
        // panel.
        if (this.Series.Color == IntConstants.fl(431))
        {
            MeasurementRecord measurement = summary as MeasurementRecord;
            // Keys are formatted to strings, and counts are sorted descending because Display
            // takes the first pair as the largest count.
            source = ((FrequencyTracker<double>)measurement).Counts
                .Select(m => new KeyValuePair<string, long>(m.Key.ToString(StringTable.fh(40700)), m.Value))
                .OrderByDescending(m => m.Value).ToList();
            this.Setup(measurement);
        }
        else if (this.Series.Color == IntConstants.fl(432))
        {
            source = (summary as LayoutSettings).Counts.OrderByDescending(m => m.Value).ToList();
            this.Setup(summary as LayoutSettings);
        }
        else if (this.Series.Color == IntConstants.fl(433))
        {
            // Date and time-span summaries share one Color, so the runtime type picks the
            // formatting; TimeSpan keys use plain ToString.
            if (summary is TemporalFormatter<DateTime>)
            {
                source = (summary as TemporalFormatter<DateTime>).Counts
                    .Select(m => new KeyValuePair<string, long>(m.Key.ToString(StringTable.fh(40455)), m.Value))
                    .OrderByDescending(m => m.Value).ToList();
                this.Setup(summary as TemporalFormatter<DateTime>);
            }
            else if (summary is TemporalFormatter<TimeSpan>)
            {
                source = (summary as TemporalFormatter<TimeSpan>).Counts
                    .Select(m => new KeyValuePair<string, long>(m.Key.ToString(), m.Value))
                    .OrderByDescending(m => m.Value).ToList();
                this.Setup(summary as TemporalFormatter<TimeSpan>);
            }
        }
        else if (this.Series.Color == IntConstants.fl(434))
        {
            source = (summary as LayoutSettings).Counts
                .Select(m => new KeyValuePair<string, long>(m.Key, m.Value))
                .OrderByDescending(m => m.Value).ToList();
            this.Setup(summary as LayoutSettings);
        }
        else if (this.Series.Color == IntConstants.fl(435))
        {
            source = (summary as TextSummary).Counts
                .Select(m => new KeyValuePair<string, long>(m.Key.ToString(), m.Value))
                .OrderByDescending(m => m.Value).ToList();
            this.Setup(summary as TextSummary);
        }
        this.Display(source);
        // Copy text is the header line followed by the summary's Describe output on the next line.
        this.dataToolTipText = this.headerCheckBox.Text + Environment.NewLine + summary.Describe();
        this.copyButton.Visible = true;
    }

    /// <summary>
    /// Replaces the details content with a single control and resizes the panel to that control's
    /// height. For example, a 150 px control in the 121 px designer panel gives a heightChange of
    /// 29, which is also added to the expanded size.
    /// </summary>
    void Setup(MeasurementRecord measurement)
    {
        this.detailsPanel.Controls.Clear();
        RangeMeterControl control = new RangeMeterControl();
        control.UpdateLevels(measurement);
        int heightChange = control.Height - this.detailsPanel.Height;
        this.detailsPanel.Height = control.Height;
        this.mSizeWithExpandedHistogram.Height += heightChange;
        this.detailsPanel.Controls.Add(control);
    }

    void Setup(LayoutSettings distribution)
    {
        this.detailsPanel.Controls.Clear();
        RangeChartView control = new RangeChartView();
        control.SetDataSource(distribution);
        int heightChange = control.Height - this.detailsPanel.Height;
        this.detailsPanel.Height = control.Height;
        this.mSizeWithExpandedHistogram.Height += heightChange;
        this.detailsPanel.Controls.Add(control);
    }

    /// <summary>
    /// This overload and the other temporal and text overloads leave the panel height and the
    /// expanded size as they are.
    /// </summary>
    void Setup(TemporalFormatter<DateTime> dates)
    {
        this.detailsPanel.Controls.Clear();
        FooterControl control = new FooterControl();
        control.Populate(dates);
        this.detailsPanel.Controls.Add(control);
    }

    void Setup(TemporalFormatter<TimeSpan> durations)
    {
        this.detailsPanel.Controls.Clear();
        FooterControl control = new FooterControl();
        control.Populate(durations);
        this.detailsPanel.Controls.Add(control);
    }

    void Setup(TextSummary objects)
    {
        this.detailsPanel.Controls.Clear();
        ReadoutControl control = new ReadoutControl();
        control.UpdateReadings(objects);
        this.detailsPanel.Controls.Add(control);
    }

    /// <summary>
    /// The ratio is Range divided by Upper times the fo(6) factor and sets the bar's share of
    /// ratioPanel's width. For example, a ratio of 0.5 on the 391 px panel gives 195.5, which
    /// Convert.ToInt32 rounds to even as 196. When Upper is not positive, the division is skipped
    /// and the bar width is 0.
    /// </summary>
    void ShowSummary(SpanDescriptor summary)
    {
        long spread = summary.Range;
        if (summary.Upper > 0)
        {
            double ratio = spread / (summary.Upper * IntConstants.fo(6));
            this.ratioBar.Width = Convert.ToInt32(this.ratioPanel.Width * ratio);
            this.statsLabel.Text = string.Format("Sum: {0}; Average: {1} ", spread, (ratio * IntConstants.fo(7)).ToString(StringTable.fh(57495)));
        }
        else
        {
            this.ratioBar.Width = 0;
            this.statsLabel.Text = StringTable.fh(57498);
        }
        // AutoSize has already resized the label to its new text, so this keeps it 3 px from the
        // panel's right edge; averageLabel is centred the same way below.
        this.statsLabel.Left = this.summaryPanel.Width - this.statsLabel.Width - 3;
        this.averageLabel.Text = StringTable.fh(57537) + summary.Upper.ToString();
        this.rangeLabel.Text = StringTable.fh(57508) + summary.Lower.ToString() + StringTable.fh(57520) + summary.Offset.ToString() + StringTable.fh(57539);
        this.averageLabel.Left = (int)(this.summaryPanel.Width / 2.0 - this.averageLabel.Width / 2.0);
    }

    private void Display(List<KeyValuePair<string, long>> d)
    {
        this.topBarsPanel.Controls.Clear();
        this.bottomBarsPanel.Controls.Clear();
        // On null or empty input both strips stay empty, while max, min, the labels and the radio
        // Tags keep the values from the previous call.
        if ((d == null) || (d.Count == 0))
        {
            return;
        }
        // Each strip holds at most 62 bars, each 7 px wide with a 2 px gap after it.
        int maxBars = 0x3e;
        int barWidth = 7;
        int gapWidth = 2;
        // d is sorted descending, so the first count is the largest; bar heights are count divided
        // by scale, which is proportional to that count.
        this.max = d.First<KeyValuePair<string, long>>().Value;
        double scale = this.max * IntConstants.fo(6);
        int barCount = Math.Min(d.Count, maxBars);
        // Stops after 62 entries. For example, 100 entries give 62 bars tagged 62 down to 1, and
        // the radio button's Tag ends at 62.
        for (int i = 0; i < d.Count; i++)
        {
            if (i >= maxBars)
            {
                break;
            }
            // Copied into a loop-local so each handler captures its own pair rather than the
            // shared index i.
            KeyValuePair<string, long> entry = d[i];
            Panel barPanel = new Panel
            {
                BackColor = Color.White,
                Dock = DockStyle.Left,
                Width = barWidth,
                Tag = barCount - i
            };
            // Hovering highlights the bar and shows its key, count and Tag position in the
            // readouts.
            barPanel.MouseEnter += (sender, e) =>
            {
                Control control = sender as Control;
                control.BackColor = Color.Gainsboro;
                this.keyTextBox.Text = entry.Key;
                this.countLabel.Text = entry.Value.ToString();
                this.positionLabel.Text = control.Tag.ToString() + StringTable.fh(40479);
            };
            barPanel.MouseLeave += (sender, e) => (sender as Control).BackColor = Color.White;
            this.topBarsPanel.Controls.Add(barPanel);

            Panel valuePanel = new Panel();
            valuePanel.Width = barWidth;
            // barPanel is already docked, so its Height is the strip's height; a count half the
            // maximum gives a bar half as tall as the maximum's bar.
            valuePanel.Height = Convert.ToInt32(barPanel.Height * (entry.Value / scale));
            valuePanel.BackColor = Color.Teal;
            valuePanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            // Placing the value panel at the bottom makes bars grow upward.
            valuePanel.Top = this.topBarsPanel.Height - valuePanel.Height;
            // The value panel covers the lower part of the bar, so it highlights and reads from
            // its parent bar instead.
            valuePanel.MouseEnter += (sender, e) =>
            {
                Control control = sender as Control;
                control.Parent.BackColor = Color.Gainsboro;
                this.keyTextBox.Text = entry.Key;
                this.countLabel.Text = entry.Value.ToString();
                this.positionLabel.Text = control.Parent.Tag.ToString() + StringTable.fh(40477);
            };
            valuePanel.MouseLeave += (sender, e) => (sender as Control).Parent.BackColor = Color.White;
            barPanel.Controls.Add(valuePanel);

            // Set on both panels so hovering either part of a bar shows the same tip.
            string toolTipText = string.Format("Value: {0}; Occurences: {1}", entry.Key, entry.Value);
            this.toolTip.SetToolTip(barPanel, toolTipText);
            this.toolTip.SetToolTip(valuePanel, toolTipText);
            Panel gapPanel = new Panel { Dock = DockStyle.Left, Width = gapWidth };
            this.topBarsPanel.Controls.Add(gapPanel);
            // Overwritten on each pass, so it ends as the last shown count, which is the smallest
            // because d is descending.
            this.min = entry.Value;
            this.topBarsRadioButton.Tag = i + 1;
        }

        object shownBars = this.topBarsRadioButton.Tag;
        this.binsLabel.Text = StringTable.fh(57574) + (shownBars == null ? null : shownBars.ToString());
        List<KeyValuePair<string, long>> leastFrequent = new List<KeyValuePair<string, long>>();
        // Walks back from the end and stops after index d.Count - 62. With 100 entries it takes
        // indices 99 to 38, 62 pairs; with 10 entries it takes all 10.
        for (int i = d.Count - 1; i >= 0; i--)
        {
            leastFrequent.Add(d[i]);
            if (i <= (d.Count - maxBars))
            {
                break;
            }
        }
        // Restores descending order so the first pair is this group's largest count.
        leastFrequent.Reverse();
        this.dataMax = leastFrequent.First<KeyValuePair<string, long>>().Value;
        // Rescaled from dataMax, so the tallest bottom bar is as tall as the tallest top bar.
        scale = this.dataMax * IntConstants.fo(6);
        // Tags here count down from leastFrequent.Count as the loop advances, matching the numbering of
        // the top bars.
        barCount = leastFrequent.Count;
        foreach (KeyValuePair<string, long> pair in leastFrequent)
        {
            KeyValuePair<string, long> entry = pair;

            Panel barPanel = new Panel
            {
                BackColor = Color.White,
                Dock = DockStyle.Left,
                Width = barWidth,
                Tag = barCount
            };
            barPanel.MouseEnter += (sender, e) =>
            {
                Control control = sender as Control;
                control.BackColor = Color.Gainsboro;
                this.keyTextBox.Text = entry.Key;
                this.countLabel.Text = entry.Value.ToString();
                this.positionLabel.Text = control.Tag.ToString() + StringTable.fh(40483);
            };
            barPanel.MouseLeave += (sender, e) => (sender as Control).BackColor = Color.White;
            this.bottomBarsPanel.Controls.Add(barPanel);

            Panel valuePanel = new Panel();
            valuePanel.Width = barWidth;
            valuePanel.Height = Convert.ToInt32(barPanel.Height * (entry.Value / scale));
            valuePanel.BackColor = Color.Teal;
            valuePanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            valuePanel.Top = this.topBarsPanel.Height - valuePanel.Height;
            valuePanel.MouseEnter += (sender, e) =>
            {
                Control control = sender as Control;
                control.Parent.BackColor = Color.Gainsboro;
                this.keyTextBox.Text = entry.Key;
                this.countLabel.Text = entry.Value.ToString();
                this.positionLabel.Text = control.Parent.Tag.ToString() + StringTable.fh(40481);
            };
            valuePanel.MouseLeave += (sender, e) => (sender as Control).Parent.BackColor = Color.White;
            barPanel.Controls.Add(valuePanel);

            string toolTipText = string.Format("Value: {0}; Occurences: {1}", entry.Key, entry.Value);
            this.toolTip.SetToolTip(barPanel, toolTipText);
            this.toolTip.SetToolTip(valuePanel, toolTipText);
            Panel gapPanel = new Panel
            {
                Dock = DockStyle.Left,
                Width = gapWidth
            };
            this.bottomBarsPanel.Controls.Add(gapPanel);
            // Ends as the smallest count of all, since the group is in descending order.
            this.dataMin = entry.Value;
            barCount--;
        }
        this.bottomBarsRadioButton.Tag = leastFrequent.Count;
        // Both labels show the top strip's extremes after loading.
        this.maxLabel.Text = max.ToString();
        this.minLabel.Text = min.ToString();
    }

    /// <summary>
    /// Switches the visible strip, swaps the extreme and bin labels, and blanks the readouts, which
    /// may describe a bar in the strip being hidden.
    /// </summary>
    private void ShowBars(bool showTopBars)
    {
        this.topBarsPanel.Visible = showTopBars;
        this.bottomBarsPanel.Visible = showTopBars == false;
        this.maxLabel.Text = showTopBars ? max.ToString() : dataMax.ToString();
        this.minLabel.Text = showTopBars ? min.ToString() : dataMin.ToString();
        this.binsLabel.Text = "Bins: " + (showTopBars ? this.topBarsRadioButton.Tag.ToString() : this.bottomBarsRadioButton.Tag.ToString());
        this.keyTextBox.Text = "";
        this.countLabel.Text = "";
        this.positionLabel.Text = "";
    }

    private void OnTopBarsCheckedChanged(object sender, EventArgs e)
    {
        this.ShowBars(true);
    }

    private void OnBottomBarsCheckedChanged(object sender, EventArgs e)
    {
        this.ShowBars(false);
    }

    /// <summary>
    /// SelectionChanged is raised before the resize; the checked state chooses the expanded or
    /// collapsed size.
    /// </summary>
    private void OnHeaderCheckedChanged(object sender, EventArgs e)
    {
        this.SelectionChanged.Invoke(this, e);
        this.Size = (sender as CheckBox).Checked ? this.mSizeWithExpandedHistogram : this.mSizeWithoutHistoram;
    }

    private void OnCopyClick(object sender, EventArgs e)
    {
        // Copies the text built in LoadData.
        Clipboard.SetText(dataToolTipText);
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
    /// Creates and lays out the child controls with layout suspended until the end. It wires the
    /// CheckedChanged and Click handlers that the constructor's Checked assignment and the copy
    /// button rely on.
    /// </summary>
    private void InitializeComponent()
    {
        this.averageLabel = new Label();
        this.statsLabel = new Label();
        this.rangeLabel = new Label();
        this.ratioPanel = new Panel();
        this.ratioBar = new Panel();
        this.topBarsPanel = new Panel();
        this.detailsPanel = new Panel();
        this.bottomBarsRadioButton = new RadioButton();
        this.topBarsRadioButton = new RadioButton();
        this.histogramPanel = new Panel();
        this.upperLinePanel = new Panel();
        this.lowerLinePanel = new Panel();
        this.positionLabel = new Label();
        this.keyTextBox = new TextBox();
        this.countLabel = new Label();
        this.bottomBarsPanel = new Panel();
        this.binsLabel = new Label();
        this.minLabel = new Label();
        this.maxLabel = new Label();
        this.summaryPanel = new Panel();
        this.headerCheckBox = new CheckBox();
        this.colorPanel = new Panel();
        this.copyButton = new Button();
        this.ratioPanel.SuspendLayout();
        this.histogramPanel.SuspendLayout();
        this.summaryPanel.SuspendLayout();
        this.SuspendLayout();
        this.averageLabel.Anchor = AnchorStyles.Top;
        this.averageLabel.AutoSize = true;
        this.averageLabel.Location = new Point(0x5c, 2);
        this.averageLabel.Name = "aj";
        this.averageLabel.Size = new Size(0x166, 13);
        this.averageLabel.TabIndex = 10;
        this.averageLabel.Text = "No Bar Values";
        this.statsLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.statsLabel.AutoSize = true;
        this.statsLabel.Location = new Point(0x1b4, 0x35);
        this.statsLabel.Name = "mi";
        this.statsLabel.Size = new Size(0x16b, 13);
        this.statsLabel.TabIndex = 0x47;
        this.statsLabel.Text = "No Data History";
        this.rangeLabel.AutoSize = true;
        this.rangeLabel.Location = new Point(2, 0x35);
        this.rangeLabel.Name = "oi";
        this.rangeLabel.Size = new Size(0x199, 13);
        this.rangeLabel.TabIndex = 0x24;
        this.rangeLabel.Text = "Not Defined";
        this.ratioPanel.BackColor = Color.Teal;
        this.ratioPanel.BorderStyle = BorderStyle.FixedSingle;
        this.ratioPanel.Controls.Add(this.ratioBar);
        this.ratioPanel.Location = new Point(0x21, 0x43);
        this.ratioPanel.Name = "pi";
        this.ratioPanel.Size = new Size(0x187, 4);
        this.ratioPanel.TabIndex = 2;
        this.ratioBar.BackColor = Color.PaleTurquoise;
        this.ratioBar.Dock = DockStyle.Right;
        this.ratioBar.Location = new Point(0, 0);
        this.ratioBar.Name = "qi";
        this.ratioBar.Size = new Size(0xe8, 2);
        this.ratioBar.TabIndex = 0;
        this.topBarsPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Right) | AnchorStyles.Left;
        this.topBarsPanel.BackColor = SystemColors.Control;
        this.topBarsPanel.BorderStyle = BorderStyle.FixedSingle;
        this.topBarsPanel.Location = new Point(5, 0xd3);
        this.topBarsPanel.Name = "pf";
        this.topBarsPanel.Size = new Size(0x156, 0x92);
        this.topBarsPanel.TabIndex = 0x1b6;
        this.detailsPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Right) | AnchorStyles.Left;
        this.detailsPanel.BackColor = SystemColors.Control;
        this.detailsPanel.Location = new Point(8, 0x1b7);
        this.detailsPanel.Name = "qf";
        this.detailsPanel.Size = new Size(0x131, 0x79);
        this.detailsPanel.TabIndex = 440;
        this.bottomBarsRadioButton.AutoSize = true;
        this.bottomBarsRadioButton.Location = new Point(0x90, 3);
        this.bottomBarsRadioButton.Name = "pe";
        this.bottomBarsRadioButton.Size = new Size(0x1b9, 0x43);
        this.bottomBarsRadioButton.TabIndex = 0xbf;
        this.bottomBarsRadioButton.TabStop = true;
        this.bottomBarsRadioButton.Text = "Bars";
        this.bottomBarsRadioButton.UseVisualStyleBackColor = true;
        this.bottomBarsRadioButton.CheckedChanged += new System.EventHandler(this.OnBottomBarsCheckedChanged);
        this.topBarsRadioButton.AutoSize = true;
        this.topBarsRadioButton.Location = new Point(8, 3);
        this.topBarsRadioButton.Name = "qe";
        this.topBarsRadioButton.Size = new Size(0x1b9, 0x43);
        this.topBarsRadioButton.TabIndex = 0x155;
        this.topBarsRadioButton.TabStop = true;
        this.topBarsRadioButton.Text = "All";
        this.topBarsRadioButton.UseVisualStyleBackColor = true;
        this.topBarsRadioButton.CheckedChanged += new System.EventHandler(this.OnTopBarsCheckedChanged);
        this.histogramPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Right) | AnchorStyles.Left;
        this.histogramPanel.BackColor = SystemColors.Control;
        this.histogramPanel.BorderStyle = BorderStyle.FixedSingle;
        this.histogramPanel.Controls.Add(this.upperLinePanel);
        this.histogramPanel.Controls.Add(this.lowerLinePanel);
        this.histogramPanel.Controls.Add(this.positionLabel);
        this.histogramPanel.Controls.Add(this.keyTextBox);
        this.histogramPanel.Controls.Add(this.countLabel);
        this.histogramPanel.Controls.Add(this.topBarsPanel);
        this.histogramPanel.Controls.Add(this.bottomBarsPanel);
        this.histogramPanel.Controls.Add(this.binsLabel);
        this.histogramPanel.Controls.Add(this.topBarsRadioButton);
        this.histogramPanel.Controls.Add(this.minLabel);
        this.histogramPanel.Controls.Add(this.bottomBarsRadioButton);
        this.histogramPanel.Controls.Add(this.maxLabel);
        this.histogramPanel.Location = new Point(8, 0xdd);
        this.histogramPanel.Name = "kf";
        this.histogramPanel.Size = new Size(0x131, 0xb0);
        this.histogramPanel.TabIndex = 440;
        this.upperLinePanel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.upperLinePanel.BorderStyle = BorderStyle.FixedSingle;
        this.upperLinePanel.Location = new Point(0x1b4, 79);
        this.upperLinePanel.Name = "rf";
        this.upperLinePanel.RightToLeft = RightToLeft.No;
        this.upperLinePanel.Size = new Size(0x34, 1);
        this.upperLinePanel.TabIndex = 0xff;
        this.lowerLinePanel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.lowerLinePanel.BorderStyle = BorderStyle.FixedSingle;
        this.lowerLinePanel.Location = new Point(0x1b4, 0xd3);
        this.lowerLinePanel.Name = "sf";
        this.lowerLinePanel.Size = new Size(0x34, 1);
        this.lowerLinePanel.TabIndex = 0xa6;
        this.positionLabel.Location = new Point(0x21, 82);
        this.positionLabel.Name = "qd";
        this.positionLabel.Size = new Size(0x1f, 13);
        this.positionLabel.TabIndex = 0xd6;
        this.positionLabel.TextAlign = ContentAlignment.TopLeft;
        this.keyTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Right) | AnchorStyles.Left;
        this.keyTextBox.BorderStyle = BorderStyle.None;
        this.keyTextBox.Location = new Point(0x49, 82);
        this.keyTextBox.Name = "re";
        this.keyTextBox.ReadOnly = true;
        this.keyTextBox.Size = new Size(0x15a, 13);
        this.keyTextBox.TabIndex = 0;
        this.keyTextBox.TextAlign = HorizontalAlignment.Center;
        this.countLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.countLabel.BackColor = Color.White;
        this.countLabel.BorderStyle = BorderStyle.FixedSingle;
        this.countLabel.Location = new Point(0x1ba, 79);
        this.countLabel.Name = "sd";
        this.countLabel.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
        this.countLabel.Size = new Size(0x105, 0x57);
        this.countLabel.TabIndex = 0x1b7;
        this.countLabel.TextAlign = ContentAlignment.TopLeft;
        this.bottomBarsPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Right) | AnchorStyles.Left;
        this.bottomBarsPanel.BackColor = SystemColors.Control;
        this.bottomBarsPanel.BorderStyle = BorderStyle.FixedSingle;
        this.bottomBarsPanel.Location = new Point(5, 0xd3);
        this.bottomBarsPanel.Name = "qf";
        this.bottomBarsPanel.Size = new Size(0x156, 0x92);
        this.bottomBarsPanel.TabIndex = 440;
        this.binsLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.binsLabel.Location = new Point(0x1bb, 5);
        this.binsLabel.Name = "se";
        this.binsLabel.Size = new Size(0x30, 13);
        this.binsLabel.TabIndex = 210;
        this.binsLabel.Text = "Table";
        this.binsLabel.TextAlign = ContentAlignment.MiddleRight;
        this.minLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.minLabel.AutoSize = true;
        this.minLabel.Location = new Point(0x142, 60);
        this.minLabel.Name = "te";
        this.minLabel.Size = new Size(0x27, 13);
        this.minLabel.TabIndex = 0x13a;
        this.minLabel.Text = "Max";
        this.maxLabel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        this.maxLabel.AutoSize = true;
        this.maxLabel.Location = new Point(0x142, 0x5d);
        this.maxLabel.Name = "ue";
        this.maxLabel.Size = new Size(0x1a8, 13);
        this.maxLabel.TabIndex = 0x1d;
        this.maxLabel.Text = "";
        this.summaryPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Right) | AnchorStyles.Left;
        this.summaryPanel.BackColor = SystemColors.Control;
        this.summaryPanel.BorderStyle = BorderStyle.FixedSingle;
        this.summaryPanel.Controls.Add(this.ratioPanel);
        this.summaryPanel.Controls.Add(this.rangeLabel);
        this.summaryPanel.Controls.Add(this.statsLabel);
        this.summaryPanel.Controls.Add(this.averageLabel);
        this.summaryPanel.Location = new Point(8, 0x5d);
        this.summaryPanel.Name = "nf";
        this.summaryPanel.Size = new Size(0x131, 0x64);
        this.summaryPanel.TabIndex = 440;
        this.headerCheckBox.Anchor = (AnchorStyles.Top | AnchorStyles.Right) | AnchorStyles.Left;
        this.headerCheckBox.AutoEllipsis = true;
        this.headerCheckBox.BackColor = Color.Gainsboro;
        this.headerCheckBox.Font = new Font("Segoe UI", 11f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.headerCheckBox.ForeColor = Color.Black;
        this.headerCheckBox.Location = new Point(5, 0);
        this.headerCheckBox.Name = "af";
        this.headerCheckBox.Padding = new System.Windows.Forms.Padding(3, 0, 0, 0);
        this.headerCheckBox.Size = new Size(0x176, 0x1f);
        this.headerCheckBox.TabIndex = 0;
        this.headerCheckBox.Text = "Distribution";
        this.headerCheckBox.UseVisualStyleBackColor = false;
        this.headerCheckBox.CheckedChanged += new System.EventHandler(this.OnHeaderCheckedChanged);
        this.colorPanel.BackColor = Color.White;
        this.colorPanel.Location = new Point(0, 0);
        this.colorPanel.Name = "im";
        this.colorPanel.Size = new Size(4, 0x2e);
        this.colorPanel.TabIndex = 0x67;
        this.copyButton.BackgroundImage = SSMSToolsPackFeatures.Properties.Resources.GetCopyImage();
        this.copyButton.FlatAppearance.BorderSize = 0;
        this.copyButton.FlatStyle = FlatStyle.Flat;
        this.copyButton.Location = new Point(0x9b, 4);
        this.copyButton.Name = "jg";
        this.copyButton.Size = new Size(0x10, 0x10);
        this.copyButton.TabIndex = 0x1aa;
        this.copyButton.UseVisualStyleBackColor = true;
        this.copyButton.Click += new System.EventHandler(this.OnCopyClick);
        this.BackColor = Color.Gainsboro;
        this.BorderStyle = BorderStyle.FixedSingle;
        this.Controls.Add(this.copyButton);
        this.Controls.Add(this.colorPanel);
        this.Controls.Add(this.summaryPanel);
        this.Controls.Add(this.headerCheckBox);
        this.Controls.Add(this.histogramPanel);
        this.Controls.Add(this.detailsPanel);
        this.Margin = new System.Windows.Forms.Padding(7, 7, 0, 7);
        this.Name = "a";
        this.Size = new Size(0x4b, 0x192);
        this.ratioPanel.ResumeLayout(false);
        this.histogramPanel.ResumeLayout(false);
        this.histogramPanel.PerformLayout();
        this.summaryPanel.ResumeLayout(false);
        this.summaryPanel.PerformLayout();
        this.ResumeLayout(false);
    }
}
