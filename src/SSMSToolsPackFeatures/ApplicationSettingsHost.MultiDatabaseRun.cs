using System.Linq;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

public partial class ApplicationSettingsHost
{
    /// <summary>
    /// The connector creates the feature at its start; the feature puts its command on the Object
    /// Explorer's node menu. The settings it keeps are the dialog's (015 <c>ScriptFeatureModule</c>
    /// is the same holder).
    /// </summary>
    public ApplicationSettingsHost(AddInConnector owner) : base(owner)
    {
        owner.ObjectExplorer.CurrentNode.AddChild(new ExplorerMenuNode("Run Script on Multiple Databases", this.RunOnSelectedServer));
    }

    /// <summary>
    /// The active query window's script, run on the databases picked in the dialog of the selected
    /// node's server: in one new window, or in a new window for each database.
    /// </summary>
    private void RunOnSelectedServer(string label)
    {
        Window window = this.Owner.ScriptWindows.GetActiveWindow();
        if (window == null)
            return;
        TextDocument document = ServiceLocator.GetTextDocument(window);
        string script = document.StartPoint.CreateEditPoint().GetText(document.EndPoint);
        ServiceLocator.ObjectExplorerService.GetSelectedNodes(out int count, out INodeInformation[] nodes);
        UIConnectionInfo connection = this.Owner.ObjectExplorer.GetConnectionInfo(nodes[0]);
        Server server = new Server(new ServerConnection((SqlConnectionInfo)nodes[0].Connection));
        using (MultiTargetScriptForm form = new MultiTargetScriptForm(server))
        {
            if (form.ShowDialog() != DialogResult.OK)
                return;
            bool windowPerDatabase = form.IsAllSelected();
            if (windowPerDatabase)
            {
                foreach (DatabaseItem database in form.GetCheckedDatabases())
                {
                    UIConnectionInfo databaseConnection = connection.Copy();
                    UIConnectionInfoUtil.SetDatabaseName(databaseConnection, database.GetDatabaseName());
                    this.RunInNewWindow(database.BuildScriptPart(script, form.IsProgressTrackingEnabled(), true), databaseConnection);
                }
                return;
            }
            this.RunInNewWindow(string.Concat(form.GetCheckedDatabases().Select(database => database.BuildScriptPart(script, form.IsProgressTrackingEnabled(), false))), connection);
        }
    }

    private void RunInNewWindow(string script, UIConnectionInfo connection)
    {
        Window window = this.Owner.ScriptWindows.CreateBlankScriptWindow(connection);
        if (window == null)
            return;
        ServiceLocator.GetTextDocument(window).StartPoint.CreateEditPoint().Insert(script);
        GarveBexUtil.TryExecuteCommand(this.Owner, "Query.Execute");
    }
}
