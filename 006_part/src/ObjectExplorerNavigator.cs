/*
 * Brings an object, identified by URN, into view in the Object Explorer tree, connecting to its
 * server first when needed. ConnectWithCallback either connects and queues the object's path,
 * returns a filtered or not-found result, or calls PerformEnsureVisibleNode. The path is walked in
 * steps across calls. PopulateUrn fills stackUrnReferences with the ancestor URNs, and ExpandNext
 * pops entries until one has no tree node yet, then synchronizes the tree there.
 * TreeView_NodeChanged, which StartWait and StopWait pass to _parent.u, calls ExpandNext again on
 * each change. The walk calls StopWait when the stack empties, when a URN is not found, or when an
 * exception occurs.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using UrnHelper = Microsoft.SqlServer.Management.Sdk.Sfc.Urn;

public class ObjectExplorerNavigator
{
    private ExplorerContext _parent;
    /// <summary>
    /// Sentinel pushed on top of each URN by PopulateUrn; ExpandNext treats a popped sentinel as a
    /// request to look at the URN beneath it without removing that URN.
    /// </summary>
    private string stackLoopEndConsumer = "00000000-0000-0000-0000-000000000000";
    private Stack stackUrnReferences = new Stack(12);

    public ObjectExplorerNavigator(ExplorerContext parent)
    {
        _parent = parent;
    }

    void ConnectAndPopulate(String urn, UIConnectionInfo connectionInfo)
    {
        // StartWait and the queued path are set up before ConnectToServer, so ExpandNext finds the
        // stack in place for any tree change that follows.
        StartWait();
        PopulateUrn(urn, true);
        ServiceLocator.ObjectExplorerService.ConnectToServer(connectionInfo);
    }

    void PerformEnsureVisibleNode(String urn)
    {
        INodeInformation node = ServiceLocator.ObjectExplorerService.FindNode(urn);
        var treeNode = _parent.u.g(node);
        // Fast path: when a tree node already exists, syncing and scrolling to it is enough, and
        // no walk is started.
        if (treeNode != null)
        {
            ServiceLocator.ObjectExplorerService.SynchronizeTree(node);
            treeNode.EnsureVisible();
            return;
        }

        StartWait();
        PopulateUrn(urn, true);
        // The server is already connected here, so the first step of the walk runs at once instead
        // of waiting for a connection.
        ExpandNext();
    }

    public ConnectResult Connect(UIConnectionInfo connectionInfo)
    {
        return ConnectWithCallback(connectionInfo, null);
    }

    public ConnectResult ConnectWithCallback(UIConnectionInfo connectionInfo, ConnectionCallback callback)
    {
        try
        {
            string databaseName = UIConnectionInfoUtil.GetDatabaseName(connectionInfo);
            bool reuseHierarchy;
            // reuseHierarchy is filled by this check and is used only in the already-connected
            // branch, where it goes to GetHierarchy.
            if (!_parent.u.CheckIfAlreadyConnected(connectionInfo, out reuseHierarchy))
            {
                string serverUrn = _parent.u.m(connectionInfo.ServerName, databaseName, callback);
                ConnectAndPopulate(serverUrn, connectionInfo);
                return ConnectResult.Success;
            }

            var hierarchy = _parent.u.GetHierarchy(connectionInfo, reuseHierarchy);
            var root = ObjectExplorerBridge.CurrentServer.Accessor(hierarchy.Root) as INavigableItem;
            // NotFound is returned when the hierarchy root cannot be read as an INavigableItem.
            if (root == null)
            {
                return ConnectResult.NotFound;
            }

            string serverPath = _parent.u.ExpressionHelper(((INodeContext) root.Context).Context);
            string objectUrn = _parent.u.m(serverPath, databaseName, callback);
            // Filtered is returned without touching the tree when SearchFor finds a filter entry
            // matching the object's server and type.
            if (SearchFor(objectUrn))
            {
                return ConnectResult.Filtered;
            }

            PerformEnsureVisibleNode(objectUrn);
            return ConnectResult.Success;
        }
        catch
        {
            // Pairs with a StartWait that may have run before the failure, then rethrows the
            // original exception.
            StopWait();
            throw;
        }
    }

    bool SearchFor(string item)
    {
        ObjectUrn keywordData = new ObjectUrn(item);
        // For a server named SRV1 the path is "/SRV1/"; it is used both to find the server node
        // and as the key prefix checked below.
        string expressionPath = @"/" + keywordData.GetNameForType("Server") + @"/";
        IFilterStorage filterStorageProxy = ((System.IServiceProvider)ServiceLocator.ObjectExplorerService.FindNode(expressionPath))?.GetService(typeof(IFilterStorage)) as IFilterStorage;
        if (filterStorageProxy == null) return false;
        // The filter table is a private field of the storage object, read by reflection; if the
        // field or the table is absent, the object counts as unfiltered.
        var field = filterStorageProxy.GetType().GetField("m_contextStorageItems", BindingFlags.Instance | BindingFlags.NonPublic);
        var m_contextStorageItems = field?.GetValue(filterStorageProxy) as Hashtable;
        if (m_contextStorageItems == null) return false;

        // A key matches when it starts with the server path and contains the object's type name.
        return m_contextStorageItems.Keys.OfType<string>()
            .Any(name => name.StartsWith(expressionPath) && name.Contains(keywordData.Type));
    }

    private void TreeView_NodeChanged(object sender, TreeViewEventArgs e)
    {
        var control = sender as TreeView;
        if (control == null) return;
        // Invoke runs the step on the control's thread and blocks until it finishes.
        if (control.InvokeRequired)
        {
            control.Invoke(new MethodInvoker(() =>
            {
                ExpandNext();
                control.Refresh();
            }));
            return;
        }

        ExpandNext();
        control.Refresh();
    }

    void PopulateUrn(string item, bool addMarkers)
    {
        // Clearing discards any unfinished walk, so only the latest request is followed.
        stackUrnReferences.Clear();
        ObjectUrn keywordData = new ObjectUrn(item);
        // Trace for Server/Database/Table with markers: this pushes Table, marker, Database,
        // marker. The Server level is never pushed because its Parent is null, so pops come back
        // as marker (peek Database), Database, marker (peek Table), Table.
        stackUrnReferences.Push(keywordData.Value);
        if (addMarkers)
        {
            stackUrnReferences.Push(stackLoopEndConsumer);
        }

        UrnHelper urn = keywordData.Parent;
        while (urn != null)
        {
            if (urn.Parent != null)
            {
                stackUrnReferences.Push(urn.Value);
                if (addMarkers)
                {
                    stackUrnReferences.Push(stackLoopEndConsumer);
                }
            }
            urn = urn.Parent;
        }
    }

    void ExpandNext()
    {
        try
        {
            TreeNode treeNode = null;
            INodeInformation node = null;
            do
            {
                if (stackUrnReferences.Count == 0)
                {
                    // Stack drained: the last node found is the target URN, which was pushed
                    // first, so the tree is synchronized to it.
                    if (node != null)
                    {
                        ServiceLocator.ObjectExplorerService.SynchronizeTree(node);
                    }
                    break;
                }

                string urn = stackUrnReferences.Pop().ToString();
                bool isMarker = urn == stackLoopEndConsumer;
                // A marker is consumed but its URN is only peeked, so the same URN is popped again
                // on the next pass; with addMarkers false no markers exist and Peek is never
                // reached.
                if (isMarker)
                {
                    urn = stackUrnReferences.Peek().ToString();
                }

                node = ServiceLocator.ObjectExplorerService.FindNode(urn);
                if (node == null)
                {
                    StopWait();
                    return;
                }

                treeNode = _parent.u.g(node);
                if (treeNode == null)
                {
                    // On a marker pass the parent is synchronized instead of the missing node; the
                    // loop then ends, and the next TreeView_NodeChanged resumes with the real URN
                    // entry.
                    if (isMarker && node.Parent != null)
                    {
                        node = node.Parent;
                    }
                    ServiceLocator.ObjectExplorerService.SynchronizeTree(node);
                }
            } while (treeNode != null);

            // A non-empty stack means the walk paused at a missing tree node and waits for the
            // next change, so StopWait is not called.
            if (stackUrnReferences.Count == 0)
            {
                StopWait();
            }
        }
        catch
        {
            StopWait();
            throw;
        }
    }

    void StartWait()
    {
        _parent.u.d(new ObjectExplorerBridge.NodeSelectionHandler(TreeView_NodeChanged));
    }

    void StopWait()
    {
        _parent.u.e(new ObjectExplorerBridge.NodeSelectionHandler(TreeView_NodeChanged));
    }
}
