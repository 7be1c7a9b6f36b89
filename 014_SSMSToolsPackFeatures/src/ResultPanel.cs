/*
 * Shows a list of scored image views, ranked by their highest finding score, and lets a slider
 * filter which ones appear. SetGroups loads a findings map and lays out every item that has
 * findings. Slider changes are routed by step count to a range, position or threshold handler, and
 * the threshold path re-runs the same layout from the stored findings. Each layout rebuilds the
 * inner panel's children, stacks the shown items top to bottom, refreshes the "visible / total"
 * label and widens the control when a scrollbar is needed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

internal sealed partial class ResultPanel : UserControl
{
    /// <summary>
    /// Every item passed to the constructor, shown or not; the label's total comes from this list.
    /// </summary>
    private readonly List<ScoredImageView> _items;
    private StatusIndicator _statusIndicator;
    /// <summary>
    /// Last findings map laid out, keyed by image id, so a new slider threshold can be applied to
    /// it again.
    /// </summary>
    private IDictionary<long, IList<Finding>> _findings;
    /// <summary>
    /// Base width captured after designer setup, so later widening for a scrollbar never builds on
    /// itself.
    /// </summary>
    private int _controlWidth;
    /// <summary>
    /// Bottom edge of the last control placed, used by ValidateWidth to decide if content
    /// overflows.
    /// </summary>
    private int _bottomOfUsedSpace;
    private int _quantity;
    private double _sliderPosition;

    /// <summary>
    /// Creates the result panel for the given items.
    /// </summary>
    /// <param name="items">Items that can be shown in the panel</param>
    internal ResultPanel(IEnumerable<ScoredImageView> items)
    {
        InitializeComponent();
        _items = items.ToList();
        _quantity = _items.Count;
        _findings = new Dictionary<long, IList<Finding>>();
        _statusIndicator = new StatusIndicator();
        _statusIndicator.Location = new Point(3, 3);
        // The setting is a percentage, so a value of 50 gives a starting position of 0.5.
        _sliderPosition = SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.GetInstance().SliderStartingPercentage / 100.0;
        _controlWidth = Width;
        Dock = DockStyle.Left;
        _slider.AddValueChanged(OnSliderValueChanged);
    }

    /// <summary>
    /// Step count selects the handler: 1 is a position, 2 a range, 3 a threshold; any other count
    /// only refreshes the label.
    /// </summary>
    private void OnSliderValueChanged(object sender, ValueChangedArgs e)
    {
        if (e.GetSteps() == 2)
        {
            OnRangeSelected(e.GetAmount());
        }
        else if (e.GetSteps() == 1)
        {
            OnPositionSelected(e.GetAmount());
        }
        else if (e.GetSteps() == 3)
        {
            OnThresholdSelected(e.GetAmount());
        }

        UpdateCountLabel();
    }

    private void UpdateCountLabel()
    {
        // Only items added to the inner panel are counted, so hidden items are left out.
        int visibleCount = panel.Controls.OfType<ScoredImageView>().Count();

        _titlePanel.Text = visibleCount.ToString() + " / " + _quantity.ToString();
        toolTip.SetToolTip(_titlePanel, "Showing " + visibleCount.ToString() + " of " + _quantity.ToString() + " items.");
    }

    /// <summary>
    /// Sets the findings of the items and shows every item that has findings.
    /// </summary>
    /// <param name="findings">Dictionary with the item id as a key and its findings as a value</param>
    internal void SetGroups(IDictionary<long, IList<Finding>> findings)
    {
        // Threshold 0 keeps every item whose best score is zero or more.
        ResetItems();
        ShowFindings(0, findings);
        UpdateCountLabel();
    }

    internal void ResetItems()
    {
        _items.ForEach(item => item.ResetStatusColor());
    }

    internal void ApplyItem(ScoredImageView item)
    {
        item.ApplyScoreColor();
    }

    private void OnPositionSelected(double position)
    {
        _sliderPosition = position;
        ApplyPosition(position, _positionGroups);
    }

    private void OnRangeSelected(double value)
    {
        ApplyRange(value, _rangeGroups);
    }

    /// <summary>
    /// Keeps text at 60 characters at most; a 75-character string becomes its first 57 characters
    /// plus "...".
    /// </summary>
    private string TruncateText(string text)
    {
        if (text.Length <= 60)
        {
            return text;
        }

        return text.Substring(0, 57) + "...";
    }

    private void OnThresholdSelected(double threshold)
    {
        ShowFindings(threshold, _findings);
    }

    private void ShowFindings(double minimumScore, IDictionary<long, IList<Finding>> findings)
    {
        if (findings == null)
        {
            throw new ArgumentNullException("findings", "Findings are required.");
        }

        // Lazy query, run once by Count and again by the loop; pairs each item that has findings
        // and sorts by its highest score, so scores 0.9, 0.4, 0.6 order as 0.9, 0.6, 0.4.
        var ordered = _items
            .Where(item => findings.ContainsKey(item.GetImageId()))
            .Select(item => new Joined<ScoredImageView, IList<Finding>>(item, findings[item.GetImageId()]))
            .OrderByDescending(pair => pair.Second().Max(f => f.GetScore()));

        int matchCount = ordered.Count();
        // All items are hidden and the panel emptied first, so only this pass's matches end up
        // shown.
        _items.ForEach(item => item.Visible = false);

        _statusIndicator.Visible = false;
        _findings = findings;
        panel.Controls.Clear();
        _slider.SetMode(3);
        _slider.UpdateValue(minimumScore);

        if (findings.Count == 0 || matchCount == 0)
        {
            _statusIndicator.SetStatusImage(false);
            _statusIndicator.Visible = true;
            _statusIndicator.SetTooltipText("No findings.");
            panel.Controls.Add(_statusIndicator);
            return;
        }

        var currentPoint = new Point(3, 3);
        // Key -1 holds the overall findings and must be present once there are matches, or the
        // indexer throws.
        IList<Finding> overall = findings[-1L];

        // An empty overall list leaves the indicator hidden, and items start at the top-left
        // corner.
        if (overall.Count > 0)
        {
            _statusIndicator.SetStatusImage(true);
            _statusIndicator.SetTooltipText("Overall" + Environment.NewLine + Environment.NewLine + FindingsToString(overall));
            _statusIndicator.SetScaleFactor(overall.Max(f => f.GetScore()));
            _statusIndicator.Visible = true;
            panel.Controls.Add(_statusIndicator);
            _bottomOfUsedSpace = _statusIndicator.Bottom;
            currentPoint = new Point(3, _statusIndicator.Bottom + 7);
        }

        foreach (var pair in ordered)
        {
            ScoredImageView item = pair.First();
            item.Update(pair.Second().Max(f => f.GetScore()), 3);

            // Scores equal to the threshold are kept; with threshold 0.5 the 0.9 and 0.6 items
            // show and the 0.4 item does not.
            if (!(item.GetScore() < minimumScore))
            {
                item.UpdateTooltip(NumberFormatter.FormatScaled(item.GetScore()) + "%");
                item.tiles = pair.Second();
                item.Visible = true;
                panel.Controls.Add(item);
                item.Location = currentPoint;
                // Items stack with a 3-pixel gap below the previous one.
                currentPoint.Y = item.Bottom + 3;
                _bottomOfUsedSpace = item.Bottom;
            }
        }

        ValidateWidth();
        Refresh();
    }

    private string FindingsToString(IList<Finding> findings)
    {
        string format = "Impact: {0}" + Environment.NewLine
                        + "Finding: {1}" + Environment.NewLine
                        + "Details:" + Environment.NewLine
                        + "{2}" + Environment.NewLine
                        + "----------" + Environment.NewLine;

        var lines = new List<string>(findings.Count);

        foreach (var finding in findings.OrderByDescending(f => f.GetScore()))
        {
            // Scores are fractions, so 0.25 is written as "25%".
            double percent = finding.GetScore() * 100;
            lines.Add(string.Format(format, percent.ToString() + "%", finding.GetTitle(), finding.GetDetails()));
        }

        return string.Join(Environment.NewLine, lines.ToArray());
    }

    private void OnSizeChanged(object sender, EventArgs e)
    {
        ValidateWidth();
    }

    private void ValidateWidth()
    {
        bool anyVisible = panel.Controls.OfType<ScoredImageView>().Any(item => item.Visible);

        // A 40-pixel margin is allowed; at height 344 a bottom of 320 gives 360, so the control
        // widens by the scrollbar width.
        if (_bottomOfUsedSpace + 40 > Height && anyVisible)
        {
            Width = _controlWidth + SystemInformation.VerticalScrollBarWidth;                                             
        }
        else
        {
            Width = _controlWidth;
        }
    }

    /// <summary>
    /// Releases the designer container that owns the tooltip, then the base control.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
		this.components = new System.ComponentModel.Container();
		this._slider = new SliderControl();
		this.panel = new System.Windows.Forms.Panel();
		this.toolTip = new System.Windows.Forms.ToolTip(this.components);
		this._titlePanel = new System.Windows.Forms.Label();

		this.SuspendLayout();

		// 
		// _slider
		// 
		this._slider.BackColor = System.Drawing.Color.White;
		this._slider.Location = new System.Drawing.Point(2, 2);
		this._slider.Name = "_barChart";
		this._slider.Size = new System.Drawing.Size(100, 8);
		this._slider.TabIndex = 0;
		// 
		// panel
		// 
		this.panel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.panel.AutoScroll = true;
		this.panel.BackColor = System.Drawing.Color.Gainsboro;
		this.panel.Location = new System.Drawing.Point(2, 87);
		this.panel.Name = "panel";
		this.panel.Size = new System.Drawing.Size(100, 179);
		this.panel.TabIndex = 0;
		// 
		// toolTip
		// 
		this.toolTip.AutoPopDelay = 340;
		this.toolTip.InitialDelay = 66;
		this.toolTip.ReshowDelay = 66;
		// 
		// _titlePanel
		// 
		this._titlePanel.BackColor = System.Drawing.Color.Gainsboro;
		this._titlePanel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this._titlePanel.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this._titlePanel.ForeColor = System.Drawing.SystemColors.ControlText;
		this._titlePanel.Location = new System.Drawing.Point(2, 13);
		this._titlePanel.Name = "_titlePanel";
		this._titlePanel.Size = new System.Drawing.Size(100, 12);
		this._titlePanel.TabIndex = 1;
		this._titlePanel.Text = "Task/thread";
		this._titlePanel.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		// 
		// ResultPanel
		// 
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
		this.BackColor = System.Drawing.Color.White;
		this.Controls.Add(this._slider);
		this.Controls.Add(this.panel);
		this.Controls.Add(this._titlePanel);
		this.DoubleBuffered = true;
		this.Name = "PlanWaitStatisticsVisualization";
		this.Size = new System.Drawing.Size(240, 344);
		this.SizeChanged += this.OnSizeChanged;
		this.ResumeLayout(false);
	}
	#endregion
}
