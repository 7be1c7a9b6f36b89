using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EnvDTE80;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.VisualStudio.CommandBars;
using SSMSToolsPackFeatures.CrudGenerator;

public partial class CrudGeneratorCommand
{
    /// <summary>
    /// The connector creates the feature at its start, after the replacement texts, whose provider
    /// generation and the settings page use. The settings go on the query editor's context menu and
    /// the generation on the Object Explorer's node menu.
    /// </summary>
    public CrudGeneratorCommand(AddInConnector owner) : base(owner)
    {
        _CRUDGSPDoc = owner.Sections.OfType<ReplacementTextProcessor>().FirstOrDefault();
        BuildContextMenu();
        Host.ObjectExplorer.CurrentNode.AddChild(new ExplorerMenuNode("CRUD Generator", GenerateForSelectedNode));
    }

    /// <summary>
    /// Generates the procedures of the selected table in the background and puts them at the start
    /// of the active document when done.
    /// </summary>
    private void GenerateForSelectedNode(string label)
    {
        ServiceLocator.ObjectExplorerService.GetSelectedNodes(out int count, out INodeInformation[] nodes);
        var urn = new Urn(nodes[0].Context);
        var connection = (SqlConnectionInfo)nodes[0].Connection;
        connection.DatabaseName = urn.GetNameForType("Database");
        var table = new TableInfo
        {
            DatabaseName = connection.DatabaseName,
            TableName = urn.GetNameForType("Table"),
            SchemaName = urn.GetAttribute("Schema", "Table"),
            OwnerName = urn.GetAttribute("Schema", "Table"),
            ConnectionString = connection.ConnectionString
        };
        var progress = new ProgressForm(RunGeneration, InsertIntoEditor, "CRUD Generator", CRUDGeneratorSettings.GetProperties().ClosePleaseWait);
        progress.SetPayload(table);
        progress.Start();
    }

    private string DoWorkSelect(DataRow[] drRows, TableInfo table, ExportProgress bgw, Dictionary<string, string> dicEnclosing)
    {
        var settings = CRUDGeneratorSettings.GetProperties();
        return BuildSproc(settings.SelectPrefix, settings.SelectSuffix, settings.SelectTemplate, drRows, dicEnclosing);
    }

    private string DoWorkInsert(DataRow[] drRows, TableInfo table, ExportProgress bgw, Dictionary<string, string> dicEnclosing)
    {
        var settings = CRUDGeneratorSettings.GetProperties();
        return BuildSproc(settings.InsertPrefix, settings.InsertSuffix, settings.InsertTemplate, drRows, dicEnclosing);
    }

    private string DoWorkUpdate(DataRow[] drRows, TableInfo table, ExportProgress bgw, Dictionary<string, string> dicEnclosing)
    {
        var settings = CRUDGeneratorSettings.GetProperties();
        return BuildSproc(settings.UpdatePrefix, settings.UpdateSuffix, settings.UpdateTemplate, drRows, dicEnclosing);
    }

    private string DoWorkDelete(DataRow[] drRows, TableInfo table, ExportProgress bgw, Dictionary<string, string> dicEnclosing)
    {
        var settings = CRUDGeneratorSettings.GetProperties();
        return BuildSproc(settings.DeletePrefix, settings.DeleteSuffix, settings.DeleteTemplate, drRows, dicEnclosing);
    }

    /// <summary>
    /// One procedure from its template: the name is prefix, object name and suffix; the parameters
    /// are one line per parameter row, name and type with its length. The procedure's result columns
    /// are not in the first commit; their names here follow its cs_ columns.
    /// </summary>
    private string BuildSproc(string prefix, string suffix, string template, DataRow[] drRows, Dictionary<string, string> dicEnclosing)
    {
        var parameters = drRows.Select(dr => "@" + dr["cs_ColumnName"] + " " + dr["cs_TypeName"]
            + GetTypeLengthSuffix(dr["cs_TypeName"].ToString(), Convert.ToInt32(dr["cs_Precision"]), Convert.ToInt32(dr["cs_Scale"]),
                Convert.ToInt32(dr["cs_MaxLength"]), Convert.ToInt32(dr["cs_FractionalScale"])));
        return template.Replace("{SprocName}", prefix + dicEnclosing["{ObjectName}"] + suffix)
            .Replace("{Parameters}", string.Join("," + Environment.NewLine, parameters)) + Environment.NewLine;
    }

    /// <summary>
    /// The entry is added only when the query context bar exists; otherwise nothing is registered.
    /// </summary>
    private void BuildContextMenu()
    {
        // Make sure the context menu is there
        if (Host.Menus.QueryContextBar != null)
        {
            // First get the Control
            CommandBar masterControl = Host.Menus.Commands.GetPopup(Host.Menus.QueryContextBar, "QueryContext").CommandBar;
            var cmdControl = Host.Menus.Commands.CreateCommand(vsCommandControlType.vsCommandControlTypeButton, "CRUDGeneratorMenu", "&CRUD Gen Sproc Context Menu", "ToolsCRUDGeneratorSproc", 28, "");
            cmdControl.AddControlToMenu(masterControl);
            cmdControl.SetClickHandler(new CommandControl.ClickHandler(clDoCrudGeneratorSprocContextMenu));
        }
    }

    /// <summary>
    /// Always returns true, whatever the dialog result. The dialog gets the same replacement
    /// processor that generation uses.
    /// </summary>
    private bool clDoCrudGeneratorSprocContextMenu()
    {
        // We need an instance of CRUD Settings
        var frmCrudGeneratorSettingsInstance = new CrudSettingsForm(_CRUDGSPDoc);

        // Need to create instance
        using (frmCrudGeneratorSettingsInstance)
        {
            // Show the form
            frmCrudGeneratorSettingsInstance.ShowDialog();
        }

        // Return.
        return true;
    }
}
