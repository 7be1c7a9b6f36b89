/*
 * Opens or reveals an Object Explorer node for a connection, walking down the tree one level at a
 * time as selection changes arrive. ConnectWithContext picks one of two paths. For an
 * already-connected server it builds the URN from that hierarchy's server node, stops if the node
 * is filtered, and shows it. Otherwise it builds the URN from the connection's server name and
 * connects. Both paths fill the shared pendingNodes stack through BuildPath and register
 * OnSelectionChanged, so each selection change calls ExpandNext until the stack is used up.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

public class ObjectExplorerNavigator
{
    /// <summary>
    /// Sentinel pushed above each URN by BuildPath; when ExpandNext pops it, it looks up the URN
    /// beneath with Peek, leaving that URN for the next pass.
    /// </summary>
    private string connectionMarker = "connectionNode";
    /// <summary>
    /// The target URN is pushed first and ancestors after it, so pops run from the outermost
    /// ancestor down to the target.
    /// </summary>
    private Stack pendingNodes = new Stack(12);
    private AddInHost host;

    public ObjectExplorerNavigator(AddInHost host)
    {
        this.host = host;
    }

    /// <summary>
    /// The handler is added before ConnectToServer so that selection changes during the connect
    /// find the path already built; ExpandNext is not called here.
    /// </summary>
    private void ConnectNew(string urn, UIConnectionInfo connectionInfo)
    {
        this.Subscribe();
        this.BuildPath(urn, true);
        VsServices.ObjectExplorerService.ConnectToServer(connectionInfo);
    }

    /// <summary>
    /// A node already present in the tree is just selected and scrolled into view; otherwise the
    /// same stepwise walk as a new connection starts at once.
    /// </summary>
    private void ShowExistingNode(string urn)
    {
        INodeInformation node = VsServices.ObjectExplorerService.FindNode(urn);
        TreeNode treeNode = this.host.ConnectionManager.FindTreeNode(node);
        if (treeNode != null)
        {
            VsServices.ObjectExplorerService.SynchronizeTree(node);
            treeNode.EnsureVisible();
            return;
        }
        this.Subscribe();
        this.BuildPath(urn, true);
        this.ExpandNext();
    }

    public ConnectionResult Connect(UIConnectionInfo connectionInfo)
    {
        return this.ConnectWithContext(connectionInfo, null);
    }

    /// <summary>
    /// Returns NodeNotFound when the hierarchy root yields no INavigableItem, Filtered when
    /// IsFiltered matches, and Connected otherwise.
    /// </summary>
    public ConnectionResult ConnectWithContext(UIConnectionInfo connectionInfo, CachedObject context)
    {
        ConnectionResult result;
        try
        {
            string databaseName = UIConnectionInfoUtil.GetDatabaseName(connectionInfo);
            bool hierarchyFlag;
            if (this.host.ConnectionManager.CheckIfAlreadyConnected(connectionInfo, out hierarchyFlag))
            {
                IExplorerHierarchy hierarchy = this.host.ConnectionManager.GetHierarchy(connectionInfo, hierarchyFlag);
                INavigableItem item = ObjectExplorerBridge.ServerNodeType.Getter(hierarchy.Root) as INavigableItem;
                if (item == null)
                {
                    return ConnectionResult.NodeNotFound;
                }
                string serverName = this.host.ConnectionManager.GetUrnNameForType(((INodeContext)item.Context).Context);
                string existingUrn = this.host.ConnectionManager.BuildDisplayName(serverName, databaseName, context);
                if (this.IsFiltered(existingUrn))
                {
                    return ConnectionResult.Filtered;
                }
                this.ShowExistingNode(existingUrn);
            }
            else
            {
                string newUrn = this.host.ConnectionManager.BuildDisplayName(connectionInfo.ServerName, databaseName, context);
                this.ConnectNew(newUrn, connectionInfo);
            }
            result = ConnectionResult.Connected;
        }
        catch
        {
            // Drops the selection handler before rethrowing so no partly started walk keeps
            // reacting to the tree.
            this.Unsubscribe();
            throw;
        }
        return result;
    }

    /// <summary>
    /// Returns true only if the server's filter storage, read through its private m_serversCache
    /// hashtable, has a string key starting with the server prefix and containing the URN's type;
    /// any missing piece along the way gives false.
    /// </summary>
    private bool IsFiltered(string urnText)
    {
        bool result = false;
        ObjectUrn urn = new ObjectUrn(urnText);
        string prefix = string.Concat("connectionNode\\", urn.GetNameForType("ServerRegistration"), "");
        IServiceProvider provider = VsServices.ObjectExplorerService.FindNode(prefix);
        IFilterStorage storage = provider?.GetService(typeof(IFilterStorage)) as IFilterStorage;
        if (storage == null)
        {
            return result;
        }
        FieldInfo cacheField = storage.GetType().GetField("m_serversCache", BindingFlags.Instance | BindingFlags.NonPublic);
        if (cacheField == null)
        {
            return result;
        }
        Hashtable serversCache = cacheField.GetValue(storage) as Hashtable;
        if (serversCache == null)
        {
            return result;
        }
        result = serversCache.Keys.OfType<string>().Any(key => key.StartsWith(prefix) && key.Contains(urn.Type));
        return result;
    }

    private void OnSelectionChanged(object sender, TreeViewEventArgs e)
    {
        TreeView treeView = sender as TreeView;
        if (treeView == null)
        {
            return;
        }
        // ExpandNext and Refresh must run on the tree view's thread, so calls from another thread
        // are marshalled through Invoke.
        if (treeView.InvokeRequired)
        {
            treeView.Invoke(new MethodInvoker(() =>
            {
                this.ExpandNext();
                treeView.Refresh();
            }));
            return;
        }
        this.ExpandNext();
        treeView.Refresh();
    }

    /// <summary>
    /// The root URN level is never pushed. For a server/database/table URN with markConnection, the
    /// stack from the top reads: marker, database, marker, table.
    /// </summary>
    private void BuildPath(string urnText, bool markConnection)
    {
        this.pendingNodes.Clear();
        ObjectUrn urn = new ObjectUrn(urnText);
        this.pendingNodes.Push(urn.Value);
        if (markConnection)
        {
            this.pendingNodes.Push(this.connectionMarker);
        }
        Urn parent = urn.Parent;
        while (parent != null)
        {
            if (parent.Parent != null)
            {
                this.pendingNodes.Push(parent.Value);
                if (markConnection)
                {
                    this.pendingNodes.Push(this.connectionMarker);
                }
            }
            parent = parent.Parent;
        }
    }

    private void ExpandNext()
    {
        try
        {
            TreeNode treeNode = null;
            INodeInformation node = null;
            // Each pass pops entries while their tree nodes already exist and stops at the first
            // node that is not yet loaded. That node is synchronized, and the next selection
            // change resumes the walk from there.
            do
            {
                if (this.pendingNodes.Count == 0)
                {
                    if (node != null)
                    {
                        VsServices.ObjectExplorerService.SynchronizeTree(node);
                    }
                    break;
                }
                string urn = this.pendingNodes.Pop().ToString();
                bool isConnectionMarker = urn == this.connectionMarker;
                if (isConnectionMarker)
                {
                    urn = this.pendingNodes.Peek().ToString();
                }
                node = VsServices.ObjectExplorerService.FindNode(urn);
                if (node == null)
                {
                    this.Unsubscribe();
                    return;
                }
                treeNode = this.host.ConnectionManager.FindTreeNode(node);
                // For a marker entry whose node is not yet in the tree, the parent is synchronized
                // instead. The peeked URN stays on the stack and is retried later.
                if (treeNode == null)
                {
                    if (isConnectionMarker && node.Parent != null)
                    {
                        node = node.Parent;
                    }
                    VsServices.ObjectExplorerService.SynchronizeTree(node);
                }
            }
            while (treeNode != null);
            // The handler is removed only once the whole path has been consumed.
            if (this.pendingNodes.Count == 0)
            {
                this.Unsubscribe();
            }
        }
        catch
        {
            this.Unsubscribe();
            throw;
        }
    }

    private void Subscribe()
    {
        this.host.ConnectionManager.AddHandler(new ObjectExplorerBridge.SelectionHandler(this.OnSelectionChanged));
    }

    private void Unsubscribe()
    {
        this.host.ConnectionManager.RemoveHandler(new ObjectExplorerBridge.SelectionHandler(this.OnSelectionChanged));
    }
}
