/*
 * Shows a left-docked column of ItemCard controls and lets a slider choose which of them appear.
 * The constructor keeps every card, an initial slider percentage taken from settings, and the
 * control's designed width. ApplyGroups and slider changes both lead to UpdateContent, which fills
 * the scrolling panel with the cards that pass the slider threshold. After each change, the count
 * label is refreshed, and the width grows by a scrollbar's width when the stacked cards run past
 * the control's height.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SSMSToolsPackFeatures.SqlEPA;

internal sealed partial class PlanDiagramControl : UserControl
{
    private readonly List<ItemCard> _items;
    private StatusIndicatorPanel _labels;
    /// <summary>
    /// Last dependency map given to UpdateContent, kept so later slider moves can re-filter it
    /// without a new ApplyGroups call.
    /// </summary>
    private IDictionary<long, IList<ProductItem>> _dependencies;
    private int _largestWidth;
    /// <summary>
    /// Bottom edge of the last control placed in the panel; UpdateContentHeight compares it with
    /// the control height.
    /// </summary>
    private int _startY;
    private int _totalCount;
    private double _percentage;
    private System.ComponentModel.IContainer components;

    internal PlanDiagramControl(IEnumerable<ItemCard> items)
    {
        this.InitializeComponent();

        this._items = items.ToList();
        this._totalCount = this._items.Count;
        this._dependencies = new Dictionary<long, IList<ProductItem>>();
        this._labels = new StatusIndicatorPanel();
        this._labels.Location = new Point(3, 3);
        // The setting is a whole percentage, so 50 becomes 0.5 for comparison with card values.
        this._percentage = EPACustomSettings.Default().SliderStartingPercentage / 100d;
        // InitializeComponent has already run, so this records the designed width of 212 as the
        // base width.
        this._largestWidth = this.Width;

        this.Dock = DockStyle.Left;

        this.percentageSlider.AddValueChanged(new EventHandler<SampleArgs>(this.OnSearchPercentageChanged));
    }

    private void PlanDiagramControl_SizeChanged(object sender, System.EventArgs e)
    {
        this.UpdateContentHeight();
    }

    /// <summary>
    /// Updates the content of this panel.
    /// </summary>
    internal void ApplyGroups(IDictionary<long, IList<ProductItem>> dependencies)
    {
        // Every node is hidden first, so cards from an earlier grouping do not stay visible.
        this.HideAllNodes();
        this.UpdateContent(IntConstants.fo(3), dependencies);
        this.UpdateLabelValues();
    }

    internal void HideAllNodes()
    {
        this._items.ForEach(i => i.DisplayConsumptionLevelStage());
    }

    internal void RenderNode(ItemCard item)
    {
        item.DisplayIdleStageCheckReapplyKey();
    }

    private void UpdateLabelValues()
    {
        // Only cards currently in the panel are counted, so the label shows shown versus total;
        // for example, 4 of 10 reads "4/10".
        var count = this.panel1.Controls.OfType<ItemCard>().Count();
        this.tipHighestPenaltyValue.SetToolTip(this.highestPenaltyLabel, string.Concat(StringTable.fh(4791), count.ToString(), StringTable.fh(4798), this._totalCount.ToString(), StringTable.fh(4801)));
        this.highestPenaltyLabel.Text = $"{count}/{this._totalCount}";
    }

    /// <summary>
    /// Determines which dependencies to display based on the slider's value.
    /// </summary>
    private void OnSearchPercentageChanged(object sender, SampleArgs e)
    {
        // IDs 2, 1 and 3 select the first, second and dependency views; any other ID changes
        // nothing, but the label is still refreshed below.
        if (e.ReadId() == 2)
        {
            this.UpdateFirstView(e.ReadValue());
        }
        else if (e.ReadId() == 1)
        {
            this.UpdateSecondView(e.ReadValue());
        }
        else if (e.ReadId() == 3)
        {
            this.UpdateDependencyView(e.ReadValue());
        }

        this.UpdateLabelValues();
    }

    private void UpdateSecondView(double percentage)
    {
        // Only this view stores the percentage in _percentage.
        this._percentage = percentage;
        this.ShowProfiles(percentage, this.secondViewProfiles);
    }

    private void UpdateFirstView(double percentage)
    {
        this.ShowFirstViewProfiles(percentage, this.firstViewProfiles);
    }

    private string TruncateText(string text)
    {
        // Text up to the limit is returned unchanged; longer text is cut to a prefix and a suffix
        // string is appended.
        if (text.Length <= IntConstants.fl(51))
        {
            return text;
        }

        return string.Concat(text.Substring(0, IntConstants.fl(243)), StringTable.fh(4684));
    }

    private void UpdateDependencyView(double percentage)
    {
        this.UpdateContent(percentage, this._dependencies);
    }

    private void UpdateContent(double percentage, IDictionary<long, IList<ProductItem>> dependencies)
    {
        if (dependencies == null)
        {
            // The check runs before any field or panel is touched, so a null argument leaves the
            // display as it was.
            throw new ArgumentNullException(StringTable.fh(4695), StringTable.fh(4711));
        }

        // The query is deferred, so Count() and the later foreach each evaluate it again. Cards
        // are ordered by the highest price among their own dependencies.
        var dependenciesWithTotals = this._items
            .Where(i => dependencies.ContainsKey(i.GetCustomValue()))
            .Select(i => new ValuePair<ItemCard, IList<ProductItem>>(i, dependencies[i.GetCustomValue()]))
            .OrderByDescending(o => o.GetSecond().Max(d => d.GetPrice()));
        var count = dependenciesWithTotals.Count();
        this._items.ForEach(i => i.Visible = false);

        this._labels.Visible = false;
        // Stored before the empty check, so even an empty map becomes the one that slider moves
        // re-filter.
        _dependencies = dependencies;
        // Clearing the panel removes every card; a card returns only if it passes the threshold
        // below.
        this.panel1.Controls.Clear();
        this.percentageSlider.SetMode(3);
        this.percentageSlider.SetValue(percentage);

        // With no matching cards, only the inactive status panel with "No results" is shown, and
        // layout is skipped.
        if (dependencies.Count == 0 || count == 0)
        {
            this._labels.SetActive(false);
            this._labels.Visible = true;
            this._labels.SetTipText("No results");
            this.panel1.Controls.Add(this._labels);
            return;
        }

        var location = new Point(3, 3);
        // The entry under key -1 is the overall list; when it is non-empty, the status panel shows
        // it above the cards.
        var overall = dependencies[-1L];
        if (overall.Count > 0)
        {
            this._labels.SetActive(true);
            this._labels.SetTipText(string.Concat(StringTable.fh(5032), Environment.NewLine, Environment.NewLine, this.BuildPenaltyText(overall)));
            this._labels.ApplyLevel(overall.Max(d => d.GetPrice()));
            this._labels.Visible = true;
            this.panel1.Controls.Add(this._labels);
            this._startY = this._labels.Bottom;
            // The first card then starts 7 pixels below the status panel instead of at (3, 3).
            location = new Point(3, this._labels.Bottom + 7);
        }

        foreach (var itemWithTotal in dependenciesWithTotals)
        {
            var item = itemWithTotal.GetFirst();
            var deps = itemWithTotal.GetSecond();

            // The card's consumption is set from its highest dependency price before the
            // visibility test reads GetConsumptionIndex.
            item.SetConsumption(deps.Max(d => d.GetPrice()), 3);

            // A card is shown when its GetConsumptionIndex() value is at or above the slider percentage; written as
            // !(x < p), a NaN GetConsumptionIndex() also passes.
            if (!(item.GetConsumptionIndex() < percentage))
            {
                item.SetToolTipText(string.Concat(ValueFormatter.FormatScaled(item.GetConsumptionIndex()), StringTable.fh(5068)));
                item.Items = deps;
                item.Visible = true;
                this.panel1.Controls.Add(item);
                item.Location = location;
                // Each card sits 3 pixels below the last one; a card whose bottom is 40 puts the
                // next at Y 43.
                location.Y = item.Bottom + 3;
                this._startY = item.Bottom;
            }
        }

        this.UpdateContentHeight();
        this.Refresh();
    }

    private string BuildPenaltyText(IList<ProductItem> dependencyList)
    {
        var dependencyText = string.Concat(
            StringTable.fh(4923), Environment.NewLine,
            StringTable.fh(4939), Environment.NewLine,
            StringTable.fh(4946), Environment.NewLine,
            StringTable.fh(4950), Environment.NewLine,
            StringTable.fh(4956), Environment.NewLine);
        var items = new List<string>(dependencyList.Count);

        foreach (var dependency in dependencyList.OrderByDescending(d => d.GetPrice()))
        {
            // Each dependency fills the same five-line format; a price of 0.25 appears as "25%".
            items.Add(string.Format(dependencyText, $"{dependency.GetPrice() * 100}%", dependency.GetName(), dependency.GetCode()));
        }

        dependencyText = string.Join(Environment.NewLine, items.ToArray());

        return dependencyText;
    }

    /// <summary>
    /// Adjusts the control's width based on its content and its height.
    /// </summary>
    private void UpdateContentHeight()
    {
        var hasVisibleItems = this.panel1.Controls.OfType<ItemCard>().Any(i => i.Visible);
        // The scrollbar case needs both a visible card and content near the bottom edge; for
        // example, _startY 310 plus 20 exceeds a height of 317.
        var shouldAdjustWidth = this._startY + 20 > this.Height && hasVisibleItems;

        if (!shouldAdjustWidth)
        {
            this.Width = this._largestWidth;
        }
        else
        {
            // Adding the scrollbar width keeps the panel's vertical scrollbar from covering the
            // cards.
            this.Width = this._largestWidth + SystemInformation.VerticalScrollBarWidth;
        }
    }

    protected override void Dispose(bool disposing)
    {
        // components holds the tooltip created in InitializeComponent, so disposing it releases
        // that tooltip too.
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the slider, the auto-scrolling card panel, the tooltip and the bold count label, and
    /// hooks SizeChanged so width is rechecked on every resize.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.percentageSlider = new ImageSlider();
        this.panel1 = new System.Windows.Forms.Panel();
        this.tipHighestPenaltyValue = new System.Windows.Forms.ToolTip(this.components);
        this.highestPenaltyLabel = new System.Windows.Forms.Label();
        this.SuspendLayout();
        // 
        // percentageSlider
        // 
        this.percentageSlider.BackColor = System.Drawing.Color.White;
        this.percentageSlider.Location = new System.Drawing.Point(2, 2);
        this.percentageSlider.Name = "searchPercentageLabel";
        this.percentageSlider.Size = new System.Drawing.Size(85, 8);
        this.percentageSlider.TabIndex = 0;
        // 
        // panel1
        // 
        this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right;
        this.panel1.AutoScroll = true;
        this.panel1.BackColor = System.Drawing.Color.Gainsboro;
        this.panel1.Location = new System.Drawing.Point(2, 23);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(85, 152);
        this.panel1.TabIndex = 0;
        // 
        // tipHighestPenaltyValue
        // 
        this.tipHighestPenaltyValue.AutoPopDelay = 12000;
        this.tipHighestPenaltyValue.InitialDelay = 5;
        this.tipHighestPenaltyValue.ReshowDelay = 5;
        // 
        // highestPenaltyLabel
        // 
        this.highestPenaltyLabel.BackColor = System.Drawing.Color.Gainsboro;
        this.highestPenaltyLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.highestPenaltyLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
        this.highestPenaltyLabel.ForeColor = System.Drawing.SystemColors.ControlText;
        this.highestPenaltyLabel.Location = new System.Drawing.Point(2, 21);
        this.highestPenaltyLabel.Name = "highestPenaltyLabel";
        this.highestPenaltyLabel.Size = new System.Drawing.Size(85, 36);
        this.highestPenaltyLabel.TabIndex = 1;
        this.highestPenaltyLabel.Text = "0% Highest Penalty Value";
        this.highestPenaltyLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // PlanDiagramControl
        // 
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        this.BackColor = System.Drawing.Color.White;
        this.Controls.Add(this.percentageSlider);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.highestPenaltyLabel);
        this.DoubleBuffered = true;
        this.Name = "EPAUserControl";
        this.Size = new System.Drawing.Size(212, 317);
        this.SizeChanged += new System.EventHandler(this.PlanDiagramControl_SizeChanged);
        this.ResumeLayout(false);

    }

    private Panel panel1;
    private ToolTip tipHighestPenaltyValue;
    private ImageSlider percentageSlider;
    private Label highestPenaltyLabel;
}
