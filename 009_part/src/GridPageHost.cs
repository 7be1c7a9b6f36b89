/*
 * Holds a tab page and the GridControls found under it when constructed, and searches, selects and
 * clears cells in those grids. FindMatchingCells checks either header text or every stored cell of
 * each grid, selects the matches in that grid, and returns them paired with the grid's window
 * handle. SelectBlock takes one of those handles and cells to select a single cell again.
 * MatchText is the comparison used for every match.
 */
using EnvDTE80;
using Microsoft.SqlServer.Management.UI.Grid;
using System;
using System.Linq;
using System.Windows.Forms;

public class GridPageHost
{
    public GridPageHost(TabPage page)
    {
        Page = page;
        GridControls = ControlGridExtensions.GetAllControls(Page).OfType<GridControl>().ToList();
    }

    public System.Collections.Generic.IList<GridControl> GridControls { get; private set; }

    public TabPage Page { get; private set; }

    /// <summary>
    /// Select cell on specific GridControl
    /// </summary>
    public bool SelectBlock(IntPtr handle, BlockOfCells cell)
    {
        // IsDisposed is tested first so the && short-circuits and Handle is never read on a
        // disposed grid.
        var gridControl = GridControls.Where(_ => !_.IsDisposed && _.Handle == handle).FirstOrDefault();
        if (gridControl == null) return false;

        var cells = new BlockOfCellsCollection { cell };
        gridControl.SelectedCells = cells;
        // EnsureCellIsVisible takes the row first, so OriginalY is passed before OriginalX.
        gridControl.EnsureCellIsVisible(cell.OriginalY, cell.OriginalX);
        return true;
    }

    /// <summary>
    /// Clears selection in all grids of the page
    /// </summary>
    public void ClearSelections()
    {
        foreach (var gridControl in GridControls)
        {
            // Calls a non-public GridControl method, looked up by name through reflection, on each
            // grid before its selection is set to null.
            typeof(GridControl).GetMethod(StringTable.fe(14592), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(gridControl, null);
            gridControl.SelectedCells = null;
        }
    }

    /// <summary>
    /// Returns list of Grid Control Handle and matching cell
    /// </summary>
    public System.Collections.Generic.IList<System.Collections.Generic.KeyValuePair<IntPtr, BlockOfCells>> FindMatchingCells(string valueToMatch,
        MatchMode matchType, SelectionMode selectionMode, bool selectedColumnsOnly)
    {
        var result = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<IntPtr, BlockOfCells>>();

        foreach (var GridControl in GridControls)
        {
            var allCells = new BlockOfCellsCollection();
            //find columns
            var columnsNumber = GridControl.ColumnsNumber;

            if (selectionMode == SelectionMode.Column) //headers only
            {
                // In column mode a non-public brush field on the grid is set to the grey colour
                // 177,178,177 before the headers are matched.
                typeof(Microsoft.SqlServer.Management.UI.Grid.GridControl).GetField(StringTable.fe(14629), System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic
                    ).SetValue(GridControl, new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(177, 178, 177)));

                // The loop starts at 1, so storage column 0 is never matched in either mode.
                for (int i = 1; i < columnsNumber; i++)
                {
                    GridControl.GetHeaderInfo(i, out string columnHeaderValue, out System.Drawing.Bitmap image);
                    if (MatchText(columnHeaderValue, valueToMatch, matchType))
                    {
                        // Headers are read by storage index, but the cell is built from the UI
                        // index so it points at the column's displayed position, always in row 0.
                        var columnIndexInGrid = GridControl.GetUIColumnIndexByStorageIndex(i);
                        var cell = new BlockOfCells(0, columnIndexInGrid);
                        allCells.Add(cell);
                        result.Add(new System.Collections.Generic.KeyValuePair<IntPtr, BlockOfCells>(GridControl.Handle, cell));
                    }
                }
            }
            else
            {
                System.Collections.Generic.List<int> selectedColumns = null;
                if (selectedColumnsOnly) //restrict search to the currently selected columns
                {
                    // Each selected block adds the columns from X over its Width, so a block with
                    // X 2 and Width 3 gives columns 2, 3 and 4. These must be read before the next
                    // step replaces the selection.
                    selectedColumns = GridControl.SelectedCells.OfType<BlockOfCells>().SelectMany(_ => Enumerable.Range(_.X, _.Width)).Distinct().ToList();
                }
                try
                {
                    // Assigning the still-empty collection clears the grid's current selection. If
                    // this fails, an error box is shown and logged, and the search still goes on.
                    GridControl.SelectedCells = allCells;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ServiceLocator.MainWindow, StringTable.fe(14796), StringTable.fe(14840), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    TraceLog.LogException(StringTable.fe(14724), ex.Message, ex);
                }
                var rowNumber = GridControl.GridStorage.NumRows();
                for (long j = 0; j < rowNumber; ++j)
                {
                    for (var column = 1; column < columnsNumber; ++column)
                    {
                        // selectedColumns holds UI indexes, so each storage column is converted
                        // before it is checked.
                        if (selectedColumns != null)
                            if (!selectedColumns.Contains(GridControl.GetUIColumnIndexByStorageIndex(column)))
                                continue;
                        var valueInCell = GridControl.GridStorage.GetCellDataAsString(j, column);
                        if (MatchText(valueInCell, valueToMatch, matchType))
                        {
                            var userColumnIndex = GridControl.GetUIColumnIndexByStorageIndex(column);
                            var cell = new BlockOfCells(j, userColumnIndex);
                            allCells.Add(cell);
                            result.Add(new System.Collections.Generic.KeyValuePair<IntPtr, BlockOfCells>(GridControl.Handle, cell));
                        }
                    }
                }
            }

            // Only grids with at least one match get their selection replaced, and they scroll to
            // the first match found.
            if (allCells.Count > 0) //update selection
                try
                {
                    GridControl.SelectedCells = allCells;
                    GridControl.EnsureCellIsVisible(allCells[0].OriginalY, allCells[0].OriginalX);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ServiceLocator.MainWindow, StringTable.fe(14796), StringTable.fe(14840), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    TraceLog.LogException(StringTable.fe(14720), ex.Message, ex);
                }
        }
        // Matches from all grids are collected in grid order and then row order, and the list is
        // empty when nothing matched.
        return result;
    }

    /// <summary>
    /// Checks a value against the search text, ignoring case:
    /// Contains, StartWith, EndWith, ExactMatch or RegEx
    /// </summary>
    public bool MatchText(string value1, string value2, MatchMode matchType)
    {
        // value1 is the text being checked and value2 is the search text. Contains is true when
        // IndexOf finds value2 at any position.
        if (matchType == MatchMode.Contains)
            return value1.IndexOf(value2, 0, StringComparison.CurrentCultureIgnoreCase) >= 0 ? true : false;

        if (matchType == MatchMode.StartWith)
            return value1.StartsWith(value2, StringComparison.CurrentCultureIgnoreCase);
        if (matchType == MatchMode.EndWith)
            return value1.EndsWith(value2, StringComparison.CurrentCultureIgnoreCase);

        if (matchType == MatchMode.ExactMatch)
            return value1.Equals(value2, StringComparison.CurrentCultureIgnoreCase);
        // In RegEx mode value2 is the pattern, so a malformed pattern makes Regex.IsMatch throw
        // ArgumentException.
        if (matchType == MatchMode.RegEx)
            return System.Text.RegularExpressions.Regex.IsMatch(value1, value2, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

        // Any mode not handled above never matches.
        return false;
    }
}
