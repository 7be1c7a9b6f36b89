using System.Windows.Forms;
using SSMSToolsPackFeatures.ExcelExport;

public partial class ExcelExportPage
{
    /// <summary>
    /// The connector creates the feature at its start; the feature puts its four export commands
    /// (all cells or the selected cells, a file per grid or a sheet per grid) on a popup of the
    /// add-in's menu, each bound to its shortcut from the settings.
    /// </summary>
    public ExcelExportPage(AddInConnector owner) : base(owner)
    {
        this.AddExportCommands();
        this.AddTableExportCommand();
    }

    private void AddExportCommands()
    {
        if (base.Owner.Controller.MainBar == null)
            return;

        this.commandBar = base.Owner.Controller.Builder.AddPopupAtEnd(base.Owner.Controller.MainBar, "Export to Excel").CommandBar;
        this.AddExportCommand("ExportAllCellsGridPerFile", "All cells, a file per grid", ExcelExportSettings.GetInstance().AllCellsGridPerFileShortcut, this._exportAllResultSetsWithHeaders);
        this.AddExportCommand("ExportAllCellsGridPerSheet", "All cells, a sheet per grid", ExcelExportSettings.GetInstance().AllCellsGridPerSheetShortcut, this._exportAllResultSetsWithoutHeaders);
        this.AddExportCommand("ExportSelectedCellsGridPerFile", "Selected cells, a file per grid", ExcelExportSettings.GetInstance().SelectedCellsGridPerFileShortcut, this._exportSelectedResultSetsWithHeaders);
        this.AddExportCommand("ExportSelectedCellsGridPerSheet", "Selected cells, a sheet per grid", ExcelExportSettings.GetInstance().SelectedCellsGridPerSheetShortcut, this._exportSelectedResultSetsWithoutHeaders);
    }

    private void AddExportCommand(string name, string caption, string shortcut, CommandControl.ClickHandler handler)
    {
        // A command without a shortcut gets no key binding.
        string binding = shortcut == "" ? "" : string.Concat(base.Owner.CommandEvents.KeyBindingShortCutPrefix, shortcut);
        CommandControl control = base.Owner.Controller.Builder.CreateCommandWithStyle(global::EnvDTE80.vsCommandControlType.vsCommandControlTypeButton, name, caption, caption, 0, binding, global::EnvDTE80.vsCommandStyle.vsCommandStyleText);
        control.SetClickHandler(handler);
        control.AddButton(this.commandBar);
    }

    /// <summary>
    /// The folder the workbooks go to: the fast-save folder when fast save is on and has one;
    /// otherwise the folder the user picks, starting at the last one used. "" when the user cancels.
    /// </summary>
    private string ExportPath()
    {
        var settings = ExcelExportSettings.GetInstance();
        if (settings.FastSaveGridResults && settings.FastSaveGridResultsFolder != "")
            return settings.FastSaveGridResultsFolder;

        using (var folderBrowserDialog = new FolderBrowserDialog())
        {
            folderBrowserDialog.SelectedPath = settings.LastUsedFolder;
            folderBrowserDialog.ShowNewFolderButton = true;
            if (folderBrowserDialog.ShowDialog() != DialogResult.OK)
                return "";
            settings.LastUsedFolder = folderBrowserDialog.SelectedPath;
            settings.Save();
            return folderBrowserDialog.SelectedPath;
        }
    }
}
