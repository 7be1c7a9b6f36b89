/*
 * Captures every GridControl under a results tab page and searches either their header text or
 * cell text using MatchMode rules. It selects each grid's hits and scrolls to the first one. Every
 * hit is returned as a pair of grid window handle and cell block, which TrySelectBlock later uses
 * to reselect a single hit. ResetCellSelection clears selections through a non-public GridControl
 * method reached by reflection.
 */
using Microsoft.SqlServer.Management.UI.Grid;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

public class GridPageHelper
{
  private IList<GridControl> _grids;
  private TabPage _page;

  public GridPageHelper(TabPage tabPage)
  {
    Page = tabPage;
    // The grid list is taken once, so grids added to the page later are never searched.
    GridControls = ControlExtensions.FindChildrenOfType(Page).OfType<GridControl>().ToList();
  }

  public IList<GridControl> GridControls
  {
    get { return _grids; }
    private set { _grids = value; }
  }


  public TabPage Page
  {
    get { return _page; }
    private set { _page = value; }
  }

  public bool TrySelectBlock(IntPtr handle, BlockOfCells boc)
  {
    // IsDisposed is checked first, so Handle is not read on a disposed grid. If no grid has this
    // handle, the method returns false.
    var g = GridControls.Where(a => !a.IsDisposed && a.Handle == handle).FirstOrDefault();
    if (g == null) return false;
    var blockOfCells = new BlockOfCellsCollection();

    blockOfCells.Add(boc);
    g.SelectedCells = blockOfCells;
    // Arguments go in as row (OriginalY) then column (OriginalX).
    g.EnsureCellIsVisible(boc.OriginalY, boc.OriginalX);

    return true;
  }

  public void ResetCellSelection()
  {
    foreach (GridControl grid in GridControls)
    {
      // The method is looked up by name; if the type has none, m is null.
      var m = typeof(GridControl).GetMethod("ClearSelectedCells", BindingFlags.Instance | BindingFlags.NonPublic);
      m.Invoke(grid, null);
      grid.SelectedCells = null;
    }
  }

  public IList<KeyValuePair<IntPtr, BlockOfCells>> FindMatchingCells(
    string findWhat, MatchMode search, SearchScope scope, bool limitToSelection)
  {
    var boc = new List<KeyValuePair<IntPtr, BlockOfCells>>();

    foreach (GridControl grid in GridControls)
    {
      // Before searching, each grid's non-public header brush is replaced with a gray brush.
      typeof(GridControl).GetField("m_headerBrush", BindingFlags.Instance | BindingFlags.NonPublic)
        .SetValue(grid, new SolidBrush(Color.FromArgb(177, 178, 177)));
      var blockOfCells = new BlockOfCellsCollection();

      if (scope == SearchScope.Headers)
      {
        var numColumns = grid.ColumnsNumber;

        // Storage index 0 is never examined; header hits start at index 1.
        for (var storageIndex = 1; storageIndex < numColumns; storageIndex++)
        {
          string hdrText;
          Bitmap hdrImage;

          grid.GetHeaderInfo(storageIndex, out hdrText, out hdrImage);
          if (!this.MatchText(hdrText, findWhat, search)) continue;

          var uiIndex = grid.GetUIColumnIndexByStorageIndex(storageIndex);
          // A header hit is recorded as row 0 of the hit's UI column.
          var cellBlock = new BlockOfCells(0, uiIndex);
          blockOfCells.Add(cellBlock);
          boc.Add(new KeyValuePair<IntPtr, BlockOfCells>(grid.Handle, cellBlock));
        }
      }
      else
      {
        List<int> selRange = null;
        if (limitToSelection)
          selRange = grid.SelectedCells.OfType<BlockOfCells>().SelectMany(a => Enumerable.Range(a.X, a.Right - a.X + 1)).Distinct().ToList();

        // Assigning an empty collection clears the old selection before searching. If this fails,
        // the error is shown and logged and the search still goes on.
        try { grid.SelectedCells = blockOfCells; }
        catch (Exception ex)
        {
          MessageBox.Show(VsServices.MainShellWindow, SsmsToolExtension.PackageName, "SSMS 2016 Tools", MessageBoxButtons.OK,
            MessageBoxIcon.Error);
          ErrorLogger.Error("HighlightCellsWithMatch::SelectedCells", ex.Message, ex);
        }
        var colEnd = grid.ColumnsNumber;
        var numRows = grid.GridStorage.NumRows();
        for (long rows = 0; rows < numRows; rows++)
          for (var col = 1; col < colEnd; col++)
          {
            if (selRange != null)
              if (!selRange.Contains(grid.GetUIColumnIndexByStorageIndex(col))) continue;
            var cellData = grid.GridStorage.GetCellDataAsString(rows, col);
            if (!this.MatchText(cellData, findWhat, search)) continue;

            var uiIndex = grid.GetUIColumnIndexByStorageIndex(col);
            var cellBlock = new BlockOfCells(rows, uiIndex);
            blockOfCells.Add(cellBlock);
            boc.Add(new KeyValuePair<IntPtr, BlockOfCells>(grid.Handle, cellBlock));
          }
      }

      // A grid with no hits keeps the empty selection set above.
      if (blockOfCells.Count <= 0) continue;
      try
      {
        grid.SelectedCells = blockOfCells;
        grid.EnsureCellIsVisible(blockOfCells[0].OriginalY, blockOfCells[0].OriginalX); // Scroll to first selection
      }
      catch (Exception ex)
      {
        MessageBox.Show(VsServices.MainShellWindow, SsmsToolExtension.PackageName, "SSMS 2016 Tools", MessageBoxButtons.OK,
          MessageBoxIcon.Error);
        ErrorLogger.Error("HighlightCellsWithMatch::SelectedCells", ex.Message, ex);
      }
    }

    // Results are ordered by grid, then row by row within each grid.
    return boc;
  }


  /// <summary>
  /// All modes ignore case under the current culture, and regex mode uses IgnoreCase. For example,
  /// "Abc" matches StartsWith "a". Any other option returns false.
  /// </summary>
  public bool MatchText(string resultsCell, string search, MatchMode option)
  {
    switch (option)
    {
      case MatchMode.ContainsOption:
          return resultsCell.IndexOf(search, 0, StringComparison.CurrentCultureIgnoreCase) >= 0;
      case MatchMode.StartsWithOption:
          return resultsCell.StartsWith(search, StringComparison.CurrentCultureIgnoreCase);
      case MatchMode.EndsWithOption:
          return resultsCell.EndsWith(search, StringComparison.CurrentCultureIgnoreCase);
      case MatchMode.ExactMatchOption:
          return resultsCell.Equals(search, StringComparison.CurrentCultureIgnoreCase);
      case MatchMode.RegexOption:
          return System.Text.RegularExpressions.Regex.IsMatch(resultsCell, search, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
    }

    return false;
  }
}
