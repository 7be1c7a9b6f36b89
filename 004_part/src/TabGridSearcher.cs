/*
 * Collects every GridControl under one tab page at construction and searches their header text or
 * cell text. Matches are selected in their grid and the grid is scrolled to the first match. Each
 * match comes back as a pair of grid window handle and cell block, and SelectAndReveal later uses
 * that pair to find the grid again and show the cell. ClearSelections resets each grid through a
 * non-public method reached by reflection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.Grid;

public class TabGridSearcher
{
    public IList<GridControl> GridControls { get; private set; }
    public TabPage TabPage { get; private set; }

    public TabGridSearcher(TabPage tab)
    {
        TabPage = tab;
        GridControls = ControlTreeHelper.GetAllControls(TabPage).OfType<GridControl>().ToList();
    }

    public bool SelectAndReveal(IntPtr gridHandle, BlockOfCells cell)
    {
        // IsDisposed is checked first so Handle is never read from a disposed grid; returns false
        // when no live grid has that handle.
        var grid = GridControls.Where(g => !g.IsDisposed && g.Handle == gridHandle).FirstOrDefault();
        if (grid == null)
            return false;

        var bloc = new BlockOfCellsCollection();
        bloc.Add(cell);
        grid.SelectedCells = bloc;
        // Arguments are passed as row (OriginalY), then column (OriginalX).
        grid.EnsureCellIsVisible(cell.OriginalY, cell.OriginalX);
        return true;
    }

    public void ClearSelections()
    {
        foreach (var grid in GridControls)
        {
            // Calls the grid's non-public, parameterless SetSelectMode before its selection is
            // cleared.
            typeof(GridControl).GetMethod("SetSelectMode", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, null);
            grid.SelectedCells = null;
        }
    }

    public IList<KeyValuePair<IntPtr, BlockOfCells>> FindMatchingCells(string what, SearchMode how, CellType where, bool keepSelection)
    {
        var list = new List<KeyValuePair<IntPtr, BlockOfCells>>();

        foreach (var grid in GridControls)
        {
            BlockOfCellsCollection blCell = new BlockOfCellsCollection();

            var columnNumber = grid.ColumnsNumber;
            // Each search sets the grid's private cell separator brush to a mid gray.
            typeof(GridControl).GetField("_brushCellSeparator", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(grid, new SolidBrush(Color.FromArgb(142, 142, 142)));

            if (where == CellType.Header)
            {
                // Storage column 0 is skipped; a header match becomes a block at row 0 in the
                // matching on-screen column.
                for (var col = 1; col < columnNumber; col++)
                {
                    string header;
                    Bitmap b;
                    grid.GetHeaderInfo(col, out header, out b);
                    if (IsMatch(header, what, how))
                    {
                        // Storage order is converted to on-screen order because selected blocks
                        // address on-screen columns.
                        var UIOrderedIdx = grid.GetUIColumnIndexByStorageIndex(col);

                        var cell = new BlockOfCells(0, UIOrderedIdx);
                        blCell.Add(cell);
                        list.Add(new KeyValuePair<IntPtr, BlockOfCells>(grid.Handle, cell));
                    }
                }
            }
            else
            {
                List<int> existingColumnIndices = null;

                // With keepSelection, only columns that already hold a selected cell are searched;
                // each block's on-screen columns are compared with on-screen column indices.
                if (keepSelection)
                    existingColumnIndices = grid.SelectedCells.OfType<BlockOfCells>().SelectMany(x => Enumerable.Range(x.X, x.Width)).Distinct().ToList();

                try
                {
                    // Assigning the empty collection clears the old selection, so the kept columns
                    // must be read before this point.
                    grid.SelectedCells = blCell;
                }
                catch (Exception ex)
                {
                    // On failure the user is told and the error is logged, but the search still
                    // continues.
                    MessageBox.Show(HostWindow.Owner, Properties.Resources.HighlightFailed, "SelectTools", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    TraceLogger.LogException("BlockMultiSelector.SelectAll()", ex.Message, ex);
                }

                // NumRows is called again on each pass; rows are scanned top to bottom, so
                // blCell[0] is the first match in row-major order.
                for (long row = 0; row < grid.GridStorage.NumRows(); row++)
                {
                    for (var col = 1; col < columnNumber; col++)
                    {
                        if (existingColumnIndices != null)
                        {
                            // A list lookup for each cell, which costs time in proportion to the
                            // number of kept columns.
                            if (!existingColumnIndices.Contains(grid.GetUIColumnIndexByStorageIndex(col)))
                                continue;
                        }

                        var colData = grid.GridStorage.GetCellDataAsString(row, col);

                        if (IsMatch(colData, what, how))
                        {
                            var UIOrderedIdx = grid.GetUIColumnIndexByStorageIndex(col);

                            var cell = new BlockOfCells(row, UIOrderedIdx);
                            blCell.Add(cell);
                            list.Add(new KeyValuePair<IntPtr, BlockOfCells>(grid.Handle, cell));
                        }
                    }
                }
            }


            // In header mode an earlier selection stays unchanged when nothing matches, since only
            // the cell branch clears it.
            if (blCell.Count > 0)
            {
                try
                {
                    grid.SelectedCells = blCell;
                    // Scrolls to the first match found in this grid.
                    grid.EnsureCellIsVisible(blCell[0].OriginalY, blCell[0].OriginalX);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(HostWindow.Owner, Properties.Resources.HighlightFailed, "SelectTools", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    TraceLogger.LogException("BlockMultiSelector.SelectAll(): cell is null", ex.Message, ex);
                }
            }

        }

        return list;
    }

    /// <summary>
    /// All modes ignore case under the current culture, so Contains with "ab" matches "xABy", and
    /// an unknown mode returns false.
    /// </summary>
    public bool IsMatch(string colData, string what, SearchMode how)
    {
        switch (how)
        {
            case SearchMode.Contains:
                return colData.IndexOf(what, 0, StringComparison.CurrentCultureIgnoreCase) >= 0;
            case SearchMode.StartsWith:
                return colData.StartsWith(what, StringComparison.CurrentCultureIgnoreCase);
            case SearchMode.EndWith:
                return colData.EndsWith(what, StringComparison.CurrentCultureIgnoreCase);
            case SearchMode.Equals:
                return colData.Equals(what, StringComparison.CurrentCultureIgnoreCase);
            case SearchMode.RegEx:
                // The search text is read as a pattern, so "." matches any character, and an
                // invalid pattern throws ArgumentException.
                return Regex.IsMatch(colData, what, RegexOptions.IgnoreCase);
        }

        return false;
    }
}
