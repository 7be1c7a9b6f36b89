/*
 * Exposes search settings and opens a search window over the active document's results grid. The
 * static constructor flags the shared settings context as default, and CurrentSettings returns
 * that instance. The form's search, cancel and accept events are wired before it is shown, and
 * closing clears any leftover grid highlighting.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.Grid;
using Microsoft.VisualStudio.CommandBars;
using SSMSToolsPackFeatures.Search;

// ReSharper disable InconsistentNaming

/// <summary>
///     <para>Adds a search page which adds ability to search in selected results grid cells.</para>
/// </summary>
[ComVisible(false)]
public partial class SearchTabPage : c
{
    /// <summary>
    /// This is a top-level control button for the search in selected cells
    /// </summary>
    private CommandBarButton searchButton;

    private IList<KeyValuePair<IntPtr, BlockOfCells>> selectedBlocks;

    private int currentBlockIndex;

    static SearchTabPage()
    {
        try
        {
            // Any failure is swallowed so type initialization cannot throw.
            SearchTabPageSettings.Default.Context["IsDefault"] = true;
        }
        catch
        {
        }
    }

    public override ApplicationSettingsBase CurrentSettings => SearchTabPageSettings.Default;

    private bool ShowSearchForm()
    {
        // With no active document nothing opens and the caller gets false.
        if (Host.Dte.ActiveDocument == null) return false;

        var settings = new SearchForm();
        settings.AddSearchRequested(new EventHandler(OnSearchRequested));
        settings.AddCancelRequested(new EventHandler(OnCancelRequested));
        settings.AddAcceptRequested(new EventHandler(OnAcceptRequested));

        // Show, not ShowDialog, keeps the form modeless and owned by the main window.
        settings.Show(Shell.MainWindow);

        return true;
    }

    private void OnSearchFormClosed(object sender, FormClosedEventArgs e)
    {
        try
        {
            // The search or its highlighter may be absent, and clearing errors are swallowed.
            if (Host.GridSearch.ActiveSearch == null || Host.GridSearch.ActiveSearch.Highlighter == null) return;

            Host.GridSearch.ActiveSearch.Highlighter.Clear();
        }
        catch
        {
        }
    }

    private sealed class GridSizeChecker
    {
        public int callCount;

        internal bool IsGridTooLarge(GridControl a)
        {
            // Example: 1000 rows and 34 columns give 1000 * 33 = 33000, above 32767, so true.
            bool num =
                a.GridStorage.NumRows() * (a.ColumnsNumber - 1) > 32767;
            // callCount rises on every call, whatever the result.
            int num5 = callCount;
            callCount = num5 + 1;
            return num;
        }
    }
}
