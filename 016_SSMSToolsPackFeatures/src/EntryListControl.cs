/*
 * Hosts a column of status tiles, one per id found in a dictionary of account lists, with a track
 * bar that filters them and a label counting what is shown. LoadItems resets tile edge colours and
 * lays tiles out with a zero threshold. Moving the track bar then calls back into
 * PanelSplitterMoved, which picks an action from the sample count. UpdateLocations orders matching
 * tiles by their highest account balance and stacks those at or above the threshold in the
 * scrolling panel. Afterwards the control widens itself when a scroll bar is needed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SSMSToolsPackFeatures.SqlEPA;
using Brush = System.Drawing.Brush;
using Pen = System.Drawing.Pen;
using Point = System.Drawing.Point;

internal sealed partial class EntryListControl : UserControl
{
    /// <summary>
    /// Every tile the control was built with; tiles are hidden or shown but never added or removed
    /// after construction.
    /// </summary>
    private readonly List<StatusTile> _rows;
    private InfoTipControl _infoTip;
    /// <summary>
    /// Account lists keyed by tile id; key -1 holds entries that have no tile.
    /// </summary>
    private IDictionary<long, IList<Account>> _executionChunks;
    /// <summary>
    /// Width captured at construction, 250 from the designer layout, used as the base width in
    /// AdjustWidth.
    /// </summary>
    private int _panelRightMostLocation;
    /// <summary>
    /// Bottom edge of the last control stacked in the panel, used to decide whether a scroll bar is
    /// needed.
    /// </summary>
    private int _lastBottom;
    /// <summary>
    /// Total tile count, used as the denominator of the "shown / total" label.
    /// </summary>
    private int _toolTipMaxRows;
    private double _maxDuration;

    private IContainer _container;
    private Panel _panel;
    private ToolTip _toolTip;
    private TrackBarControl _trackBar;
    private Label _panelText;

    internal EntryListControl(IEnumerable<StatusTile> rows)
    {
        InitializeComponent();

        _rows = rows.ToList();
        _toolTipMaxRows = _rows.Count;

        _executionChunks = new Dictionary<long, IList<Account>>();

        _infoTip = new InfoTipControl();
        _infoTip.Location = new Point(3, 3);

        // A stored percentage of 50 becomes the fraction 0.5.
        _maxDuration = EPACustomSettings.GetInstance().SliderStartingPercentage / 100.0;

        _panelRightMostLocation = Width;

        Dock = DockStyle.Left;

        _trackBar.AddValueChanged(new EventHandler<SampleEventArgs>(PanelSplitterMoved));
    }

    /// <summary>
    /// Sample count 1 sets the maximum duration, 2 minimizes, 3 re-filters; any other count only
    /// refreshes the label.
    /// </summary>
    private void PanelSplitterMoved(object sender, SampleEventArgs e)
    {
        if (e.GetSampleCount() == 2)
        {
            ApplyMinimizeDisplay(e.GetRoundedValue());
        }
        else if (e.GetSampleCount() == 1)
        {
            ApplyMaximumDuration(e.GetRoundedValue());
        }
        else if (e.GetSampleCount() == 3)
        {
            ApplyCurrentFilter(e.GetRoundedValue());
        }

        UpdateTabTitle();
    }

    private void UpdateTabTitle()
    {
        // Only tiles currently in the panel count, so 4 shown out of 10 reads "4 / 10".
        var visibleRows = _panel.Controls.OfType<StatusTile>().Count();

        _panelText.Text = String.Concat(visibleRows.ToString(), " / ", _toolTipMaxRows.ToString());
        _toolTip.SetToolTip(_panelText, String.Concat("Showing ", visibleRows.ToString(), " of ", _toolTipMaxRows.ToString(), " rows"));
    }

    internal void LoadItems(IDictionary<long, IList<Account>> executionChunks)
    {
        RefreshEntries();

        // A threshold of 0.0 lets every matching tile with a non-negative reading through.
        UpdateLocations(0.0, executionChunks);

        UpdateTabTitle();
    }

    internal void RefreshEntries()
    {
        _rows.ForEach(r => r.ResetEdgeColor());
    }

    internal void ProcessEntry(StatusTile row)
    {
        row.UpdateEdgeColor();
    }

    private void ApplyMaximumDuration(double percentage)
    {
        _maxDuration = percentage;
        ShowFilteredChunks(percentage, _filteredChunks);
    }

    private void ApplyMinimizeDisplay(double value)
    {
        ShowMinimizedChunks(value, _minimizedChunks);
    }

    /// <summary>
    /// Texts up to 26 characters pass unchanged; a 30-character text becomes its first 23
    /// characters plus "...", 26 in all.
    /// </summary>
    private string TruncateText(string text)
    {
        if (text.Length <= 26)
            return text;

        return String.Concat(text.Substring(0, 23), "...");
    }

    private void ApplyCurrentFilter(double value)
    {
        UpdateLocations(value, _executionChunks);
    }

    private void UpdateLocations(double maxDuration, IDictionary<long, IList<Account>> executionChunks)
    {
        if (executionChunks == null)
            throw new ArgumentNullException("executionChunks", "The execution chunks must not be null.");

        // Deferred query: it is evaluated once by Count and again by the foreach below.
        var rows = _rows
            .Where(r => executionChunks.ContainsKey(r.GetId()))
            .Select(r => new Joint<StatusTile, IList<Account>>(r, executionChunks[r.GetId()]))
            .OrderByDescending(r => r.GetSecond().Max(c => c.GetBalance()));
        var rowCount = rows.Count();

        // Hide every tile first so tiles without a matching id stay hidden.
        _rows.ForEach(r => r.Visible = false);

        var isEmpty = executionChunks.Count == 0;
        if (!isEmpty)
        {
            _executionChunks = executionChunks;
            _trackBar.ApplyFraction(maxDuration);
            _trackBar.SetMode(3);
            _panel.Controls.Clear();
            _infoTip.Visible = false;
        }

        if (isEmpty || rowCount == 0)
        {
            _infoTip.SetIconState(false);
            _infoTip.Visible = true;
            _infoTip.SetTipText("There is nothing to display.");
            _panel.Controls.Add(_infoTip);
            return;
        }

        var location = new Point(3, 3);
        // A non-empty dictionary with matching rows must contain the -1 key, or the indexer
        // throws.
        var unassignedChunks = executionChunks[-1L];
        if (unassignedChunks.Count > 0)
        {
            _infoTip.SetIconState(true);
            _infoTip.SetTipText(String.Concat("Entries without a location:", Environment.NewLine, Environment.NewLine, FormatExecutionChunks(unassignedChunks)));
            _infoTip.UpdateWidth(unassignedChunks.Max(c => c.GetBalance()));
            _infoTip.Visible = true;
            _panel.Controls.Add(_infoTip);
            _lastBottom = _infoTip.Bottom;
            // Tiles start 7 pixels below the info tip instead of at the top.
            location = new Point(3, _infoTip.Bottom + 7);
        }

        foreach (var row in rows)
        {
            row.GetFirst().SetReadingAndLevel(row.GetSecond().Max(c => c.GetBalance()), 3);
            // Tiles whose reading is below the threshold are skipped, not added to the panel.
            if (!(row.GetFirst().GetReading() < maxDuration))
            {
                row.GetFirst().SetTooltipText(String.Concat(ScaleFormatter.FormatScaled(row.GetFirst().GetReading()), " of the maximum"));
                row.GetFirst().Entries = row.GetSecond();
                row.GetFirst().Visible = true;
                _panel.Controls.Add(row.GetFirst());
                row.GetFirst().Location = location;
                // Each tile sits 3 pixels below the previous one: a tile at Y 3 with height 20
                // ends at 23, so the next starts at 26.
                location.Y = row.GetFirst().Bottom + 3;
                _lastBottom = row.GetFirst().Bottom;
            }
        }

        AdjustWidth();

        Refresh();
    }

    private string FormatExecutionChunks(IList<Account> executionChunks)
    {
        // Only the first line takes values; the labels after it stay empty, and the trailing
        // newline leaves a blank line between joined blocks.
        var toolTipText = "{0}: {1} ({2})" + Environment.NewLine +
                          "Application: " + Environment.NewLine +
                          "Database: " + Environment.NewLine +
                          "Login: " + Environment.NewLine +
                          "Principle: " + Environment.NewLine +
                          "Thread: " + Environment.NewLine;

        var toolTipExecutionChunks = new List<string>(executionChunks.Count);

        foreach (var executionChunk in executionChunks.OrderByDescending(c => c.GetBalance()))
            toolTipExecutionChunks.Add(String.Format(toolTipText, (executionChunk.GetBalance() * 100).ToString() + "%", executionChunk.GetOwner(), executionChunk.GetEmail()));

        return String.Join(Environment.NewLine, toolTipExecutionChunks.ToArray());
    }

    private void ResizeControl(object sender, EventArgs e)
    {
        AdjustWidth();
    }

    private void AdjustWidth()
    {
        var anyVisible = _panel.Controls.OfType<StatusTile>().Any(r => r.Visible);
        // With height 350 and a last bottom of 340, 340 + 14 > 350, so the width grows by the
        // scroll bar width.
        if (_lastBottom + 14 > Height & anyVisible)
            Width = _panelRightMostLocation + SystemInformation.VerticalScrollBarWidth;
        else
            Width = _panelRightMostLocation;
    }

    protected override void Dispose(bool disposing)
    {
        // The container owns the tool tip, so disposing it releases that too.
        if (disposing && _container != null)
            _container.Dispose();
        base.Dispose(disposing);
    }
}
