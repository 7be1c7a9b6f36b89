/*
 * Shows a left-docked panel of ImagePageControl entries that are filtered and ordered by values
 * from a scale viewer, with a count label above them. The constructor copies the entries and
 * subscribes to the viewer. Each value change is routed by the event's stored index to one of
 * three layout paths, and the label is refreshed after every change. LoadGroups is the entry point
 * for summary data: it lays the groups out at slider position zero and keeps them so later mode-3
 * changes redo that layout. AdjustWidth widens the control when the laid-out entries would need
 * the panel's scroll bar.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SSMSToolsPackFeatures.SqlEPA;

internal sealed partial class GroupedBarPanel : UserControl
{
    #region Fields

    /// <summary>
    /// Private copy of the constructor's entries. Layouts hide all of them and re-add only the ones
    /// that qualify.
    /// </summary>
    private readonly List<ImagePageControl> entries;
    private StatusIndicatorControl statusIndicator;
    /// <summary>
    /// Groups from the last summary layout, reused when the viewer reports a new value in mode 3.
    /// </summary>
    private IDictionary<long, IList<SummaryEntry>> summaryGroups;
    /// <summary>
    /// Width set by InitializeComponent (240). AdjustWidth restores it or adds the scroll bar width
    /// to it.
    /// </summary>
    private int baseWidth;
    /// <summary>
    /// Bottom edge of the last control placed in entryPanel, which AdjustWidth compares with
    /// Height.
    /// </summary>
    private int lastBottom;
    private int entryCount;
    /// <summary>
    /// Starts as the configured percentage divided by 8, so a setting of 40 gives 5.0.
    /// </summary>
    private double sliderValue;
    private System.ComponentModel.IContainer components;
    private Panel entryPanel;
    private ToolTip toolTip;
    private ImageViewer scaleViewer;
    private Label countLabel;

    #endregion

    #region Constructor

    /// <summary>
    /// Creates the panel for the given entries
    /// </summary>
    /// <param name="a"></param>
    internal GroupedBarPanel(IEnumerable<ImagePageControl> a)
    {
        InitializeComponent();
        statusIndicator = new StatusIndicatorControl();
        // ToList makes a separate list, so later changes to the caller's sequence do not reach the
        // panel.
        entries = a.ToList();
        entryCount = entries.Count;
        // Read after InitializeComponent so it picks up the designed width, not the default.
        baseWidth = Width;
        Dock = DockStyle.Left;
        sliderValue = EPACustomSettings.a().SliderStartingPercentage / 8.0;
        statusIndicator.Location = new Point(3, 3);
        summaryGroups = new Dictionary<long, IList<SummaryEntry>>();

        //hook up event
        scaleViewer.AddScaleChanged(OnViewerValueChanged);
    }
    #endregion

    #region Events
    /// <summary>
    /// Dispatches a changed viewer value by its mode and updates the count label.
    /// </summary>
    /// <param name="a"></param>
    /// <param name="args"></param>
    private void OnViewerValueChanged(object a, RoundedValueEventArgs args)
    {
        if (args.GetStoredIndex() == 2)
        {
            HandleScaledValue(args.GetRoundedValue());
        }
        else if (args.GetStoredIndex() == 1)
        {
            HandleThresholdValue(args.GetRoundedValue());
        }
        else if (args.GetStoredIndex() == 3)
        {
            HandleSummaryValue(args.GetRoundedValue());
        }
        // Runs for every index, including ones that match no branch.
        UpdateCountLabel();
    }
    #endregion

    /// <summary>
    /// Updates the count text and tooltip of the label
    /// </summary>
    private void UpdateCountLabel()
    {
        // Counts the entries currently added to entryPanel; summary layout adds only the ones it
        // shows.
        var visibleCount = entryPanel.Controls.OfType<ImagePageControl>().Count();
        countLabel.Text = visibleCount.ToString() + ", " + entryCount.ToString();
        toolTip.SetToolTip(countLabel, "Missing Indexes in Plan: " + visibleCount + "\nTotal Missing Indexes: " + entryCount);
    }

    internal void LoadGroups(IDictionary<long, IList<SummaryEntry>> a)
    {
        RefreshEntries();
        // Position 0.0 keeps every matched entry whose i() is not negative.
        LayoutSummaryEntries(0.0, a);
        UpdateCountLabel();
    }

    internal void RefreshEntries()
    {
        entries.ForEach(entry => entry.n());
    }

    internal void RenderEntry(ImagePageControl a)
    {
        a.o();
    }

    private void HandleThresholdValue(double a)
    {
        sliderValue = a;
        LayoutThresholdEntries(a, thresholdItems);
    }

    private void HandleScaledValue(double a)
    {
        LayoutScaledEntries(a, scaledItems);
    }

    /// <summary>
    /// Returns the text truncated for display in a control
    /// </summary>
    /// <param name="a"></param>
    /// <returns></returns>
    private string TruncateText(string a)
    {
        // Strings of 61 characters or fewer come back unchanged. A 300-character string becomes
        // its first 264 characters plus "...".
        if (a.Length <= 61)
        {
            return a;
        }

        return (a.Substring(0, Math.Min(a.Length, 264)) + "...");
    }

    private void HandleSummaryValue(double a)
    {
        LayoutSummaryEntries(a, summaryGroups);
    }

    /// <summary>
    /// Shows the entries whose level reaches the slider position, ordered by their highest value
    /// </summary>
    /// <param name="a">Slider position</param>
    /// <param name="groups">Summary values by entry key; key -1 holds the overall values</param>
    private void LayoutSummaryEntries(double a, IDictionary<long, IList<SummaryEntry>> groups)
    {
        if (groups == null) throw new ArgumentNullException("groups");
        // The query is deferred and runs twice, once for Count and once in the loop. Max throws on
        // an empty list, so every matched entry needs at least one SummaryEntry.
        var ordered = entries.Where(entry => groups.ContainsKey(entry.e()))
            .Select(entry => new Link<ImagePageControl, IList<SummaryEntry>>(entry, groups[entry.e()]))
            .OrderByDescending(pair => pair.Second().Max(item => item.GetWeight()));
        int orderedCount = ordered.Count();
        entries.ForEach(b => b.Visible = false);
        statusIndicator.Visible = false;
        summaryGroups = groups;
        entryPanel.Controls.Clear();
        scaleViewer.SetMode(3);
        scaleViewer.ApplyScale(a);
        // With no groups or no matching entries, only the indicator is shown, with the false image
        // and an empty tooltip.
        if (groups.Count == 0 || orderedCount == 0)
        {
            statusIndicator.SetStatusImage(false);
            statusIndicator.Visible = true;
            statusIndicator.SetToolTipText("");
            entryPanel.Controls.Add(statusIndicator);
            return;
        }

        var loc = new Point(3, 3);
        // Key -1 must exist whenever at least one entry matched; otherwise the indexer throws.
        IList<SummaryEntry> inlst = groups[-1];
        if (inlst.Count > 0)
        {
            statusIndicator.SetStatusImage(true);
            statusIndicator.SetToolTipText("Ad Hoc SQL Intensity: " + System.Environment.NewLine + System.Environment.NewLine + FormatSummary(inlst));
            statusIndicator.ApplyOpacity(inlst.Max(item => item.GetWeight()));
            statusIndicator.Visible = true;
            entryPanel.Controls.Add(statusIndicator);
            lastBottom = statusIndicator.Bottom;
            // Entries start 7 px below the indicator. Without overall values they start at (3, 3).
            loc = new Point(3, statusIndicator.Bottom + 7);
        }

        foreach (var pair in ordered)
        {
            ImagePageControl entry = pair.First();
            entry.m(pair.Second().Max(item => item.GetWeight()), 3);
            // Only entries whose i() is at least the slider position a are shown. They are stacked
            // 3 px apart, highest weight first.
            if (!(entry.i() < a))
            {
                entry.d(ScaledNumberFormatter.FormatScaled(entry.i()));
                entry.Markers = pair.Second();
                entry.Visible = true;
                entryPanel.Controls.Add(entry);
                entry.Location = loc;
                loc.Y = entry.Bottom + 3;
                lastBottom = entry.Bottom;
            }
        }
        AdjustWidth();
        Refresh();
    }

    private String FormatSummary(IList<SummaryEntry> lst)
    {

        // Only the first line is formatted: weight times 8, then name, then description. For
        // example, a weight of 0.5 prints as 4. The remaining lines are fixed text.
        String s = "{0}: {1} ({2})" + Environment.NewLine + "Stmt Index: 001" + Environment.NewLine + "Stmt Text: 0000000" + Environment.NewLine +
                   "Query Hash: 0000000" +
                   Environment.NewLine + "Total Intensity: 0000000" + Environment.NewLine +
                   "Intensity/Mem: 000000" +
                   Environment.NewLine;
        List<String> actS = new List<string>(lst.Count);

        foreach (var item in lst.OrderByDescending(m => m.GetWeight()))
        {
            actS.Add(string.Format(s, (item.GetWeight()*8.0).ToString(), item.GetName(), item.GetDescription()));
        }
        // Each block already ends in a newline, so joining with another newline leaves a blank
        // line between blocks.
        var strStmts = string.Join(Environment.NewLine, actS.ToArray());
        return strStmts;
    }

    #region UI Event Handlers
    private void OnSizeChanged(object a, EventArgs args)
    {
        AdjustWidth();
    }

    /// <summary>
    /// Widens the control by the scroll bar width when visible entries
    /// reach below its bottom
    /// </summary>
    private void AdjustWidth()
    {
        bool anyVisible = entryPanel.Controls.OfType<ImagePageControl>().Any(entry => entry.Visible);

        // With Height 344, a lastBottom of 300 gives 350 > 344, so the control widens. Setting
        // Width raises SizeChanged and AdjustWidth runs again, but that pass computes the same
        // width.
        if (lastBottom + 50 > Height && anyVisible)
        {
            Width = (baseWidth + SystemInformation.VerticalScrollBarWidth);
        }
        else Width = baseWidth;
    }

    protected override void Dispose(bool a)
    {
        if (a)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(a);
    }
    #endregion

    /// <summary>
    /// entryPanel is anchored on all sides and scrolls automatically, so it grows with the control,
    /// and AdjustWidth makes room for its scroll bar.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        scaleViewer = new ImageViewer();
        entryPanel = new System.Windows.Forms.Panel();
        toolTip = new System.Windows.Forms.ToolTip(components);
        countLabel = new System.Windows.Forms.Label();
        this.SuspendLayout();
        scaleViewer.BackColor = System.Drawing.Color.White;
        scaleViewer.Location = new System.Drawing.Point(2, 2);
        scaleViewer.Name = "scaleViewer";
        scaleViewer.Size = new System.Drawing.Size(100, 8);
        scaleViewer.TabIndex = 0;
        entryPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        entryPanel.AutoScroll = true;
        entryPanel.BackColor = System.Drawing.Color.Gainsboro;
        entryPanel.Location = new System.Drawing.Point(2, 87);
        entryPanel.Name = "entryPanel";
        entryPanel.Size = new System.Drawing.Size(100, 179);
        entryPanel.TabIndex = 0;
        toolTip.AutoPopDelay = 340;
        toolTip.InitialDelay = 66;
        toolTip.ReshowDelay = 66;
        countLabel.BackColor = System.Drawing.Color.Gainsboro;
        countLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        countLabel.Font = new System.Drawing.Font("Arial MT", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        countLabel.ForeColor = System.Drawing.SystemColors.ControlText;
        countLabel.Location = new System.Drawing.Point(2, 31);
        countLabel.Name = "ami";
        countLabel.Size = new System.Drawing.Size(100, 47);
        countLabel.TabIndex = 1;
        countLabel.Text = "All Missing Indexes";
        countLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.BackColor = System.Drawing.Color.White;
        this.Controls.Add(scaleViewer);
        this.Controls.Add(entryPanel);
        this.Controls.Add(countLabel);
        this.DoubleBuffered = true;
        this.Name = "AmMt";
        this.Size = new System.Drawing.Size(240, 344);
        this.SizeChanged += new System.EventHandler(this.OnSizeChanged);
        this.ResumeLayout(false);
    }
}
