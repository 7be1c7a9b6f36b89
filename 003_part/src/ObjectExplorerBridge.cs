/*
 * Links code to the SQL Server Management Studio Object Explorer, mostly through reflection on
 * non-public members of its management assemblies. The constructor finds internal types and
 * methods, fills a map from node types to URN type names, and creates one saved context node. It
 * then subscribes to the explorer's context-change event and to the tree view's AfterSelect event.
 * Each context change flows through HandleNodeChange, which stores the new node as the saved
 * context's Parent and attaches the saved context to that node's menu handler. The name and
 * connection getters read that stored Parent's URN, so they reflect whichever node last changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.SqlServer.Management.Common;

public class ObjectExplorerBridge
{
	/// <summary>
	/// Values from 1 to 32768 are single bits, so they combine with bitwise OR. AllInEnum is 65535,
	/// the sum of those sixteen bits, while All is -1 with every bit of the long set.
	/// </summary>
	[Flags]
	public enum NodeTypes : long
	{
		All = -1,
		None = 0,
		Server = 1,
		Database = 2,
		Databases = 4,
		Table = 8,
		View = 16,
		StoredProcedure = 32,
		UDF = 64,
		DatabaseRole = 128,
		DatabaseUser = 256,
		Tables = 512,
		Views = 1024,
		StoredProcedures = 2048,
		Functions = 4096,
		Column = 8192,
		LinkedServerDatabase = 16384,
		SystemDatabases = 32768,
		AllInEnum = 65535,
	}

	public enum NodeKind : int
	{
		Kind0 = 0,
		Kind1 = 1,
		Kind2 = 2,
		Kind3 = 3,
		Kind4 = 4,
		Server = 5,
		Kind6 = 6,
		Kind7 = 7,
		Kind8 = 8,
		Kind9 = 9,
		Kind10 = 10,
		Kind11 = 11,
		Kind12 = 12,
		Kind13 = 13,
		Kind14 = 14,
		Kind15 = 15,
	}

	/// <summary>
	/// This field is static but assigned on every constructor call, so the last instance built
	/// decides its value. It holds the non-public UIConnectionInfo property of the ServerProperties
	/// type in the same assembly.
	/// </summary>
	public static PropertyInfo ContextProperty;

	/// <summary>
	/// Static and reassigned on each construction: the first accessor named
	/// SqlCLREnum_Server_Name_OLAP on that assembly's Type type, or null when none matches.
	/// </summary>
	public static PropertyAccessor ServerNodeType;

	/// <summary>
	/// Prepended to every type name the constructor looks up, so "SupportedServer_Internal" becomes
	/// ".SupportedServer_Internal" before Assembly.GetType is called.
	/// </summary>
	public static string AssemblyTypePrefix = ".";

	private TreeView _objectExplorerTreeView = null;
	/// <summary>
	/// Maps a node type to the type name that CurrentNodeName passes to ObjectUrn.GetNameForType. A
	/// node type without an entry makes CurrentNodeName return an empty string.
	/// </summary>
	private Dictionary<NodeTypes, string> _nodeContextPropertyDictionary;
	/// <summary>
	/// The one context object shared by the whole class. HandleNodeChange overwrites its Parent and
	/// adds it to menus, and every Parent-based getter reads Parent.Context from it.
	/// </summary>
	private ExplorerMenuNode _savedCurrentContext;
	private AddInHost _ssms = null;
	private MethodInfo SqlCLREnum_SupportedServer_Internal_Exe;
	private MethodInfo GetNode;
	private MethodInfo GetNodeParent;
	private EventInfo m_treeViewEventInfo;
	/// <summary>
	/// Handlers run by RaiseSelectionChanged, in the order they were added.
	/// </summary>
	private List<SelectionHandler> TreeViewNodeDoubleClicks;

	/// <summary>
	/// Returns the same saved context instance, so callers see later Parent updates.
	/// </summary>
	public ExplorerMenuNode BuildDisplayName
	{
		get { return _savedCurrentContext; }
	}

	public TreeView ExplorerTree
	{
		get
		{
			// The tree is cached after the first successful lookup. If the reflected TreeView
			// property is missing or yields something that is not a TreeView, the field stays null
			// and the next access tries again.
			if (_objectExplorerTreeView != null)
				return _objectExplorerTreeView;

			var propObjectExplorerTreeView = typeof(Microsoft.SqlServer.Management.SqlStudio.Explorer.ObjectExplorerService).GetProperty("TreeView", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			_objectExplorerTreeView = ((propObjectExplorerTreeView != null) ? propObjectExplorerTreeView.GetValue(VsServices.ObjectExplorerService, null) : null) as TreeView;

			return _objectExplorerTreeView;
		}
	}

	public ObjectExplorerBridge(AddInHost ssms)
	{
		// All reflected types come from the assembly that defines SupportedServerCollection. A
		// method that is not found yields null, which GetConnectionInfo and ConnectionInfoUtility
		// test before invoking.
		Assembly _cmoConnectionInfoAssembly = Assembly.GetAssembly(typeof(Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.SupportedServerCollection));
		SqlCLREnum_SupportedServer_Internal_Exe = _cmoConnectionInfoAssembly.GetType(AssemblyTypePrefix + "SupportedServer_Internal").GetMethod("Exe", BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		ServerNodeType = PropertyAccessor.GetAccessors(_cmoConnectionInfoAssembly.GetType(AssemblyTypePrefix + "Type")).Where(r => r.Name == "SqlCLREnum_Server_Name_OLAP").FirstOrDefault();

		GetNode = _cmoConnectionInfoAssembly.GetType(AssemblyTypePrefix + "SqlOlapConnectionInfo").GetMethod("GetNode", BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
		GetNodeParent = _cmoConnectionInfoAssembly.GetType(AssemblyTypePrefix + "SqlOlapConnectionInfo").GetMethod("GetNodeParent", BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);

		ContextProperty = _cmoConnectionInfoAssembly.GetType(AssemblyTypePrefix + "ServerProperties").GetProperty("UIConnectionInfo", BindingFlags.Instance | BindingFlags.NonPublic);

		this._ssms = ssms;

		// Assigning through the indexer means a later line whose cast key equals an earlier one
		// replaces that entry instead of throwing.
		_nodeContextPropertyDictionary = new Dictionary<NodeTypes, string>();
		_nodeContextPropertyDictionary[NodeTypes.Server] = StringTable.fe(46992);
		_nodeContextPropertyDictionary[NodeTypes.Database] = StringTable.fe(46965);
		_nodeContextPropertyDictionary[NodeTypes.Databases] = StringTable.fe(47070);
		_nodeContextPropertyDictionary[NodeTypes.Table] = StringTable.fe(46718);
		_nodeContextPropertyDictionary[(NodeTypes)ConstantTable.fi(56)] = StringTable.fe(47093);
		_nodeContextPropertyDictionary[(NodeTypes)ConstantTable.fi(7)] = StringTable.fe(46926);
		_nodeContextPropertyDictionary[(NodeTypes)ConstantTable.fi(152)] = StringTable.fe(46985);
		_nodeContextPropertyDictionary[(NodeTypes)ConstantTable.fi(62)] = StringTable.fe(46956);
		_nodeContextPropertyDictionary[(NodeTypes)ConstantTable.fi(158)] = StringTable.fe(46978);
		_nodeContextPropertyDictionary[(NodeTypes)ConstantTable.fi(41)] = StringTable.fe(47082);
		_nodeContextPropertyDictionary[(NodeTypes)ConstantTable.fi(159)] = StringTable.fe(47048);
		_nodeContextPropertyDictionary[(NodeTypes)ConstantTable.fi(55)] = StringTable.fe(46991);
		_nodeContextPropertyDictionary[(NodeTypes)ConstantTable.fi(46)] = StringTable.fe(46940);
		_nodeContextPropertyDictionary[(NodeTypes)ConstantTable.fi(57)] = StringTable.fe(47021);

		// Created once and reused: HandleNodeChange re-points its Parent on every change and
		// attaches this same object to menus.
		_savedCurrentContext = new ExplorerMenuNode(StringTable.fe(46933), NodeTypes.All);

		// Whenever the current object explorer context changes, update _savedCurrentContext
		HookContextChanged();

		// Establishes an event handler for every treeview selection change
		InitializeTreeViewEvents();
	}

	private void InitializeTreeViewEvents()
	{
		CreateTreeViewNodeChangesEvent();
	}

	private void CreateTreeViewNodeChangesEvent()
	{
		// The list is created before the event lookup, so AddHandler, RemoveHandler and
		// RaiseSelectionChanged still work when no AfterSelect event is found and the method
		// returns early.
		TreeViewNodeDoubleClicks = new List<SelectionHandler>();
		m_treeViewEventInfo = ExplorerTree.GetType().GetEvent("AfterSelect", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
		if (m_treeViewEventInfo == null)
			return;

		// This builds an expression tree for (sender, e) => this.OnTreeViewNodeDoubleClick(sender,
		// e) and passes it to AppResources.c. The MethodInfo returned is bound to this instance
		// using the event's declared handler type, then added to the tree.
		ParameterExpression par1 = Expression.Parameter(typeof(object), "sender");
		ParameterExpression par2 = Expression.Parameter(typeof(TreeViewEventArgs), "e");
		MethodCallExpression exp = Expression.Call(Expression.Constant(this, typeof(ObjectExplorerBridge)), typeof(ObjectExplorerBridge).GetMethod("OnTreeViewNodeDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(object), typeof(TreeViewEventArgs) }, null), new Expression[] { par1, par2 });
		MethodInfo method = AppResources.c<object, TreeViewEventArgs>(Expression.Lambda<Action<object, TreeViewEventArgs>>(exp, new ParameterExpression[] { par1, par2 }));
		Delegate ev = Delegate.CreateDelegate(m_treeViewEventInfo.EventHandlerType, this, method);
		m_treeViewEventInfo.AddEventHandler(ExplorerTree, ev);
	}

	// Intercepts the treeview selection change and passes it on to the registered handlers
	private void OnTreeViewNodeDoubleClick(object sender, TreeViewEventArgs e)
	{
		// Wired to AfterSelect by CreateTreeViewNodeChangesEvent, so it runs on each selection
		// change and passes sender and arguments on unchanged.
		RaiseSelectionChanged(sender, e);
	}

	public void AddHandler(SelectionHandler eventh)
	{
		// Null handlers and handlers already in the list are ignored, so each delegate is held at
		// most once and runs once per selection.
		if (eventh == null)
			return;

		if (TreeViewNodeDoubleClicks.Contains(eventh))
			return;

		TreeViewNodeDoubleClicks.Add(eventh);
	}

	public void RemoveHandler(SelectionHandler eventh)
	{
		// List.Remove drops the first equal delegate and does nothing if it is absent.
		TreeViewNodeDoubleClicks.Remove(eventh);
	}

	public void RaiseSelectionChanged(object sender, TreeViewEventArgs e)
	{
		// Count is re-read on every pass. An exception from one handler propagates, and the later
		// handlers do not run.
		for (int i = 0; i < TreeViewNodeDoubleClicks.Count; i++)
			TreeViewNodeDoubleClicks[i](sender, e);
	}

	public bool CheckIfAlreadyConnected(UIConnectionInfo uiConn, out bool withDb)
	{
		// Two core connection infos are built from the same UIConnectionInfo, one with the flag
		// true and one with false, and the true form is searched first. For example, if only the
		// false form is found, the method returns true with withDb false. Passing that withDb to
		// GetHierarchy rebuilds the matching form.
		SqlOlapConnectionInfoBase ci = UIConnectionInfoUtil.GetCoreConnectionInfo(uiConn, true);
		SqlOlapConnectionInfoBase ci2 = UIConnectionInfoUtil.GetCoreConnectionInfo(uiConn, false);
		TreeView tv = ExplorerTree;

		// Resolved by name on the tree's runtime type on each call, including non-public members.
		// Its result is read with Convert.ToBoolean.
		MethodInfo SearchForNode = tv.GetType().GetMethod("SearchForNode", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);

		if (Convert.ToBoolean(SearchForNode.Invoke(tv, new object[] { ci })))
		{
			withDb = true;
			return true;
		}
		else if (Convert.ToBoolean(SearchForNode.Invoke(tv, new object[] { ci2 })))
		{
			withDb = false;
			return true;
		}
		else
		{
			withDb = false;
			return false;
		}
	}

	public Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IExplorerHierarchy GetHierarchy(UIConnectionInfo uiConn, bool withDb)
	{
		SqlOlapConnectionInfoBase ci = UIConnectionInfoUtil.GetCoreConnectionInfo(uiConn, withDb);
		TreeView tv = ExplorerTree;
		// InitiateNodeConnection is called with the connection info and an empty string. A result
		// that is not an IExplorerHierarchy comes back as null through the as cast.
		MethodInfo InitiateNodeConnection = tv.GetType().GetMethod("InitiateNodeConnection", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
		return InitiateNodeConnection.Invoke(tv, new object[] { ci, "" }) as IExplorerHierarchy;
	}

	public TreeNode FindTreeNode(INodeInformation nodeInfo)
	{
		if (nodeInfo == null)
			return null;

		// Both reflected methods are invoked with a null target, as static calls. GetNodeParent's
		// result for the node information goes straight to GetNode, and anything that is not a
		// TreeNode gives null.
		object nodeContext = GetNodeParent.Invoke(null, new object[] { nodeInfo });
		TreeNode objNode = GetNode.Invoke(null, new object[] { nodeContext }) as TreeNode;

		return objNode;
	}

	private void HookContextChanged()
	{
		// Without the explorer service no event is hooked, and the constructor carries on.
		if (VsServices.ObjectExplorerService == null)
			return;

		var explorerService = VsServices.ObjectExplorerService as Microsoft.SqlServer.Management.SqlStudio.Explorer.ObjectExplorerService;
		int count;
		INodeInformation[] selectedNodes;
		explorerService.GetSelectedNodes(out count, out selectedNodes);

		Microsoft.SqlServer.Management.SqlStudio.Explorer.ContextService contextService = null;
		// The first ContextService among the service container's components is used. If none
		// exists, an exception is thrown, which aborts the constructor.
		foreach (Component component in explorerService.Container.Components)
		{
			if (component is Microsoft.SqlServer.Management.SqlStudio.Explorer.ContextService)
			{
				contextService = component as Microsoft.SqlServer.Management.SqlStudio.Explorer.ContextService;
				break;
			}
		}

		if (contextService == null)
			throw new Exception(StringTable.fe(46763));

		// After this subscription every context change reaches HandleNodeChange through
		// AnchorObjectExplorerService_NodesChanged.
		contextService.ObjectExplorerContext.CurrentContextChanged += new NodesChangedEventHandler(AnchorObjectExplorerService_NodesChanged);
	}

	private void AnchorObjectExplorerService_NodesChanged(object sender, NodesChangedEventArgs e)
	{
		var nodes = e.ChangedNodes;
		// An empty change list is ignored. Otherwise only the first changed node is handled and
		// any others are dropped.
		if (nodes.Count <= 0)
			return;

		HandleNodeChange(new ExplorerNode(nodes[0]));
	}

	/// <summary>
	/// After whatever the user has clicked, we check what type this node is.
	/// </summary>
	public static NodeTypes ParseNodeType(string str)
	{
		// ToLower uses the current culture and throws on a null string. The comparisons then run
		// one by one in this order, and the first equal string decides the result. No match yields
		// NodeTypes.None, which HandleNodeChange treats as unrecognised.
		str = str.ToLower();

		if (str == StringTable.fe(46725))
			return NodeTypes.Server;

		if (str == StringTable.fe(46842))
			return NodeTypes.Databases;

		if (str == StringTable.fe(46819))
			return (NodeTypes)ConstantTable.fi(161);

		if (str == StringTable.fe(46798))
			return NodeTypes.Database;

		if (str == StringTable.fe(45374))
			return (NodeTypes)ConstantTable.fi(56);

		if (str == StringTable.fe(45329))
			return NodeTypes.Table;

		if (str == StringTable.fe(45319))
			return (NodeTypes)ConstantTable.fi(46);

		if (str == StringTable.fe(45410))
			return (NodeTypes)ConstantTable.fi(152);

		if (str == StringTable.fe(45390))
			return (NodeTypes)ConstantTable.fi(7);

		if (str == StringTable.fe(45493))
			return (NodeTypes)ConstantTable.fi(145);

		if (str == StringTable.fe(45448))
			return (NodeTypes)ConstantTable.fi(41);

		if (str == StringTable.fe(45548))
			return (NodeTypes)ConstantTable.fi(158);

		if (str == StringTable.fe(45509))
			return (NodeTypes)ConstantTable.fi(62);

		if (str == StringTable.fe(45093))
			return (NodeTypes)ConstantTable.fi(55);

		if (str == StringTable.fe(45064))
			return (NodeTypes)ConstantTable.fi(159);

		if (str == StringTable.fe(45183))
			return (NodeTypes)ConstantTable.fi(57);

		return NodeTypes.None;
	}

	public string GetObjectTypeName(CachedObject obj)
	{
		// A null object and any object that matches no branch both return the same fallback
		// string.
		if (obj == null)
			return StringTable.fe(45143);

		if (obj.c(new byte[] { 1 }))
			return StringTable.fe(45134);

		// In this branch the decision is made on obj.k rather than obj, tested against three byte
		// patterns. If none matches, the fallback string is returned without trying the later
		// tests.
		if (obj.c(new byte[] { 2 }))
		{
			if (obj.k.c(new byte[] { (byte)ConstantTable.fi(162) }))
				return StringTable.fe(45127);

			if (obj.k.c(new byte[] { (byte)ConstantTable.fi(163) }))
				return StringTable.fe(45234);

			if (obj.k.c(new byte[] { (byte)ConstantTable.fi(81), (byte)ConstantTable.fi(164) }))
				return StringTable.fe(45230);

			return StringTable.fe(45143);
		}

		if (obj.c(new byte[] { (byte)ConstantTable.fi(162) }))
			return StringTable.fe(45195);

		if (obj.c(new byte[] { (byte)ConstantTable.fi(163) }))
			return StringTable.fe(45185);

		if (obj.c(new byte[] { (byte)ConstantTable.fi(43) }))
			return StringTable.fe(45188);

		// Three different two-byte patterns share one result string.
		if (obj.c(new byte[] { (byte)ConstantTable.fi(165), (byte)ConstantTable.fi(164) })
			|| obj.c(new byte[] { (byte)ConstantTable.fi(164), (byte)ConstantTable.fi(166) })
			|| obj.c(new byte[] { (byte)ConstantTable.fi(81), (byte)ConstantTable.fi(164) }))
			return StringTable.fe(45300);

		if (obj.c(new byte[] { (byte)ConstantTable.fi(37), (byte)ConstantTable.fi(166) }))
			return StringTable.fe(45272);

		return StringTable.fe(45143);
	}

	public string Quote(string value)
	{
		// The value is placed between two fixed table strings exactly as given.
		return StringTable.fe(45264) + value + StringTable.fe(45249);
	}

	/// <example>
	/// Example: "Server/Database[@Name = 'mydb']/Table[@Name = 'mytable']"
	/// </example>
	public string MakeUrnConstraint(string type, string value1, CachedObject nodeInfo)
	{
		// Worked example: type "Database", value1 "mydb" and a null nodeInfo give
		// Server/Database[@Name = "mydb"], with value1 placed inside double quotes as given.
		string text = "Server/" + type + "[@Name = \"" + value1 + "\"]";

		if (nodeInfo == null)
		{
			return text;
		}
		// The branches use the same byte tests, in the same order, as GetObjectTypeName. Each
		// appends a table fragment plus h values read from nodeInfo and its k members, then closes
		// with "]. A node that matches none of them leaves the base text unchanged.
		if (nodeInfo.c(new byte[] { 1 }))
		{
			return text + StringTable.fe(45848) + nodeInfo.h + "\"]";
		}
		if (nodeInfo.c(new byte[] { 2 }))
		{
			// Here the names appended are nodeInfo.k.h, then nodeInfo.k.k.h, with nodeInfo.h last.
			if (nodeInfo.k.c(new byte[] { (byte)ConstantTable.fi(162) }))
			{
				return text + StringTable.fe(45832) + nodeInfo.k.h + StringTable.fe(45945) + nodeInfo.k.k.h + StringTable.fe(45929) + nodeInfo.h + "\"]";
			}
			if (nodeInfo.k.c(new byte[] { (byte)ConstantTable.fi(163) }))
			{
				return text + StringTable.fe(45915) + nodeInfo.k.h + StringTable.fe(45945) + nodeInfo.k.k.h + StringTable.fe(45929) + nodeInfo.h + "\"]";
			}
			if (nodeInfo.k.c(new byte[] { (byte)ConstantTable.fi(81), (byte)ConstantTable.fi(164) }))
			{
				return text + StringTable.fe(45897) + nodeInfo.k.h + StringTable.fe(45945) + nodeInfo.k.k.h + StringTable.fe(45929) + nodeInfo.h + "\"]";
			}
		}
		else
		{
			// Outside the branch above, the pair used is nodeInfo.h followed by nodeInfo.k.h.
			if (nodeInfo.c(new byte[] { (byte)ConstantTable.fi(162) }))
			{
				return text + StringTable.fe(45832) + nodeInfo.h + StringTable.fe(45945) + nodeInfo.k.h + "\"]";
			}
			if (nodeInfo.c(new byte[] { (byte)ConstantTable.fi(163) }))
			{
				return text + StringTable.fe(45915) + nodeInfo.h + StringTable.fe(45945) + nodeInfo.k.h + "\"]";
			}
			if (nodeInfo.c(new byte[] { (byte)ConstantTable.fi(43) }))
			{
				return text + StringTable.fe(46004) + nodeInfo.h + StringTable.fe(45945) + nodeInfo.k.h + "\"]";
			}
			if (nodeInfo.c(new byte[] { (byte)ConstantTable.fi(165), (byte)ConstantTable.fi(164) })
				|| nodeInfo.c(new byte[] { (byte)ConstantTable.fi(164), (byte)ConstantTable.fi(166) })
				|| nodeInfo.c(new byte[] { (byte)ConstantTable.fi(81), (byte)ConstantTable.fi(164) }))
			{
				return text + StringTable.fe(45897) + nodeInfo.h + StringTable.fe(45945) + nodeInfo.k.h + "\"]";
			}
			if (nodeInfo.c(new byte[] { (byte)ConstantTable.fi(37), (byte)ConstantTable.fi(166) }))
			{
				return text + StringTable.fe(45983) + nodeInfo.h + StringTable.fe(45945) + nodeInfo.k.h + "\"]";
			}
		}
		return text;
	}

	public static string GetAttributeFromUrn(string s)
	{
		ObjectUrn u = new ObjectUrn(s);

		string output = u.GetAttribute(StringTable.fe(45966));
		// A missing attribute is treated as empty, and an empty value sends the search to the
		// parent URN recursively. The first non-empty value found on the way to the root wins; if
		// the root also lacks it, an empty string is returned.
		if (output == null)
		{
			output = "";
		}
		if (output == "")
		{
			if (u.Parent != null)
			{
				return GetAttributeFromUrn(u.Parent.ToString());
			}
		}
		return output;
	}

	/// <summary>
	/// Returns the type name of the urn passed to it, looking up the parents when it is empty
	/// </summary>
	public string GetTypeNameFromUrn(string s)
	{
		ObjectUrn u = new ObjectUrn(s);

		// The ServerProperties name is preferred, and String is tried only when that is null. An
		// empty result climbs to the parent, the same way GetAttributeFromUrn does.
		string output = u.GetNameForType("ServerProperties");
		if (output == null)
		{
			output = u.GetNameForType("String");
		}
		if (output == null)
		{
			output = "";
		}
		if (output == "")
		{
			if (u.Parent != null)
			{
				return GetTypeNameFromUrn(u.Parent.ToString());
			}
		}
		return output;
	}

	public string GetDatabaseNameFromUrn(string s)
	{
		ObjectUrn u = new ObjectUrn(s);

		// Unlike the two methods above, this one does not climb: only the given URN is checked,
		// and null becomes an empty string.
		string output = u.GetNameForType("SqlServerProperties");
		if (output == null)
		{
			output = "";
		}

		return output;
	}

	public string GetUrnNameForType(string s)
	{
		ObjectUrn u = new ObjectUrn(s);
		// The Table name is returned as is, so a URN without it gives null rather than an empty
		// string.
		return u.GetNameForType("Table");
	}

	private string GetDatabaseName_Helper(string s)
	{
		ObjectUrn u = new ObjectUrn(s);
		// A null from GetNameForType becomes an empty string, and no parent lookup is made; the
		// next helper follows the same pattern.
		string output = u.GetNameForType("Database");
		if (output == null)
		{
			output = "";
		}
		return output;
	}

	private string GetSProcName_Helper(string s)
	{
		ObjectUrn u = new ObjectUrn(s);
		string output = u.GetNameForType("StoredProcedure");
		if (output == null)
		{
			output = "";
		}
		return output;
	}

	public string ParentDatabaseName()
	{
		// The Parent-based getters all read the Context of the node HandleNodeChange last stored,
		// so their answers change whenever the explorer context changes.
		return GetDatabaseName_Helper(_savedCurrentContext.Parent.Context);
	}

	public string ParentSchemaName()
	{
		// Reads the StoredProcedure name through GetSProcName_Helper.
		return GetSProcName_Helper(_savedCurrentContext.Parent.Context);
	}

	public string DelegateFactory()
	{
		// Goes through the recursive GetAttributeFromUrn, so the attribute may come from an
		// ancestor URN.
		return GetAttributeFromUrn(_savedCurrentContext.Parent.Context);
	}

	public string ParentTypeName()
	{
		return GetTypeNameFromUrn(_savedCurrentContext.Parent.Context);
	}

	public string CurrentNodeName()
	{
		string value;
		// The lookup key is the saved context's NodeType. A missing entry returns an empty string,
		// and a found entry can still give null if the URN lacks that type.
		if (_nodeContextPropertyDictionary.TryGetValue(_savedCurrentContext.NodeType, out value) == false)
		{
			return "";
		}
		return new ObjectUrn(_savedCurrentContext.Parent.Context).GetNameForType(value);
	}

	public string ParentUrnNameForType()
	{
		return GetUrnNameForType(_savedCurrentContext.Parent.Context);
	}

	public string ParentNameForType()
	{
		return GetDatabaseNameFromUrn(_savedCurrentContext.Parent.Context);
	}

	public string GetConnectionDatabaseName()
	{
		// Returns whatever SqlConnectionFactory.GetConnectionString gives for the current
		// connection info, with null turned into an empty string.
		string output = SqlConnectionFactory.GetConnectionString(GetConnectionInfo());
		if (output == null)
		{
			output = "";
		}
		return output;
	}

	public UIConnectionInfo GetConnectionInfo()
	{
		INodeInformation nodeInfo = _savedCurrentContext.Parent;

		// Returns null before any reflection call when there is no stored node, the node has no
		// connection, or the constructor did not find the reflected Exe method.
		if (nodeInfo == null || nodeInfo.Connection == null || SqlCLREnum_SupportedServer_Internal_Exe == null)
		{
			return null;
		}

		// The database name is later set on the Copy() result, not on the object the reflected
		// call returned.
		UIConnectionInfo connInfo = (SqlCLREnum_SupportedServer_Internal_Exe.Invoke(null, new object[] { nodeInfo }) as UIConnectionInfo).Copy();

		// When the connection names no database, the name from the stored URN, taken through
		// ParentNameForType, is filled in. An empty name leaves it unset.
		if (string.IsNullOrEmpty(UIConnectionInfoUtil.GetDatabaseName(connInfo)))
		{
			var dbName = ParentNameForType();
			if (!string.IsNullOrEmpty(dbName))
				UIConnectionInfoUtil.SetDatabaseName(connInfo, dbName);
		}
		return connInfo;
	}

	public UIConnectionInfo ConnectionInfoUtility(INodeInformation nodeInfo)
	{
		// Makes the same reflected call as GetConnectionInfo, but for any given node, without the
		// Connection check, the Copy step or the database fill-in.
		if (nodeInfo == null || SqlCLREnum_SupportedServer_Internal_Exe == null)
		{
			return null;
		}
		return SqlCLREnum_SupportedServer_Internal_Exe.Invoke(null, new object[] { nodeInfo }) as UIConnectionInfo;
	}

	public void HandleNodeChange(ExplorerNode nodeContext)
	{
		if (nodeContext == null)
			return;

		NodeTypes oldType = _savedCurrentContext.SupportedNodeTypes;

		// The constructor starts the context with NodeTypes.All. Parent follows the new node in
		// every case. While the context stays All, the urn is not parsed and the code goes straight
		// to attaching the menu entry. Otherwise only recognised node types go on to get the entry.
		_savedCurrentContext.Parent = nodeContext.NodeInformation;
		if (oldType != NodeTypes.All)
		{
			// The parsed type is used only as a filter: None stops processing, and the saved
			// context's own type is left as it was.
			NodeTypes type = ParseNodeType(nodeContext.UrnPath);

			if (type == NodeTypes.None)
			{
				return;
			}
		}

		if (nodeContext.NodeInformation == null)
		{
			return;
		}

		// The node's menu handler must be a HierarchyObject that also implements
		// IWinformsMenuHandler. Otherwise nothing is attached, although Parent has already been
		// updated.
		HierarchyObject serviceHierarchy = nodeContext.NodeInformation.GetService(typeof(IMenuHandler)) as HierarchyObject;
		if (serviceHierarchy == null || !(serviceHierarchy is IWinformsMenuHandler))
		{
			return;
		}

		Type type2 = serviceHierarchy.GetType();
		IList arrayList = null;
		int i = 0;
		// Searches the handler's runtime type and up to three base types for a non-public instance
		// field named contextMenuItems. The first hit is read, and a value that is not an
		// ArrayList ends the method at the null check.
		while (i < 4)
		{
			FieldInfo field = type2.GetField("contextMenuItems", BindingFlags.IgnoreReturn | BindingFlags.NonPublic | BindingFlags.Instance);

			if (field != null)
			{
				arrayList = (field.GetValue(serviceHierarchy) as ArrayList);
				break;
			}

			type2 = type2.BaseType;
			i++;
		}

		if (arrayList == null)
			return;

		// The Contains check stops the one shared context from being added again when the same
		// handler is seen on a later change. AddChild registers it under a fixed key.
		if (!arrayList.Contains(_savedCurrentContext))
		{
			serviceHierarchy.AddChild("SSMSToolsPackage_NodeCtx", _savedCurrentContext);
		}
	}

	/// <summary>
	/// Has the (sender, TreeViewEventArgs) shape of AfterSelect, which is the signature AddHandler
	/// and RaiseSelectionChanged use.
	/// </summary>
	public delegate void SelectionHandler(object sender, TreeViewEventArgs e);
}
