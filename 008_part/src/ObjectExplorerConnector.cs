/*
 * Connects Object Explorer to a server and then walks down the tree to a target node, one level at
 * a time. BuildPath turns the target URN into a stack of levels, nearest-to-root on top, with a
 * marker entry above each level. ProcessPathStack pops entries while each node already has a tree
 * node, and stops at the first one that does not. The AfterSelect handler is attached before the
 * walk, and each later selection calls ProcessPathStack again. The handler is detached when the
 * stack empties, when a node cannot be found, or when an exception escapes.
 */
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

public class ObjectExplorerConnector {
	/// <summary>
	/// The marker is found by string comparison in ProcessPathStack, so it must never equal a real
	/// URN value.
	/// </summary>
	private string expandMarker = StringVault.LookupString(7214);
	private AddInConnector connector;
	/// <summary>
	/// Shared between BuildPath, which fills it, and ProcessPathStack, which drains it over several
	/// AfterSelect events. The constructor argument is only the starting capacity, because a Stack
	/// grows as needed.
	/// </summary>
	private System.Collections.Stack pathStack = new System.Collections.Stack(IntDecoder.fi(12));
	public ObjectExplorerConnector(AddInConnector connector) {
		this.connector = connector;
	}

	/// <summary>
	/// The handler is attached and the stack filled before ConnectToServer, so the selection events
	/// raised by the new connection find the path ready.
	/// </summary>
	private void ConnectAndExpand(string path, UIConnectionInfo connectionInfo) {
		this.AttachSelectHandler();
		this.BuildPath(path, true);
		VsServices.ObjectExplorerService.ConnectToServer(connectionInfo);
	}

	/// <summary>
	/// When the node already has a tree node, it is selected and scrolled into view at once.
	/// Otherwise the walk starts straight away rather than waiting for a selection event.
	/// </summary>
	private void SelectExisting(string path) {
		INodeInformation node = VsServices.ObjectExplorerService.FindNode(path);
		System.Windows.Forms.TreeNode treeNode = connector.CommandRegistry2.GetTreeNode(node);
		if (treeNode != null) {
			VsServices.ObjectExplorerService.SynchronizeTree(node);
			treeNode.EnsureVisible();
			return;
		}
		this.AttachSelectHandler();
		this.BuildPath(path, true);
		this.ProcessPathStack();
	}

	public ConnectionResult Connect(UIConnectionInfo connectionInfo) {
		return this.ConnectWithCallback(connectionInfo, null);
	}

	/// <summary>
	/// For a server that is not connected yet, the path is built from the dialog's server name. For
	/// a connected one, the name comes from the existing hierarchy root. The catch detaches the
	/// handler so a failed call does not leave it attached.
	/// </summary>
	public ConnectionResult ConnectWithCallback(UIConnectionInfo connectionInfo, TreeNode2 node) {
		try {
			string databaseName = UIConnectionInfoUtil.GetDatabaseName(connectionInfo);
			bool reuseConnection;
			bool alreadyConnected = connector.CommandRegistry2.CheckIfAlreadyConnected(connectionInfo, out reuseConnection);
			if (!alreadyConnected) {
				string serverPath = connector.CommandRegistry2.BuildQualifiedName(connectionInfo.ServerName, databaseName, node);
				this.ConnectAndExpand(serverPath, connectionInfo);
				return ConnectionResult.Success;
			}
			IExplorerHierarchy hierarchy = connector.CommandRegistry2.GetHierarchy(connectionInfo, reuseConnection);
			INavigableItem root = ObjectExplorerBridge.ServerTypeInfo.Getter.Invoke((object)hierarchy.Root) as INavigableItem;
			// NotFound is returned when the hierarchy root does not expose a navigable item.
			if (root == null) {
				return ConnectionResult.NotFound;
			}
			string serverName = connector.CommandRegistry2.DelegateFactory(((INodeContext)root.Context).Context);
			string path = connector.CommandRegistry2.BuildQualifiedName(serverName, databaseName, node);
			if (this.IsFiltered(path)) {
				return ConnectionResult.Filtered;
			}
			this.SelectExisting(path);
			return ConnectionResult.Success;
		}
		catch {
			this.DetachSelectHandler();
			throw;
		}
	}

	/// <summary>
	/// Returns true only when the filter storage at the prefix node holds a string key that starts
	/// with the prefix and contains the URN's type. A missing node, service, field or table each
	/// gives false.
	/// </summary>
	private bool IsFiltered(string path) {
		bool result = false;
		ObjectExplorerConnector.NodeFilter filter = new ObjectExplorerConnector.NodeFilter();
		filter.resolver = new ObjectUrn(path);
		filter.prefix = string.Concat(StringVault.LookupString(7253), filter.resolver.GetNameForType(StringVault.LookupString(7236)), StringVault.LookupString(7247));
		IFilterStorage storage = ((System.IServiceProvider)VsServices.ObjectExplorerService.FindNode(filter.prefix))?.GetService(typeof(IFilterStorage)) as IFilterStorage;
		if (storage == null) {
			return result;
		}
		System.Reflection.FieldInfo filtersField = ((object)storage).GetType().GetField(StringVault.LookupString(7282), (System.Reflection.BindingFlags)IntDecoder.fi(25));
		if (filtersField == (System.Reflection.FieldInfo)null) {
			return result;
		}
		System.Collections.Hashtable filters = filtersField.GetValue((object)storage) as System.Collections.Hashtable;
		if (filters == null) {
			return result;
		}
		result = System.Linq.Enumerable.Any<string>(System.Linq.Enumerable.OfType<string>((System.Collections.IEnumerable)filters.Keys), new System.Func<string, bool>(filter.MatchesPrefix));
		return result;
	}

	/// <summary>
	/// TreeRefresher carries the tree view into the UI-thread call, and both branches do the same
	/// work: process the stack, then repaint.
	/// </summary>
	private void OnAfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e) {
		ObjectExplorerConnector.TreeRefresher refresher = new ObjectExplorerConnector.TreeRefresher();
		refresher.owner = this;
		refresher.treeView = sender as TreeView;
		if (refresher.treeView == null) {
			return;
		}
		if (refresher.treeView.InvokeRequired) {
			refresher.treeView.Invoke((System.Delegate)new System.Windows.Forms.MethodInvoker(refresher.RefreshTree));
			return;
		}
		this.ProcessPathStack();
		refresher.treeView.Refresh();
	}

	/// <summary>
	/// Example: for Server/Database/Table the pushes are Table, marker, Database, marker. Server is
	/// skipped because its Parent is null. Popping therefore meets the marker for Database first.
	/// </summary>
	private void BuildPath(string path, bool withMarkers) {
		pathStack.Clear();
		ObjectUrn urn = new ObjectUrn(path);
		pathStack.Push((object)urn.Value);
		if (withMarkers) {
			pathStack.Push((object)expandMarker);
		}
		Microsoft.SqlServer.Management.Sdk.Sfc.Urn parent = urn.Parent;
		while (parent != (Microsoft.SqlServer.Management.Sdk.Sfc.Urn)null) {
			if (parent.Parent != (Microsoft.SqlServer.Management.Sdk.Sfc.Urn)null) {
				pathStack.Push((object)parent.Value);
				if (withMarkers) {
					pathStack.Push((object)expandMarker);
				}
			}
			parent = parent.Parent;
		}
	}

	/// <summary>
	/// A marker makes the walk look up the URN beneath it without removing that URN. When the
	/// marker's node has no tree node, the tree is synchronized to the node's parent and the loop
	/// stops. The unconsumed entries then wait on the stack for the next selection event.
	/// </summary>
	private void ProcessPathStack() {
		try {
			System.Windows.Forms.TreeNode treeNode = null;
			INodeInformation node = null;
			do {
				if (pathStack.Count == 0) {
					if (node != null) {
						VsServices.ObjectExplorerService.SynchronizeTree(node);
					}
					break;
				}
				string urn = pathStack.Pop().ToString();
				bool isMarker = urn == expandMarker;
				if (isMarker) {
					// BuildPath always pushes a URN before its marker, so Peek here never meets an
					// empty stack.
					urn = pathStack.Peek().ToString();
				}

				node = VsServices.ObjectExplorerService.FindNode(urn);
				if (node == null) {
					this.DetachSelectHandler();
					return;
				}
				treeNode = connector.CommandRegistry2.GetTreeNode(node);
				if (treeNode == null) {
					if (isMarker) {
						if ((object)node.Parent != null) {
							node = node.Parent;
						}
					}

					VsServices.ObjectExplorerService.SynchronizeTree(node);
				}
			} while (treeNode != null);
			// The handler is removed only after every entry is consumed. While entries remain, it
			// stays attached to continue on the next selection.
			if (pathStack.Count == 0) {
				this.DetachSelectHandler();
			}
		}
		catch {
			this.DetachSelectHandler();
			throw;
		}
	}

	private void AttachSelectHandler() {
		connector.CommandRegistry2.AddHandler(new ObjectExplorerBridge.AfterSelectHandler(this.OnAfterSelect));
	}

	private void DetachSelectHandler() {
		connector.CommandRegistry2.RemoveHandler(new ObjectExplorerBridge.AfterSelectHandler(this.OnAfterSelect));
	}
	private sealed class NodeFilter {
		public string prefix;
		public ObjectUrn resolver;
		internal bool MatchesPrefix(string key) {
			// Both tests must hold: a key with the prefix but without the URN's type does not
			// match.
			if (key.StartsWith(prefix)) {
				return key.Contains(this.resolver.Type);
			}
			return false;
		}
	}
	private sealed class TreeRefresher {
		public ObjectExplorerConnector owner;
		public System.Windows.Forms.TreeView treeView;
		internal void RefreshTree() {
			owner.ProcessPathStack();
			this.treeView.Refresh();
		}
	}
}
