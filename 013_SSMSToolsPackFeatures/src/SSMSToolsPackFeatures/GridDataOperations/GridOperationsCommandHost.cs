using System;
using System.Collections.Generic;
using System.Configuration;
using System.CodeDom.Compiler;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.UI.Grid;
using Microsoft.VisualStudio.CommandBars;
using SSMSToolsPackFeatures.GridDataOperations;
using Window = EnvDTE.Window;

[ComVisible(false)]
public partial class GridOperationsCommandHost : Quad
{
    private object queryToolWindowControl;
    private Window2 queryToolWindow;
    private object texsqlBitsWindow;
    private Window2 tbitsWindow;
    private List<int> existingGridHashCodes;

    static GridOperationsCommandHost()
    {
        SSMSToolsPackFeatures.GridDataOperations.GridDataOperationsSettings.Instance().Context["SSMSToolsPackFeatureName"] =
            "GridDataOperationsExtension";
    }

    public override ApplicationSettingsBase Settings { get { return SSMSToolsPackFeatures.GridDataOperations.GridDataOperationsSettings.Instance(); } } 

    public static string FormatDecimal(double value)
    {
        short numberDecimalPlaces = SSMSToolsPackFeatures.GridDataOperations.GridDataOperationsSettings.Instance()
            .NumberOfDecimalPlaces;

        if (numberDecimalPlaces == -1)
            return value.ToString(CultureInfo.InvariantCulture);

        var format = "f" + numberDecimalPlaces.ToString(CultureInfo.InvariantCulture);

        return value.ToString(format, CultureInfo.InvariantCulture);
    }

    private void RegisterCommands()
    {
        if (this.Package.Menus.MainMenuBar == null)
            return;

        CommandBar parentForSsmstCategory = 
            this.Package.Menus.CommandFactory.FindOrAddPopup(this.Package.Menus.MainMenuBar, SsmstCategory).CommandBar;

        Doublet objOptionsCommand = this.Package.Menus.CommandFactory.CreateIconCommand(
            vsCommandControlType.vsCommandControlTypeButton,
            OptionsCommandName,
            OptionsCommandCaption,
            OptionsCommandDescription,
            39,
            "");

        objOptionsCommand.AddToBar(parentForSsmstCategory);
        objOptionsCommand.AddClickHandler(new Doublet.ClickHandler(this.OpenNumberOfDecimalPlacesWindow));

        CommandBar gridContextMenuBar = this.Package.Menus.CommandFactory.GridContextMenuBar;

        CommandBar ssmstContextCommandBar = this.Package.Menus.CommandFactory.AddPopup(
            gridContextMenuBar,
            SsmstCategory,
            gridContextMenuBar.Controls.Count + 1,
            false).CommandBar;

        Doublet objBitsWindowCommand = this.Package.Menus.CommandFactory.CreateCommand(
            vsCommandControlType.vsCommandControlTypeButton,
            DefineBitsWindowCommand,
            ShowBitsWindowCommandCaption,
            BitsWindowCommandDescription,
            0,
            "",
            vsCommandStyle.vsCommandStyleText);

        objBitsWindowCommand.AddClickHandler(new Doublet.ClickHandler(this.DisplayBitsWindow));
        objBitsWindowCommand.AddControl(ssmstContextCommandBar, ssmstContextCommandBar.Controls.Count + 1, false);
        objBitsWindowCommand.AddToBar(parentForSsmstCategory);

        Doublet objRightClickToolWindowCommand = this.Package.Menus.CommandFactory.CreateCommand(
            vsCommandControlType.vsCommandControlTypeButton, 
            DisplayRightClickDataOperations,
            RightClickCommandDescription,
            DisplayRightClickDataOperationsTooltip,
            0,
            "",
            vsCommandStyle.vsCommandStyleText);

        objRightClickToolWindowCommand.AddClickHandler(new Doublet.ClickHandler(this.ShowDataOperations));
        objRightClickToolWindowCommand.AddControl(ssmstContextCommandBar, ssmstContextCommandBar.Controls.Count + 1, false);

        Doublet objQueryResultToolWindowCommand = this.Package.Menus.CommandFactory.CreateCommand(
            vsCommandControlType.vsCommandControlTypeButton, 
            DefineRightClickQueryResultToolWindow,
            RightClickQueryResultToolWindowCaption,
            RightClickQueryResultToolWindowDescription, 0, "", vsCommandStyle.vsCommandStyleText);

        objQueryResultToolWindowCommand.AddClickHandler(new Doublet.ClickHandler(this.ShowQueryResultToolWindow));
        objQueryResultToolWindowCommand.AddControl(ssmstContextCommandBar, ssmstContextCommandBar.Controls.Count + 1, false);

        Type toolWindowControlType = typeof(QueryToolWindowControl);

        queryToolWindow = (Window2)((Windows2)this.Package.Application.Windows).CreateToolWindow2(
            this.Package.AddIn,
            Assembly.GetExecutingAssembly().Location,
            toolWindowControlType.FullName,
            QueryToolWindowCaption,
            QueryToolWindowControl.ToolWindowGuid,
            ref queryToolWindowControl);

        toolWindowControlType = typeof(GridResultsControl);

        tbitsWindow = (Window2)((Windows2)this.Package.Application.Windows).CreateToolWindow2(
            this.Package.AddIn,
            Assembly.GetExecutingAssembly().Location,
            toolWindowControlType.FullName,
            BitsWindowTitle,
            GridResultsControl.ToolWindowGuid,
            ref texsqlBitsWindow);
    }

    private bool OpenNumberOfDecimalPlacesWindow()
    {
        using (var decimalPlacesWindow = new OptionsDialog2())
        {
            decimalPlacesWindow.ShowDialog();
        }
        return true;
    }

    private void GetBitCounts(object sender, EventArgs e)
    {
        if (!tbitsWindow.Visible)
        {
            return;
        }

        GridControl queryResultDataGrid = sender as GridControl;

        int attemptedBitsWindowHashCode = queryResultDataGrid.GetHashCode();

        if (existingGridHashCodes.Contains(attemptedBitsWindowHashCode))
        {
            return;
        }

        int gridPositionIndex =
            queryResultDataGrid.Parent.Controls.OfType<GridControl>()
                .ToList()
                .IndexOf(queryResultDataGrid) + 1;

        Control currentParent = queryResultDataGrid.Parent;
        while (currentParent.Parent != null)
        {
            currentParent = currentParent.Parent;
        }
        Document parentApplicationTab = this.Package.DocumentLocator.GetParentDocument(currentParent);

        if (parentApplicationTab == null) return;

        Color networkStatusColor = WindowColorHelper.FindControlColor(currentParent);

        string networkStatusText = String.Format("Query {0} - {1}",
            gridPositionIndex, parentApplicationTab.ActiveWindow.Caption);

        tbitsWindow.Caption = BitsWindowCommandCaption;

        (texsqlBitsWindow as GridResultsControl).BitCount(
            queryResultDataGrid, 
            networkStatusText,
            networkStatusColor);

        existingGridHashCodes.Add(attemptedBitsWindowHashCode);
    }

    private void CloseBitsWindow(object sender, EventArgs e)
    {
        GridControl queryResultDataGrid = sender as GridControl;
        existingGridHashCodes.Remove(queryResultDataGrid.GetHashCode());

        (texsqlBitsWindow as GridResultsControl).ClearBitCount(queryResultDataGrid);
    }

    private bool DisplayBitsWindow()
    {
        if (!VerifyValidWindowsInstallation())
        {
            tbitsWindow.Visible = false;
            return false;
        }

        tbitsWindow.Visible = !tbitsWindow.Visible;
        return true;
    }

    /// <summary>
    ///     Verify whether user has enabled GridDataOperations.
    ///     Notify user with simple MessageBox and return false if not enabled.
    ///     Return true if feature is active.
    /// </summary>
    private bool VerifyValidWindowsInstallation()
    {
        if (!SSMSToolsPackFeatures.GridDataOperations.GridDataOperationsSettings.Instance().Enabled)
        {
            MessageBox.Show("GridDataOperations is disabled by default.\n\nEnable this feature via the Settings page.",
                "SSMS Tools Pack - GridDataOperations", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }

        return true;
    }
}

namespace SSMSToolsPackFeatures.GridDataOperations
{
    [GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "16.7.0.0")]
    internal sealed class GridDataOperationsSettings : ApplicationSettingsBase
    {
        private static GridDataOperationsSettings defaultInstance =
            ((GridDataOperationsSettings) (Synchronized(new GridDataOperationsSettings())));

        public static GridDataOperationsSettings Instance()
        {
            return defaultInstance;
        }

        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool Enabled
        {
            get { return ((bool) (this["Enabled"])); }
            set { this["Enabled"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("40")]
        public int TopNValues
        {
            get { return ((int) (this["TopNValues"])); }
            set { this["TopNValues"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("3")]
        public short NumberOfDecimalPlaces
        {
            get { return ((short) (this["NumberOfDecimalPlaces"])); }
            set { this["NumberOfDecimalPlaces"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("100000")]
        public int MaxCells
        {
            get { return ((int) (this["MaxCells"])); }
            set { this["MaxCells"] = value; }
        }
    }
}
