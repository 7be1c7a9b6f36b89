/*
 * Connects to the SQL Server Object Explorer through reflection. The constructor looks up internal
 * types and methods in the explorer assembly, fills a node-type name table and creates one shared
 * ExplorerMenuNode, then subscribes to the explorer's context changes and its tree's NodeExpanded
 * event. Each context change passes the first changed node to NotifyNodeChanged, which stores it
 * as the menu node's Parent and attaches that menu node to the node's menu handler. The
 * GetCurrent… methods read server, database and name parts from that stored node's URN context or
 * connection. Expansion events are forwarded to handlers registered through AddSelectionHandler.
 */
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.SqlStudio.Explorer;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;

public partial class ObjectExplorerBridge
{
    /// <summary>
    /// Namespace prefix joined to suffixes to find types by full name in the explorer assembly;
    /// WrapInFilter also uses it as an XML namespace.
    /// </summary>
    public static string TypeNamePrefix = "Microsoft.SqlServer.Management.SqlStudio.Explorer";
    /// <summary>
    /// Each named value from Server (1) to SystemDatabases (32768) is a distinct power of two, so
    /// values combine bitwise. AllInEnum, 0xFFFF, is the sum of those 16 bits, while All, -1, sets
    /// every bit of the long.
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
        AllInEnum = 0xFFFF
    }

    public enum ObjectKind : int
    {
        Default = 0,
        Table2 = 1,
        View2 = 2,
        Function = 3,
        Procedure = 4,
        Server = 5,
        Trigger = 6,
        Index = 7,
        Key = 8,
        Constraint = 9,
        Synonym = 10,
        Schema = 11,
        Role = 12,
        User = 13,
        Login = 14,
        Assembly = 15
    }

    /// <summary>
    /// The signature matches TreeView node events, so RaiseSelectionChanged can pass the tree's
    /// sender and TreeViewEventArgs on unchanged.
    /// </summary>
    public delegate void SelectionChangedHandler(object sender, TreeViewEventArgs e);

    /// <summary>
    /// Static and assigned in the constructor, so each new bridge replaces the value left by the
    /// previous one.
    /// </summary>
    public static PropertyInfo ConnectionInfoProperty;
    /// <summary>
    /// The ServiceContainer accessor named "Object Explorer", or null when FirstOrDefault finds no
    /// accessor with that name.
    /// </summary>
    public static PropertyAccessorCache ServerTypeInfo;

    /// <summary>
    /// Filled lazily by ExplorerTree.
    /// </summary>
    private TreeView treeView;
    /// <summary>
    /// Maps a node type to the URN type name that GetCurrentNodeName looks up. Types without an
    /// entry yield an empty name.
    /// </summary>
    private Dictionary<NodeTypes, string> nodeTypeNames;
    /// <summary>
    /// One instance for the bridge's lifetime. NotifyNodeChanged overwrites its Parent on each
    /// context change and adds it to a menu handler's children.
    /// </summary>
    private ExplorerMenuNode currentNode;
    private AddInConnector connector;
    /// <summary>
    /// The three reflected methods are static and are invoked with a null target.
    /// </summary>
    private MethodInfo connectionLookupMethod;
    private MethodInfo treeNodeLookupMethod;
    private MethodInfo nodeKeyMethod;
    private EventInfo nodeExpandedEvent;
    /// <summary>
    /// Created in AttachNodeExpanded before the event lookup, so it exists even when no
    /// NodeExpanded event is found.
    /// </summary>
    private List<SelectionChangedHandler> selectionHandlers;

    public ObjectExplorerBridge(AddInConnector connector)
    {
        #region ObjectExplorer Functions
        // The assembly is found through a public type it contains, so its internal types can then
        // be resolved by full name. If a name does not resolve, GetType returns null and the next
        // GetMethod or GetProperty call throws, which aborts construction.
        Assembly explorerAssembly = Assembly.GetAssembly(typeof(Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.SupportedServerCollection));
        // GetService is later invoked with a node to obtain that node's UIConnectionInfo.
        connectionLookupMethod = explorerAssembly.GetType(TypeNamePrefix + ".ServiceRegistry").GetMethod("GetService", (BindingFlags)FlagTable.fh(125));
        PropertyAccessorCache[] accessors = PropertyAccessorCache.GetAccessors(explorerAssembly.GetType(TypeNamePrefix + ".ServiceContainer"));
        ServerTypeInfo = accessors.Where(accessor => accessor.Name == "Object Explorer").FirstOrDefault();
        treeNodeLookupMethod = explorerAssembly.GetType(TypeNamePrefix + StringResolver.ResolveString(7253)).GetMethod(StringResolver.ResolveString(7203), (BindingFlags)FlagTable.fh(125));
        nodeKeyMethod = explorerAssembly.GetType(TypeNamePrefix + StringResolver.ResolveString(7190)).GetMethod(StringResolver.ResolveString(7403), (BindingFlags)FlagTable.fh(125));
        ConnectionInfoProperty = explorerAssembly.GetType(TypeNamePrefix + StringResolver.ResolveString(7284)).GetProperty(StringResolver.ResolveString(7238), (BindingFlags)FlagTable.fh(25));
        this.connector = connector;
        nodeTypeNames = new Dictionary<NodeTypes, string>();
        // The indexer assigns rather than adds, so a key produced twice keeps the later name
        // instead of throwing.
        nodeTypeNames[NodeTypes.Server] = StringResolver.ResolveString(7260);
        nodeTypeNames[NodeTypes.Database] = StringResolver.ResolveString(7042);
        nodeTypeNames[NodeTypes.Databases] = StringResolver.ResolveString(7409);
        nodeTypeNames[NodeTypes.Table] = StringResolver.ResolveString(7346);
        nodeTypeNames[LookupNodeType(40)] = StringResolver.ResolveString(7416);
        nodeTypeNames[LookupNodeType(7)] = StringResolver.ResolveString(7047);
        nodeTypeNames[LookupNodeType(175)] = StringResolver.ResolveString(7053);
        nodeTypeNames[LookupNodeType(46)] = StringResolver.ResolveString(7367);
        nodeTypeNames[LookupNodeType(181)] = StringResolver.ResolveString(7065);
        nodeTypeNames[LookupNodeType(61)] = StringResolver.ResolveString(7272);
        nodeTypeNames[LookupNodeType(182)] = StringResolver.ResolveString(7351);
        nodeTypeNames[LookupNodeType(39)] = StringResolver.ResolveString(7195);
        nodeTypeNames[LookupNodeType(174)] = StringResolver.ResolveString(7170);
        nodeTypeNames[LookupNodeType(41)] = StringResolver.ResolveString(7340);
        // The menu node starts with AllowedNodeTypes = All. While it stays All, NotifyNodeChanged
        // updates its Parent without filtering by node type.
        currentNode = new ExplorerMenuNode(StringResolver.ResolveString(7383), NodeTypes.All);
        // May throw when the explorer service exists but holds no ContextService, so construction
        // fails in that case.
        this.HookContextChanges();
        // Depends on ExplorerTree, so the explorer's tree must already be reachable at
        // construction time.
        this.RegisterTreeEvents();
        #endregion
    }

    /// <summary>
    /// Casts the FlagTable result for the key to NodeTypes. This lets the table and ParseNodeType
    /// use values beyond the named constants.
    /// </summary>
    private static NodeTypes LookupNodeType(int key)
    {
        return (NodeTypes)FlagTable.fh(key);
    }

    /// <summary>
    /// Builds one byte per key for comparison with ResourceNode data. The cast keeps only the low 8
    /// bits of each value, and no keys gives an empty array.
    /// </summary>
    private static byte[] KindBytes(params int[] keys)
    {
        byte[] bytes = new byte[keys.Length];
        for (int index = 0; index < keys.Length; index++)
            bytes[index] = (byte)FlagTable.fh(keys[index]);
        return bytes;
    }

    #region NodeExpanded: register, unregister, call
    /// <summary>
    /// Always returns the same instance, so callers see its Parent change as the selection changes.
    /// </summary>
    public ExplorerMenuNode CurrentNode { get { return currentNode; } }

    /// <summary>
    /// Caches the tree only once a TreeView is found. If the property is missing or its value is
    /// not a TreeView, null is returned and the next access tries the lookup again.
    /// </summary>
    public TreeView ExplorerTree
    {
        get
        {
            if (treeView != null) return treeView;
            PropertyInfo treeProperty = typeof(Microsoft.SqlServer.Management.SqlStudio.Explorer.ObjectExplorerService).GetProperty("Tree", (BindingFlags)FlagTable.fh(183));
            treeView = treeProperty?.GetValue(ServiceLocator.ObjectExplorerService) as TreeView;
            return treeView;
        }
    }
    private void RegisterTreeEvents()
    {
        this.AttachNodeExpanded();
    }
    /// <summary>
    /// Builds an expression lambda that calls OnNodeExpanded on this instance and turns it into a
    /// MethodInfo through ArgumentPacker. That method is then bound as a delegate of the event's
    /// own handler type. If the tree has no NodeExpanded event, nothing is subscribed.
    /// </summary>
    private void AttachNodeExpanded()
    {
        MethodInfo handlerMethod;
        selectionHandlers = new List<SelectionChangedHandler>();

        nodeExpandedEvent = ExplorerTree.GetType().GetEvent("NodeExpanded", (BindingFlags)FlagTable.fh(14));
        if (nodeExpandedEvent != null)
        {
            var senderParameter = Expression.Parameter(typeof(object), "narg1");
            Delegate handler;
            {
                var argsParameter = Expression.Parameter(typeof(TreeViewEventArgs), "narg2");
                var target = Expression.Constant(this, typeof(ObjectExplorerBridge));
                // The lookup asks for the exact parameter types (object, TreeViewEventArgs) among
                // non-public instance methods, which is how the private handler is found.
                var callee = typeof(ObjectExplorerBridge).GetMethod(nameof(OnNodeExpanded), BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(object), typeof(TreeViewEventArgs) }, null);
                var call = Expression.Call(target, callee, new Expression[] { senderParameter, argsParameter });
                handlerMethod = ArgumentPacker.GetMethodInfoWithTwoArgs<object, TreeViewEventArgs>(Expression.Lambda<Action<object, TreeViewEventArgs>>(call, new ParameterExpression[] { senderParameter, argsParameter }));
            }
            // The delegate must have the event's declared handler type, because AddEventHandler
            // rejects a delegate of any other type.
            handler = Delegate.CreateDelegate(nodeExpandedEvent.EventHandlerType, this, handlerMethod);
            nodeExpandedEvent.AddEventHandler(this.ExplorerTree, handler);
        }
    }

    /// <summary>
    /// Node expansion, not selection, is what reaches the selection handlers through this path.
    /// </summary>
    private void OnNodeExpanded(object sender, TreeViewEventArgs e)
    {
        this.RaiseSelectionChanged(sender, e);
    }

    /// <summary>
    /// Ignores null and duplicate handlers. Delegate equality counts two delegates with the same
    /// target and method as the same handler.
    /// </summary>
    public void AddSelectionHandler(SelectionChangedHandler handler)
    {
        if (handler == null) return;
        if (!selectionHandlers.Contains(handler)) selectionHandlers.Add(handler);
    }

    /// <summary>
    /// Removing a handler that was never added does nothing.
    /// </summary>
    public void RemoveSelectionHandler(SelectionChangedHandler handler)
    {
        selectionHandlers.Remove(handler);
    }

    /// <summary>
    /// Count is read on every pass, so a handler added during raising is called in the same pass. A
    /// handler that removes itself shifts the list, and the handler after it is skipped for that
    /// raise.
    /// </summary>
    public void RaiseSelectionChanged(object sender, TreeViewEventArgs e)
    {
        for (int index = 0; index < selectionHandlers.Count; index++)
            selectionHandlers[index](sender, e);
    }
    #endregion

    /// <summary>
    /// Builds two connection infos, one with the database and one without. The with-database form
    /// is tried first. For example, if the tree already holds a connection to server S with
    /// database D, the first check succeeds and withDb is true. If it only holds a server-level
    /// connection to S, the second check decides and withDb is false.
    /// </summary>
    public bool CheckIfAlreadyConnected(UIConnectionInfo uiConn, out bool withDb)
    {
        SqlOlapConnectionInfoBase key = UIConnectionInfoUtil.GetCoreConnectionInfo(uiConn, true),
              connectionInfo = UIConnectionInfoUtil.GetCoreConnectionInfo(uiConn, false);
        TreeView tree = this.ExplorerTree;
        MethodInfo checkIfAlreadyConnected = tree.GetType().GetMethod("CheckIfAlreadyConnected", (BindingFlags)FlagTable.fh(14));

        // Convert.ToBoolean treats a null return as false.
        if (Convert.ToBoolean(checkIfAlreadyConnected.Invoke(tree, new object[] { key })))
        {
            withDb = true;
            return true;
        }

        bool connected = Convert.ToBoolean(checkIfAlreadyConnected.Invoke(tree, new object[] { connectionInfo }));
        withDb = false;

        return connected;
    }

    /// <summary>
    /// Passes an empty string as the second argument. The result is null if the returned object is
    /// not an IExplorerHierarchy.
    /// </summary>
    public IExplorerHierarchy GetHierarchy(UIConnectionInfo uiConn, Boolean withDb)
    {
        SqlOlapConnectionInfoBase oscInfo = UIConnectionInfoUtil.GetCoreConnectionInfo(uiConn, withDb);
        TreeView tree = this.ExplorerTree;
        MethodInfo mi = tree.GetType().GetMethod("GetHierarchy", (BindingFlags)FlagTable.fh(14));
        return mi.Invoke(tree, new object[] { oscInfo, "" }) as IExplorerHierarchy;
    }

    /// <summary>
    /// Resolves the node in two reflected static steps: first node to key, then key to the tree's
    /// TreeNode. A null node gives null.
    /// </summary>
    public TreeNode FindTreeNode(INodeInformation node)
    {
        if (node == null)
            return null;

        var urn = nodeKeyMethod.Invoke(null, new object[] { node });
        return treeNodeLookupMethod.Invoke(null, new object[] { urn }) as TreeNode;
    }

    private void HookContextChanges()
    {
        // Without the explorer service, no context subscription is made and NotifyNodeChanged is
        // never driven from context changes.
        if (ServiceLocator.ObjectExplorerService == null)
        {
            return;
        }

        var os = ServiceLocator.ObjectExplorerService as Microsoft.SqlServer.Management.SqlStudio.Explorer.ObjectExplorerService;
        os.GetSelectedNodes(out var selectedCount, out var selectedNodes);

        ContextService contextService = null;
        // The first ContextService among the container's components is used.
        foreach (var component in os.Container.Components)
        {
            if (component is ContextService)
            {
                contextService = component as ContextService;
                break;
            }
        }

        if (contextService == null)
            throw new Exception("Could not get Context Service. Can't listen to OE selection changes. ");

        contextService.ObjectExplorerContext.CurrentContextChanged += this.OnCurrentContextChanged;
    }

    /// <summary>
    /// Only the first changed node is passed on, and an empty change list is ignored.
    /// </summary>
    private void OnCurrentContextChanged(object sender, NodesChangedEventArgs e)
    {
        var changedNodes = e.ChangedNodes;
        if (changedNodes.Count > 0)
        {
            this.NotifyNodeChanged(new NodeWrapper(changedNodes[0]));
        }
    }

    #region Region: OE selection callback

    /// <summary>
    /// Instantiate the node type from the URN. 
    /// </summary>
    /// <param name="urn">URN of the selected node.</param>
    /// <returns>Node type enum defined in this addin.</returns>
    public static NodeTypes ParseNodeType(String urn)
    {
        // Only the input is lowered, so each comparison string must already be lowercase to match.
        // The first equal string wins, a URN matching none gives None, and a null URN throws.
        String lowerCase = urn.ToLower();
        if (lowerCase == StringResolver.ResolveString(7485)) return NodeTypes.Server;
        if (lowerCase == StringResolver.ResolveString(7478)) return NodeTypes.Databases;
        if (lowerCase == StringResolver.ResolveString(7455)) return LookupNodeType(184);
        if (lowerCase == StringResolver.ResolveString(7650)) return NodeTypes.Database;
        if (lowerCase == StringResolver.ResolveString(7666)) return LookupNodeType(40);
        if (lowerCase == StringResolver.ResolveString(7633)) return NodeTypes.Table;
        if (lowerCase == StringResolver.ResolveString(7611)) return LookupNodeType(174);
        if (lowerCase == StringResolver.ResolveString(7582)) return LookupNodeType(175);
        if (lowerCase == StringResolver.ResolveString(7778)) return LookupNodeType(7);
        if (lowerCase == StringResolver.ResolveString(7757)) return LookupNodeType(164);
        if (lowerCase == StringResolver.ResolveString(7720)) return LookupNodeType(61);
        if (lowerCase == StringResolver.ResolveString(7684)) return LookupNodeType(181);
        if (lowerCase == StringResolver.ResolveString(7933)) return LookupNodeType(46);
        if (lowerCase == StringResolver.ResolveString(7901)) return LookupNodeType(39);
        if (lowerCase == StringResolver.ResolveString(7848)) return LookupNodeType(182);
        if (lowerCase == StringResolver.ResolveString(7859)) return LookupNodeType(41);
        return NodeTypes.None;
    }

    /// <summary>
    /// Data {1} always means IndexKey. Data {2} is classified by the parent's data: for example, a
    /// parent whose data equals KindBytes(185) gives "ForeignKey". Any other parent gives an empty
    /// name. All other nodes are matched on their own data, and unmatched data gives an empty name.
    /// </summary>
    public string GetSmoTypeName(ResourceNode node)
    {
        if (node == null) return "";
        if (node.DataEquals(new byte[] { 1 })) return "IndexKey";
        if (node.DataEquals(new byte[] { 2 }))
        {
            if (node.Parent.DataEquals(KindBytes(185))) return "ForeignKey";
            if (node.Parent.DataEquals(KindBytes(186))) return "DefaultConstraint";
            if (node.Parent.DataEquals(KindBytes(68, 87))) return "PrimaryKey";
            return "";
        }
        if (node.DataEquals(KindBytes(185))) return StringResolver.ResolveString(7975);
        if (node.DataEquals(KindBytes(186))) return StringResolver.ResolveString(7969);
        if (node.DataEquals(KindBytes(97))) return StringResolver.ResolveString(7996);
        // Three different byte pairs map to the same name.
        if (node.DataEquals(KindBytes(90, 87)) || node.DataEquals(KindBytes(87, 94)) || node.DataEquals(KindBytes(68, 87)))
            return StringResolver.ResolveString(7948);
        if (node.DataEquals(KindBytes(107, 94))) return "UniqueIndex";
        return "";
    }

    /// <summary>
    /// Inserts the URN as given between the opening and closing ocv tags. For example, "Server"
    /// becomes &lt;ocv
    /// xmlns="Microsoft.SqlServer.Management.SqlStudio.Explorer"&gt;Server&lt;/ocv&gt;.
    /// </summary>
    public string WrapInFilter(String urn)
    {
        return "<ocv xmlns=\"" + TypeNamePrefix + "\">" + urn + "</ocv>";
    }

    /// <summary>
    /// Starts with a header built from the URN and name, then appends a segment chosen by the same
    /// data tests as GetSmoTypeName. For data {2}, the segment names the parent and grandparent.
    /// For other matches, it names the node and its parent. Unmatched nodes, including {2} under
    /// any other parent, return only the header.
    /// </summary>
    public string BuildDisplayPath(String urn, String name, ResourceNode node)
    {
        String header = StringResolver.ResolveString(8190) + urn +
            StringResolver.ResolveString(8143) + name +
            StringResolver.ResolveString(8155);
        if (node == null) return header;
        if (node.DataEquals(new byte[] { 1 })) return header + StringResolver.ResolveString(8152) + node.Name + StringResolver.ResolveString(8155);
        if (node.DataEquals(new byte[] { 2 }))
        {
            if (node.Parent.DataEquals(KindBytes(185))) return header + StringResolver.ResolveString(8104) + node.Parent.Name + StringResolver.ResolveString(8121) + node.Parent.Parent.Name + StringResolver.ResolveString(8073) + node.Name + StringResolver.ResolveString(8155);
            if (node.Parent.DataEquals(KindBytes(186))) return header + StringResolver.ResolveString(8087) + node.Parent.Name + StringResolver.ResolveString(8121) + node.Parent.Parent.Name + StringResolver.ResolveString(8073) + node.Name + StringResolver.ResolveString(8155);
            if (node.Parent.DataEquals(KindBytes(68, 87))) return header + StringResolver.ResolveString(4201) + node.Parent.Name + StringResolver.ResolveString(8121) + node.Parent.Parent.Name + StringResolver.ResolveString(8073) + node.Name + StringResolver.ResolveString(8155);
        }
        else
        {
            if (node.DataEquals(KindBytes(185))) return header + StringResolver.ResolveString(8104) + node.Name + StringResolver.ResolveString(8121) + node.Parent.Name + StringResolver.ResolveString(8155);
            if (node.DataEquals(KindBytes(186))) return header + StringResolver.ResolveString(8087) + node.Name + StringResolver.ResolveString(8121) + node.Parent.Name + StringResolver.ResolveString(8155);
            if (node.DataEquals(KindBytes(97))) return header + StringResolver.ResolveString(4172) + node.Name + StringResolver.ResolveString(8121) + node.Parent.Name + StringResolver.ResolveString(8155);
            if (node.DataEquals(KindBytes(90, 87)) || node.DataEquals(KindBytes(87, 94)) || node.DataEquals(KindBytes(68, 87)))
                return header + StringResolver.ResolveString(4201) + node.Name + StringResolver.ResolveString(8121) + node.Parent.Name + StringResolver.ResolveString(8155);
            if (node.DataEquals(KindBytes(107, 94)))
                return header + StringResolver.ResolveString(4179) + node.Name + StringResolver.ResolveString(8121) + node.Parent.Name + StringResolver.ResolveString(8155);
        }
        return header;
    }

    /// <summary>
    /// Walks up the URN until some level has a non-empty Name attribute. For example, if the leaf
    /// lacks Name but its parent has Name 'T', the result is "T". A root without Name gives "".
    /// </summary>
    public static String GetRootAttribute(String urnText)
    {
        SfcUrn urn = new SfcUrn(urnText);
        String name = urn.GetAttribute("Name") ?? "";
        return name == "" && urn.Parent != null ? ObjectExplorerBridge.GetRootAttribute(urn.Parent.ToString()) : name;
    }

    /// <summary>
    /// At each level a Database name is preferred over a Server name, and parents are tried only
    /// when both are absent.
    /// </summary>
    public String GetRootTypeName(String urn)
    {
        SfcUrn parsed = new SfcUrn(urn);
        String name = parsed.GetNameForType("Database") ?? parsed.GetNameForType("Server") ?? "";
        return name == "" && parsed.Parent != null ? this.GetRootTypeName(parsed.Parent.ToString()) : name;
    }

    /// <summary>
    /// Reads the same Server segment as GetServerName, with null turned into "".
    /// </summary>
    public String GetOwnerName(String urn)
    {
        String name = new SfcUrn(urn).GetNameForType("Server");
        return name ?? "";
    }


    /// <summary>
    /// Unlike its sibling methods, this can return null because there is no fallback to "".
    /// </summary>
    public String GetUrnName(String urn)
    {
        return new SfcUrn(urn).GetNameForType("Name");
    }

    String GetServerName(String urn)
    {
        String name = new SfcUrn(urn).GetNameForType("Server");
        return name ?? "";
    }

    String GetDatabaseName(String urn)
    {
        String name = new SfcUrn(urn).GetNameForType("Database");
        return name ?? "";
    }

    /// <summary>
    /// These GetCurrent… methods all read the Context of the node last stored by NotifyNodeChanged.
    /// </summary>
    public String GetCurrentServerName()
    {
        return this.GetServerName(CurrentNode.Parent.Context);
    }

    public String GetCurrentDatabaseName()
    {
        return this.GetDatabaseName(CurrentNode.Parent.Context);
    }

    public String GetCurrentRootName()
    {
        return ObjectExplorerBridge.GetRootAttribute(CurrentNode.Parent.Context);
    }

    public String GetCurrentTypeName()
    {
        return this.GetRootTypeName(CurrentNode.Parent.Context);
    }

    public String GetCurrentNodeName()
    {
        String typeName;
        // The lookup needs an exact key, so a combined flag value or a type missing from the table
        // gives "".
        if (!nodeTypeNames.TryGetValue(CurrentNode.NodeType, out typeName)) return "";
        return new SfcUrn(CurrentNode.Parent.Context).GetNameForType(typeName);
    }

    public String GetCurrentUrnName()
    {
        return this.GetUrnName(CurrentNode.Parent.Context);
    }

    public String GetCurrentOwnerName()
    {
        return this.GetOwnerName(CurrentNode.Parent.Context);
    }

    public String GetCurrentConnectionString()
    {
        // A null connection string becomes "".
        String connectionString = SqlConnectionHelper.GetConnectionString(this.GetCurrentConnectionInfo());
        return connectionString ?? "";
    }

    public UIConnectionInfo GetCurrentConnectionInfo()
    {
        var parent = CurrentNode.Parent;
        // Returns null when nothing is selected, the selected node has no connection, or
        // GetService could not be resolved.
        if (parent == null || parent.Connection == null || connectionLookupMethod == null) return null;
        UIConnectionInfo uiconn = (connectionLookupMethod.Invoke(null, new object[] { parent }) as UIConnectionInfo).Copy();
        // When no database is set, the name from the URN's Database segment (GetCurrentDatabaseName) is
        // used as the database name. Nothing changes when that name is empty too.
        if (String.IsNullOrEmpty(UIConnectionInfoUtil.GetDatabaseName(uiconn)))
        {
            String databaseName = this.GetCurrentDatabaseName();
            if (!String.IsNullOrEmpty(databaseName)) UIConnectionInfoUtil.SetDatabaseName(uiconn, databaseName);
        }
        return uiconn;
    }

    /// <summary>
    /// Unlike GetCurrentConnectionInfo, the result is returned as obtained, with no database name
    /// filled in.
    /// </summary>
    public UIConnectionInfo GetConnectionInfo(INodeInformation node)
    {
        if (node == null || connectionLookupMethod == null) return null;
        return connectionLookupMethod.Invoke(null, new object[] { node }) as UIConnectionInfo;
    }

    public void NotifyNodeChanged(NodeWrapper node)
    {
        if (node == null) return;

        // Parent is set before any filtering, so even a node rejected below becomes the current
        // node.
        currentNode.Parent = node.Information;
        if (currentNode.AllowedNodeTypes != NodeTypes.All)
        {
            // The parsed type is only tested for None. With AllowedNodeTypes left at All, this
            // parsing is skipped entirely.
            var nodeType = ParseNodeType(node.UrnPath);
            if (nodeType == NodeTypes.None) return;
        }

        if (node.Information == null) return;

        // Only a menu handler that is a HierarchyObject and also implements IWinformsMenuHandler
        // can receive the menu node.
        HierarchyObject handler = node.Information.GetService(typeof(IMenuHandler)) as HierarchyObject;
        if (handler == null || !(handler is IWinformsMenuHandler))
            return;

        Type handlerType = handler.GetType();
        ArrayList graph = null;
        // Searches the handler's type and at most three base types for the _hookDescriptors field
        // and stops at the first type that declares it.
        for (int bytes = 0; bytes < 4; bytes++)
        {
            FieldInfo hookDescriptorField = handlerType.GetField("_hookDescriptors", (BindingFlags)FlagTable.fh(123));

            if (hookDescriptorField != null)
            {
                graph = hookDescriptorField.GetValue(handler) as ArrayList;
                break;
            }

            handlerType = handlerType.BaseType;
        }

        // Without that list, the menu node is not attached to this handler.
        if (graph == null)
            return;

        // The shared menu node is added only once per handler, however many times selection
        // changes.
        if (!graph.Contains(currentNode))
        {
            handler.AddChild("OESelectionChanged", currentNode);
        }
    }
    #endregion
}
