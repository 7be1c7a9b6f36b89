/*
 * Drives Object Explorer to the node that a server, database and optional resource node describe.
 * ConnectOrActivate either starts a new connection or, for an existing connection, builds a
 * qualified path, checks it against stored filters and reveals the node. When the node is not yet
 * in the tree, BuildPathStack turns the path into a stack of URN segments and a tree-selection
 * handler is attached. Each selection event then lets ExpandPath consume further segments. The
 * handler is detached once the stack empties, a node lookup fails, or an exception escapes.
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

public class ExplorerConnector
{
	private DteConnector package;

	/// <summary>
	/// Sentinel value placed on pathStack; when ExpandPath pops it, it peeks the segment underneath
	/// instead of consuming it.
	/// </summary>
	private string marker = StringTable.fe(1379);

	/// <summary>
	/// Filled by BuildPathStack and drained by ExpandPath across several selection callbacks, so it
	/// holds the expansion state between events.
	/// </summary>
	private Stack pathStack = new Stack(ConstantTable.fi(12));

	public ExplorerConnector(DteConnector package)
	{
		this.package = package;
	}

	/// <summary>
	/// The handler is attached before ConnectToServer so that selection events raised while
	/// connecting can drive ExpandPath.
	/// </summary>
	private void ConnectToNewServer(string path, UIConnectionInfo connectionInfo)
	{
		this.AttachHandler();
		this.BuildPathStack(path, ConstantTable.fi(1) != 0);
		ServiceLocator.ObjectExplorerService.ConnectToServer(connectionInfo);
	}

	private void ExpandToNode(string path)
	{
		// If the node already has a tree node it is synchronized and scrolled into view; otherwise
		// expansion falls back to the stack-driven walk.
		INodeInformation nodeInformation = ServiceLocator.ObjectExplorerService.FindNode(path);
		TreeNode treeNode = package.Bridge.FindTreeNode(nodeInformation);
		if (treeNode != null)
		{
			ServiceLocator.ObjectExplorerService.SynchronizeTree(nodeInformation);
			treeNode.EnsureVisible();
			return;
		}
		this.AttachHandler();
		this.BuildPathStack(path, ConstantTable.fi(1) != 0);
		this.ExpandPath();
	}

	public ConnectionResult Connect(UIConnectionInfo connectionInfo)
	{
		return this.ConnectOrActivate(connectionInfo, null);
	}

	public ConnectionResult ConnectOrActivate(UIConnectionInfo connectionInfo, ResourceNode node)
	{
		IExplorerHierarchy explorerHierarchy = null;
		INavigableItem navigableItem = null;
		ConnectionResult result;
		try
		{
			string databaseName = UIConnectionInfoUtil.GetDatabaseName(connectionInfo);
			bool flag;
			// The flag reported here is passed on to GetHierarchy for the already-connected case.
			if (!package.Bridge.CheckIfAlreadyConnected(connectionInfo, out flag))
			{
				string newPath = package.Bridge.BuildQualifiedName(connectionInfo.ServerName, databaseName, node);
				this.ConnectToNewServer(newPath, connectionInfo);
			}
			else
			{
				explorerHierarchy = package.Bridge.GetHierarchy(connectionInfo, flag);
				navigableItem = ObjectExplorerExtension.Providers.f(explorerHierarchy.Root) as INavigableItem;
				if (navigableItem == null)
				{
					return ConnectionResult.NotFound;
				}
				// The server segment comes from the connected node's URN rather than
				// connectionInfo.ServerName, so the path uses the name held by the existing tree.
				string serverName = package.Bridge.GetUrnNameSegment(((INodeContext)navigableItem.Context).Context);
				string path = package.Bridge.BuildQualifiedName(serverName, databaseName, node);
				if (this.IsFiltered(path))
				{
					return ConnectionResult.Filtered;
				}
				this.ExpandToNode(path);
			}
			result = ConnectionResult.Success;
		}
		catch
		{
			// Detaching on any failure stops a half-finished expansion from reacting to later
			// selections; the exception is then rethrown unchanged.
			this.DetachHandler();
			throw;
		}
		return result;
	}

	/// <summary>
	/// Builds a prefix from one named segment of the URN and finds that node's IFilterStorage. It
	/// reads a non-public Hashtable from the storage by reflection and reports a match when any
	/// string key starts with the prefix and contains the path's URN type. Missing storage, field
	/// or table returns the initial result.
	/// </summary>
	private bool IsFiltered(string path)
	{
		bool result = ConstantTable.fi(0) != 0;
		ObjectUrn urn = new ObjectUrn(path);
		string prefix = string.Concat(StringTable.fe(1396), urn.GetNameForType(StringTable.fe(1285)), StringTable.fe(1282));
		IFilterStorage filterStorage = ServiceLocator.ObjectExplorerService.FindNode(prefix)?.GetService(typeof(IFilterStorage)) as IFilterStorage;
		if (filterStorage == null)
		{
			return result;
		}
		FieldInfo field = filterStorage.GetType().GetField(StringTable.fe(1311), (BindingFlags)ConstantTable.fi(25));
		if (field == null)
		{
			return result;
		}
		Hashtable hashtable = field.GetValue(filterStorage) as Hashtable;
		if (hashtable == null)
		{
			return result;
		}
		result = ((IEnumerable)hashtable.Keys).OfType<string>().Any(delegate(string key)
		{
			if (key.StartsWith(prefix))
			{
				return key.Contains(urn.Type);
			}
			return ConstantTable.fi(0) != 0;
		});
		return result;
	}

	/// <summary>
	/// Marshals onto the tree's thread with Invoke when needed, then continues the expansion and
	/// repaints.
	/// </summary>
	private void OnTreeSelection(object sender, TreeViewEventArgs e)
	{
		TreeView tree = sender as TreeView;
		if (tree == null)
		{
			return;
		}
		if (tree.InvokeRequired)
		{
			tree.Invoke(new MethodInvoker(delegate
			{
				this.ExpandPath();
				tree.Refresh();
			}));
			return;
		}
		this.ExpandPath();
		tree.Refresh();
	}

	/// <summary>
	/// Pushes the full URN first, then each ancestor that still has a parent, so the shallowest
	/// pushed ancestor ends on top; the parentless top URN is never pushed. With newly set, a
	/// marker follows each value. For Server/Database/Table this gives, bottom to top: Table,
	/// marker, Database, marker.
	/// </summary>
	private void BuildPathStack(string path, bool newly)
	{
		pathStack.Clear();
		ObjectUrn objectUrn = new ObjectUrn(path);
		pathStack.Push(objectUrn.Value);
		if (newly)
		{
			pathStack.Push(marker);
		}
		Urn urn = objectUrn.Parent;
		while (urn.Parent != (Urn)null)
		{
			pathStack.Push(urn.Value);
			int num = ((!newly) ? 1 : 0);
			if (num == 0)
			{
				pathStack.Push(marker);
			}
			urn = urn.Parent;
		}
	}

	/// <summary>
	/// Pops segments while each already has a tree node. At the first one without a tree node, it
	/// synchronizes the tree to it and returns, leaving the rest of the stack for the next
	/// selection event. When the stack runs out, it synchronizes to the last node found.
	/// </summary>
	private void ExpandPath()
	{
		try
		{
			TreeNode treeNode = null;
			INodeInformation nodeInformation = null;
			do
			{
				if (pathStack.Count == 0)
				{
					if (nodeInformation != null)
					{
						ServiceLocator.ObjectExplorerService.SynchronizeTree(nodeInformation);
					}
					break;
				}
				string text = pathStack.Pop().ToString();
				bool flag = text == marker;
				if (flag)
				{
					// Peek leaves the real segment on the stack, so a later call handles it again
					// once its node exists.
					text = pathStack.Peek().ToString();
				}
				nodeInformation = ServiceLocator.ObjectExplorerService.FindNode(text);
				if (nodeInformation == null)
				{
					this.DetachHandler();
					return;
				}
				treeNode = package.Bridge.FindTreeNode(nodeInformation);
				if (treeNode == null)
				{
					// For a marker entry the parent node is synchronized instead of the segment
					// itself.
					if (flag && nodeInformation.Parent != null)
					{
						nodeInformation = nodeInformation.Parent;
					}
					ServiceLocator.ObjectExplorerService.SynchronizeTree(nodeInformation);
				}
			}
			while (treeNode != null);
			// An empty stack here means the walk finished, so the handler is no longer needed.
			if (pathStack.Count == 0)
			{
				this.DetachHandler();
			}
		}
		catch
		{
			this.DetachHandler();
			throw;
		}
	}

	/// <summary>
	/// Delegates built from the same instance method on the same object compare equal, so
	/// DetachHandler's new delegate matches this one.
	/// </summary>
	private void AttachHandler()
	{
		package.Bridge.AddHandler(new ObjectExplorerExtension.TreeSelectionHandler(OnTreeSelection));
	}

	private void DetachHandler()
	{
		package.Bridge.RemoveHandler(new ObjectExplorerExtension.TreeSelectionHandler(OnTreeSelection));
	}
}
