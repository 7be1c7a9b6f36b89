/*
 * Finds and selects cells in the grid controls of one tab page; the grid list is taken once from
 * what p.a yields for the page. FindMatchingCells scans either header names or every cell of each
 * grid, selects and scrolls to the matches, and returns them keyed by grid window handle.
 * SelectBlockInGrid uses such a handle and block to reselect one match, and ClearSelections resets
 * every grid. MatchesText supplies the comparison for both scans.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.Grid;

public class TabPageGridSet
{
    private IList<GridControl> grids;
    private TabPage tabPage;


    public IList<GridControl> Grids
    {
        get
        {
            return grids;
        }
        private set
        {
            grids = value;
        }
    }

    public TabPageGridSet(TabPage tabPage)
    {
        this.TabPage = tabPage;
        // Only GridControl instances are kept, and the list is not refreshed if the page's
        // controls change later.
        this.Grids = global::p.a(this.TabPage).OfType<GridControl>().ToList();
    }

    public TabPage TabPage
    {
        get
        {
            return tabPage;
        }
        private set
        {
            tabPage = value;
        }
    }

    public bool SelectBlockInGrid(IntPtr handle, BlockOfCells block)
    {
        // The IsDisposed test runs first, so Handle is never read on a disposed control; returns
        // false when no live grid owns the handle.
        GridControl grid = this.Grids.Where((GridControl candidate) => !candidate.IsDisposed && candidate.Handle == handle).FirstOrDefault();
        if (grid == null)
        {
            return false;
        }
        // Replaces any existing selection with this single block.
        BlockOfCellsCollection obj = new BlockOfCellsCollection();
        obj.Add(block);
        grid.SelectedCells = obj;
        // EnsureCellIsVisible takes the row (OriginalY) before the column (OriginalX), matching
        // how blocks are built below.
        grid.EnsureCellIsVisible(block.OriginalY, block.OriginalX);
        return true;
    }

    public void ClearSelections()
    {
        using IEnumerator<GridControl> enumerator = this.Grids.GetEnumerator();
        while (enumerator.MoveNext())
        {
            GridControl grid = enumerator.Current;
            // Invokes a public static GridControl method found by reflection; for a static method,
            // Invoke ignores the grid passed as target.
            typeof(GridControl).GetMethod(StringLookup.fd(38083), BindingFlags.Static | BindingFlags.Public).Invoke(grid, null);
            grid.SelectedCells = null;
        }
    }

    public IList<KeyValuePair<IntPtr, BlockOfCells>> FindMatchingCells(string text, MatchMode mode, SearchOption option, bool selectionOnly)
    {
        IList<KeyValuePair<IntPtr, BlockOfCells>> obj = new List<KeyValuePair<IntPtr, BlockOfCells>>();
        using (IEnumerator<GridControl> enumerator = this.Grids.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                GridControl m_GridControl = enumerator.Current;
                // Sets the private selection fill brush through reflection to grey RGB 177,178,177
                // on every grid, even one that ends up with no matches.
                typeof(GridControl).GetField("m_selectionFillColor", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(m_GridControl, new SolidBrush(Color.FromArgb(177, 178, 177)));
                BlockOfCellsCollection m_SelectedCellsA = new BlockOfCellsCollection();
                // Column mode compares header text only and does not clear existing selections
                // first.
                if (option == SearchOption.BY_COLUMN)
                {
                    int count = m_GridControl.ColumnsNumber;
                    // Storage column 0 is never searched, here or in the cell scan below.
                    for (int manEx = 1; manEx < count; manEx++)
                    {
                        string m_string;
                        Bitmap m_Bitmap;
                        m_GridControl.GetHeaderInfo(manEx, out m_string, out m_Bitmap);
                        if (this.MatchesText(m_string, text, mode))
                        {
                            // Selections and results use the UI column index, converted from the
                            // storage index.
                            int m_IntA = m_GridControl.GetUIColumnIndexByStorageIndex(manEx);
                            // Row 0 anchors the block for a header match.
                            BlockOfCells m_BlockOfCellsA = new BlockOfCells(0L, m_IntA);
                            m_SelectedCellsA.Add(m_BlockOfCellsA);
                            obj.Add(new KeyValuePair<IntPtr, BlockOfCells>(m_GridControl.Handle, m_BlockOfCellsA));
                        }
                    }
                }
                else
                {
                    // With selectionOnly, this gathers the distinct UI columns covered by the
                    // current selection. For example, blocks at X 2 width 2 and X 3 width 1 give
                    // columns 2 and 3. It is read before the selection is cleared below; null
                    // means all columns are searched.
                    List<int> uIColumnIndexs = ((!selectionOnly) ? null : m_GridControl.SelectedCells.OfType<BlockOfCells>().SelectMany((BlockOfCells cell) => Enumerable.Range(cell.X, cell.Width)).Distinct().ToList());
                    try
                    {
                        // Clears the selection by assigning the still-empty collection; on failure
                        // a warning is shown and logged, and the scan continues.
                        m_GridControl.SelectedCells = m_SelectedCellsA;
                    }
                    catch (Exception m_ExceptionA)
                    {
                        MessageBox.Show(ServiceLocator.MainShellWindow, "找替換", StringLookup.fd(37979), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        TraceLog.WriteException("highlightMatchedCellsGridView", m_ExceptionA.Message, m_ExceptionA);
                    }
                    int count2 = m_GridControl.ColumnsNumber;
                    long count3 = m_GridControl.GridStorage.NumRows();
                    // Every stored row is visited, so the work grows with rows times columns.
                    for (long rowIndex = 0L; rowIndex < count3; rowIndex++)
                    {
                        for (int columnCount = 1; columnCount < count2; columnCount++)
                        {
                            // The selected-column list holds UI indexes, compared with this storage
                            // column's UI index.
                            if (uIColumnIndexs != null && !uIColumnIndexs.Contains(m_GridControl.GetUIColumnIndexByStorageIndex(columnCount)))
                            {
                                continue;
                            }
                            string m_StringA = m_GridControl.GridStorage.GetCellDataAsString(rowIndex, columnCount);
                            if (this.MatchesText(m_StringA, text, mode))
                            {
                                int m_IntB = m_GridControl.GetUIColumnIndexByStorageIndex(columnCount);
                                BlockOfCells m_BlockOfCellsB = new BlockOfCells(rowIndex, m_IntB);
                                m_SelectedCellsA.Add(m_BlockOfCellsB);
                                obj.Add(new KeyValuePair<IntPtr, BlockOfCells>(m_GridControl.Handle, m_BlockOfCellsB));
                            }
                        }
                    }
                }
                // A grid with no matches gets no new selection and no scroll.
                if (m_SelectedCellsA.Count <= 0)
                {
                    continue;
                }
                try
                {
                    m_GridControl.SelectedCells = m_SelectedCellsA;
                    // Scrolls to the first match added, which in the cell scan is in the topmost
                    // matching row.
                    m_GridControl.EnsureCellIsVisible(m_SelectedCellsA[0].OriginalY, m_SelectedCellsA[0].OriginalX);
                }
                catch (Exception m_ExceptionB)
                {
                    MessageBox.Show(ServiceLocator.MainShellWindow, "找替換", StringLookup.fd(37979), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    TraceLog.WriteException("highlightMatchedCellsGridView", m_ExceptionB.Message, m_ExceptionB);
                }
            }
        }
        // Entries are ordered by grid, then row, then column.
        return obj;
    }

    /// <summary>
    /// Every mode ignores case. For example, CONTAINS_CHECK finds Order in SalesOrders and
    /// START_WITH does not.
    /// </summary>
    public bool MatchesText(string value, string text, MatchMode mode)
    {
        switch (mode)
        {
            case MatchMode.CONTAINS_CHECK:
                return value.IndexOf(text, 0, StringComparison.CurrentCultureIgnoreCase) >= 0;
            case MatchMode.START_WITH:
                return value.StartsWith(text, StringComparison.CurrentCultureIgnoreCase);
            case MatchMode.END_WITH:
                return value.EndsWith(text, StringComparison.CurrentCultureIgnoreCase);
            case MatchMode.EQUAL:
                return value.Equals(text, StringComparison.CurrentCultureIgnoreCase);
            case MatchMode.MATCHES_REGEX:
                // The text is used as an unescaped pattern, so characters such as . or * keep
                // their regex meaning, and an invalid pattern makes Regex.IsMatch throw
                // ArgumentException.
                return Regex.IsMatch(value, text, RegexOptions.IgnoreCase);
            default:
                // An unrecognised mode matches nothing.
                return false;
        }
    }
}
