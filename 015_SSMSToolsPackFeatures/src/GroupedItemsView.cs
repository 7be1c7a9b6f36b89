/*
 * Shows a left-docked, scrollable column of rating controls, one for each group of report items
 * whose key matches the control's amount, sorted by the highest amount in each group and filtered
 * by a slider threshold. ApplyGroups clears highlights and draws the groups at threshold 50.
 * Slider changes go through OnValueChanged to a percent, measure or threshold handler, and the
 * count label is refreshed after each one. ShowGroups does all the layout and keeps the last
 * dictionary, so a new threshold redraws the same data. It also records lastBottom, which
 * UpdateWidth uses to decide whether to leave room for a scrollbar.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using SSMSToolsPackFeatures.SqlEPA;

internal sealed partial class GroupedItemsView : UserControl
{
	// Fields
	private readonly List<RatingControl> items;
	private ImageTooltipControl outsideControl;
	private IDictionary<long, IList<ReportItem>> groups;
	private int baseWidth;
	private int lastBottom;
	private int totalCount;
	private double sliderPercent;
	private IContainer components;
	private Panel itemsPanel;
	private ToolTip toolTip;
	private ValueBar valueBar;
	private Label infoLabel;

	// Methods
	internal GroupedItemsView(IEnumerable<RatingControl> items)
	{
		this.InitializeComponent();
		this.items = items.ToList<RatingControl>();
		this.totalCount = this.items.Count;
		this.groups = new Dictionary<long, IList<ReportItem>>();
		this.outsideControl = new ImageTooltipControl();
		this.outsideControl.Location = new Point(3, 3);
		// The setting is stored as a whole percentage, so 75 becomes 0.75.
		this.sliderPercent = EPACustomSettings.a().SliderStartingPercentage / 100.0;
		// This runs after InitializeComponent has set Size to 240 wide, so the base width is 240
		// before any scrollbar allowance.
		this.baseWidth = this.Width;
		this.Dock = DockStyle.Left;
		this.valueBar.AddValueChanged(new EventHandler<MeasurementArgs>(this.OnValueChanged));
	}

	private void OnValueChanged(object sender, MeasurementArgs args)
	{
		// The event's count picks the handler: 1 sets the percent, 2 sets the measure and 3
		// redraws at a new threshold. Any other count only refreshes the label.
		if (args.GetCount() == 2)
		{
			this.ApplyMeasure(args.GetValue());
		}
		else if (args.GetCount() == 1)
		{
			this.ApplyPercent(args.GetValue());
		}
		else if (args.GetCount() == 3)
		{
			this.ApplyThreshold(args.GetValue());
		}
		this.UpdateInfo();
	}

	private void UpdateInfo()
	{
		// Only rating controls that passed the threshold are in the panel, so this counts the
		// visible graphs, while totalCount is fixed at construction.
		int count = this.itemsPanel.Controls.OfType<RatingControl>().Count<RatingControl>();
		this.infoLabel.Text = count.ToString() + " Graph(s) & " + this.totalCount.ToString();
		this.toolTip.SetToolTip(this.infoLabel, "Total " + count.ToString() + " Graph(s) and " + this.totalCount.ToString() + " Distinct Operation(s)");
	}

	internal void ApplyGroups(IDictionary<long, IList<ReportItem>> groupsByKey)
	{
		this.ResetItems();
		this.ShowGroups(50, groupsByKey);
		this.UpdateInfo();
	}

	internal void ResetItems()
	{
		this.items.ForEach(delegate (RatingControl item)
		{
			item.ResetHighlight();
		});
	}

	internal void ReloadItem(RatingControl item)
	{
		item.ApplyRatingColor();
	}

	private void ApplyPercent(double percent)
	{
		this.sliderPercent = percent;
		this.i(percent, this.amh);
	}

	private void ApplyMeasure(double value)
	{
		this.k(value, this.amg);
	}

	private String Truncate(String label)
	{
		return ((!(label.Length > 30)) ? label : (label.Substring(0, 30) + "..."));
	}

	private void ApplyThreshold(double threshold)
	{
		this.ShowGroups(threshold, this.groups);
	}

	private void ShowGroups(double threshold, IDictionary<long, IList<ReportItem>> groupsByKey)
	{
		if (groupsByKey == null)
		{
			throw new ArgumentNullException(nameof(groupsByKey));
		}

		// The query is deferred, so the Count below and the foreach both run it again over the
		// same items.
		IOrderedEnumerable<Unit<RatingControl, IList<ReportItem>>> visibleGroups = this.items
			.Where(item => groupsByKey.ContainsKey(item.GetAmount()))
			.Select(item => new Unit<RatingControl, IList<ReportItem>>(item, groupsByKey[item.GetAmount()]))
			.OrderByDescending(pair => pair.GetSecond().Max<ReportItem>(report => report.GetAmount()));
		int groupCount = visibleGroups.Count<Unit<RatingControl, IList<ReportItem>>>();
		this.items.ForEach(delegate (RatingControl item)
		{
			item.Visible = false;
		});
		this.outsideControl.Visible = false;
		// The dictionary is kept so that ApplyThreshold can redraw it later without new data.
		this.groups = groupsByKey;
		// Clearing only detaches the controls; they stay in the items list for reuse on the next
		// redraw.
		this.itemsPanel.Controls.Clear();
		this.valueBar.SetDisplayMode(3);
		this.valueBar.SetValueClamped(threshold);

		if ((groupsByKey.Count == 0) || (groupCount == 0))
		{
			this.outsideControl.SetPictureImage(false);
			this.outsideControl.Visible = true;
			this.outsideControl.SetTooltipText("No Logical Operation(s)");
			this.itemsPanel.Controls.Add(this.outsideControl);
			return;
		}

		Point location = new Point(3, 3);
		// Key -1 holds the operations that fall outside any logical operation; when this list is
		// not empty it takes the top slot.
		IList<ReportItem> outsideOperations = groupsByKey[-1L];
		if (outsideOperations.Count > 0)
		{
			this.outsideControl.SetPictureImage(true);
			this.outsideControl.SetTooltipText("Outside Logical Operation" + Environment.NewLine + Environment.NewLine + this.FormatOperations(outsideOperations));
			this.outsideControl.ApplyValue(outsideOperations.Max<ReportItem>(report => report.GetAmount()));
			this.outsideControl.Visible = true;
			this.itemsPanel.Controls.Add(this.outsideControl);
			this.lastBottom = this.outsideControl.Bottom;
			// Graphs start 7 pixels below the outside control; otherwise they start at (3, 3).
			location = new Point(3, this.outsideControl.Bottom + 7);
		}

		foreach (Unit<RatingControl, IList<ReportItem>> pair in visibleGroups)
		{
			RatingControl item = pair.GetFirst();
			IList<ReportItem> reports = pair.GetSecond();
			item.SetRatingAndPosition(reports.Max<ReportItem>(report => report.GetAmount()), 3);
			// Controls rated below the threshold stay hidden, while a rating equal to the
			// threshold is shown.
			if (!(pair.GetFirst().GetRating() < threshold))
			{
				pair.GetFirst().ShowTooltip(DoubleFormatter.FormatDouble(pair.GetFirst().GetRating()) + "%");
				pair.GetFirst().Items = pair.GetSecond();
				pair.GetFirst().Visible = true;
				this.itemsPanel.Controls.Add(pair.GetFirst());
				pair.GetFirst().Location = location;
				// Each shown control is placed 3 pixels below the previous one, so the column
				// grows downward in sorted order.
				location.Y = pair.GetFirst().Bottom + 3;
				this.lastBottom = pair.GetFirst().Bottom;
			}
		}
		this.UpdateWidth();
		this.Refresh();
	}

	private String FormatOperations(IList<ReportItem> operations)
	{
		// Each entry is a percentage line, the name in parentheses, the label and two blank lines,
		// and the join adds one more line break between entries.
		String format = "{0}" + Environment.NewLine
					  + "({1})" + Environment.NewLine
					  + "{2}" + Environment.NewLine
					  + "" + Environment.NewLine
					  + "" + Environment.NewLine;

		List<String> lines = new List<String>(operations.Count);
		foreach (ReportItem operation in operations.OrderByDescending<ReportItem, Double>(report => report.GetAmount()))
		{
			// Amounts are fractions, so 0.25 is shown as "25%".
			lines.Add(string.Format(format, (operation.GetAmount() * 100.0).ToString() + "%", operation.GetName(), operation.GetLabel()));
		}

		return String.Join(Environment.NewLine, lines.ToArray());
	}

	private void OnSizeChanged(Object sender, EventArgs e)
	{
		this.UpdateWidth();
	}

	private void UpdateWidth()
	{
		Boolean anyVisible = this.itemsPanel.Controls.OfType<RatingControl>().Any<RatingControl>(item => item.Visible);
		// The layout is treated as overflowing when the last bottom comes within 50 pixels of the
		// height. For example, a bottom of 300 in a height of 344 gives 350, which is more than
		// 344, so the control widens to make room for the scrollbar.
		if ((this.lastBottom + 50) > this.Height & anyVisible)
		{
			this.Width = this.baseWidth + SystemInformation.VerticalScrollBarWidth;
		}
		else
		{
			this.Width = this.baseWidth;
		}
	}

	protected override void Dispose(Boolean disposing)
	{
		if (disposing && (this.components != null))
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.components = new Container();
		this.valueBar = new ValueBar();
		this.itemsPanel = new Panel();
		this.toolTip = new ToolTip(this.components);
		this.infoLabel = new Label();
		this.SuspendLayout();
		this.valueBar.BackColor = Color.White;
		this.valueBar.Location = new Point(2, 2);
		this.valueBar.Name = "utlAxSliderUtility";
		this.valueBar.Size = new Size(100, 8);
		this.valueBar.TabIndex = 0;
		this.itemsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
		this.itemsPanel.AutoScroll = true;
		this.itemsPanel.BackColor = Color.Gainsboro;
		this.itemsPanel.Location = new Point(2, 87);
		this.itemsPanel.Name = "pnlAxGraphsContainer";
		this.itemsPanel.Size = new Size(100, 179);
		this.itemsPanel.TabIndex = 0;
		this.toolTip.AutoPopDelay = 10000;
		this.toolTip.InitialDelay = 500;
		this.toolTip.ReshowDelay = 500;
		this.infoLabel.BackColor = Color.Gainsboro;
		this.infoLabel.FlatStyle = FlatStyle.Flat;
		this.infoLabel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
		this.infoLabel.ForeColor = SystemColors.ControlText;
		this.infoLabel.Location = new Point(2, 31);
		this.infoLabel.Name = "lblAxInformationLabel";
		this.infoLabel.Size = new Size(100, 12);
		this.infoLabel.TabIndex = 1;
		this.infoLabel.Text = "-------------";
		this.infoLabel.TextAlign = ContentAlignment.TopCenter;
		this.AutoScaleMode = AutoScaleMode.None;
		this.BackColor = Color.White;
		this.Controls.Add(this.valueBar);
		this.Controls.Add(this.itemsPanel);
		this.Controls.Add(this.infoLabel);
		this.DoubleBuffered = true;
		this.Name = "ucAxLogicalOperationRollup";
		this.Size = new Size(240, 344);
		this.SizeChanged += new EventHandler(this.OnSizeChanged);
		this.ResumeLayout(false);
	}
}
