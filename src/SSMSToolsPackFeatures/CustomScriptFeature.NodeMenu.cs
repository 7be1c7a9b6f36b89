using System.Collections.Generic;
using System.Linq;

using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

using SSMSToolsPackB12.Dialog;
using SSMSToolsPackFeatures.RunCustomScript;

public partial class CustomScriptFeature
{
    private ExplorerMenuNode scriptsMenu;

    /// <summary>
    /// The connector creates the feature at its start, after the replacement texts, whose provider
    /// the settings page gets; the feature puts its settings on the add-in's menu and its scripts on
    /// the Object Explorer's node menu.
    /// </summary>
    public CustomScriptFeature(AddInConnector owner) : base(owner)
    {
        this.m_replacementTextsProvider = owner.Sections.OfType<ReplacementTextsProvider>().FirstOrDefault();
        Replacements = new List<Replacement>
        {
            new Replacement(Constants.formatServerName, Strings.ServerName, () => this.SelectedNode.Connection.ServerName),
            new Replacement(Constants.formatDatabaseName, Strings.DatabaseName, () => new Urn(this.SelectedNode.Context).GetNameForType("Database") ?? ""),
            new Replacement(Constants.formatObjectName, Strings.ObjectName, () => this.SelectedNode.Name),
        };
        this.scriptsMenu = new ExplorerMenuNode(Strings.MenuCustomScripts);
        this.Host.ObjectExplorer.CurrentNode.AddChild(this.scriptsMenu);
        this.AddScriptCommands();
        this.AddSettingsButton();
    }

    /// <summary>The settings were saved: the node menu lists the scripts anew.</summary>
    public override void OnLoaded()
    {
        this.AddScriptCommands();
    }

    /// <summary>One entry on the node menu per saved script; a click runs it on the selected node.</summary>
    private void AddScriptCommands()
    {
        this.scriptsMenu.ClearChildren();
        foreach (string name in RunCustomScriptSettings.GetDefault().ScriptNames)
        {
            this.scriptsMenu.AddChild(new ExplorerMenuNode(name, this.RunScript));
        }
    }

    private INodeInformation SelectedNode
    {
        get
        {
            ServiceLocator.ObjectExplorerService.GetSelectedNodes(out int count, out INodeInformation[] nodes);
            return nodes[0];
        }
    }

    /// <summary>
    /// Opens a query window on the selected node's connection and database with the script's text;
    /// a script set to run is executed there.
    /// </summary>
    private void RunEntry(ScriptEntry entry)
    {
        INodeInformation node = this.SelectedNode;
        UIConnectionInfo connection = this.Host.ObjectExplorer.GetConnectionInfo(node).Copy();
        UIConnectionInfoUtil.SetDatabaseName(connection, new Urn(node.Context).GetNameForType("Database") ?? "");
        EnvDTE.Window window = this.Host.ScriptWindows.CreateBlankScriptWindow(connection);
        ServiceLocator.GetWindowTextDocument(window).StartPoint.CreateEditPoint().Insert(entry.GetSql());
        if (entry.ShouldRunScript())
        {
            this.Host.Dte.ExecuteCommand("Query.Execute", "");
        }
    }
}

namespace SSMSToolsPackB12.Dialog
{
    /// <summary>The keys of the values a custom script takes from the node it runs on.</summary>
    internal static class Constants
    {
        public const string formatServerName = "/Server/";
        public const string formatDatabaseName = "/Database/";
        public const string formatObjectName = "/Object/";
    }

    /// <summary>The feature's texts; the notice is the one 014's copy of the feature shows.</summary>
    internal static class Strings
    {
        public const string MsgScriptIsDesabled = "The feature FormatSelectedName has been disabled in the options.";
        public const string MsgInformation = "Function disabled";
        public const string MenuCustomScripts = "Custom Scripts";
        public const string ServerName = "Server name";
        public const string DatabaseName = "Database name";
        public const string ObjectName = "Object name";
    }
}
