/*
 * Adds a "Run Search" command button whose click opens a search dialog, but only while a document
 * is active. Its settings and keyboard shortcut come from SearchTabPageSettings.a(). A nested
 * helper tests whether a grid's cell count passes a threshold and counts its own calls.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Runtime.InteropServices;
using EnvDTE80;
using Microsoft.SqlServer.Management.UI.Grid;
using Microsoft.VisualStudio.CommandBars;
using SSMSToolsPackFeatures.Search;

[ComVisible(false)]
public partial class SearchTabController : Quad
{
    private CommandBarButton runSearchButton;
    private IList<KeyValuePair<nint, BlockOfCells>> gridBlocks;
    private int gridBlockIndex;

    static SearchTabController()
    {
        // Runs once, before the type is first used, so the context entry exists before any
        // settings are read.
        SearchTabPageSettings.a().Context[StringTable.GetString(49973)] = StringTable.GetString(49935);
    }

    public override ApplicationSettingsBase Settings
    {
        get
        {
            ApplicationSettingsBase result;
            result = SearchTabPageSettings.a();
            return result;
        }
    }

    private void CreateRunSearchButton()
    {
        Doublet menuCommand;
        // The shortcut string is the prefix from base.b.aa.d followed by the RunSearchShortCut
        // setting.
        menuCommand = base.b.z.m.d(vsCommandControlType.vsCommandControlTypeButton, "MenuButton9999", "Run Search", "Run Search", ArrayDataAccess.GetIntElement(387), base.b.aa.d + SearchTabPageSettings.a().RunSearchShortCut, vsCommandStyle.vsCommandStyleText);
        menuCommand.a(new Doublet.ClickHandler(this.ShowSearchDialog));
        runSearchButton = (CommandBarButton) menuCommand.c(base.b.z.m.g);
    }

    private bool ShowSearchDialog()
    {
        bool result;
        // With no active document, no dialog opens and false reports the click as unhandled.
        if (base.b.p.ActiveDocument == null)
        {
            result = false;
            return result;
        }

        SearchDialog searchDialog = new SearchDialog();
        searchDialog.AddAccepted(new System.EventHandler(this.e));
        searchDialog.AddClearRequested(new System.EventHandler(this.c));
        searchDialog.AddCancelRequested(new System.EventHandler(this.d));
        searchDialog.Show(Brace.e);
        result = true;
        return result;
    }

    private sealed class GridRowCounter
    {
        public int callCount;

        internal bool IsLargeGrid(GridControl grid)
        {
            // One column is left out of the count: 100 rows with 5 columns gives 100 * 4 = 400
            // cells checked against the limit.
            bool isLarge = grid.GridStorage.NumRows() * (grid.ColumnsNumber - 1) > ArrayDataAccess.GetIntElement(388);
            // The count rises on every call, whatever the result.
            callCount++;
            return isLarge;
        }
    }
}
