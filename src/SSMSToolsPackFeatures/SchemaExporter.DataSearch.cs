using System;
using System.Data;
using EnvDTE;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

public partial class SchemaExporter
{
    /// <summary>
    /// The connector creates the feature at its start; the search goes on the Object Explorer's node
    /// menu.
    /// </summary>
    public SchemaExporter(AddInConnector owner) : base(owner)
    {
        owner.ObjectExplorer.CurrentNode.AddChild(new ExplorerMenuNode("Search Data", this.SearchSelectedNode));
    }

    /// <summary>
    /// Searches the selected node's data for the text selected in the active query window: a server
    /// node's databases, a database node's tables, or a table node. The search runs in the
    /// background; its script opens in a new query window on the server's connection.
    /// </summary>
    private void SearchSelectedNode(string label)
    {
        Window window = this.Owner.ScriptWindows.GetActiveWindow();
        if (window == null)
            return;
        ServiceLocator.ObjectExplorerService.GetSelectedNodes(out int count, out INodeInformation[] nodes);
        Urn urn = new Urn(nodes[0].Context);
        SqlConnectionInfo connection = (SqlConnectionInfo)nodes[0].Connection;
        ServerGroupNode group = new ServerGroupNode
        {
            Name = connection.ServerName,
            ServerName = connection.ServerName,
            ConnectionInfo = this.Owner.ObjectExplorer.GetConnectionInfo(nodes[0]),
            ConnectionString = connection.ConnectionString,
            Options = new SearchOptions { SearchText = ServiceLocator.GetTextDocument(window).Selection.Text, ReplaceText = "" }
        };
        string databaseName = urn.GetNameForType("Database");
        if (databaseName != null)
            group.Children.Add(new ServerRegistrationNode { Name = databaseName, ServerName = urn.GetNameForType("Table"), Description = urn.GetAttribute("Schema", "Table"), Owner = group });
        ProgressForm progress = new ProgressForm(this.Export, this.OpenScript, "Search Data", false);
        progress.SetPayload(new ServerGroupInfo { Name = connection.ServerName, Group = group });
        progress.Start();
    }

    private bool OpenScript(ExportProgress worker)
    {
        ConnectionScriptBuilder builder = (ConnectionScriptBuilder)worker.Tag;
        Window window = this.Owner.ScriptWindows.CreateBlankScriptWindow(builder.ConnectionInfo);
        if (window != null)
            ServiceLocator.GetTextDocument(window).StartPoint.CreateEditPoint().Insert(builder.Builder.ToString());
        return true;
    }

    /// <summary>
    /// The filter for a search over several databases (part 013's copy names it FilterByDataType):
    /// views go unless everything is loaded; columns go unless their type code is among the
    /// searched ones, and an object goes when none of its columns is left.
    /// </summary>
    private void FilterByDataType(ServerRegistrationNode node)
    {
        DataTable parents = node.Data.Tables[StringTable.fh(14485)];
        DataTable children = node.Data.Tables[StringTable.fh(14494)];
        SearchOptions options = node.Owner.Options;
        for (int index = parents.Rows.Count - 1; index >= 0; index--)
        {
            DataRow parent = parents.Rows[index];
            DataRow[] childRows = parent.GetChildRows(StringTable.fh(14502));
            if (parent[StringTable.fh(14558)].ToString() == StringTable.fh(14353) && !options.IncludeAll)
            {
                foreach (DataRow child in childRows)
                    children.Rows.Remove(child);
                parents.Rows.RemoveAt(index);
                continue;
            }
            if (options.DataTypes == (1 | 2 | 4 | 8 | IntConstants.fl(16) | IntConstants.fl(32)))
                continue;
            int removed = 0;
            foreach (DataRow child in childRows)
            {
                if ((options.DataTypes & Convert.ToInt32(child[StringTable.fh(14833)])) == 0)
                {
                    children.Rows.Remove(child);
                    removed++;
                }
            }
            if (removed == childRows.Length)
                parents.Rows.RemoveAt(index);
        }
        node.Data.AcceptChanges();
    }
}
