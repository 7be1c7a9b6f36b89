/*
 * Adds a cell search to the query result grids. DoSearch opens a SearchForm, and that form's
 * search event runs a match over every result grid, keeping the matches and a position pointer for
 * next and previous navigation. Each new search first clears earlier results, and it asks the user
 * before going on when a grid is large. Closing the form clears the search results from the grid
 * collection.
 */
using SSMSToolsPackFeatures.Search;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.Grid;

[ComVisible(false)]
public partial class SearchTabPage : Quad
{
    /// <summary>
    /// Runs before any SearchTabPage is created, so the context entry is set before Settings is
    /// read.
    /// </summary>
    static SearchTabPage()
    {
        SearchTabPageSettings.Instance.Context[ResourceStringLoader.GetString(43937)] = ResourceStringLoader.GetString(43947);
    }

    /// <summary>
    /// Every instance returns the same singleton, so all tab pages share one settings store.
    /// </summary>
    public override ApplicationSettingsBase Settings { get { return SearchTabPageSettings.Instance; } }


    Microsoft.VisualStudio.CommandBars.CommandBarButton _cmdBarItem;
    bool DoSearch()
    {
        // Without an active document there is nothing to search, so no form opens and false is
        // returned.
        if (Smo.ApplicationObject.ActiveDocument == null)
            return !(1 == 1);

        var searchPopup = new SearchForm();
        searchPopup.SearchHandler += this.SearchPopup_SearchEvent;
        searchPopup.NextHandler += this.SearchPopup_NextEvent;
        searchPopup.PreviousHandler += this.SearchPopup_PreviousEvent;
        // Opened modeless and owned by the host window, so the user can keep working while it
        // stays open.
        searchPopup.Show(Dyad.WindowHandle);
        return true;
    }

    // Search Results
    IList<KeyValuePair<IntPtr, BlockOfCells>>
    _searchResults;
    /// <summary>
    /// Zero-based index into _searchResults, reset to 0 by every new search.
    /// </summary>
    int _intResultPointer = 0;
    void SearchPopup_SearchEvent(object sender, EventArgs e)
    {
        IEnumerable<GridControl> resultTargets;
        SearchForm frmSearchPopup;

        // Cleared before the grid checks, so an early return never leaves stale matches behind.
        _intResultPointer = 0;
        _searchResults = null;
        Smo.DataWindow.ResetSearch();

        if (Smo.DataWindow.GridHandler == null)
            return;
        if (Smo.DataWindow.GridHandler.GridCollection == null)
            return;

        resultTargets = Smo.DataWindow.GridHandler.GridCollection.Grids;

        int progressCounter = 0;

        // Any stops at the first large grid, so progressCounter holds the number of grids checked
        // up to and including that one.
        if (resultTargets.Any(target =>
            {
                // For example, 101 rows and 6 columns gives 101 × 5 = 505, which is over 500 and
                // triggers the prompt.
                bool isLarge = target.GridStorage.NumRows() * (target.ColumnsNumber - 1) > 500;
                progressCounter++;
                return isLarge;
            }))
        {
            if (System.Windows.Forms.MessageBox.Show(String.Format("{0} possible target cells found.", progressCounter) + Environment.NewLine + "Do you wish to eliminate overlap?", "WARNING - Memory Usage", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning)
                == System.Windows.Forms.DialogResult.No)
                return;
        }

        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

        frmSearchPopup = sender as SearchForm;
        // Disabled while FindCells runs so the form cannot start a second search.
        frmSearchPopup.SearchEnabled = false;

        _searchResults = Smo.DataWindow.GridHandler.GridCollection.FindCells(
                                    frmSearchPopup.CurrentSearchValue,
                                    frmSearchPopup.IsRegex,
                                    frmSearchPopup.IsMatchCase,
                                    frmSearchPopup.InvertSelection);

        frmSearchPopup.ResultCount = _searchResults.Count;
        frmSearchPopup.FormClosed += new FormClosedEventHandler(SearchPopup_FormClosed);
        System.Windows.Forms.Application.DoEvents();
        // CurrentResult is one-based: 1 marks the first match and 0 means there are none.
        if (_searchResults.Count == 0)
        {
            frmSearchPopup.CurrentResult = 0;
        }
        else
        {
            frmSearchPopup.CurrentResult = 1;
        }
        frmSearchPopup.SetPopupLocation();
        frmSearchPopup.SearchEnabled = true;
        System.Windows.Forms.Application.DoEvents();
        System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;

    } // Search_PopUp

    void SearchPopup_FormClosed(object sender, FormClosedEventArgs e)
    {

        // Any error during cleanup is caught and ignored, so closing the form does not raise an
        // exception.
        try
        {
            if (Smo.DataWindow.GridHandler != null && Smo.DataWindow.GridHandler.GridCollection != null)
                Smo.DataWindow.GridHandler.GridCollection.ClearSearchResults();
        }
        catch
        {
        }
    } // SearchPopUp_FormClosed
}
