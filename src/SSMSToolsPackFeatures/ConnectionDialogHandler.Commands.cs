using System.Linq;
using SSMSToolsPackFeatures.DatabaseCache;

/// <summary>
/// The database cache commands as the connector creates them at its start (no part registers
/// them): the refresh of the database selected in Object Explorer and the options, on the
/// add-in's menu.
/// </summary>
public partial class ConnectionDialogHandler
{
    public ConnectionDialogHandler(AddInConnector owner) : base(owner)
    {
        CommandBinder refresh = Host.Menus.Builder.CreateCommand(EnvDTE80.vsCommandControlType.vsCommandControlTypeButton, "RefreshDatabaseCache", "Refresh Database Cache", "Refresh Database Cache", 0, "");
        refresh.AddButton(Host.Menus.MainBar);
        refresh.SetClickHandler(new CommandBinder.ClickHandler(this.TryGetConnectionDetails));
        CommandBinder options = Host.Menus.Builder.CreateCommand(EnvDTE80.vsCommandControlType.vsCommandControlTypeButton, "DatabaseCacheOptions", "Database Cache Options", "Database Cache Options", 0, "");
        options.AddButton(Host.Menus.MainBar);
        options.SetClickHandler(new CommandBinder.ClickHandler(this.SignIn));
    }
}

namespace SSMSToolsPackFeatures.DatabaseCache
{
    /// <summary>The database cache's settings (no part declares them; none of their values is read in the first commit).</summary>
    internal sealed class DbCacheSettings : System.Configuration.ApplicationSettingsBase
    {
        private static readonly DbCacheSettings defaultInstance = (DbCacheSettings)Synchronized(new DbCacheSettings());

        public static DbCacheSettings GetInstance() => defaultInstance;
    }
}

/// <summary>The database cache's options: no part holds its dialog, so the command opens the add-in's options dialog.</summary>
internal sealed partial class OptionsForm
{
    public OptionsForm(AddInConnector host) : this(host.Sections.OfType<ToolSettings>().First())
    {
    }
}

public partial class ObjectExplorerBridge
{
    /// <summary>The connection of the node selected in Object Explorer, with the node's database; null without a selection.</summary>
    public Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo SelectedConnection
    {
        get
        {
            ServiceLocator.ObjectExplorerService.GetSelectedNodes(out int count, out Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.INodeInformation[] nodes);
            Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo connection = count == 0 ? null : this.GetConnectionInfo(nodes[0])?.Copy();
            if (connection != null)
            {
                Microsoft.SqlServer.Management.UI.ConnectionDlg.UIConnectionInfoUtil.SetDatabaseName(connection, new Microsoft.SqlServer.Management.Sdk.Sfc.Urn(nodes[0].Context).GetNameForType("Database"));
            }
            return connection;
        }
    }
}

public partial class ServerCatalog
{
    /// <summary>Refreshes the connection's database in the catalogue (an empty name is the connection's own).</summary>
    public bool Connect(Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo connectionInfo, string server, string database)
    {
        return this.TryConnectDatabase(connectionInfo, server, database);
    }
}
