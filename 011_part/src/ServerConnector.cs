/*
 * Connects Object Explorer to a server and brings the node for a database or script object into
 * view. If the node is already in the tree, it is synchronised directly. Otherwise pathStack is
 * filled with the URN's ancestors, and a tree-view handler walks it one level per tree event. The
 * handler is detached once the stack drains, a node lookup fails, or a step throws.
 */
using Microsoft.SqlServer.Management.Sdk.Sfc;
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

/// <summary>Object Explorer wrapper class</summary>
public class ServerConnector
{
	private HostContext context;

	/// <summary>
	/// Sentinel pushed above each path entry and recognised in ProcessPathStack by string equality.
	/// </summary>
	private string markerText = "Opened From Transact-SQL Editor";

	/// <summary>
	/// Shared by BuildPathStack and ProcessPathStack across separate tree events; the constructor
	/// argument is only an initial capacity.
	/// </summary>
	private System.Collections.Stack pathStack = new System.Collections.Stack(6);

	public ServerConnector(HostContext context)
	{
		this.context = context;
	}

	/// <summary>
	/// The stack and handler go in before ConnectToServer so that tree events raised by the new
	/// connection can walk the path.
	/// </summary>
	private void ConnectAndNavigate(string text, UIConnectionInfo connectionInfo)
	{
		this.BuildPathStack(text, true);
		this.AttachTreeHandler();
		ServiceLocator.ObjectExplorerService.ConnectToServer(connectionInfo);
	}

	private void NavigateToNode(string urn)
	{
		INodeInformation nodeInformation = ServiceLocator.ObjectExplorerService.FindNode(urn);
		TreeNode treeNode = this.context.w.GetTreeNode(nodeInformation);
		if (treeNode != null)
		{
			ServiceLocator.ObjectExplorerService.SynchronizeTree(nodeInformation);
			treeNode.EnsureVisible();
			return;
		}
		// The node is not in the tree yet, so walk from the outermost level now instead of waiting
		// for an event.
		this.AttachTreeHandler();
		this.BuildPathStack(urn, true);
		this.ProcessPathStack();
	}

	public ConnectResult Connect(UIConnectionInfo connectionInfo)
	{
		return this.ConnectWithContext(connectionInfo, null);
	}

	/// <summary>
	/// Connect passes a null scriptObject. Any exception detaches the handler before rethrowing, so
	/// no stale handler keeps consuming the stack.
	/// </summary>
	public ConnectResult ConnectWithContext(UIConnectionInfo connectionInfo, ScriptObject scriptObject)
	{
		try
		{
			string databaseName = UIConnectionInfoUtil.GetDatabaseName(connectionInfo);
			bool existing;
			if (!this.context.w.CheckIfAlreadyConnected(connectionInfo, out existing))
			{
				string serverUrn = this.context.w.BuildQualifiedName(connectionInfo.ServerName, databaseName, scriptObject);
				this.ConnectAndNavigate(serverUrn, connectionInfo);
				return ConnectResult.Success;
			}
			IExplorerHierarchy hierarchy = this.context.w.GetHierarchy(connectionInfo, existing);
			INavigableItem rootItem = ObjectExplorerBridge.ExplorerTypeInfo.Getter(hierarchy.Root) as INavigableItem;
			if (rootItem == null)
			{
				return ConnectResult.NodeNotFound;
			}
			// For an existing connection, the server part of the URN comes from the root node's
			// display name rather than from connectionInfo.
			string serverName = this.context.w.GetDisplayName(((INodeContext)rootItem.Context).Context);
			string nodeUrn = this.context.w.BuildQualifiedName(serverName, databaseName, scriptObject);
			if (this.IsFiltered(nodeUrn))
			{
				return ConnectResult.Filtered;
			}
			this.NavigateToNode(nodeUrn);
			return ConnectResult.Success;
		}
		catch
		{
			this.DetachTreeHandler();
			throw;
		}
	}

	/// <summary>
	/// Returns true only if the prefix node, its IFilterStorage service, the non-public filter
	/// field and its Hashtable all exist, and some string key starts with the prefix and contains
	/// the URN's type; any missing piece yields false.
	/// </summary>
	private bool IsFiltered(string urn)
	{
		bool result = false;
		ObjectUrn filterItem = new ObjectUrn(urn);
		string prefix = string.Concat(PayloadLoader.LookupPayload(17587), filterItem.GetNameForType(PayloadLoader.LookupPayload(17570)), PayloadLoader.LookupPayload(17577));
		INodeInformation prefixNode = ServiceLocator.ObjectExplorerService.FindNode(prefix);
		if (prefixNode == null)
		{
			return result;
		}
		IFilterStorage filterStorage = ((System.IServiceProvider)prefixNode).GetService(typeof(IFilterStorage)) as IFilterStorage;
		if (filterStorage == null)
		{
			return result;
		}
		FieldInfo field = filterStorage.GetType().GetField(PayloadLoader.LookupPayload(17580), BindingFlags.NonPublic | BindingFlags.Instance);
		if (field == null)
		{
			return result;
		}
		System.Collections.Hashtable filters = field.GetValue(filterStorage) as System.Collections.Hashtable;
		if (filters == null)
		{
			return result;
		}
		result = filters.Keys.OfType<string>().Any(key => key.StartsWith(prefix) && key.Contains(filterItem.Type));
		return result;
	}

	/// <summary>
	/// Invoke runs the walk on the tree view's thread and blocks until it finishes.
	/// </summary>
	private void OnTreeViewEvent(object sender, TreeViewEventArgs e)
	{
		TreeView treeView = sender as TreeView;
		if (treeView == null)
		{
			return;
		}
		if (treeView.InvokeRequired)
		{
			treeView.Invoke((MethodInvoker)delegate
			{
				this.ProcessPathStack();
				treeView.Refresh();
			});
			return;
		}
		this.ProcessPathStack();
		treeView.Refresh();
	}

	/// <summary>
	/// For A/B/C with markers, this pushes A/B/C, marker, A/B, marker. A is skipped because it has
	/// no parent, so the walk starts one level below the root.
	/// </summary>
	private void BuildPathStack(string urnText, bool addMarkers)
	{
		pathStack.Clear();
		ObjectUrn objectUrn = new ObjectUrn(urnText);
		pathStack.Push(objectUrn.Value);
		if (addMarkers)
		{
			pathStack.Push(this.markerText);
		}
		for (Microsoft.SqlServer.Management.Sdk.Sfc.Urn urn = objectUrn.Parent; urn != null; urn = urn.Parent)
		{
			if (urn.Parent == null)
			{
				continue;
			}
			pathStack.Push(urn.Value);
			if (addMarkers)
			{
				pathStack.Push(this.markerText);
			}
		}
	}

	/// <summary>
	/// A popped marker makes the entry beneath it be looked up without being removed. If that node
	/// has no tree node yet, its parent is synchronised and the walk pauses, so the entry is
	/// retried on the next event. A popped entry with no tree node is synchronised itself before
	/// pausing.
	/// </summary>
	private void ProcessPathStack()
	{
		try
		{
			INodeInformation nodeInformation = null;
			TreeNode treeNode = null;
			while (pathStack.Count > 0)
			{
				string text = pathStack.Pop().ToString();
				bool flag = text == this.markerText;
				if (flag)
				{
					text = pathStack.Peek().ToString();
				}
				nodeInformation = ServiceLocator.ObjectExplorerService.FindNode(text);
				if (nodeInformation == null)
				{
					this.DetachTreeHandler();
					return;
				}
				treeNode = this.context.w.GetTreeNode(nodeInformation);
				if (treeNode == null)
				{
					if (flag && nodeInformation.Parent != null)
					{
						nodeInformation = nodeInformation.Parent;
					}
					ServiceLocator.ObjectExplorerService.SynchronizeTree(nodeInformation);
					break;
				}
			}
			// This is non-null only when the loop drained the stack, so the last node is selected.
			if (treeNode != null)
			{
				ServiceLocator.ObjectExplorerService.SynchronizeTree(nodeInformation);
			}
			if (pathStack.Count == 0)
			{
				this.DetachTreeHandler();
			}
		}
		catch
		{
			this.DetachTreeHandler();
			throw;
		}
	}

	private void AttachTreeHandler()
	{
		this.context.w.AddHandler(new ObjectExplorerBridge.TreeViewEventHandler(this.OnTreeViewEvent));
	}

	private void DetachTreeHandler()
	{
		this.context.w.RemoveHandler(new ObjectExplorerBridge.TreeViewEventHandler(this.OnTreeViewEvent));
	}
}
