/*
 * Selects a node in the SQL Server Object Explorer from a URN path, connecting to the server first
 * when no matching connection exists. When the target node is already in the tree view, it is
 * synchronized and scrolled into view at once. Otherwise the path's segments go onto a shared
 * stack and a tree-selection handler is attached. Each pass over the stack stops at the first
 * segment that has no tree node yet and synchronizes to it so that it loads; the selection change
 * then re-enters the walk. The handler is detached when the stack empties, a segment cannot be
 * found, or an exception escapes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

public class ExplorerTreeController
{
    private AddInHost host;
    /// <summary>
    /// Sentinel pushed above each URN segment when roots are marked; in the walk it means the next
    /// segment is peeked rather than popped, and an unloaded node is synchronized through its
    /// parent.
    /// </summary>
    private string rootMarker = "_RootNode";
    private Stack pendingNodes = new Stack(12);

    public ExplorerTreeController(AddInHost addInHost)
    {
        host = addInHost;
    }

    /// <summary>
    /// Connect to the server and queue the path to select once the Object Explorer tree changes.
    /// </summary>
    /// <param name="path">The URN path of the node to select.</param>
    /// <param name="connection">The connection info to use.</param>
    private void ConnectAndSynchronize(string path, UIConnectionInfo connection)
    {
        // The handler is attached before ConnectToServer, so the selection change that follows
        // resumes the walk over the stack built here.
        PrepareSynchronizeTree();
        BuildNodeStack(path, true);
        i.ObjectExplorerService2.ConnectToServer(connection);
    }

    private void SelectNode(string path)
    {
        var target = i.ObjectExplorerService2.FindNode(path);
        var treeViewTarget = host.t.GetTreeNode(target);
        // A tree node already exists, so no stack walk is needed and the handler stays detached.
        if (treeViewTarget != null)
        {
            i.ObjectExplorerService2.SynchronizeTree(target);
            treeViewTarget.EnsureVisible();
            return;
        }
        PrepareSynchronizeTree();
        BuildNodeStack(path, true);
        SynchronizeTreeFromStack();
    }

    public ConnectResult Connect(UIConnectionInfo connection)
    {
        return ConnectWithCallback(connection, null);
    }

    /// <summary>
    /// Returns HierarchyUnavailable when the existing hierarchy's root yields no INavigableItem,
    /// NodeFiltered when a filter is stored for the path, and Synchronized otherwise. The callback
    /// is used only while building the URN path.
    /// </summary>
    public ConnectResult ConnectWithCallback(UIConnectionInfo connection, ConnectCallback callback)
    {
        bool existingConnection;
        try
        {
            string databaseName = UIConnectionInfoUtil.GetDatabaseName(connection);
            IExplorerHierarchy hierarchy;
            INavigableItem item;
            string path;

            if (host.t.CheckIfAlreadyConnected(connection, out existingConnection))
            {
                hierarchy = host.t.GetHierarchy(connection, existingConnection);
                item = ExplorerNodeManager.ProviderInfo.Getter.Invoke(hierarchy.Root) as INavigableItem;
                if (item == null)
                {
                    return ConnectResult.HierarchyUnavailable;
                }
                // For an existing connection the path is rooted at the owner name of the
                // hierarchy's context rather than at connection.ServerName as in the else branch.
                path = host.t.BuildUrnPath(host.t.GetOwnerName(((INodeContext)item.Context).Context), databaseName, callback);
                if (IsNodeFiltered(path))
                {
                    return ConnectResult.NodeFiltered;
                }
                SelectNode(path);
            }
            else
            {
                path = host.t.BuildUrnPath(connection.ServerName, databaseName, callback);
                ConnectAndSynchronize(path, connection);
            }
            return ConnectResult.Synchronized;
        }
        catch
        {
            // Detaches the selection handler that SelectNode or ConnectAndSynchronize may already
            // have attached, so a failed connect leaves no handler behind.
            EndSynchronizeTree();
            throw;
        }
    }

    /// <summary>
    /// Return whether a filter is stored for the node with the URN provided.
    /// </summary>
    /// <returns><c>true</c> if a filter is stored for the node; otherwise, <c>false</c>.</returns>
    private bool IsNodeFiltered(string path)
    {
        bool ret = false;
        var reference = new NodeReference(path);
        var prefix = string.Concat("", reference.GetNameForType("ServerConnection"), "");
        var filter = ((IServiceProvider)i.ObjectExplorerService2.FindNode(prefix))?.GetService(typeof(IFilterStorage)) as IFilterStorage;
        if (filter == null)
        {
            return ret;
        }
        // Use reflection to get access to the hash of filter states.
        var fieldCtx = filter.GetType().GetField("ruleToStateMap", BindingFlags.NonPublic | BindingFlags.Instance);
        if (fieldCtx == null)
        {
            return ret;
        }
        var hash = fieldCtx.GetValue(filter) as Hashtable;
        if (hash == null)
        {
            return ret;
        }
        // A key counts as a match only when it both starts with the server prefix and mentions the
        // node's URN type.
        ret = hash.Keys.OfType<string>().Any(((key) =>
        key.StartsWith(prefix) && key.Contains(reference.Type)));
        return ret;
    }

    private void OnTreeSelectionChanged(object sender, TreeViewEventArgs eventArgs)
    {
        var treeView = sender as TreeView;
        if (treeView == null)
        {
            return;
        }
        // Selection events can arrive off the UI thread; the walk touches tree nodes, so it is
        // marshalled through Invoke in that case.
        if (treeView.InvokeRequired)
        {
            treeView.Invoke(new MethodInvoker(() =>
            {
                SynchronizeTreeFromStack();
                treeView.Refresh();
            }));
        }
        else
        {
            SynchronizeTreeFromStack();
            treeView.Refresh();
        }
    }

    /// <summary>
    /// The target is pushed first so it ends at the bottom, and ancestors follow so the segment
    /// nearest the root is on top. The top-level URN, which has no parent, is never pushed.
    /// Example: Server/Database/Table with markRoots gives, from the top, marker, Database, marker,
    /// Table.
    /// </summary>
    private void BuildNodeStack(string path, bool markRoots)
    {
        pendingNodes.Clear();
        var node = new NodeReference(path);
        pendingNodes.Push(node.Value);
        if (markRoots)
        {
            pendingNodes.Push(rootMarker);
        }
        Urn urn = node.Parent;
        while (urn != null)
        {
            if (urn.Parent != null)
            {
                pendingNodes.Push(urn.Value);
                if (markRoots)
                {
                    pendingNodes.Push(rootMarker);
                }
            }
            urn = urn.Parent;
        }
    }

    /// <summary>
    /// With the stack marker, Database, marker, Table: the marker peeks Database, which is loaded,
    /// then Database is popped and checked again. The next marker peeks Table; if Table has no tree
    /// node, its parent Database is synchronized and the loop breaks with Table still on the stack.
    /// The next selection change pops Table, and if it is now loaded, the loop ends with Table as
    /// target.
    /// </summary>
    private void SynchronizeTreeFromStack()
    {
        try
        {
            TreeNode target = null;
            INodeInformation targetInfo = null;
            while (pendingNodes.Count > 0)
            {
                var part = pendingNodes.Pop().ToString();
                var isRootPart = (part == rootMarker);
                if (isRootPart)
                {
                    part = pendingNodes.Peek().ToString();
                }
                targetInfo = i.ObjectExplorerService2.FindNode(part);
                if (targetInfo == null)
                {
                    // A segment that cannot be found ends the walk; the leftover entries stay
                    // until the next BuildNodeStack clears them.
                    EndSynchronizeTree();
                    return;
                }
                target = host.t.GetTreeNode(targetInfo);
                /* A node that has no tree node yet is synchronized so that it gets loaded;
                 * the selection change brings us back here to go on with the rest. */
                if (target == null)
                {
                    // Synchronizing the parent rather than the missing node lets the parent's
                    // children load.
                    if (isRootPart && (targetInfo.Parent != null))
                    {
                        targetInfo = targetInfo.Parent;
                    }
                    i.ObjectExplorerService2.SynchronizeTree(targetInfo);
                    break;
                }
            }
            // target is non-null only when the loop drained the stack with every segment loaded,
            // since a break leaves it null.
            if (target != null)
            {
                i.ObjectExplorerService2.SynchronizeTree(targetInfo);
            }
            // After a break, entries remain, so the handler stays attached for the next selection
            // change.
            if (pendingNodes.Count == 0)
            {
                EndSynchronizeTree();
            }
        }
        catch
        {
            EndSynchronizeTree();
            throw;
        }
    }

    private void PrepareSynchronizeTree()
    {
        host.t.AddHandler(new ExplorerNodeManager.TreeSelectionHandler(OnTreeSelectionChanged));
    }

    private void EndSynchronizeTree()
    {
        host.t.RemoveHandler(new ExplorerNodeManager.TreeSelectionHandler(OnTreeSelectionChanged));
    }
}
