/*
 * Moves Object Explorer to a server or database node, connecting first if needed. For an existing
 * connection, ConnectOrActivate resolves the qualified node name, stops if a stored filter
 * matches, and follows the node. If the node's tree entry is not built yet,
 * FilterObjectExplorerChildren stores its ancestor chain in _hierarchyStack, and
 * ResetNodeInObjectExplorerTree walks that chain, synchronizing the tree at the first missing
 * node. PreviewNodeClick, subscribed to selection changes, resumes the walk after each
 * synchronization; the subscription is removed when the stack empties, a lookup fails or an
 * exception passes through.
 */
using System;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using System.Linq;

public class ObjectExplorerNavigator
{
    private VsAddIn2 _package;

    /// <summary>
    /// Marker pushed above each ancestor key; when popped, the walk peeks at the next key and, if
    /// that node has no tree entry, synchronizes to its parent instead.
    /// </summary>
    private string _ROOT_NODE = "Databases";
    /// <summary>
    /// Filled by FilterObjectExplorerChildren and drained by ResetNodeInObjectExplorerTree across
    /// several selection-change callbacks; 16 is only the initial capacity.
    /// </summary>
    private Stack _hierarchyStack = new Stack(16);

    public ObjectExplorerNavigator(VsAddIn2 package)
    {
        _package = package;
    } 

    /// <summary>
    /// The subscription and stack must exist before ConnectToServer, because the selection changes
    /// it causes reach PreviewNodeClick, which reads the stack.
    /// </summary>
    private void ConnectIfNeeded(string nodePath, UIConnectionInfo uiConnInfo)
    {
        SubscribeToNodeSelectionChange();

        FilterObjectExplorerChildren(nodePath, true);

        VsServices.ObjectExplorerService.ConnectToServer(uiConnInfo);
    }

    /// <summary>
    /// A node already in the tree is only synchronized and scrolled into view; otherwise the walk
    /// is set up and started at once instead of waiting for a selection change.
    /// </summary>
    private void FollowNode(string nodeStringPath)
    {
        var node = VsServices.ObjectExplorerService.FindNode(nodeStringPath);

        var oeTreeNode = _package.PrimaryModule.FindTreeNode(node);

        if (oeTreeNode != null)
        {
            // This is to ensure the destination node stays visible while we scroll up
            VsServices.ObjectExplorerService.SynchronizeTree(node);
            oeTreeNode.EnsureVisible();
        }
        else
        {
            SubscribeToNodeSelectionChange();

            FilterObjectExplorerChildren(nodeStringPath, true);

            ResetNodeInObjectExplorerTree();
        }
    }

    public ConnectionResult Connect(UIConnectionInfo uiConnInfo)
    {
        return ConnectOrActivate(uiConnInfo, null);
    }

    /// <summary>
    /// Connect passes a null node. Returns Filtered when a stored filter matches and RootNotFound
    /// when the hierarchy root gives no INavigableItem; otherwise Success.
    /// </summary>
    public ConnectionResult ConnectOrActivate(UIConnectionInfo uiConnInfo, ResourceNode node)
    {
        try
        {
            string destinationNodeName = UIConnectionInfoUtil.GetDatabaseName(uiConnInfo);
            string nodeString;

            bool alreadyConnected = _package.PrimaryModule.CheckIfAlreadyConnected(uiConnInfo, out bool newConnection);

            if (!alreadyConnected)
            {
                // Without a connection, the name uses the connection info's server name; the
                // connected branch uses the name read from the root node's URN.
                nodeString = _package.PrimaryModule.BuildQualifiedName(uiConnInfo.ServerName, destinationNodeName, node);

                ConnectIfNeeded(nodeString, uiConnInfo);

                return ConnectionResult.Success;
            }

            var hierarchy = _package.PrimaryModule.GetHierarchy(uiConnInfo, newConnection);

            var rootObj = ObjectExplorerBridge.ExplorerService.Getter(hierarchy.Root) as INavigableItem;

            if (rootObj != null)
            {
                var mainServerInfo = _package.PrimaryModule.GetNameFromUrn(((INodeContext)rootObj.Context).Context);

                nodeString = _package.PrimaryModule.BuildQualifiedName(mainServerInfo, destinationNodeName, node);

                if (HasFilters(nodeString))
                {
                    return ConnectionResult.Filtered;
                }

                FollowNode(nodeString);

                return ConnectionResult.Success;
            }
            else
            {
                return ConnectionResult.RootNotFound;
            }
        }
        catch
        {
            // Drops the handler before rethrowing, so a failed attempt leaves no PreviewNodeClick
            // subscription behind.
            UnsubscribeFromNodeSelectionChange();
            throw;
        }
    }

    /// <summary>
    /// Reads the non-public m_filters Hashtable of the node's filter storage by reflection; a
    /// missing node, service, field or table yields false.
    /// </summary>
    private bool HasFilters(string nodeParent)
    {
        bool hasFilters = false;

        var filterNode = new ObjectUrn(nodeParent);

        string filterNodeString = string.Concat(EmbeddedResourceLoader.GetDataValue(7619), filterNode.GetNameForType("Filter"), EmbeddedResourceLoader.GetDataValue(7465));

        // Has to match on type, since a server and a database can share a name,
        // and with it the same key
        bool selector(string k) => k.StartsWith(filterNodeString) && k.Contains(filterNode.Type);

        var explorerService =
            ((IServiceProvider)VsServices.ObjectExplorerService
            .FindNode(filterNodeString))
            ?.GetService(typeof (IFilterStorage))
            as IFilterStorage;

        if (explorerService == null) return hasFilters;

        var filtersField = explorerService
            .GetType()
            .GetField("m_filters", BindingFlags.NonPublic | BindingFlags.Instance);

        if (filtersField == null) return hasFilters;

        var filters = filtersField.GetValue(explorerService) as Hashtable;

        if (filters == null) return hasFilters;

        hasFilters = filters.Keys
            .OfType<string>()
            .Any(selector);

        return hasFilters;
    }

    void PreviewNodeClick(object sender, TreeViewEventArgs treeViewArgs)
    {
        var treeView = sender as TreeView;
        if (treeView == null) return;

        // Make sure TreeNode events run in the UI thread
        if (treeView.InvokeRequired)
        {
            treeView.Invoke(new MethodInvoker(
                () =>
                {
                    this.ResetNodeInObjectExplorerTree();
                    treeView.Refresh();
                }
            ));
        }
        else
        {
            this.ResetNodeInObjectExplorerTree();
            treeView.Refresh();
        }
    }

    /// <summary>
    /// Example: for URN V with parent P1, whose parent P2 has none, resetRoot pushes V, ROOT, P1,
    /// ROOT and skips P2, so pops yield ROOT, P1, ROOT, V.
    /// </summary>
    private void FilterObjectExplorerChildren(string nodeParent, bool resetRoot)
    {
        // Clearing first discards any walk an earlier navigation left unfinished.
        _hierarchyStack.Clear();

        var filterNode = new ObjectUrn(nodeParent);

        _hierarchyStack.Push(filterNode.Value);

        if (resetRoot)
            _hierarchyStack.Push(_ROOT_NODE);

        Urn parent = filterNode.Parent;

        while (parent != null)
        {
            if (parent.Parent != null)
            {
                _hierarchyStack.Push(parent.Value);

                if (resetRoot)
                    _hierarchyStack.Push(_ROOT_NODE);
            }

            parent = parent.Parent;
        }
    }

    /// <summary>
    /// Loops while tree nodes are found and stops at the first missing one after synchronizing
    /// there; an emptied stack synchronizes to the last node found.
    /// </summary>
    private void ResetNodeInObjectExplorerTree()
    {
        try
        {
            TreeNode selectedNode = null;
            INodeInformation nodeInformation = null;

            do
            {
                if (_hierarchyStack.Count == 0)
                {
                    if (nodeInformation != null)
                    {
                        VsServices.ObjectExplorerService.SynchronizeTree(nodeInformation);
                    }

                    break;
                }

                string nodeKey = _hierarchyStack.Pop().ToString();
                var resetRoot = nodeKey == _ROOT_NODE;

                // The next key is only peeked at, so a later pass pops it and looks it up as an
                // ordinary key.
                if (resetRoot && _hierarchyStack.Count > 0)
                {
                    nodeKey = _hierarchyStack.Peek().ToString();
                }

                nodeInformation = VsServices.ObjectExplorerService.FindNode(nodeKey);

                // A key the explorer cannot resolve ends the walk and the subscription, and the
                // rest of the stack is left unused.
                if (nodeInformation == null)
                {
                    UnsubscribeFromNodeSelectionChange();
                    return;
                }

                selectedNode = _package.PrimaryModule.FindTreeNode(nodeInformation);

                if (selectedNode == null)
                {
                    if (resetRoot && nodeInformation.Parent != null)
                    {
                        nodeInformation = nodeInformation.Parent;
                    }

                    VsServices.ObjectExplorerService.SynchronizeTree(nodeInformation);
                }
            } while (selectedNode != null);

            // Nothing left to restore
            if (_hierarchyStack.Count == 0) UnsubscribeFromNodeSelectionChange();
        }
        catch
        {
            UnsubscribeFromNodeSelectionChange();
            throw;
        }
    }

    private void SubscribeToNodeSelectionChange()
    {
        _package.PrimaryModule.AddHandler(new ObjectExplorerBridge.SelectionChangedHandler(PreviewNodeClick));
    }

    /// <summary>
    /// A new delegate over the same method and instance compares equal to the one built in
    /// SubscribeToNodeSelectionChange.
    /// </summary>
    private void UnsubscribeFromNodeSelectionChange()
    {
        _package.PrimaryModule.RemoveHandler(new ObjectExplorerBridge.SelectionChangedHandler(PreviewNodeClick));
    }
}
