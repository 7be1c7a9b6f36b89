/*
 * Caches the GridControl instances found under a tab page when it is constructed.
 * FindMatchingBlocks tests each grid's header or cell text with MatchesText, selects the hits in
 * that grid and returns them keyed by the grid's window handle. SelectBlock later uses such a
 * handle to reselect one hit, and ClearSelections resets every cached grid. Grids created after
 * construction are never seen. Some private grid members are reached through reflection, using
 * resource-loaded names.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.Management.UI.Grid;
using System.Windows.Forms;

public class PageCache
{
    IList<GridControl> controls;
    public IList<GridControl> Controls {get {return controls;}private set { controls = value; } }

    private TabPage page;
    public TabPage Page { get { return page; } private set { page = value; } }

    public PageCache(TabPage page)
    {
        this.Page = page;
        this.Controls = ControlWalker.GetAllControls(this.Page).OfType<GridControl>().ToList();
    }

    public bool SelectBlock(IntPtr handle, BlockOfCells block)
    {
        GridControl grid;
        // IsDisposed is checked first because reading Handle on a disposed control throws
        // ObjectDisposedException; the && short-circuit keeps that order.
        grid = this.Controls.Where(candidate => !candidate.IsDisposed && (candidate.Handle == handle)).FirstOrDefault();
        // False when no live cached grid has this handle, for example when the grid was recreated
        // after the search.
        if (grid == null)
            return false;

        var blocks = new BlockOfCellsCollection();
        blocks.Add(block);
        // Replaces any existing selection with this single block.
        grid.SelectedCells = blocks;
        // The row (OriginalY) is passed before the column (OriginalX).
        grid.EnsureCellIsVisible(block.OriginalY, block.OriginalX);
        return true;
    }

    public void ClearSelections()
    {
        foreach (var grid in this.Controls)
        {
            // Calls a GridControl method looked up by reflection under a resource-loaded name with
            // no arguments, then drops the selection.
            typeof(GridControl).GetMethod(EmbeddedResourceLoader.GetDataValue(8495), (System.Reflection.BindingFlags)IntConstants.Get(25)).Invoke(grid, null);
            grid.SelectedCells = null;
        }
    }

    public IList<KeyValuePair<IntPtr, BlockOfCells>> FindMatchingBlocks(string text, SearchMode mode, SelectionOptions options, bool allColumns)
    {
        BlockOfCellsCollection blocks;
        int columnCount;
        int column;
        var results = new List<KeyValuePair<IntPtr, BlockOfCells>>();
        foreach (var grid in this.Controls)
        {
            blocks = new BlockOfCellsCollection();
            // Assigns a new solid brush to a GridControl field found by reflection; the color's
            // red, green and blue parts come from constants.
            typeof(GridControl).GetField(EmbeddedResourceLoader.GetDataValue(8496), (System.Reflection.BindingFlags)IntConstants.Get(25)).SetValue(grid, new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(IntConstants.Get(177), IntConstants.Get(178), IntConstants.Get(177))));
            // In this options case only the column headers are matched, and the cell scan below is
            // skipped for this grid.
            if ((int)options == IntConstants.Get(1))
            {
                column = IntConstants.Get(1);
                columnCount = grid.ColumnsNumber;
                for (; column < columnCount; column += IntConstants.Get(1))
                {
                    string headerText;
                    System.Drawing.Bitmap headerImage;
                    // GetHeaderInfo returns both text and image; only the text is tested.
                    grid.GetHeaderInfo(column, out headerText, out headerImage);
                    if (!this.MatchesText(headerText, text, mode))
                        continue;

                    int uiColumn;
                    // The loop walks storage indexes, but blocks use the UI column index, so each
                    // index is mapped before the block is built.
                    uiColumn = grid.GetUIColumnIndexByStorageIndex(column);
                    BlockOfCells headerBlock = default(BlockOfCells);
                    headerBlock = new BlockOfCells(IntConstants.Get(0), uiColumn);
                    blocks.Add(headerBlock);
                    // The handle is stored with the block so that SelectBlock can find the same
                    // grid again later.
                    results.Add(new KeyValuePair<IntPtr, BlockOfCells>(grid.Handle, headerBlock));
                }

                // Skips the cell scan and the selection steps below for this grid.
                continue;
            }
            List<int> selectedColumns;
            selectedColumns = null;
            if (!allColumns)
                selectedColumns = grid.SelectedCells.OfType<BlockOfCells>().SelectMany(cell => Enumerable.Range(cell.X, cell.Width)).Distinct().ToList();

            try
            {
                // Assigning the still-empty collection clears the visible selection; a failure is
                // shown and logged, and the scan goes on.
                grid.SelectedCells = blocks;
            }
            catch (Exception ex)
            {
                MessageBox.Show(VsServices.MainShellWindow, EmbeddedResourceLoader.GetDataValue(8475), EmbeddedResourceLoader.GetDataValue(8519), MessageBoxButtons.OK, MessageBoxIcon.Error);
                TraceLog.LogException(EmbeddedResourceLoader.GetDataValue(8531), ex.Message, ex);
            }

            {
                int cellColumnCount;
                cellColumnCount = grid.ColumnsNumber;
                var rowCount = grid.GridStorage.NumRows();
                for (long row = IntConstants.Get(0); row < rowCount; row += IntConstants.Get(1))
                {
                    int cellColumn;
                    for (cellColumn = IntConstants.Get(1); cellColumn < cellColumnCount; cellColumn += IntConstants.Get(1))
                    {
                        string cellText;
                        int uiColumn;
                        // The filter compares UI column indexes, because selectedColumns was built
                        // from selection blocks.
                        if ((selectedColumns != null) && !selectedColumns.Contains(grid.GetUIColumnIndexByStorageIndex(cellColumn)))
                            continue;

                        // The cell text is read by storage index, but the block below uses the
                        // mapped UI index.
                        cellText = grid.GridStorage.GetCellDataAsString(row, cellColumn);
                        if (!this.MatchesText(cellText, text, mode))
                            continue;

                        BlockOfCells cellBlock = default(BlockOfCells);
                        uiColumn = grid.GetUIColumnIndexByStorageIndex(cellColumn);
                        cellBlock = new BlockOfCells(row, uiColumn);
                        blocks.Add(cellBlock);
                        results.Add(new KeyValuePair<IntPtr, BlockOfCells>(grid.Handle, cellBlock));
                    }
                }
            }
            // A grid with no hits keeps its cleared selection and is not scrolled.
            if (blocks.Count <= IntConstants.Get(0))
                continue;

            try
            {
                grid.SelectedCells = blocks;
                // Scrolls to the first hit in collection order; a failure here is reported the
                // same way as the earlier clear.
                grid.EnsureCellIsVisible(blocks[IntConstants.Get(0)].OriginalY, blocks[IntConstants.Get(0)].OriginalX);
            }
            catch (Exception selectionError)
            {
                MessageBox.Show(VsServices.MainShellWindow, EmbeddedResourceLoader.GetDataValue(8475), EmbeddedResourceLoader.GetDataValue(8519), MessageBoxButtons.OK, MessageBoxIcon.Error);
                TraceLog.LogException(EmbeddedResourceLoader.GetDataValue(8879), selectionError.Message, selectionError);
            }
        }

        // Holds the hits of all grids in cache order, including header hits that were never
        // selected.
        return results;
    }

    /// <summary>
    /// Uses the mode to choose a culture-aware, case-insensitive comparison of text against
    /// pattern; a mode with no branch returns false. A null text throws NullReferenceException in
    /// every handled mode.
    /// </summary>
    public bool MatchesText(string text, string pattern, SearchMode mode)
    {
        SearchMode containsMode;
        containsMode = mode;
        if (containsMode == (SearchMode)IntConstants.Get(11))
            return text.IndexOf(pattern, IntConstants.Get(0), StringComparison.CurrentCultureIgnoreCase) >= IntConstants.Get(0);

        SearchMode startsMode;
        startsMode = mode;
        if (startsMode == (SearchMode)IntConstants.Get(4))
            return text.StartsWith(pattern, StringComparison.CurrentCultureIgnoreCase);

        if (mode == (SearchMode)IntConstants.Get(12))
            return text.EndsWith(pattern, StringComparison.CurrentCultureIgnoreCase);

        if (mode == (SearchMode)IntConstants.Get(5))
            return text.Equals(pattern, StringComparison.CurrentCultureIgnoreCase);

        if (mode == (SearchMode)IntConstants.Get(22))
            return System.Text.RegularExpressions.Regex.IsMatch(text, pattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

        return false;
    }
}
