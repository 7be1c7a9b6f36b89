/*
 * Connects to the SQL Server Object Explorer tree through reflection on the assembly that holds
 * SupportedServerCollection, with most type and member names loaded from ResourceStringLoader. The
 * constructor resolves those members, fills the node-type name map, builds the single menu node
 * held in branch, and then subscribes to context changes and to the tree's AfterExpand event. A
 * context change passes its first changed node to AttachToNode, which stores it as branch.Parent
 * and inserts branch into that node's menu handler child list. The Get* helpers then read names,
 * URN parts and connection info from branch.Parent's context, so they expect an attach to have
 * happened first. Expand events fan out to the handlers registered with AddHandler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.ComponentModel.Design;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.SqlStudio.Explorer;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using System.Collections;
using System.Linq.Expressions;

public class ExplorerNodeManager
{
	/// <summary>
	/// Each named member is one bit, so values combine. AllInEnum is the OR of the sixteen bits
	/// from 0x1 to 0x8000, while All (-1) sets every bit of the long, including bits that no member
	/// names.
	/// </summary>
	[Flags]
	public enum NodeTypes : long
	{
		None = 0x0,
		Server = 0x1,
		Database = 0x2,
		Databases = 0x4,
		Table = 0x8,
		View = 0x10,
		StoredProcedure = 0x20,
		UDF = 0x40,
		DatabaseRole = 0x80,
		DatabaseUser = 0x100,
		Tables = 0x200,
		Views = 0x400,
		StoredProcedures = 0x800,
		Functions = 0x1000,
		Column = 0x2000,
		LinkedServerDatabase = 0x4000,
		SystemDatabases = 0x8000,

		AllInEnum = 0xffff,
		All = -1
	}

	/// <summary>
	/// Only value 5 has a descriptive name; the rest are positional values from 0 to 15.
	/// </summary>
	public enum ExplorerNodeKind
	{
		Slot0 = 0,
		Slot1 = 1,
		Slot2 = 2,
		Slot3 = 3,
		Slot4 = 4,
		Server = 5,
		Slot6 = 6,
		Slot7 = 7,
		Slot8 = 8,
		Slot9 = 9,
		Slot10 = 10,
		Slot11 = 11,
		Slot12 = 12,
		Slot13 = 13,
		Slot14 = 14,
		Slot15 = 15
	}

	public delegate void TreeSelectionHandler(object sender, TreeViewEventArgs e);

	/// <summary>
	/// This is the prefix for every reflected type name the constructor looks up. Static
	/// initialization sets it before any constructor runs.
	/// </summary>
	public static string ObjectExplorerNamespace = ResourceStringLoader.GetString(20636);

	/// <summary>
	/// This field and ProviderInfo are static but are assigned in each constructor call, so the
	/// most recently built instance determines their values. ProviderInfo is null when no accessor
	/// is named Create.
	/// </summary>
	public static PropertyInfo NodeContextProperty;
	public static PropertyAccessor ProviderInfo;

	/// <summary>
	/// The tree is cached by ExplorerTree. It stays null when reflection finds nothing, so the next
	/// access retries the lookup.
	/// </summary>
	private TreeView tv;
	/// <summary>
	/// The map's keys are single flags only. A combined value, None, All, LinkedServerDatabase or
	/// SystemDatabases has no entry.
	/// </summary>
	private Dictionary<NodeTypes, string> nodeTypeMap;
	/// <summary>
	/// One menu node instance is reused for every node it is attached to.
	/// </summary>
	private ExplorerMenuNode branch;
	private AddInHost host;
	/// <summary>
	/// These are public static methods found by reflection and called with a null target.
	/// GetCurrentConnectionInfo and GetConnectionInfo return null when getObjInfo is null.
	/// </summary>
	private MethodInfo getObjInfo;
	private MethodInfo convertTreeNode;
	private MethodInfo convertNodeInfo;
	private EventInfo expanded;
	/// <summary>
	/// These handlers are invoked for each AfterExpand event on the tree.
	/// </summary>
	private List<TreeSelectionHandler> expandEventHandlers;

	public ExplorerNodeManager(AddInHost host)
	{
		Assembly oeAsm = Assembly.GetAssembly(typeof(SupportedServerCollection));

		// Each lookup chains GetMethod or GetProperty onto GetType. If a type is not found, the
		// chained call throws and construction fails.
		this.getObjInfo = oeAsm.GetType(ObjectExplorerNamespace + ".NodeHierarchyConverter").GetMethod(
			"GetInformation", BindingFlags.Public | BindingFlags.Static);

		ProviderInfo = PropertyAccessor.GetAccessors(oeAsm.GetType(ObjectExplorerNamespace + ".OETreeNodeFactory"))
			.Where(t => t.Name == "Create").FirstOrDefault();

		this.convertTreeNode = oeAsm.GetType(ObjectExplorerNamespace + ResourceStringLoader.GetString(21660)).GetMethod(
			ResourceStringLoader.GetString(21678), BindingFlags.Public | BindingFlags.Static);

		this.convertNodeInfo = oeAsm.GetType(ObjectExplorerNamespace + ResourceStringLoader.GetString(21596)).GetMethod(
			ResourceStringLoader.GetString(21585), BindingFlags.Public | BindingFlags.Static);

		NodeContextProperty = oeAsm.GetType(ObjectExplorerNamespace + ResourceStringLoader.GetString(21757)).GetProperty(
			ResourceStringLoader.GetString(21747), BindingFlags.NonPublic | BindingFlags.Instance);

		this.host = host;

		nodeTypeMap = new Dictionary<NodeTypes, string>();

		nodeTypeMap[NodeTypes.Server] = "Server";
		nodeTypeMap[NodeTypes.Database] = "Database";
		nodeTypeMap[NodeTypes.Databases] = "Databases";
		nodeTypeMap[NodeTypes.Table] = "Table";
		nodeTypeMap[NodeTypes.View] = "View";
		nodeTypeMap[NodeTypes.StoredProcedure] = "StoredProcedure";
		nodeTypeMap[NodeTypes.UDF] = "UserDefinedFunction";
		nodeTypeMap[NodeTypes.DatabaseRole] = "DatabaseRole";
		nodeTypeMap[NodeTypes.DatabaseUser] = "DatabaseUser";
		nodeTypeMap[NodeTypes.Tables] = ResourceStringLoader.GetString(21558);
		nodeTypeMap[NodeTypes.Views] = ResourceStringLoader.GetString(21623);
		nodeTypeMap[NodeTypes.StoredProcedures] = ResourceStringLoader.GetString(21624);
		nodeTypeMap[NodeTypes.Functions] = ResourceStringLoader.GetString(21522);
		nodeTypeMap[NodeTypes.Column] = ResourceStringLoader.GetString(21547);

		// branch must exist before registration, because the context-change handler calls
		// AttachToNode, which reads and writes branch.
		branch = new ExplorerMenuNode(ResourceStringLoader.GetString(21506), NodeTypes.All);

		// This call throws when no ContextService is found, which aborts construction.
		registerSelectionEvents();

		registerExpandEvents();
	}

	public ExplorerMenuNode CurrentNode
	{
		get { return branch; }
	}

	public TreeView ExplorerTree
	{
		get
		{
			if (tv != null) return tv;
			PropertyInfo tvPropertyInfo = typeof(ObjectExplorerService).GetProperty("Tree",
			                                                                        BindingFlags.Public |
			                                                                        BindingFlags.Instance);
			// The public Tree property of ObjectExplorerService is read from
			// i.ObjectExplorerService2. A missing property or a value that is not a TreeView
			// leaves tv null.
			tv = (tvPropertyInfo != null ? tvPropertyInfo.GetValue(i.ObjectExplorerService2, null) : null) as TreeView;

			return tv;
		}
	}

	private void registerExpandEvents()
	{
		registerEvents();
	}

	private void registerEvents()
	{
		// The list is created before the early return, so AddHandler, RemoveHandler and
		// RaiseSelectionChanged still work when the tree has no AfterExpand event.
		expandEventHandlers = new List<TreeSelectionHandler>();

		expanded = ExplorerTree.GetType().GetEvent("AfterExpand",
		                                           BindingFlags.Public | BindingFlags.Instance);
		if (expanded == null)
		{
			return;
		}

		// The method is chosen by its exact (object, TreeViewEventArgs) parameter list.
		// CreateDelegate throws unless that signature fits the event's handler type.
		var method = typeof(ExplorerNodeManager).GetMethod("OnExpanded", BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(object), typeof(TreeViewEventArgs) }, null);

		Delegate del = Delegate.CreateDelegate(expanded.EventHandlerType, this, method);

		expanded.AddEventHandler(ExplorerTree, del);
	}

	/// <summary>
	/// Expand events go through the same fan-out path as RaiseSelectionChanged.
	/// </summary>
	private void OnExpanded(object sender, TreeViewEventArgs e)
	{
		RaiseSelectionChanged(sender, e);
	}

	/// <summary>
	/// Null handlers are ignored. A duplicate is ignored too, where delegate equality compares the
	/// target and the method, so each handler runs at most once per event.
	/// </summary>
	public void AddHandler(TreeSelectionHandler handler)
	{
		if (handler == null)
		{
			return;
		}

		if (expandEventHandlers.Contains(handler) == false)
		{
			expandEventHandlers.Add(handler);
		}
	}

	/// <summary>
	/// Removes the first equal delegate. An unknown handler is a no-op.
	/// </summary>
	public void RemoveHandler(TreeSelectionHandler handler)
	{
		expandEventHandlers.Remove(handler);
	}

	public void RaiseSelectionChanged(object sender, TreeViewEventArgs e)
	{
		// Count is read again on every pass, so a handler added during the loop also runs in the
		// same pass.
		for (int i = 0; i < expandEventHandlers.Count; i++)
		{
			TreeSelectionHandler handler = expandEventHandlers[i];
			handler(sender, e);
		}
	}

	/// <summary>
	/// Both connection variants are checked against the tree's root nodes. The variant built with
	/// true is tried first, and a match there sets withDb to true. A match on the false variant
	/// returns true with withDb false, and no match gives false and false.
	/// </summary>
	public bool CheckIfAlreadyConnected(UIConnectionInfo uiConn, out bool withDb)
	{
		SqlOlapConnectionInfoBase oConn, treeConn;
		oConn = UIConnectionInfoUtil.GetCoreConnectionInfo(uiConn, true);
		treeConn = UIConnectionInfoUtil.GetCoreConnectionInfo(uiConn, false);
		TreeView tv = ExplorerTree;
		MethodInfo mi = tv.GetType().GetMethod("FindMatchingRootNode", BindingFlags.Public | BindingFlags.Instance);
		if (Convert.ToBoolean(mi.Invoke(tv, new object[] { oConn })))
		{
			withDb = true;
			return true;
		}

		if (Convert.ToBoolean(mi.Invoke(tv, new object[] { treeConn })))
		{
			withDb = false;
			return true;
		}

		withDb = false;
		return false;
	}

	public IExplorerHierarchy GetHierarchy(UIConnectionInfo uiConn, bool withDb)
	{
		SqlOlapConnectionInfoBase oConn = UIConnectionInfoUtil.GetCoreConnectionInfo(uiConn, withDb);

		TreeView tv = ExplorerTree;

		// The tree's CreateHierarchy is called with the core connection info and an empty string.
		// A result that is not an IExplorerHierarchy comes back as null.
		MethodInfo mi = tv.GetType().GetMethod("CreateHierarchy", BindingFlags.Public | BindingFlags.Instance);

		return mi.Invoke(tv, new object[] { oConn, "" }) as IExplorerHierarchy;
	}

	public TreeNode GetTreeNode(INodeInformation nodeInfo)
	{
		if (nodeInfo == null)
		{
			return null;
		}
		// The conversion has two steps, and the second step consumes the output of the first, so
		// their order is fixed. A null nodeInfo returns null before any reflection call.
		object objNodeInfo = convertNodeInfo.Invoke(null, new object[] { nodeInfo });

		return convertTreeNode.Invoke(null, new object[] { objNodeInfo }) as TreeNode;
	}

	private void registerSelectionEvents()
	{
		IObjectExplorerService oes = i.ObjectExplorerService2;

		// When the service is missing, no context subscription is made and construction continues.
		if (oes == null)
		{
			return;
		}

		ObjectExplorerService oes2 = i.ObjectExplorerService2 as ObjectExplorerService;
		int selected;
		INodeInformation[] selectedNodes;
		oes2.GetSelectedNodes(out selected, out selectedNodes);

		ContextService setter = null;

		// Takes the first ContextService among the components of the service's container. Its
		// ObjectExplorerContext supplies the CurrentContextChanged event.
		foreach (System.ComponentModel.Component c in ((System.ComponentModel.Component)oes2).Container.Components)
		{
			if (c is ContextService)
			{
				setter = c as ContextService;
				break;
			}
		}

		if (setter == null)
		{
			throw new Exception("Object explorer services are not available!");
		}

		setter.ObjectExplorerContext.CurrentContextChanged += new NodesChangedEventHandler(Setter_CurrentContextChanged);
	}

	void Setter_CurrentContextChanged(object sender, NodesChangedEventArgs e)
	{
		IList<INavigationContext> changedNodes = e.ChangedNodes;

		// Only the first changed node is attached, and an empty change list does nothing.
		if (changedNodes.Count > 0)
		{
			AttachToNode(new NodeChangeArgs(changedNodes[0]));
		}
	}

	/// <summary>
	/// The match is exact against the lowered input, so every literal is lower case. Unmatched
	/// strings give None.
	/// </summary>
	public static NodeTypes ParseNodeType(string sType)
	{
		// A null sType throws on ToLower.
		string curType = sType.ToLower();

		if (curType == "server")
			return NodeTypes.Server;

		if (curType == "databases")
			return NodeTypes.Databases;

		if (curType == "systemdatabases")
			return NodeTypes.SystemDatabases;

		if (curType == "linkedserverdatabase")
			return NodeTypes.LinkedServerDatabase;

		if (curType == "database")
			return NodeTypes.Database;

		// This is the only comparison against a loaded string. It matches only when that string is
		// itself lower case.
		if (curType == ResourceStringLoader.GetString(21394))
			return NodeTypes.Table;
		if (curType == "tables")
			return NodeTypes.Tables;

		if (curType == "view")
			return NodeTypes.View;
		if (curType == "views")
			return NodeTypes.Views;

		if (curType == "storedprocedures")
			return NodeTypes.StoredProcedures;
		if (curType == "storedprocedure")
			return NodeTypes.StoredProcedure;

		if (curType == "userdefinedfunction")
			return NodeTypes.UDF;
		if (curType == "functions")
			return NodeTypes.Functions;

		if (curType == "column")
			return NodeTypes.Column;

		if (curType == "databaserole")
			return NodeTypes.DatabaseRole;

		if (curType == "databaseuser")
			return NodeTypes.DatabaseUser;

		return NodeTypes.None;
	}

	/// <summary>
	/// The tests run in order and the first match wins. A null node, or a node that matches none of
	/// the tests, gets the same fallback string from 20840. BuildUrnPath repeats these tests in the
	/// same order, so the two methods must change together.
	/// </summary>
	public string GetUrnTypeName(ConnectCallback node)
	{
		if (node == null)
		{
			return ResourceStringLoader.GetString(20840);
		}

		if (node.c(new byte[] { 1 }))
		{
			return ResourceStringLoader.GetString(20835);
		}

		// In this branch the tests are applied to node.k. When none of them matches, the method
		// returns the fallback and does not try the outer tests below.
		if (node.c(new byte[] { 2 }))
		{
			if (node.k.c(new byte[] { (byte)ConstantTable.fk(185) }))
				return ResourceStringLoader.GetString(20856);
			if (node.k.c(new byte[] { (byte)ConstantTable.fk(186) }))
				return ResourceStringLoader.GetString(20751);
			if (node.k.c(new byte[] { (byte)ConstantTable.fk(81), (byte)ConstantTable.fk(98) }))
				return ResourceStringLoader.GetString(20739);

			return ResourceStringLoader.GetString(20840);
		}

		if (node.c(new byte[] { (byte)ConstantTable.fk(185) }))
			return ResourceStringLoader.GetString(20772);
		if (node.c(new byte[] { (byte)ConstantTable.fk(186) }))
			return ResourceStringLoader.GetString(20770);
		if (node.c(new byte[] { (byte)ConstantTable.fk(43) }))
			return ResourceStringLoader.GetString(20793);

		if (node.c(new byte[] { (byte)ConstantTable.fk(101), (byte)ConstantTable.fk(98) })
			|| node.c(new byte[] { (byte)ConstantTable.fk(98), (byte)ConstantTable.fk(105) })
			|| node.c(new byte[] { (byte)ConstantTable.fk(81), (byte)ConstantTable.fk(98) }))
			return ResourceStringLoader.GetString(20937);

		if (node.c(new byte[] { (byte)ConstantTable.fk(37), (byte)ConstantTable.fk(105) }))
			return ResourceStringLoader.GetString(20949);

		return ResourceStringLoader.GetString(20840);
	}

	public string WrapName(string name)
	{
		// The name is placed between two loaded strings.
		return ResourceStringLoader.GetString(20973) + name + ResourceStringLoader.GetString(20962);
	}

	public string BuildUrnPath(string serverName, string databaseName, ConnectCallback node)
	{
		// The base URN holds only the server and database segments. It is also the result for a
		// null node or for a node that no test matches.
		string urn = ResourceStringLoader.GetString(20991) + serverName + ResourceStringLoader.GetString(20876) + databaseName + ResourceStringLoader.GetString(20888);

		if (node == null)
		{
			return urn;
		}

		if (node.c(new byte[] { 1 }))
		{
			return urn + ResourceStringLoader.GetString(20885) + node.h + ResourceStringLoader.GetString(20888);
		}

		// These branches build on node.k.h, node.k.k.h and node.h. If none of the tests on node.k
		// matches, control falls through to the final return of the base URN, whereas
		// GetUrnTypeName returns its fallback in that case.
		if (node.c(new byte[] { 2 }))
		{
			if (node.k.c(new byte[] { (byte)ConstantTable.fk(185) }))
				return urn + ResourceStringLoader.GetString(20901) + node.k.h + ResourceStringLoader.GetString(20922) + node.k.k.h
					+ ResourceStringLoader.GetString(20554) + node.h + ResourceStringLoader.GetString(20888);

			if (node.k.c(new byte[] { (byte)ConstantTable.fk(186) }))
				return urn + ResourceStringLoader.GetString(20564) + node.k.h + ResourceStringLoader.GetString(20922) + node.k.k.h
					+ ResourceStringLoader.GetString(20554) + node.h + ResourceStringLoader.GetString(20888);

			if (node.k.c(new byte[] { (byte)ConstantTable.fk(81), (byte)ConstantTable.fk(98) }))
				return urn + ResourceStringLoader.GetString(20586) + node.k.h + ResourceStringLoader.GetString(20922) + node.k.k.h
					+ ResourceStringLoader.GetString(20554) + node.h + ResourceStringLoader.GetString(20888);
		}
		else
		{
			// In this branch each result adds one segment built from node.h and node.k.h. The
			// segment prefix differs for each matched test.
			if (node.c(new byte[] { (byte)ConstantTable.fk(185) }))
				return urn + ResourceStringLoader.GetString(20901) + node.h + ResourceStringLoader.GetString(20922) + node.k.h
					+ ResourceStringLoader.GetString(20888);

			if (node.c(new byte[] { (byte)ConstantTable.fk(186) }))
				return urn + ResourceStringLoader.GetString(20564) + node.h + ResourceStringLoader.GetString(20922) + node.k.h
					+ ResourceStringLoader.GetString(20888);

			if (node.c(new byte[] { (byte)ConstantTable.fk(43) }))
				return urn + ResourceStringLoader.GetString(20489) + node.h + ResourceStringLoader.GetString(20922) + node.k.h
					+ ResourceStringLoader.GetString(20888);

			if (node.c(new byte[] { (byte)ConstantTable.fk(101), (byte)ConstantTable.fk(98) })
				|| node.c(new byte[] { (byte)ConstantTable.fk(98), (byte)ConstantTable.fk(105) })
				|| node.c(new byte[] { (byte)ConstantTable.fk(81), (byte)ConstantTable.fk(98) }))
				return urn + ResourceStringLoader.GetString(20586) + node.h + ResourceStringLoader.GetString(20922) + node.k.h
					+ ResourceStringLoader.GetString(20888);

			if (node.c(new byte[] { (byte)ConstantTable.fk(37), (byte)ConstantTable.fk(105) }))
				return urn + ResourceStringLoader.GetString(20496) + node.h + ResourceStringLoader.GetString(20922) + node.k.h
					+ ResourceStringLoader.GetString(20888);
		}

		return urn;
	}

	public static string GetNodeName(string urn)
	{
		// A null attribute is treated as empty. An empty name triggers a recursive call on the
		// parent reference, so the first ancestor with a value supplies the name. For example, a
		// leaf with no value under a parent holding "X" yields "X", and a root with no value
		// yields "".
		NodeReference reference = new NodeReference(urn);

		string name = reference.GetAttribute(ResourceStringLoader.GetString(20515));
		if (name == null)
		{
			name = "";
		}

		if (name == "" && reference.Parent != null)
		{
			return GetNodeName(reference.Parent.ToString());
		}

		return name;
	}

	public string GetTypeName(string urn)
	{
		NodeReference reference = new NodeReference(urn);

		// Two type names are tried in turn before the method climbs to the parent. Like
		// GetNodeName, it returns "" only after the root also has no match.
		string name = reference.GetNameForType(ResourceStringLoader.GetString(20536));
		if (name == null)
		{
			name = reference.GetNameForType(ResourceStringLoader.GetString(20534));
		}
		if (name == null)
		{
			name = "";
		}

		if (name == "" && reference.Parent != null)
		{
			return GetTypeName(reference.Parent.ToString());
		}

		return name;
	}

	public string GetSchemaName(string urn)
	{
		// Unlike GetNodeName, this does not climb to parent references, and it maps a missing
		// value to "".
		string name = new NodeReference(urn).GetNameForType(ResourceStringLoader.GetString(20685));

		if (name == null)
		{
			name = "";
		}

		return name;
	}

	public string GetOwnerName(string urn)
	{
		// The result is not normalized and may be null, unlike the neighbouring helpers.
		return new NodeReference(urn).GetNameForType(ResourceStringLoader.GetString(20676));
	}

	private string GetUrnDatabaseName(string urn)
	{
		string name = new NodeReference(urn).GetNameForType(ResourceStringLoader.GetString(20701));

		if (name == null)
		{
			name = "";
		}

		return name;
	}

	private string GetUrnSchemaName(string urn)
	{
		string name = new NodeReference(urn).GetNameForType(ResourceStringLoader.GetString(20688));

		if (name == null)
		{
			name = "";
		}

		return name;
	}

	/// <summary>
	/// These parent helpers cast branch.Parent to INodeContext and read its Context. They therefore
	/// require AttachToNode to have set a non-null Parent first.
	/// </summary>
	public string GetParentDatabaseName()
	{
		return GetUrnDatabaseName(((INodeContext)branch.Parent).Context);
	}

	public string GetParentSchemaName()
	{
		return GetUrnSchemaName(((INodeContext)branch.Parent).Context);
	}

	public string DelegateFactory()
	{
		return GetNodeName(((INodeContext)branch.Parent).Context);
	}

	public string GetParentTypeName()
	{
		return GetTypeName(((INodeContext)branch.Parent).Context);
	}

	public string GetNodeTypeName()
	{
		string s;
		// Returns "" when branch.FilterNodeTypes has no single-flag entry in nodeTypeMap.
		// Otherwise the mapped string is the type whose name is read from the parent's URN.
		if (nodeTypeMap.TryGetValue(branch.FilterNodeTypes, out s) == false)
			return "";
		return new NodeReference(((INodeContext)branch.Parent).Context).GetNameForType(s);
	}

	public string GetParentOwnerName()
	{
		return GetOwnerName(((INodeContext)branch.Parent).Context);
	}

	public string GetParentObjectName()
	{
		return GetSchemaName(((INodeContext)branch.Parent).Context);
	}

	public string GetCurrentDatabaseName()
	{
		// A null result becomes "".
		string name = SqlHelper.GetConnectionString(this.GetCurrentConnectionInfo());

		if (name == null)
		{
			name = "";
		}

		return name;
	}

	public UIConnectionInfo GetCurrentConnectionInfo()
	{
		// Returns null early when there is no attached parent, when the parent context has no
		// connection, or when GetInformation was not resolved.
		INodeInformation info = branch.Parent;

		if (info == null)
		{
			return null;
		}

		SqlOlapConnectionInfoBase sqlConnInfo = ((INodeContext)branch.Parent).Connection;

		if (sqlConnInfo == null)
		{
			return null;
		}

		if (getObjInfo == null)
		{
			return null;
		}

		UIConnectionInfo conn = getObjInfo.Invoke(null, new object[] { branch.Parent }) as UIConnectionInfo;
		conn = conn.Copy();

		// The database name is filled in only when the connection info has none and
		// GetParentObjectName gives a non-empty value.
		if (string.IsNullOrEmpty(UIConnectionInfoUtil.GetDatabaseName(conn)))
		{
			string dbName = GetParentObjectName();
			if (string.IsNullOrEmpty(dbName) == false)
			{
				UIConnectionInfoUtil.SetDatabaseName(conn, dbName);
			}
		}

		return conn;
	}

	/// <summary>
	/// Unlike GetCurrentConnectionInfo, this neither copies the result nor fills in a database
	/// name. A result that is not a UIConnectionInfo comes back as null.
	/// </summary>
	public UIConnectionInfo GetConnectionInfo(INodeInformation info)
	{
		if (info == null)
		{
			return null;
		}

		if (getObjInfo == null)
		{
			return null;
		}

		return getObjInfo.Invoke(null, new object[] { info }) as UIConnectionInfo;
	}

	/// <summary>
	/// Adds branch to the menu handler of the node in info.b. Repeated calls for nodes that share a
	/// handler add branch only once.
	/// </summary>
	public void AttachToNode(NodeChangeArgs info)
	{
		if (info == null)
		{
			return;
		}

		// Parent follows every attach, before the type check. For a restricted menu node, an
		// unknown node type still updates Parent but adds no menu entry.
		branch.Parent = info.b;
		if (branch.SupportedNodeTypes != NodeTypes.All)
		{
			NodeTypes newType = ParseNodeType(info.d);

			if (newType == NodeTypes.None)
			{
				return;
			}
		}

		// Parent has already been updated at this point, so a null info.b still clears the
		// previous parent before this return.
		if (info.b == null)
		{
			return;
		}

		// The menu handler must be a HierarchyObject that also implements IWinformsMenuHandler, or
		// no menu entry is added.
		HierarchyObject moh = ((IServiceProvider)info.b).GetService(typeof(IMenuHandler)) as HierarchyObject;

		if (moh == null)
		{
			return;
		}

		if (!(moh is IWinformsMenuHandler))
		{
			return;
		}

		Type t = moh.GetType();

		IList lst = null;

		// Reflection does not return private fields declared on base types, so the code walks the
		// hierarchy by hand. It checks the runtime type and at most three base types. A field
		// declared on the grandparent, for example, is found when nCount is 2.
		int nCount = 0;
		while (nCount < 4)
		{
			FieldInfo childType = t.GetField("_nodes", BindingFlags.NonPublic | BindingFlags.Instance);

			if (childType != null)
			{
				// A field whose value is not an ArrayList leaves lst null, so the method returns
				// without adding the menu node.
				lst = childType.GetValue(moh) as ArrayList;
				break;
			}

			t = t.BaseType;
			nCount++;
		}

		if (lst == null)
		{
			return;
		}

		// Because branch is one shared instance, this check keeps it from being added to the same
		// handler twice.
		if (lst.Contains(branch) == false)
		{
			moh.AddChild("ObjectExplorer", branch);
		}
	}
}
