using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

/// <summary>
/// The other half of a favourite's card: its constructor, and change connection, which gives the
/// active query window the favourite's connection through the connector's query windows.
/// </summary>
public partial class ConnectionBarControl
{
    /// <summary>The connector's query windows; the favourites feature sets them at its start.</summary>
    internal static ScriptWindowManager QueryWindows;

    internal ConnectionBarControl(FavoriteConnection node)
    {
        this.InitializeComponent();
        this.SetStripWidth(this.stripPanel.Width);
        this.LoadServerNode(node);
    }

    private void ChangeConnection()
    {
        QueryWindows.ApplyConnection(this.GetServerNode().ConnectionInfo);
    }
}

/// <summary>
/// The card's way to Object Explorer, declared nowhere: the core's navigator, which find in Object
/// Explorer sends to an object; the favourites feature sets it at its start.
/// </summary>
internal static class ObjectExplorerHelper
{
    internal static ObjectExplorerConnector Navigator;

    public static void OpenObjectExplorerTab(UIConnectionInfo connectionInfo)
    {
        Navigator.Connect(connectionInfo);
    }
}
