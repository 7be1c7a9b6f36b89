/*
 * Exports query result grids from the owner's selected tab to Excel files. Each of the four export
 * entry points pairs a worker method with a header flag and passes both to
 * ExportSingleResultSetToClipboard. That method checks that export is enabled, resolves and
 * creates the export folder, and shows a PleaseWaitForm built from the worker, folder and flag.
 * The workers collect grid controls, hand them to ExcelExporter with the per-file row limit, and
 * can open each part file it produced. All options come from the shared ExcelExportSettings
 * instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.SqlServer.Management.UI.Grid;
using Microsoft.VisualStudio.CommandBars;
using SSMSToolsPackFeatures.ExcelExport;

[System.Runtime.InteropServices.ComVisible(false)]
public partial class ExcelExportPage : SettingsSerializer
{
    private CommandBar commandBar;

    /// <summary>
    /// Runs once before the type is first used, so the context entry is set before any member here
    /// reads the settings.
    /// </summary>
    static ExcelExportPage()
    {
        ExcelExportSettings.GetInstance().Context["xyz"] = "abc";
    }

    /// <summary>
    /// Returns the singleton, so the base class works on the same instance the export methods
    /// check.
    /// </summary>
    public override System.Configuration.ApplicationSettingsBase Settings
    {
        get
        {
            return ExcelExportSettings.GetInstance();
        }
    }

    /// <summary>
    /// Only shows an information dialog and always returns true; nothing is exported here.
    /// </summary>
    private bool ExportSingleResultSet()
    {
        using (var frm = new InfoDialog())
        {
            frm.ShowDialog();
        }
        
        return true;
    }

    private bool ExportSingleResultSetToClipboard(ExportHandler exportHandler, Boolean withHeaders)
    {
        // Clipboard copy depends on the Excel export switch; returning false tells the caller
        // nothing ran.
        if (!ExcelExportSettings.GetInstance().Enabled)
        {
            System.Windows.Forms.MessageBox.Show("Copy to Clipboard is disabled while Excel Export is disabled. Please enable Excel Export.", "Export to Clipboard", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
            return false;
        }

        var exportPath = ExportPath();

        // An empty path aborts before any folder is created or any form is shown.
        if (exportPath == "")
            return false;

        if (!System.IO.Directory.Exists(exportPath))
            System.IO.Directory.CreateDirectory(exportPath);

        // The form is disposed once its modal loop ends; the true below only means the form was
        // shown, not that the export succeeded.
        using (var frm = new PleaseWaitForm(new WorkCallback(exportHandler), exportPath, withHeaders))
        {
            frm.ShowDialog();
        }

        return true;
    }

    private void _ExportAllResultSetsToClipboard(String sourceConnection, Boolean withHeaders)
    {
        // Refreshes the tab reference first so the grids read below belong to the tab that is
        // active now.
        base.Owner.TabLocator.UpdateSelectedTab();

        var resultSets = base.Owner.TabLocator.SelectedTab.GridTabHost.GridControls;

        // The row limit lets the exporter spread rows over several files, which PartNames lists
        // afterwards.
        var exporter = new ExcelExporter(sourceConnection, ExcelExportSettings.GetInstance().MaxRowsPerExcelFile);

        // The exporter takes the inverted flag: withHeaders true passes false.
        exporter.ExportGrids(resultSets, !withHeaders);

        if (!ExcelExportSettings.GetInstance().OpenExportedExcelFiles)
            return;

        var exportedFiles = exporter.PartNames;

        foreach (var exportedFile in exportedFiles)
        {
            // Names with no file on disk are skipped, so only written parts are opened.
            if (!System.IO.File.Exists(exportedFile))
                continue;

            System.Diagnostics.Process.Start(exportedFile);
        }
    }

    private void _ExportAllResultSetsToExcel(String sourceConnection, Boolean withHeaders)
    {
        base.Owner.TabLocator.UpdateSelectedTab();

        var resultSets = base.Owner.TabLocator.SelectedTab.GridTabHost.GridControls;

        // Keeps only grids that have a current cell; a result such as row -1, col 0 drops that
        // grid.
        var selectedResultSets = resultSets.Where(rs =>
        {
            //get the currently selected cell from the grid
            long row;
            int col;
            rs.GetCurrentCell(out row, out col);

            return row >= 0 && col >= 0;
        }).ToList();

        var exporter = new ExcelExporter(sourceConnection, ExcelExportSettings.GetInstance().MaxRowsPerExcelFile);

        exporter.ExportSelectedCells(selectedResultSets, !withHeaders);

        if (!ExcelExportSettings.GetInstance().OpenExportedExcelFiles)
            return;

        var exportedFiles = exporter.PartNames;

        foreach (var exportedFile in exportedFiles)
        {
            if (!System.IO.File.Exists(exportedFile))
                continue;

            System.Diagnostics.Process.Start(exportedFile);
        }
    }

    /// <summary>
    /// Returns true on every path; it opens the file only when opening is enabled, the path is
    /// non-empty and the file exists.
    /// </summary>
    private bool _ExportEachResultSetToExcel(DatabaseWorker exportArgs)
    {
        if (!ExcelExportSettings.GetInstance().OpenExportedExcelFiles)
            return true;

        var exportedFile = exportArgs.ExportedFile as ExportFileItem;

        var exportedPath = exportedFile.FilePath;

        if (exportedPath == "")
            return true;

        if (System.IO.File.Exists(exportedPath))
            System.Diagnostics.Process.Start(exportedPath);

        return true;
    }

    /// <summary>
    /// The next four wrappers differ only in worker and header flag: the "All" pair exports every
    /// grid, the "Selected" pair only grids with a current cell.
    /// </summary>
    private bool _exportAllResultSetsWithHeaders()
    {
        return this.ExportSingleResultSetToClipboard(new ExportHandler(this._ExportAllResultSetsToClipboard), true);
    }

    private bool _exportAllResultSetsWithoutHeaders()
    {
        return this.ExportSingleResultSetToClipboard(new ExportHandler(this._ExportAllResultSetsToClipboard), false);
    }

    private bool _exportSelectedResultSetsWithHeaders()
    {
        return this.ExportSingleResultSetToClipboard(new ExportHandler(this._ExportAllResultSetsToExcel), true);
    }

    private bool _exportSelectedResultSetsWithoutHeaders()
    {
        return this.ExportSingleResultSetToClipboard(new ExportHandler(this._ExportAllResultSetsToExcel), false);
    }

    /// <summary>
    /// Describes one exported file; FilePath stays empty until set, which the opener above treats
    /// as nothing to open.
    /// </summary>
    private class ExportFileItem
    {
        public ulong Length;
        public string Label = "";
        public string Caption = "";
        public List<StatementInfo> Items;
        public string FilePath = "";
    }

    internal delegate void ExportHandler(string exportPath, bool withHeaders);
}
