/*
 * Collects every GridControl under a tab page once at construction, then searches, selects and
 * clears selections in those grids. FindMatchingCells reads cells by storage column and tests each
 * value with MatchesText. It reports each hit as a BlockOfCells at the UI column, paired with the
 * grid's window handle. SelectBlockInGrid later uses that handle to find the same grid again.
 * Grids created after construction are never seen.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Microsoft.SqlServer.Management.UI.Grid;
using System.Reflection;

public partial class TabGridHost
{
    private IList<GridControl> _gridControls;
    private TabPage _tabpage;

    /// <summary>
    /// Where FindMatchingCells looks: in the cells or only in the column headers.
    /// </summary>
    public enum SearchScope
    {
        Cells,
        HeadersOnly
    }

    public IList<GridControl> GridControls { get { return _gridControls; } private set { _gridControls = value; } }

    public TabGridHost(TabPage tab_page)
    {
        this.TabPage = tab_page;

        // This is a snapshot, so a grid disposed later stays in the list; SelectBlockInGrid skips
        // it.
        this.GridControls = ControlTree.GetAllChildren(this.TabPage).OfType<GridControl>().ToList();
    }

    public TabPage TabPage { get { return _tabpage; } private set { _tabpage = value; } }

    public bool SelectBlockInGrid(IntPtr start_gridhandle, BlockOfCells block)
    {
        // IsDisposed is tested first so that Handle is never read on a disposed control. The
        // method returns false when no live grid has the handle.
        var gridControl =  this.GridControls.Where(x => !x.IsDisposed && x.Handle == start_gridhandle).FirstOrDefault();
        if (gridControl == null)
        {
            return false;
        }

        var selectedCells = new BlockOfCellsCollection();
        selectedCells.Add(block);

        // Scrolls the block into view, then replaces the whole selection with just this block.
        gridControl.EnsureCellIsVisible(block.OriginalY, block.OriginalX);
        gridControl.SelectedCells = selectedCells;
        return true;
    }

    public void ClearGridSelections()
    {
        foreach (GridControl gridControl in this.GridControls)
        {
            // Invokes a non-public, parameterless GridControl method through reflection, then
            // clears SelectedCells as well.
            typeof(GridControl).GetMethod("ClearBlockSelection", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(gridControl, null);
            gridControl.SelectedCells = null;
        }
    }

    public IList<KeyValuePair<IntPtr, BlockOfCells>> FindMatchingCells(string find_what, 
                                                           MatchMode match_mode, 
                                                           SearchScope search_scope,
                                                           bool in_selection)
    {
        // Matches accumulate across all grids, in GridControls order.
        IList<KeyValuePair<IntPtr, BlockOfCells>> founds = new List<KeyValuePair<IntPtr, BlockOfCells>>();
        int max_columns;

        // look thu the other grids
        foreach (GridControl grid in this.GridControls)
        {
            // Both column loops start at 1, so storage column 0 is never tested.
            max_columns = grid.ColumnsNumber;

            BlockOfCellsCollection selectedCells = new BlockOfCellsCollection();

            // In header mode, the grid's non-public selection fill brush is first replaced with a
            // fixed grey through reflection. Each matching header then yields a block at row 0.
            if (search_scope == SearchScope.HeadersOnly)
            {
                // look only for the the headers name
                typeof(GridControl).GetField("m_selectionFillColor", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(grid,new SolidBrush(Color.FromArgb(177,178,177)));
                string headerName;
                Bitmap image;
                for (int col = 1; col < max_columns; col++)
                {
                    grid.GetHeaderInfo(col, out headerName, out image);

                    if (MatchesText(headerName,find_what,match_mode))
                    {
                        // The header is read by storage index, but the block records the UI index.
                        int uICol = grid.GetUIColumnIndexByStorageIndex(col);

                        BlockOfCells blk = new BlockOfCells(0, uICol);

                        selectedCells.Add(blk);
                        founds.Add(new KeyValuePair<IntPtr,BlockOfCells>(grid.Handle, blk));
                    }

                }
            }
            else
            {
                // filter the list of cells
                System.Collections.Generic.List<int> selectedColumns = null;

                // Each selected block adds columns X through X+Width-1. For example, X=2 and
                // Width=3 gives 2, 3 and 4.
                if (in_selection)
                {
                    // This must run before the assignment below empties the selection, or no
                    // columns would remain to filter by.
                    selectedColumns = grid.SelectedCells
                                          .OfType<BlockOfCells>()
                                          .SelectMany(x => Enumerable.Range(x.X, x.Width))
                                          .Distinct()
                                          .ToList();
                }

                try
                {
                    // Assigning the still-empty collection clears the grid's selection before
                    // scanning. If that fails, the error is shown and logged, and the search goes
                    // on.
                    grid.SelectedCells = selectedCells;
                }
                catch (Exception exc)
                {
                    MessageBox.Show(ServiceLocator.MainShellWindow, Globals.OM_ERROR_MESSAGE, Globals.STP_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ErrorLogger.LogError("OtherGridsManager->FindInResults unexpected error", exc.Message, exc);
                }

                // find matches in all the rows cells
                long nuberOfRows = grid.GridStorage.NumRows();

                // Every row is scanned against every allowed column, so the cost grows as rows
                // times columns.
                for (long currentRow = 0; currentRow < nuberOfRows; currentRow++)
                {

                    for (int currentcol = 1; currentcol < max_columns; currentcol++)
                    {
                        // The filter holds UI column indexes, so the storage column is converted
                        // before the test.
                        if (selectedColumns != null)
                        {
                            // The selected UI columns are compared with the UI index of currentcol.
                            if (!selectedColumns.Contains(grid.GetUIColumnIndexByStorageIndex(currentcol)))
                            {
                                continue;
                            }
                        }

                        // Cells are read by storage row and storage column.
                        string cellBuffer = grid.GridStorage.GetCellDataAsString(currentRow, currentcol);

                        // check if the string in the buffer matches the search-box pattern
                        if (MatchesText(cellBuffer, find_what, match_mode))
                        {
                            int uICol = grid.GetUIColumnIndexByStorageIndex(currentcol);


                            // The block takes the row first and the UI column second.
                            BlockOfCells blk = new BlockOfCells(currentRow, uICol);

                            selectedCells.Add(blk);
                            founds.Add(new KeyValuePair<IntPtr, BlockOfCells>(grid.Handle, blk));
                        }

                    }
                }
            }

            // The selection is set only when this grid matched. In cell mode a grid with no match
            // keeps the empty selection set earlier; in header mode its selection is left as it
            // was.
            if (selectedCells.Count > 0)
            {
                try
                {
                    grid.SelectedCells = selectedCells;

                    // Scrolls to the first match in this grid.
                    grid.EnsureCellIsVisible(selectedCells[0].OriginalY, selectedCells[0].OriginalX);
                }
                catch (Exception exc)
                {
                    MessageBox.Show(ServiceLocator.MainShellWindow, Globals.OM_ERROR_MESSAGE, Globals.STP_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    ErrorLogger.LogError("OtherGridsManager->FindInResults unexpected error", exc.Message, exc);
                }
            }
        }


        // All matches are returned, even if setting a grid's selection failed.
        return founds;
    }

    /// <summary>
    /// determine if the cell value matches the find_what value
    /// </summary>
    public bool MatchesText(string cell_value, string find_what, MatchMode match_mode)
    {
        // Every mode ignores case. Both strings must be non-null, because a null value throws in
        // each branch.
        switch (match_mode)
        {
            case MatchMode.AnyColumn:
                // Substring test: "ab" matches "xABy". An empty find_what gives index 0, so it
                // matches every cell.
                if (cell_value.IndexOf(find_what, 0, StringComparison.CurrentCultureIgnoreCase) >= 0)
                    return true;
                break;
            case MatchMode.StartWith:
                return cell_value.StartsWith(find_what, StringComparison.CurrentCultureIgnoreCase);                    
            case MatchMode.EndWith:
                return cell_value.EndsWith(find_what, StringComparison.CurrentCultureIgnoreCase);
            case MatchMode.WholeColumn:
                return (cell_value.Equals(find_what, StringComparison.CurrentCultureIgnoreCase));
            case MatchMode.RegEx:
                // find_what is a regular expression pattern here, and an invalid pattern throws
                // ArgumentException, which is not caught in this method.
                return System.Text.RegularExpressions.Regex.IsMatch(cell_value, find_what, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }

        // Reached only for an AnyColumn miss or for a mode not listed above.
        return false;
    }

}
