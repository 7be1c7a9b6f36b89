using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.Grid;
using SSMSToolsPackFeatures.GridDataOperations;

/// <summary>The grids that the grid data operations window follows (its class is in no part).</summary>
public interface IGridAdapter
{
    /// <summary>Follows the grid: its selection is summarised under the text, on the colour of its window.</summary>
    void a(GridControl grid, string text, Color color);

    /// <summary>Stops following the grid.</summary>
    void b(GridControl grid);
}

/// <summary>
/// The control of the grid data operations' tool windows (its class is in no part; the controller
/// creates one in each window): it shows the count, the distinct values and the extremes of the
/// cells selected in a results grid and, for numbers, their sum, average, median and standard
/// deviation, for texts their lengths, worked out by the summarizers.
/// </summary>
[ComVisible(true)]
public class GridOperationHelper : UserControl, IGridAdapter
{
    private readonly Label header = new Label { Dock = DockStyle.Top, Height = 24, TextAlign = ContentAlignment.MiddleLeft };

    private readonly TextBox readout = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };

    /// <summary>Part 016's view of the summary, for texts and dates.</summary>
    private readonly Panel chart = new Panel { Dock = DockStyle.Bottom, Height = 160 };

    private readonly Dictionary<GridControl, KeyValuePair<string, Color>> grids = new Dictionary<GridControl, KeyValuePair<string, Color>>();

    public GridOperationHelper()
    {
        this.Controls.Add(this.readout);
        this.Controls.Add(this.chart);
        this.Controls.Add(this.header);
    }

    /// <summary>Clears the window: no grid is followed any more.</summary>
    public void a()
    {
        foreach (GridControl grid in this.grids.Keys.ToList())
        {
            ((IGridAdapter)this).b(grid);
        }
        this.header.Text = "";
        this.readout.Text = "";
        this.chart.Controls.Clear();
    }

    /// <summary>The detached grid: its selection as it is now, not followed.</summary>
    public void b(int index, string caption, GridControl grid, Color color)
    {
        this.ShowSelection(grid, caption, color);
    }

    /// <summary>The focused grid (the index-th of its window): its selection, followed as it changes.</summary>
    public void c(int index, string caption, GridControl grid, Color color)
    {
        ((IGridAdapter)this).a(grid, caption, color);
    }

    void IGridAdapter.a(GridControl grid, string text, Color color)
    {
        this.grids[grid] = new KeyValuePair<string, Color>(text, color);
        grid.SelectionChanged -= this.OnSelectionChanged;
        grid.SelectionChanged += this.OnSelectionChanged;
        this.ShowSelection(grid, text, color);
    }

    void IGridAdapter.b(GridControl grid)
    {
        grid.SelectionChanged -= this.OnSelectionChanged;
        this.grids.Remove(grid);
    }

    private void OnSelectionChanged(object sender, SelectionChangedEventArgs args)
    {
        GridControl grid = (GridControl)sender;
        this.ShowSelection(grid, this.grids[grid].Key, this.grids[grid].Value);
    }

    /// <summary>The selected cells' texts (UiExtensions.GetGridCells: block by block, row by row), at most MaxCells of them.</summary>
    private void ShowSelection(GridControl grid, string text, Color color)
    {
        List<string> cells = grid.GetGridCells()
            .Take(GridDataOperationsSettings.GetInstance().MaxCells)
            .Select(cell => grid.GridStorage.GetCellDataAsString(cell.Total, cell.Count))
            .ToList();
        this.header.Text = text;
        this.header.BackColor = color.IsEmpty ? SystemColors.Control : color;
        Control view;
        this.readout.Text = Summarize(cells, out view);
        this.chart.Controls.Clear();
        if (view != null)
        {
            this.chart.Controls.Add(view);
        }
    }

    /// <summary>
    /// The summary of the cells: an empty cell or NULL counts as a cell without a value; the values
    /// are summarised as numbers when all are numbers, as dates when all are dates, else as texts.
    /// Dates and texts also come with part 016's view of their summary.
    /// </summary>
    private static string Summarize(IList<string> cells, out Control view)
    {
        view = null;
        List<string> values = cells.Where(cell => !string.IsNullOrEmpty(cell) && cell != "NULL").ToList();
        var text = new StringBuilder();
        double number;
        DateTime date;
        if (values.Count > 0 && values.All(value => double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out number)))
        {
            var numbers = (MeasurementRecord)new NumericSummarizer().SummarizeDoubles(values.Select(value => double.Parse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture)).ToList(), cells.Count);
            var tracker = (FrequencyTracker<double>)numbers;
            AddCounts(text, numbers);
            AddLine(text, "Sum", numbers.FormatKey(numbers.Primary));
            AddLine(text, "Minimum", numbers.FormatKey(tracker.Primary));
            AddLine(text, "Maximum", numbers.FormatKey(tracker.Secondary));
            AddLine(text, "Average", numbers.FormatKey(numbers.Counts));
            AddLine(text, "Median", numbers.FormatKey(numbers.Secondary));
            AddLine(text, "Standard deviation", numbers.FormatKey(numbers.Offset));
        }
        else if (values.Count > 0 && values.All(value => DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)))
        {
            var dates = (TemporalFormatter<DateTime>)new SummaryBuilder<DateTime>().Summarize(values.Select(value => DateTime.Parse(value, CultureInfo.InvariantCulture)).ToList(), cells.Count);
            AddCounts(text, dates);
            AddLine(text, "Earliest", dates.FormatKey(dates.Primary));
            AddLine(text, "Latest", dates.FormatKey(dates.Secondary));
            var footer = new FooterControl { Dock = DockStyle.Fill };
            footer.Populate(dates);
            view = footer;
        }
        else
        {
            var texts = (LayoutSettings)new WordAnalyzer().AnalyzeWords(values, cells.Count);
            AddCounts(text, texts);
            AddLine(text, "First", texts.Primary);
            AddLine(text, "Last", texts.Secondary);
            if (values.Count > 0)
            {
                AddLine(text, "Shortest", string.Format("{0} characters (value {1})", texts.ExtraRange.Value, texts.ExtraRange.Key));
                AddLine(text, "Longest", string.Format("{0} characters (value {1})", texts.HighRange.Value, texts.HighRange.Key));
                AddLine(text, "Average length", NumberFormatter.a(texts.Width));
                AddLine(text, "Median length", NumberFormatter.a(texts.Height));
                AddLine(text, "Average words", NumberFormatter.a(texts.Scale));
                var chartView = new RangeChartView();
                chartView.SetDataSource(texts);
                view = chartView;
            }
        }
        return text.ToString();
    }

    private static void AddCounts(StringBuilder text, SpanDescriptor summary)
    {
        AddLine(text, "Cells", summary.Upper.ToString(CultureInfo.InvariantCulture));
        AddLine(text, "Values", summary.Lower.ToString(CultureInfo.InvariantCulture));
        AddLine(text, "Empty", summary.Range.ToString(CultureInfo.InvariantCulture));
        AddLine(text, "Distinct", summary.Offset.ToString(CultureInfo.InvariantCulture));
    }

    private static void AddLine(StringBuilder text, string name, string value)
    {
        text.Append(name).Append(": ").Append(value).Append(Environment.NewLine);
    }
}
