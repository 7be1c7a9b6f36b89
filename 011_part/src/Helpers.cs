/*
 * Searches and highlights content inside Windows Forms controls. GridCellSelector takes a fixed
 * list of the GridControl instances under one tab page. It matches header or cell text against a
 * query through MatchesText, selects the hits in each grid and scrolls to the first. Each hit is
 * returned paired with its grid's window handle, so SelectCellInGrid can later reselect a single
 * hit. TabPageManager chooses tab pages by runtime type name and builds the helpers for them.
 * BitmapCollector wraps matching controls in PlanGraphSearcher to search them or capture their
 * images, and Measurement with LabeledMeasurement carry a rounded ratio plus text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.Grid;

/// <summary>
/// The grid list is captured once in the constructor, so grids added to the tab page afterwards are
/// not searched or cleared.
/// </summary>
public class GridCellSelector
{
    private IList<GridControl> gridControls;
    private TabPage tabPage;
    public IList<GridControl> GridControls
    {
        get
        {
            return this.gridControls;
        }

        private set
        {
            this.gridControls = value;
        }
    }

    public GridCellSelector(TabPage tabPage)
    {
        this.TabPage = tabPage;
        // ToList makes a snapshot: later calls iterate this fixed list even if the control tree
        // changes.
        this.GridControls = ControlTree.a(this.TabPage).OfType<GridControl>().ToList<GridControl>();
    }

    public TabPage TabPage
    {
        get
        {
            return this.tabPage;
        }

        private set
        {
            this.tabPage = value;
        }
    }

    /// <summary>
    /// Looks up the grid by window handle among the captured grids, skipping disposed ones, and
    /// returns false if none matches. Otherwise the grid's selection is replaced by a collection
    /// holding just this block. The handle and block are meant to be one of the pairs returned by
    /// FindMatchingCells.
    /// </summary>
    public bool SelectCellInGrid(IntPtr handle, BlockOfCells cell)
    {
        GridControl grid = this.GridControls.Where<GridControl>(control => !control.IsDisposed && control.Handle == handle).FirstOrDefault<GridControl>();
        if (grid == null)
        {
            return false;
        }

        BlockOfCellsCollection cells = new BlockOfCellsCollection();
        cells.Add(cell);
        grid.SelectedCells = cells;
        // EnsureCellIsVisible takes the row first and then the column, hence OriginalY before
        // OriginalX.
        grid.EnsureCellIsVisible(cell.OriginalY, cell.OriginalX);
        return true;
    }

    public void ClearGridSelections()
    {
        foreach (GridControl current in this.GridControls)
        {
            // Relies on GridControl having a non-public instance method with this name; if
            // reflection finds none, GetMethod yields null and the Invoke call throws.
            typeof(GridControl).GetMethod("HideFocusRectangle", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(current, null);
            current.SelectedCells = null;
        }
    }

    /// <summary>
    /// For each grid, every match goes into two places: the per-grid collection that becomes its
    /// selection, and the overall result paired with the grid's handle. Header mode and cell mode
    /// both scan storage columns from 1 upward. The result is in grid order and, within a grid, row
    /// by row.
    /// </summary>
    public IList<KeyValuePair<IntPtr, BlockOfCells>> FindMatchingCells(string text, y matchMode, bg searchTarget, bool selectedColumnsOnly)
    {
        List<KeyValuePair<IntPtr, BlockOfCells>> matches = new List<KeyValuePair<IntPtr, BlockOfCells>>();
        foreach (GridControl grid in this.GridControls)
        {
            BlockOfCellsCollection found = new BlockOfCellsCollection();
            // Overwrites the grid's private selection brush through reflection, so the selected
            // matches are painted in this colour instead of the grid's default.
            typeof(GridControl).GetField("selectedCellsBackColorBrush", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(grid, new SolidBrush(Color.FromArgb(IntTable.fg(177), IntTable.fg(178), IntTable.fg(177))));
            if (searchTarget == bg.ColumnHeaders)
            {
                int columnCount = grid.ColumnsNumber;
                // Storage column 0 is skipped here and in the cell loop alike.
                for (int column = 1; column < columnCount; column++)
                {
                    string headerText;
                    Bitmap headerBitmap;
                    grid.GetHeaderInfo(column, out headerText, out headerBitmap);
                    if (this.MatchesText(headerText, text, matchMode))
                    {
                        // Header hits use row 0 and the UI column index converted from the storage
                        // index, so the selected block lands on the column as currently displayed.
                        BlockOfCells headerCell = new BlockOfCells(0L, grid.GetUIColumnIndexByStorageIndex(column));
                        found.Add(headerCell);
                        matches.Add(new KeyValuePair<IntPtr, BlockOfCells>(grid.Handle, headerCell));
                    }
                }
            }
            else
            {
                List<int> selectedColumns = null;
                if (selectedColumnsOnly)
                {
                    // The selected columns must be read before the selection is replaced below,
                    // because assigning the still-empty collection clears the user's selection. On
                    // the grids' side these are UI column indexes covering each block, compared
                    // against the UI index of each storage column in the loop.
                    selectedColumns = grid.SelectedCells.OfType<BlockOfCells>().SelectMany(block => Enumerable.Range(block.X, block.Width)).Distinct().ToList();
                }

                try
                {
                    // Assigning the empty collection clears the previous selection before the
                    // scan. A failure is shown in a message box and logged, and the scan still
                    // goes on.
                    grid.SelectedCells = found;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ServiceLocator.MainShellWindow, PayloadLoader.LookupPayload(19088), PayloadLoader.LookupPayload(19108), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    TraceLogger.LogException(PayloadLoader.LookupPayload(19160), ex.Message, ex);
                }

                int columnCount = grid.ColumnsNumber;
                long rowCount = grid.GridStorage.NumRows();
                // Rows run outer and columns inner, so found[0] is the hit in the lowest row, and
                // within that row the lowest storage column.
                for (long row = 0; row < rowCount; row++)
                {
                    for (int column = 1; column < columnCount; column++)
                    {
                        // For example, if the user had selected a block with X=2 and Width=3,
                        // selectedColumns is {2,3,4}, and a storage column whose UI index is 5 is
                        // skipped. When selectedColumnsOnly is false the list stays null and every
                        // column is read.
                        if (selectedColumns != null && !selectedColumns.Contains(grid.GetUIColumnIndexByStorageIndex(column)))
                        {
                            continue;
                        }

                        string cellText = grid.GridStorage.GetCellDataAsString(row, column);
                        if (this.MatchesText(cellText, text, matchMode))
                        {
                            BlockOfCells cell = new BlockOfCells(row, grid.GetUIColumnIndexByStorageIndex(column));
                            found.Add(cell);
                            matches.Add(new KeyValuePair<IntPtr, BlockOfCells>(grid.Handle, cell));
                        }
                    }
                }
            }

            // Only grids with at least one hit get a new selection and a scroll. In cell mode a
            // grid with no hits keeps the cleared selection; in header mode it keeps whatever it
            // had before.
            if (found.Count > 0)
            {
                try
                {
                    grid.SelectedCells = found;
                    grid.EnsureCellIsVisible(found[0].OriginalY, found[0].OriginalX);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ServiceLocator.MainShellWindow, PayloadLoader.LookupPayload(19088), PayloadLoader.LookupPayload(19108), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    TraceLogger.LogException(PayloadLoader.LookupPayload(19164), ex.Message, ex);
                }
            }
        }

        return matches;
    }

    /// <summary>
    /// The four plain modes compare under the current culture, ignoring case. Regex mode treats
    /// text as a pattern, so an invalid pattern throws. Any other mode returns false. For value
    /// "OrderDate" and text "date", Contains and EndsWith are true while StartsWith and Exact are
    /// false. A null value throws instead of returning false.
    /// </summary>
    public bool MatchesText(string value, string text, y matchMode)
    {
        if (matchMode == y.Contains)
        {
            return value.IndexOf(text, 0, StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        if (matchMode == y.StartsWith)
        {
            return value.StartsWith(text, StringComparison.CurrentCultureIgnoreCase);
        }

        if (matchMode == y.EndsWith)
        {
            return value.EndsWith(text, StringComparison.CurrentCultureIgnoreCase);
        }

        if (matchMode == y.Exact)
        {
            return value.Equals(text, StringComparison.CurrentCultureIgnoreCase);
        }

        if (matchMode == y.Regex)
        {
            return Regex.IsMatch(value, text, RegexOptions.IgnoreCase);
        }

        return false;
    }
}

/// <summary>
/// Holds an index with a ratio; the ratio is rounded only when it passes through the constructor.
/// </summary>
public class Measurement
{
    private long index;
    private double ratio;

    public Measurement(long index, double ratio)
    {
        this.Index = index;
        // Math.Round defaults to banker's rounding. Setting Ratio directly later stores the value
        // without rounding.
        this.Ratio = Math.Round(ratio, IntTable.fg(5));
    }

    public long Index
    {
        get
        {
            return this.index;
        }

        set
        {
            this.index = value;
        }
    }

    public double Ratio
    {
        get
        {
            return this.ratio;
        }

        set
        {
            this.ratio = value;
        }
    }
}

/// <summary>
/// Each helper is built only if a tab page with the matching runtime type Name exists, and only the
/// first such page is used. When none exists, CellGrid or SecondaryView stays null, so callers must
/// check before use.
/// </summary>
public class TabPageManager
{
    private TabControl tabControl;
    private GridCellSelector cellGrid;
    private ba secondaryView;

    public TabPageManager(TabControl tabControl)
    {
        this.TabControl = tabControl;
        TabPage gridTab = this.TabControl.TabPages.Cast<TabPage>().Where(page => page.GetType().Name == PayloadLoader.LookupPayload(19136)).FirstOrDefault();
        if (gridTab != null)
        {
            this.CellGrid = new GridCellSelector(gridTab);
        }

        TabPage resultsTab = this.TabControl.TabPages.Cast<TabPage>().Where(page => page.GetType().Name == PayloadLoader.LookupPayload(19187)).FirstOrDefault();
        if (resultsTab != null)
        {
            this.SecondaryView = new ba(resultsTab);
        }
    }

    public TabControl TabControl
    {
        get
        {
            return this.tabControl;
        }

        private set
        {
            this.tabControl = value;
        }
    }

    public GridCellSelector CellGrid
    {
        get
        {
            return this.cellGrid;
        }

        private set
        {
            this.cellGrid = value;
        }
    }

    public ba SecondaryView
    {
        get
        {
            return this.secondaryView;
        }

        private set
        {
            this.secondaryView = value;
        }
    }
}

/// <summary>
/// Mutable public statics filled once by the static constructor, which runs before any of these
/// fields is first read.
/// </summary>
public class LayoutDefaults
{
    public static double MarginLeft;
    public static double MarginTop;
    public static double MarginRight;
    public static double MarginBottom;
    public static double PaddingLeft;
    public static double PaddingTop;

    static LayoutDefaults()
    {
        MarginLeft = IntTable.fj(1);
        MarginTop = IntTable.fj(2);
        MarginRight = IntTable.fj(3);
        MarginBottom = IntTable.fj(4);
        PaddingLeft = IntTable.fj(5);
        PaddingTop = IntTable.fj(6);
    }
}

/// <summary>
/// Label and Unit are fixed at construction; the ratio rounding comes from the base constructor.
/// </summary>
public class LabeledMeasurement : Measurement
{
    private string label;
    private string unit;

    public LabeledMeasurement(long index, double ratio, string label, string unit) : base(index, ratio)
    {
        this.Label = label;
        this.Unit = unit;
    }

    public string Label
    {
        get
        {
            return this.label;
        }

        private set
        {
            this.label = value;
        }
    }

    public string Unit
    {
        get
        {
            return this.unit;
        }

        private set
        {
            this.unit = value;
        }
    }
}

/// <summary>
/// Holds one PlanGraphSearcher for each control under the host whose type Name matches; the list is
/// built once in the constructor.
/// </summary>
public class BitmapCollector
{
    private List<PlanGraphSearcher> bitmapItems;
    private Control host;

    public BitmapCollector(Control host)
    {
        IEnumerable<Control> controls = ControlTree.a(host);
        this.BitmapItems = controls.Where(control => control.GetType().Name == PayloadLoader.LookupPayload(19171)).Select(control => new PlanGraphSearcher(control)).ToList();
        this.Host = host;
    }

    public List<PlanGraphSearcher> BitmapItems
    {
        get
        {
            return this.bitmapItems;
        }

        private set
        {
            this.bitmapItems = value;
        }
    }

    public Control Host
    {
        get
        {
            return this.host;
        }

        private set
        {
            this.host = value;
        }
    }

    /// <summary>
    /// Defaults to Contains matching.
    /// </summary>
    public virtual IDictionary<PlanGraphSearcher, IEnumerable<LabeledMeasurement>> MapCellsByKey(string query)
    {
        return this.MapCellsByKey(query, y.Contains);
    }

    public virtual IDictionary<PlanGraphSearcher, IEnumerable<LabeledMeasurement>> MapCellsByKey(string query, y matchMode)
    {
        // Select is lazy, so FindNodes runs for each item only as the loop below reaches it. Keys
        // are the distinct searcher objects, which keeps Dictionary.Add from meeting a duplicate.
        IEnumerable<Pair<PlanGraphSearcher, IEnumerable<LabeledMeasurement>>> pairs = this.BitmapItems.Select(item => new Pair<PlanGraphSearcher, IEnumerable<LabeledMeasurement>>(item, item.FindNodes(query, matchMode)));
        Dictionary<PlanGraphSearcher, IEnumerable<LabeledMeasurement>> result = new Dictionary<PlanGraphSearcher, IEnumerable<LabeledMeasurement>>();
        foreach (Pair<PlanGraphSearcher, IEnumerable<LabeledMeasurement>> pair in pairs)
        {
            result.Add(pair.GetFirst(), pair.GetSecond());
        }

        return result;
    }

    public Bitmap GetFocusedBitmap()
    {
        // Returns the image of the first item whose host control or graph has focus, or null if
        // none has. Because Select is lazy and FirstOrDefault stops at the first item, only that
        // one item is captured.
        return this.BitmapItems.Where(item => item.GraphHostControl.Focused || ((Control)item.Graph).Focused).Select(item => item.CaptureGraphImage()).FirstOrDefault();
    }

    public IEnumerable<Bitmap> GetBitmaps()
    {
        // The sequence is lazy: each enumeration captures every graph image again.
        return this.BitmapItems.Select(item => item.CaptureGraphImage());
    }
}

/// <summary>
/// Declares no members.
/// </summary>
public class EmptyMarker
{
}
