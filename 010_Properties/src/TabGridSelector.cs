/*
 * Searches, selects and clears cells in the grid controls found under one tab page. The
 * constructor captures the grids once. FindCellsMatching matches text against column headers or
 * cell values and returns each hit as a grid window handle with a cell block. It also selects the
 * hits in each grid and scrolls to the first one. TrySelectBlock later reselects one such block by
 * handle, and ClearSelection resets every grid through reflection.
 */
using Microsoft.SqlServer.Management.UI.Grid;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

public class TabGridSelector
{
    public IList<GridControl> GridControls { get; private set; }
    public TabPage TabPage { get; private set; }

    public TabGridSelector(TabPage tabPage)
    {
        this.TabPage = tabPage;
        // Snapshot at construction; grids created later under the page are not seen.
        this.GridControls = UiExtensions.GetAllControls(this.TabPage).OfType<GridControl>().ToList();
    }

    public bool TrySelectBlock(IntPtr controlHandel, BlockOfCells blockOfCells)
    {
        // Checks IsDisposed first because reading Handle on a disposed control throws.
        GridControl gridControl = GridControls.Where(c => !c.IsDisposed && c.Handle == controlHandel).FirstOrDefault();
        if (gridControl == null)
        {
            return false;
        }

        var bc = new BlockOfCellsCollection();
        bc.Add(blockOfCells);
        // Scrolls to the block's origin, then replaces the whole selection with this single block.
        gridControl.EnsureCellIsVisible(blockOfCells.OriginalY, blockOfCells.OriginalX);
        gridControl.SelectedCells = bc;

        return true;
    }

    public void ClearSelection()
    {
        foreach (var gridControl in GridControls)
        {
            // Depends on GridControl having a non-public instance method with this name. GetMethod
            // returns null otherwise, and the Invoke call then fails.
            typeof(GridControl).GetMethod("ResetInvalidateStuff", System.Reflection.BindingFlags.NonPublic 
                | System.Reflection.BindingFlags.Instance)
                .Invoke(gridControl, null);
            gridControl.SelectedCells = null;
        }
    }

    /// <summary>
    /// Returns hits from all grids in scan order. Each grid's own hits are also selected in that
    /// grid as a side effect.
    /// </summary>
    public IList<KeyValuePair<IntPtr, BlockOfCells>> FindCellsMatching(string textToFilterBy, Tier rule, SearchScope scope, bool onlyForSelectedCells)
    {
        var list = new List<KeyValuePair<IntPtr, BlockOfCells>>();
        foreach (var gridControl in GridControls)
        {
            // Delete highlight.
            typeof(GridControl).GetField("searchedCache", System.Reflection.BindingFlags.NonPublic 
                | System.Reflection.BindingFlags.Instance)
                .SetValue(gridControl, new SolidBrush(Color.FromArgb(244, 244, 244)));

            // Collects this grid's hits. It is also assigned empty at 281 to clear the selection
            // before scanning cells.
            var blockOfCollections = new BlockOfCellsCollection();

            if (scope == SearchScope.ColumnHeaders)
            {
                int columns = gridControl.ColumnsNumber;
                // Starts at storage column 1, so column 0 is never matched, here or in the cell
                // scan.
                for (int i = 1; i < columns; ++i)
                {
                    gridControl.GetHeaderInfo(i, out string colName, out Bitmap bitmap);
                    if (MatchText(colName, textToFilterBy, rule))
                    {
                        int uiColumn = gridControl.GetUIColumnIndexByStorageIndex(i);
                        // A header hit is recorded as row 0 of its UI column.
                        var blockOfCells1 = new BlockOfCells(0, uiColumn);
                        blockOfCollections.Add(blockOfCells1);

                        list.Add(new KeyValuePair<IntPtr, BlockOfCells>(gridControl.Handle, blockOfCells1));
                    }
                }
            }
            else
            {
                /*  Trying to extract column index for certain cells.
                    If onlyForSelectedCells is set, then
                        take only columns that correspond to the selected cells.
                    Else, take all columns (columnToApplyFilterTo will be null in this case).
                */
                List<int> columnToApplyFilterTo = null;
                if (onlyForSelectedCells)
                {
                    // Must run before the selection is cleared below. Each block contributes
                    // columns X through X+Width-1; for example, X=3 with Width=2 gives columns 3
                    // and 4.
                    columnToApplyFilterTo = gridControl.SelectedCells
                        .OfType<BlockOfCells>()
                        .SelectMany(cell => Enumerable.Range(cell.X, cell.Width))
                        .Distinct()
                        .ToList();
                }

                try
                {
                    // If clearing fails, the user is warned and the error logged, but the scan
                    // still continues.
                    gridControl.SelectedCells = blockOfCollections;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(SharedServices.MainShellWindow, "Can't see the column to filter in the result set", "Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    TraceLogger.LogException("TabControlSelector", ex.Message, ex);
                }

                // Counting number of rows and columns for loops.
                int number_of_columns = gridControl.ColumnsNumber;
                var number_of_rows = gridControl.GridStorage.NumRows();

                // Iterate over rows.
                for (long major = 0; major < number_of_rows; ++major)
                {
                    // Iterate over columns.
                    for (int minor = 1; minor < number_of_columns; ++minor)
                    {
                        // Compares UI column positions, because the selection holds UI indexes
                        // while the loop walks storage indexes.
                        if (columnToApplyFilterTo != null && !columnToApplyFilterTo.Contains(gridControl.GetUIColumnIndexByStorageIndex(minor)))
                        {
                            continue;
                        }

                        var cellInfo = gridControl.GridStorage.GetCellDataAsString(major, minor);
                        // Every matching cell in the allowed columns is added as its own one-cell
                        // block.
                        if (MatchText(cellInfo, textToFilterBy, rule))
                        {
                            var uiColumn = gridControl.GetUIColumnIndexByStorageIndex(minor);
                            var blockOfCells1 = new BlockOfCells(major, uiColumn);
                            blockOfCollections.Add(blockOfCells1);

                            list.Add(new KeyValuePair<IntPtr, BlockOfCells>(gridControl.Handle, blockOfCells1));
                        }
                    }
                }
            }

            // With no hits, the selection set earlier in this call is left in place: empty in cell
            // mode, unchanged in header mode.
            if (blockOfCollections.Count > 0)
            {
                try
                {

                    gridControl.SelectedCells = blockOfCollections;
                    // Scrolls only to the first hit, which is the earliest row in storage-column
                    // order.
                    gridControl.EnsureCellIsVisible(blockOfCollections[0].OriginalY, blockOfCollections[0].OriginalX);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(SharedServices.MainShellWindow, "Can't see the column to filter in the result set", "Warning",
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    TraceLogger.LogException("TabControlSelector", ex.Message, ex);
                }
            }
        }

        return list;
    }

    /// <summary>
    /// All modes ignore case. First is a substring test, Second a prefix, Third a suffix and Fourth
    /// whole-string equality; Fifth treats the pattern as a regular expression, and an invalid
    /// pattern makes Regex throw. Any other value returns false. For example, "Apple" with "app"
    /// matches under First and Second but not under Third or Fourth.
    /// </summary>
    public bool MatchText(string str, string pattern, Tier searchDomain)
    {
        switch (searchDomain)
        {
            case Tier.First:
                return str.IndexOf(pattern, 0, StringComparison.CurrentCultureIgnoreCase) >= 0;

            case Tier.Second:
                return str.StartsWith(pattern, StringComparison.CurrentCultureIgnoreCase);

            case Tier.Third:
                return str.EndsWith(pattern, StringComparison.CurrentCultureIgnoreCase);

            case Tier.Fourth:
                return str.Equals(pattern, StringComparison.CurrentCultureIgnoreCase);

            case Tier.Fifth:
                return Regex.IsMatch(str, pattern, RegexOptions.IgnoreCase);

            default:
                return false;
        }
    }
}
