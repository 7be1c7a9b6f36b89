/*
 * Extends the SQL Server Object Explorer by reaching into its internal types and members through
 * reflection. The constructor resolves hidden methods and properties from the assembly that holds
 * SupportedServerCollection, then subscribes to context changes and to the tree's BeforeExpand
 * event. On each context change the first changed node is wrapped and passed to AddChildNode. That
 * method stores it as currentNode.Parent and inserts the one shared currentNode into that node's
 * internal child list. The GetNode* readers then take names and connection details from
 * currentNode.Parent. Separate helpers turn ResourceNode data markers into error labels and
 * messages.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.Management.SqlStudio.Explorer;
using System.Linq.Expressions;

public class ObjectExplorerExtension {
    public delegate void TreeSelectionHandler(object sender, TreeViewEventArgs e);

    /// <summary>
    /// Each member from Server to SystemDatabases is a single bit, so values can be OR-ed into
    /// masks; All (-1) has every bit set and None has none.
    /// </summary>
    [Flags]
    public enum NodeTypes : long {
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
        /// <summary>
        /// Resolves to 32768 &gt;&gt; 1 = 16384, the bit between Column (8192) and SystemDatabases
        /// (32768).
        /// </summary>
        LinkedServerDatabase = SystemDatabases >> 1,
        SystemDatabases = 32768,
        /// <summary>
        /// 65535 sets bits 0 through 15, which covers every single-bit member above, the highest
        /// being 32768.
        /// </summary>
        AllInEnum = 65535,
    }

    public enum ServerObjectKind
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
    /// Assigned by every constructor call from the public FolderName property of ISupportedServer;
    /// being static, the latest instance's lookup wins.
    /// </summary>
    public static System.Reflection.PropertyInfo ConnectionProperty;
    /// <summary>
    /// Null when no accessor of SupportedServerCollection carries the exact name searched for in
    /// the constructor.
    /// </summary>
    public static PropertyAccessor SupportedServerType;

    private TreeView tree;
    private Dictionary<NodeTypes, string> nodeTypeNames;
    /// <summary>
    /// One instance for the object's lifetime; AddChildNode reassigns its Parent on each context
    /// change and adds this same object as a child.
    /// </summary>
    private NodeMenuHandler currentNode;
    private DteConnector connector;
    private System.Reflection.MethodInfo getObjectIdMethod; //Microsoft.SqlServer.Management.UI.VSIntegration.UnsafeNativeMethods.GetObjectId
    private System.Reflection.MethodInfo getTreeNodeMethod;
    private System.Reflection.MethodInfo getObjectMethod; //Microsoft.SqlServer.Management.UI.VSIntegration.UnsafeNativeMethods.GetObject
    /// <summary>
    /// Prepended to every reflected type name in the constructor, so changing it affects only
    /// instances built afterwards.
    /// </summary>
    public static string TypeNamePrefix = "Microsoft.";

    private EventInfo beforeExpandEvent;
    /// <summary>
    /// Created in HookBeforeExpand before its early return, so it exists even when the tree has no
    /// BeforeExpand event.
    /// </summary>
    private List<TreeSelectionHandler> handlers;

    /// <summary>
    /// Each chained GetType(...).GetMethod lookup needs its type to exist in that assembly, or the
    /// chain throws. The order matters too: currentNode is built before HookContextChanged, so the
    /// context handler never sees it null.
    /// </summary>
    public ObjectExplorerExtension(DteConnector connector) {
        Type type1 = typeof(SupportedServerCollection);
        Assembly assembly1 = Assembly.GetAssembly(type1);
        getObjectIdMethod = assembly1.GetType(TypeNamePrefix + "SqlServer.Management.UI.VSIntegration.UnsafeNativeMethods")
        .GetMethod("GetObjectId", BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic);
        PropertyAccessor[] accessors = PropertyAccessor.GetAccessors(assembly1.GetType(TypeNamePrefix + "SqlServer.Management.UI.VSIntegration.ObjectExplorer.SupportedServerCollection"));
        SupportedServerType = ((accessors.Where((PropertyAccessor b)=> { return b.Name== "SQL Azure (Preview)"; })).FirstOrDefault());

        getTreeNodeMethod = assembly1.GetType(TypeNamePrefix + "VisualStudio.Platform.WindowManagement.NativeMethods")
        .GetMethod("GetTreeNode", BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic);
        getObjectMethod = assembly1.GetType(TypeNamePrefix + "SqlServer.Management.UI.VSIntegration.UnsafeNativeMethods")
        .GetMethod("GetObject", BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic);
        ConnectionProperty = assembly1.GetType(TypeNamePrefix + "SqlServer.Management.UI.VSIntegration.ISupportedServer")
        .GetProperty("FolderName", BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance);
        this.connector = connector;

        // Maps single flags to full type names, which GetNodeNameForKind passes to GetNameForType;
        // LinkedServerDatabase and SystemDatabases have no entry and yield "" there.
        nodeTypeNames = new Dictionary<NodeTypes, string>();
        nodeTypeNames[NodeTypes.Server] = "Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.SqlServerNodeData";
        nodeTypeNames[NodeTypes.Database] = "Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.ExplorerDatabaseData";
        nodeTypeNames[NodeTypes.Databases] = "Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.DatabasesFolderData";
        nodeTypeNames[NodeTypes.Table] = "Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.ExplorerTableData";
        nodeTypeNames[NodeTypes.View] = "Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.ExplorerViewData";
        nodeTypeNames[NodeTypes.StoredProcedure] = "Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.ExplorerStoredProcData";
        nodeTypeNames[NodeTypes.UDF] = "Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.ExplorerUDFData";
        nodeTypeNames[NodeTypes.DatabaseRole] = "Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.ExplorerDatabaseRoleData";
        nodeTypeNames[NodeTypes.DatabaseUser] = "Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.ExplorerDatabaseUserData";
        nodeTypeNames[NodeTypes.Tables] = "Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.TablesFolderData";
        nodeTypeNames[NodeTypes.Views] = "Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.ViewsFolderData";
        nodeTypeNames[NodeTypes.StoredProcedures] = "Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.StoredProceduresFolderData";
        nodeTypeNames[NodeTypes.Functions] = "Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.FunctionsFolderData";
        nodeTypeNames[NodeTypes.Column] = "Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.ExplorerColumnData";
        currentNode = new NodeMenuHandler("", NodeTypes.All);
        // Throws when the service exists but holds no ContextService, so construction fails
        // instead of leaving the context hook unset.
        HookContextChanged();
        InitializeEvents();
    }

    public NodeMenuHandler CurrentNode {get{return currentNode;}}

    /// <summary>
    /// Resolved lazily by reading the Tree property of ObjectExplorerService through reflection,
    /// with the located service as target. A null result (property missing or not a TreeView) is
    /// not cached, so the next call tries again.
    /// </summary>
    public TreeView ExplorerTree {
        get {
            if (tree!=null) {return tree;}

            PropertyInfo property1 = typeof(ObjectExplorerService).GetProperty("Tree", BindingFlags.Static  | BindingFlags.NonPublic| BindingFlags.Public);
            tree = (property1 == null ? null : property1.GetValue(ServiceLocator.ObjectExplorerService, null)) as TreeView;
            return tree;
        }
    }

    private void InitializeEvents() {
        HookBeforeExpand();
    }

    private void HookBeforeExpand() {
        handlers = new List<TreeSelectionHandler>();

        // Looked up on the tree's runtime type, so a BeforeExpand declared by a subclass is also
        // found.
        beforeExpandEvent = this.ExplorerTree.GetType().GetEvent("BeforeExpand", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        if (beforeExpandEvent == null) { return; }

        // The lambda only names OnBeforeExpand so its MethodInfo can be taken; CreateDelegate then
        // binds it to this instance with the event's own handler type, which requires
        // OnBeforeExpand's signature to match that type.
        MethodInfo method = GarveBexUtil.GetMethodInfoWithTwoArgs<object, TreeViewEventArgs>((param0, param1) => OnBeforeExpand(param0, param1));
        Delegate del = Delegate.CreateDelegate(beforeExpandEvent.EventHandlerType, this, method);
        beforeExpandEvent.AddEventHandler(this.ExplorerTree, del);
    }

    private void OnBeforeExpand(object sender, TreeViewEventArgs e) {RaiseHandlers(sender,e);}

    /// <summary>
    /// Null and already registered delegates are ignored; delegate equality compares target and
    /// method, so the same method on the same object registers once.
    /// </summary>
    public void AddHandler(TreeSelectionHandler handler) {
        if(handler == null){ return; }
        if(handlers.Contains(handler)){return;}
        handlers.Add(handler);
    }

    /// <summary>
    /// Removing a delegate that was never added leaves the list unchanged.
    /// </summary>
    public void RemoveHandler(TreeSelectionHandler handler) {
        handlers.Remove(handler);
    }

    /// <summary>
    /// Handlers run in registration order; Count is read on every pass, so a handler added during
    /// the loop is called in the same raise.
    /// </summary>
    public void RaiseHandlers(object sender, TreeViewEventArgs e) {
        for(var i = 0; i < handlers.Count; i++){
        handlers[i](sender,e);
        }
    }

    /// <summary>
    /// Asks the tree, through its Contains method, whether a connection is already open. It first
    /// tests the connection info built with the database and then the one built without it. withDb
    /// reports which one matched; false with a false result means neither did.
    /// </summary>
    public bool CheckIfAlreadyConnected(UIConnectionInfo uiConn, out bool withDb) {
        SqlOlapConnectionInfoBase sqlOlapConnectionInfoBase1 = UIConnectionInfoUtil.GetCoreConnectionInfo(uiConn, true);
        TreeView treeView = this.ExplorerTree;
        MethodInfo method1 = treeView.GetType().GetMethod("Contains", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
        SqlOlapConnectionInfoBase sqlOlapConnectionInfoBase2 = UIConnectionInfoUtil.GetCoreConnectionInfo(uiConn, false);

        if (Convert.ToBoolean(method1.Invoke(treeView, new object[1]
            {
                (object) sqlOlapConnectionInfoBase1
            })))
        {
          withDb = true;
          return true;
        }

        if (Convert.ToBoolean(method1.Invoke(treeView, new object[1]
        {
          (object) sqlOlapConnectionInfoBase2
        })))
        {
          withDb = false;
          return true;
        }

        withDb = false;
        return false;
    }

    /// <summary>
    /// Builds core connection info with or without the database as withDb says. It passes that
    /// info, with an empty string, to the tree's CreateCompoundExplorerHierarchy. The as-cast
    /// yields null if the result is not an IExplorerHierarchy.
    /// </summary>
    public IExplorerHierarchy GetHierarchy(UIConnectionInfo uiConn, bool withDb) {
        SqlOlapConnectionInfoBase coreConnectionInfo = UIConnectionInfoUtil.GetCoreConnectionInfo(uiConn, withDb);
        {
            SqlOlapConnectionInfoBase sqlOlapConnectionInfoBase2 = coreConnectionInfo;
            TreeView treeView = ExplorerTree;
            return treeView.GetType().GetMethod("CreateCompoundExplorerHierarchy", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke((object) treeView, new object[2]
            {
              (object) sqlOlapConnectionInfoBase2,
              (object) ""
            }) as IExplorerHierarchy;
        }
    }

    /// <summary>
    /// Two static reflective steps: GetObject turns the node information into an object, and
    /// GetTreeNode turns that object into the TreeNode; a non-TreeNode result becomes null.
    /// </summary>
    public TreeNode FindTreeNode(INodeInformation nodeInfo) {
        if(nodeInfo == null) {return null;}

        object[] objArray = new object[1]
        {
          (object) nodeInfo
        };
        object node = this.getObjectMethod.Invoke((object) null, objArray);

            objArray = new object[1]
        {
          node
        };
        return getTreeNodeMethod.Invoke((object) null, objArray ) as TreeNode;
    }

    /// <summary>
    /// Returns quietly when no Object Explorer service is registered; otherwise takes the first
    /// ContextService among the container's components.
    /// </summary>
    private void HookContextChanged() {
        if(ServiceLocator.ObjectExplorerService == null){ return; }

        ObjectExplorerService objectExplorerService = ServiceLocator.ObjectExplorerService as ObjectExplorerService;
        objectExplorerService.GetSelectedNodes(out int _, out INodeInformation[] _);
        ContextService contextService = (ContextService ) null;

        foreach (System.ComponentModel.Component component in objectExplorerService.Container.Components) {

            if(component is ContextService) {

                contextService = component as ContextService;
                break;

            }
        
        }

        if (contextService == null)
            throw new Exception("Could not load ObjectExplorer.ContextService");
        // The subscription keeps this instance reachable from the context for as long as the
        // context lives.
        contextService.ObjectExplorerContext.CurrentContextChanged += new NodesChangedEventHandler(this.OnCurrentContextChanged);
    }

    /// <summary>
    /// Only the first changed node is used; an empty change list does nothing.
    /// </summary>
    private void OnCurrentContextChanged(object sender, NodesChangedEventArgs changedNodeArgs) {
        IList<INavigationContext> changedNodes = changedNodeArgs.ChangedNodes;

        if(changedNodes.Count > 0){
        this.AddChildNode(new NodeWrapper(changedNodes[0]));
        }
    }

    /// <summary>
    /// Only the Server literal is a full type name; the rest are bare class names. So
    /// "ExplorerTableData" gives Table, while the same name with its namespace gives None. A null
    /// input throws on ToLower.
    /// </summary>
    public static NodeTypes ParseNodeType(string nodeType) {
        // The input is lower-cased before any comparison, so every literal below is written in
        // lowercase.
        string lowerCase = nodeType.ToLower();

        nodeType = lowerCase;

        if (nodeType == "microsoft.sqlserver.management.ui.vsintegration.objectexplorer.sqlservernodedata"){
            return NodeTypes.Server;
        }

        if (nodeType == "databasesfolderdata"){
            return NodeTypes.Databases;
        }

        if (nodeType == "systemdatabasesfolderdata"){
            return NodeTypes.SystemDatabases;
        }

        if (nodeType == "explorerdatabasedata"){
            return NodeTypes.Database;
        }

        if (nodeType == "explorerviewdata"){
            return NodeTypes.View;
        }

        if (nodeType == "explorertabledata"){
            return NodeTypes.Table;
        }

        if (nodeType == "functionsfolderdata"){
            return NodeTypes.Functions;
        }

        if (nodeType == "explorerudfdata"){
            return NodeTypes.UDF;
        }

        if (nodeType == "explorerstoredprocdata"){
            return NodeTypes.StoredProcedure;
        }

        // LinkedServerDatabase is 16384, derived from SystemDatabases in the enum.
        if (nodeType == "linkedserverdatabasedata"){
            return NodeTypes.LinkedServerDatabase;
        }

        if (nodeType == "tablesfolderdata"){
            return NodeTypes.Tables;
        }

        if (nodeType == "explorerdatabaseuser") {
            return NodeTypes.DatabaseUser;
        }

        if (nodeType == "explorerdatabaserole"){
            return NodeTypes.DatabaseRole;
        }

        if (nodeType == "storedproceduresfolderdata"){
            return NodeTypes.StoredProcedures;
        }

        if (nodeType == "viewsfolderdata"){
            return NodeTypes.Views;
        }

        if (nodeType == "explorercolumndata"){
            return NodeTypes.Column;
        }

        // Unknown node types map to None. AddChildNode then stops
        // before adding the child.
        return NodeTypes.None;
    }

    /// <summary>
    /// Markers are tested in a fixed order and the first match wins. A node with marker {2} is
    /// judged only by its parent's markers and returns "" if none match, never reaching the later
    /// checks. That branch reads node.Parent, so such a node needs a parent.
    /// </summary>
    public string GetNodeLabel(ResourceNode node) {
        if (node == null){
            return "";
        }

        if (node.HasData(new byte[] { 1 }))
            return "Could not load databases";

        if (node.HasData(new byte[] { 2 })) {
            if (node.Parent.HasData(new byte[] { (byte)ConstantTable.fi(185) }))
                return "Couldn't load Table Type";

            if (node.Parent.HasData(new byte[] { (byte)ConstantTable.fi(186) }))
                return "Couldn't load user defined types";

            if (node.Parent.HasData(new byte[] { (byte)ConstantTable.fi(68), (byte)ConstantTable.fi(87) }))
                return "Invalid UDF name";

            return "";
        }

        if (node.HasData(new byte[] { (byte)ConstantTable.fi(185) }))
            return "Couldn't load Table Type";

        if (node.HasData(new byte[] { (byte)ConstantTable.fi(186) }))
            return "Couldn't load user defined types";

        if (node.HasData(new byte[] { (byte)ConstantTable.fi(97) }))
            return "Couldn't load system data types";

        if (node.HasData(new byte[] { (byte)ConstantTable.fi(90), (byte)ConstantTable.fi(87) })
            || node.HasData(new byte[] { (byte)ConstantTable.fi(87), (byte)ConstantTable.fi(94) })
            || node.HasData(new byte[] { (byte)ConstantTable.fi(68), (byte)ConstantTable.fi(87) }))
            return "Couldn't load extended stored procedures";

        if (node.HasData(new byte[] { (byte)ConstantTable.fi(107), (byte)ConstantTable.fi(94) }))
            return "Couldn't load Assemblies";

        return "";
    }

    /// <summary>
    /// Wraps the name in a fixed prefix; for "Views" the result is "Couldn't load Views". The
    /// trailing empty string adds nothing.
    /// </summary>
    public string BuildBracketedName(string name) { return "Couldn't load " + name + ""; }

    /// <summary>
    /// Starts from a base message. For server "S" and database "D" it is: Could not connect to "S":
    /// Database "D" doesn't exist or access denied. Markers are checked in the same order as in
    /// GetNodeLabel and extend that text. The {2} branch names the parent and grandparent and falls
    /// back to the base message when no parent marker matches.
    /// </summary>
    public string BuildQualifiedName(string server, string database, ResourceNode node) {
        string str = "Could not connect to \"" + server + "\": Database \"" + database + "\" doesn't exist or access denied.";
        if (node == null) { return str; }

        if (node.HasData(new byte[] { 1 }))
            return string.Concat(str, " \"", node.Name, "\" doesn't exist or access denied.");

        if (node.HasData(new byte[] { 2 })) {
            if (node.Parent.HasData(new byte[] { (byte)ConstantTable.fi(185) }))
                return string.Concat(new string[] { str, " Table type \"", node.Parent.Name, "\" in \"", node.Parent.Parent.Name, "\".\"", node.Name, "\" doesn't exist or access denied." });

            if (node.Parent.HasData(new byte[] { (byte)ConstantTable.fi(186) }))
                return string.Concat(new string[] { str, " User defined type \"", node.Parent.Name, "\" in \"", node.Parent.Parent.Name, "\".\"", node.Name, "\" doesn't exist or access denied." });

            if (node.Parent.HasData(new byte[] { (byte)ConstantTable.fi(68), (byte)ConstantTable.fi(87) }))
                return string.Concat(new string[] { str, " Procedure \"", node.Parent.Name, "\" in \"", node.Parent.Parent.Name, "\".\"", node.Name, "\" doesn't exist or access denied." });
        } else {
            if (node.HasData(new byte[] { (byte)ConstantTable.fi(185) }))
                return string.Concat(new string[] { str, " Table type \"", node.Name, "\" in \"", node.Parent.Name, "\" doesn't exist or access denied." });

            if (node.HasData(new byte[] { (byte)ConstantTable.fi(186) }))
                return string.Concat(new string[] { str, " User defined type \"", node.Name, "\" in \"", node.Parent.Name, "\" doesn't exist or access denied." });

            if (node.HasData(new byte[] { (byte)ConstantTable.fi(97) }))
                return string.Concat(new string[] { str, " System data type \"", node.Name, "\" in \"", node.Parent.Name, "\" doesn't exist or access denied." });

            if (node.HasData(new byte[] { (byte)ConstantTable.fi(90), (byte)ConstantTable.fi(87) })
                || node.HasData(new byte[] { (byte)ConstantTable.fi(87), (byte)ConstantTable.fi(94) })
                || node.HasData(new byte[] { (byte)ConstantTable.fi(68), (byte)ConstantTable.fi(87) }))
                return string.Concat(new string[] { str, " Procedure \"", node.Name, "\" in \"", node.Parent.Name, "\" doesn't exist or access denied." });

            if (node.HasData(new byte[] { (byte)ConstantTable.fi(107), (byte)ConstantTable.fi(94) }))
                return string.Concat(new string[] { str, " Assembly \"", node.Name, "\" in \"", node.Parent.Name, "\" doesn't exist or access denied." });
        }

        return str;
    }

    /// <summary>
    /// Reads the Name attribute of this URN level and returns it if non-empty; otherwise it repeats
    /// on the parent. It returns "" once a level with no parent is reached. The result is the
    /// nearest named level walking upward, not the root.
    /// </summary>
    public static string GetTopLevelName(string urn) { ObjectUrn urn1 = new ObjectUrn(urn);

        string whereClause = urn1.GetAttribute("Name");
        if (whereClause == null) { whereClause = ""; }

        if(!(whereClause == "")) {return whereClause;} if(urn1.Parent == null){return whereClause;}

        return GetTopLevelName(urn1.Parent.ToString());

        }

    /// <summary>
    /// Tries the UserDefinedTableType name first, then the UserDefinedFunction name, and climbs to
    /// the parent URN while both are empty; returns "" at the root.
    /// </summary>
    public string GetOwnerName(string urnText) { ObjectUrn urn = new ObjectUrn(urnText);

        string str = urn.GetNameForType("UserDefinedTableType");

        if (str == null) { str = urn.GetNameForType("UserDefinedFunction"); }

        if (str == null) { str = ""; }

        if(str == "") { if(urn.Parent == null){return str;} return this.GetOwnerName(urn.Parent.ToString()); }

        return str;

    }

    /// <summary>
    /// Returns the TableViewTableTypeBase name of the URN, with null turned into "".
    /// </summary>
    public string GetUrnTypeName(string urn) { string nameForType = new ObjectUrn(urn).GetNameForType("TableViewTableTypeBase");if(nameForType == null) { nameForType = ""; return nameForType; }

        return nameForType;

    }

    /// <summary>
    /// Unlike its siblings, this passes a null from GetNameForType straight through.
    /// </summary>
    public string GetUrnNameSegment(string urn) { return new ObjectUrn(urn).GetNameForType("View"); }

    /// <summary>
    /// Returns the StoredProcedure name of the URN, with null turned into "".
    /// </summary>
    private string GetStoredProcedureName(string urn) { string nameForType = new ObjectUrn(urn).GetNameForType("StoredProcedure");if(nameForType == null) { nameForType = "";return nameForType; }
        return nameForType; }

    /// <summary>
    /// Returns the UserDefinedFunction name of the URN, with null turned into "".
    /// </summary>
    private string GetFunctionName(string urn) { string nameForType = new ObjectUrn(urn).GetNameForType("UserDefinedFunction");if(nameForType == null) { nameForType = "";return nameForType; }

        return nameForType; }

    public string GetNodeTypeName() {
        // The GetNode* methods cast currentNode.Parent to INodeContext. Parent is set by
        // AddChildNode, so until a node is added these calls fail on a null Parent.
        return this.GetStoredProcedureName(((INodeContext) currentNode.Parent).Context);
    }
    /// <summary>
    /// Returns the UserDefinedFunction name from the parent context's URN, via GetFunctionName.
    /// </summary>
    public string GetNodeParentName() {
        return this.GetFunctionName(((INodeContext) currentNode.Parent).Context);
    }
    /// <summary>
    /// Returns a name found by GetTopLevelName, not the URN text itself.
    /// </summary>
    public string GetNodeUrn() {
        return GetTopLevelName(((INodeContext) currentNode.Parent).Context);
    }
    public string GetNodeOwnerName() {
        return this.GetOwnerName(((INodeContext) currentNode.Parent).Context);
    }
    /// <summary>
    /// Only a key present in nodeTypeNames gets a lookup, so combined flags, All or unmapped
    /// members return "". For Table, the full ExplorerTableData type name is used as the type to
    /// read from the parent's URN.
    /// </summary>
    public string GetNodeNameForKind() {
        if (!nodeTypeNames.TryGetValue(currentNode.CurrentNodeTypes, out var str)) {return "";}

        var sdContext02 = new ObjectUrn(((INodeContext) currentNode.Parent).Context);
        var sdContext = sdContext02.GetNameForType(str);return sdContext;
    }
    public string GetNodeNameSegment() {
        return this.GetUrnNameSegment(((INodeContext) currentNode.Parent).Context);
    }
    public string GetNodeLocalName() {
        return this.GetUrnTypeName(((INodeContext) currentNode.Parent).Context);
    }
    /// <summary>
    /// Returns whatever SqlHelper.GetConnectionString gives for the parent's connection info, with
    /// null turned into "".
    /// </summary>
    public string GetNodeDatabaseName() { string str = SqlHelper.GetConnectionString(this.GetParentConnectionInfo()); if(str == null) { str = ""; } return str; }

    /// <summary>
    /// Returns null when there is no parent, no connection on its context, or no resolved
    /// GetObjectId method. Otherwise it takes the Copy() of the info returned for the parent. If
    /// that copy names no database, the Database name from the parent's URN is set on it when
    /// present.
    /// </summary>
    public UIConnectionInfo GetParentConnectionInfo() {

        if (currentNode.Parent == null) { return null; }

        SqlOlapConnectionInfoBase connection2 = ((INodeContext)currentNode.Parent).Connection;

        if (connection2 == null) { return null; }

        if (getObjectIdMethod == null) { return null; }

        UIConnectionInfo uiConnectionInfo2 = (getObjectIdMethod.Invoke((object)null,
          new object[1] { currentNode.Parent })
            as UIConnectionInfo).Copy();
        if (!string.IsNullOrEmpty(
            UIConnectionInfoUtil.GetDatabaseName(uiConnectionInfo2)))
            return uiConnectionInfo2;
        string str5 = new ObjectUrn(((INodeContext) currentNode.Parent).Context).GetNameForType("Database");
        if (!string.IsNullOrEmpty(str5))
            UIConnectionInfoUtil.SetDatabaseName(uiConnectionInfo2, str5);

        return uiConnectionInfo2;
        }

    /// <summary>
    /// Null node information, or an unresolved GetObjectId method, gives null; so does a result
    /// that is not a UIConnectionInfo.
    /// </summary>
    public UIConnectionInfo GetConnectionInfoFor(INodeInformation nodeInfo) {

    if(nodeInfo == null) {return null;}

        if(getObjectIdMethod == null){return null;}

        return getObjectIdMethod.Invoke((object)null, new object[1]
      {
        (object) nodeInfo
      })
        as UIConnectionInfo;
    }

    /// <summary>
    /// Parent is updated before the type filter runs, so a node that is then rejected still becomes
    /// the source for the GetNode* readers. The filter parses UrnPath only when the allowed mask is
    /// not All. A None result stops the method.
    /// </summary>
    public void AddChildNode(NodeWrapper node) {

        if(node == null) { return; }

        NodeTypes allowed = currentNode.AllowedNodeTypes;
        currentNode.Parent = node.NodeInfo;
        if(allowed != NodeTypes.All){ NodeTypes nodeType = ParseNodeType(node.UrnPath);

            if(nodeType == NodeTypes.None){ return; }
        }

        if(node.NodeInfo == null){ return; }

        // The node's menu handler must be both a HierarchyObject and an IWinformsMenuHandler, or
        // nothing is added.
        var hierarchyObject = ((IServiceProvider) node.NodeInfo).GetService(typeof (IMenuHandler)) as HierarchyObject;

        if (hierarchyObject == null) { return; }

        if (!((object) hierarchyObject is IWinformsMenuHandler)) { return; }

        Type type = ((object) hierarchyObject).GetType();

        IList children = null;
        // The m_children field is searched on the runtime type and at most two base types, three
        // levels in all; the first level that declares it ends the search.
        for (int depth = 0; depth < 3; depth++) {

            FieldInfo field = type.GetField("m_children", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);

            if (field != (FieldInfo) null) {
            // A field holding a list type other than ArrayList makes this null, and the method
            // returns below.
            children = field.GetValue((object) hierarchyObject)
                as ArrayList;

            break;

            }

            type = type.BaseType;
        }

        if(children == null){ return; }
        // Keeps currentNode a single child however many context changes reach the same node.
        if (children.Contains((object) currentNode))
            return;

        hierarchyObject.AddChild("SupportedDataSourceObject", (object) currentNode);
    }
}
