using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.Grid;
using SSMSToolsPackFeatures.GridDataOperations;

/// <summary>The grids that the grid data operations window follows (declared in no part; the panel takes them).</summary>
public interface IGridAdapter
{
    /// <summary>The grid that got the focus, under the text, on the colour of its window.</summary>
    void AddGrid(GridControl grid, string text, Color color);

    /// <summary>The grid went away.</summary>
    void RemoveGrid(GridControl grid);
}

/// <summary>The groups of the panel's colour filters, one a histogram series.</summary>
public enum FilterKind
{
    Blue,
    Red,
    Green,
    Orange,
    Violet
}

/// <summary>A histogram's series: its filter group and its colour, which also tells the kind of its values (IntConstants.fl).</summary>
public sealed class HistogramSeries
{
    public readonly FilterKind Kind;

    public readonly int Color;

    public HistogramSeries(FilterKind kind, int color)
    {
        this.Kind = kind;
        this.Color = color;
    }
}

/// <summary>
/// The panel's other half, not in the first commit: a histogram for each result column that has
/// selected cells, whose figures are read from the bound grid when the histogram is first opened.
/// </summary>
public partial class ColumnFilterPanel : IGridAdapter
{
    /// <summary>
    /// The histogram opened last; ResetFilter clears it.
    /// </summary>
    private HistogramControl m_selected;

    /// <summary>
    /// Bind the panel to a result column, with every histogram loaded at once
    /// </summary>
    /// <param name="i">color column</param>
    /// <param name="s">color column tooltip</param>
    /// <param name="gc">grid</param>
    /// <param name="nc">color to set color panel</param>
    public void BindGridDone(int i, string s, GridControl gc, Color nc)
    {
        BindGrid(i, s, gc, nc);
        foreach (HistogramControl histogram in flp_Goofy.Controls.OfType<HistogramControl>())
        {
            SelectHistogram(histogram);
        }
    }

    /// <summary>
    /// One histogram a column with selected cells, in the series of its values' kind: numbers,
    /// dates, else texts. With no selected cell the panel shows the no results message.
    /// </summary>
    private void PopulateValue(int i, GridControl gc, List<int> colsToAdd)
    {
        foreach (int column in colsToAdd)
        {
            List<string> cells = SelectedCells(gc, column);
            if (cells.Count == 0)
            {
                continue;
            }
            string name;
            Bitmap image;
            gc.GetHeaderInfo(gc.GetUIColumnIndexByStorageIndex(column), out name, out image);
            HistogramControl histogram = new HistogramControl();
            histogram.ShowSeries(name, i.ToString(CultureInfo.InvariantCulture), column, SeriesOf(Values(cells)));
            histogram.SelectionChanged += histogram_SelectionChanged;
            flp_Goofy.Controls.Add(histogram);
        }
        if (flp_Goofy.Controls.Count == 0)
        {
            InitControl();
            return;
        }
        // Every group starts shown: the color boxes are checked by code, then "all" with them.
        m_startup = true;
        chk_Blue.Checked = true;
        chk_Red.Checked = true;
        chk_Green.Checked = true;
        chk_Orange.Checked = true;
        chk_Violet.Checked = true;
        m_startup = false;
        CheckAllSilently();
    }

    /// <summary>
    /// A histogram opened or closed: the first time, its column's selected cells are read from the
    /// bound grid and summarised into it.
    /// </summary>
    private void SelectHistogram(HistogramControl histogram)
    {
        m_selected = histogram;
        GridControl gc = m_gridWeakRef == null ? null : m_gridWeakRef.Target as GridControl;
        if (histogram.IsExpanded || gc == null)
        {
            return;
        }
        List<string> cells = SelectedCells(gc, histogram.SelectedIndex);
        List<string> values = Values(cells);
        SpanDescriptor summary;
        if (histogram.Series.Color == IntConstants.fl(431))
        {
            summary = new NumericSummarizer().SummarizeDoubles(values.Select(value => double.Parse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture)).ToList(), cells.Count);
        }
        else if (histogram.Series.Color == IntConstants.fl(433))
        {
            summary = new SummaryBuilder<DateTime>().Summarize(values.Select(value => DateTime.Parse(value, CultureInfo.InvariantCulture)).ToList(), cells.Count);
        }
        else
        {
            summary = new WordAnalyzer().AnalyzeWords(values, cells.Count);
        }
        histogram.LoadData(summary);
    }

    /// <summary>The column's selected cells' texts (UiExtensions.GetGridCells: block by block, row by row), at most MaxCells of them.</summary>
    private static List<string> SelectedCells(GridControl gc, int column)
    {
        return gc.GetGridCells()
            .Where(cell => cell.Count == column)
            .Take(GridDataOperationsSettings.GetInstance().MaxCells)
            .Select(cell => gc.GridStorage.GetCellDataAsString(cell.Total, cell.Count))
            .ToList();
    }

    /// <summary>The cells with a value: an empty cell or NULL has none.</summary>
    private static List<string> Values(List<string> cells)
    {
        return cells.Where(cell => !string.IsNullOrEmpty(cell) && cell != "NULL").ToList();
    }

    private static HistogramSeries SeriesOf(List<string> values)
    {
        double number;
        DateTime date;
        if (values.Count > 0 && values.All(value => double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out number)))
        {
            return new HistogramSeries(FilterKind.Blue, IntConstants.fl(431));
        }
        if (values.Count > 0 && values.All(value => DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)))
        {
            return new HistogramSeries(FilterKind.Green, IntConstants.fl(433));
        }
        return new HistogramSeries(FilterKind.Red, IntConstants.fl(432));
    }

    /// <summary>The operations window: the grid that got the focus, bound as the statistics window binds it.</summary>
    void IGridAdapter.AddGrid(GridControl grid, string text, Color color)
    {
        ResetFilter();
        BindGrid(grid.Parent.Controls.OfType<GridControl>().ToList().IndexOf(grid) + 1, text, grid, color);
    }

    /// <summary>The bound grid went away: the panel lets it go.</summary>
    void IGridAdapter.RemoveGrid(GridControl grid)
    {
        if (m_gridWeakRef != null && m_gridWeakRef.Target == grid)
        {
            ResetFilter();
        }
    }
}
