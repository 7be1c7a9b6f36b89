/*
 * Tracks the Object Explorer node the user is on and gives names and a connection string built
 * from it. The constructor fills a map from node kind to a child kind name, creates the shared
 * NodeMenuHandler, then uses reflection to subscribe to a node-change event. It subscribes through
 * ObjectExplorerSys when that type is found, and through the UI shell's HierarchyService
 * otherwise. The NodesChanged handler passes the first changed node to AttachNode, which stores it
 * as the handler's Parent and, for recognized kinds, adds the handler to the node's menu handler.
 * The GetCurrent methods and BuildConnectionString read that stored Parent, so they reflect
 * whichever node AttachNode saw last.
 */
using global::System;
using global::System.Collections;
using global::System.Collections.Generic;
using global::System.ComponentModel;
using global::System.Data.SqlClient;
using global::System.Linq;
using global::System.Reflection;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using IServiceProvider = global::System.IServiceProvider;

public class ExplorerNodeController
{
    /// <summary>
    /// Each kind is its own bit, so values can be combined; All is 16383, the fourteen bits from
    /// Server (1) to Column (8192) set together, while ParseNodeType returns only a single bit or
    /// None.
    /// </summary>
    [Flags]
    public enum NodeTypes : long
    {
        None = 0,
        Server = 1,
        Database = 2,
        Databases = 4,
        Table = 8,
        View = 16, // 0x00000010
        StoredProcedure = 32, // 0x00000020
        UDF = 64, // 0x00000040
        DatabaseRole = 128, // 0x00000080
        DatabaseUser = 256, // 0x00000100
        Tables = 512, // 0x00000200
        Views = 1024, // 0x00000400
        StoredProcedures = 2048, // 0x00000800
        Functions = 4096, // 0x00001000
        Column = 8192, // 0x00002000
        All = 16383, // 0x00003FFF
    }

    public enum SlotIndex
    {
        Value0 = 0,
        Value1 = 1,
        Value2 = 2,
        Value3 = 3,
        Value4 = 4,
        Value5 = 5,
        Value6 = 6,
        Value7 = 7,
        Value8 = 8,
        Value9 = 9,
        Value10 = 10,
        Value11 = 11,
        Value12 = 12,
        Value13 = 13,
        Value14 = 14,
        Value15 = 15,
    }

    /// <summary>
    /// Maps a node kind to the kind name that GetCurrentLabel passes to GetNameForType; kinds
    /// without an entry (None, DatabaseUser, All, combined bits) make GetCurrentLabel return "".
    /// </summary>
    private Dictionary<NodeTypes, string> m_objMailType;

    /// <summary>
    /// One handler shared by every node this class attaches to; its Parent is the node the
    /// GetCurrent methods read.
    /// </summary>
    private NodeMenuHandler m_objSqlMgmtTreeNode;

    private HostContext m_host;

    /// <summary>
    /// PropertyInfo for the event-args list, looked up on the first NodesChanged call and reused
    /// after.
    /// </summary>
    private PropertyInfo m_objNodesProperty;

    public NodeMenuHandler Node
    {
        get { return m_objSqlMgmtTreeNode; }
    }

    public ExplorerNodeController(HostContext host)
    {
        m_host = host;
        m_objMailType = new Dictionary<NodeTypes, string>();
        // Example: with a current node of kind Table, GetCurrentLabel calls
        // GetNameForType("Column") on that node's URN.
        m_objMailType[NodeTypes.Server] = "Databases";
        m_objMailType[NodeTypes.Database] = "Tables";
        m_objMailType[NodeTypes.Databases] = "Database";
        m_objMailType[NodeTypes.Table] = "Column";
        m_objMailType[NodeTypes.StoredProcedures] = "StoredProcedure";
        m_objMailType[NodeTypes.DatabaseRole] = "DatabaseUser";
        m_objMailType[NodeTypes.View] = "Column";
        m_objMailType[NodeTypes.StoredProcedure] = "Parameter";
        m_objMailType[NodeTypes.UDF] = "Parameter";
        m_objMailType[NodeTypes.Tables] = "Table";
        m_objMailType[NodeTypes.Views] = "View";
        m_objMailType[NodeTypes.Functions] = "UDF";
        m_objMailType[NodeTypes.Column] = "Prompt";
        // Init must run before GetService, because the handlers GetService hooks up reach
        // AttachNode, which writes to the handler Init creates.
        Init();
        GetService();
    }

    private void Init()
    {
        m_objSqlMgmtTreeNode = new NodeMenuHandler("");
    }

    private void GetService()
    {
        // Without the Object Explorer service no event is hooked, so AttachNode runs only when
        // called directly.
        var objObjectExplorerService = Global.ObjectExplorerService;
        if (objObjectExplorerService == null)
        {
            return;
        }
        // Assembly.Load throws when the named assembly cannot be resolved, so the fallback below
        // runs only when the assembly loads but GetType returns null.
        Type oaType = Assembly.Load("Microsoft.SqlServer.Management.UI.ObjectExplorerSys, Version=10.0.0.0, Culture=neutral, PublicKeyToken=89845dcd8080cc91").GetType("Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.ObjectExplorerSys");
        if (oaType != null)
        {
            GetObjectExplorer(oaType);
            return;
        }
        GetObjectExplorerNode();
    }

    private void GetObjectExplorer(Type oaType)
    {
        var objectExplorer = ((IServiceProvider)Global.ObjectExplorerService).GetService(oaType);
        // The handler is bound by its name string, so renaming TreeView_NodesChanged or changing
        // its parameters makes GetMethod or CreateDelegate fail; its signature must match the
        // event's handler type.
        MethodInfo method = GetType().GetMethod("TreeView_NodesChanged", BindingFlags.Instance | BindingFlags.NonPublic);
        var eventInfo = oaType.GetEvent("NodesChanged", BindingFlags.Instance | BindingFlags.Public);
        var nodesChangedEventHandler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, method);
        eventInfo.AddEventHandler(objectExplorer, nodesChangedEventHandler);
    }

    private void GetObjectExplorerNode()
    {
        Type type = Assembly.Load("Microsoft.SqlServer.Management.UI.ObjectExplorerSys, Version=10.0.0.0, Culture=neutral, PublicKeyToken=89845dcd8080cc91").GetType("Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.ObjectExplorerSys");
        // Binds the private instance method named "bcb" the same way, by name, for the
        // SelectedNodesChanged event.
        MethodInfo objSelectedNodesChangedEventHandlerMethod = GetType().GetMethod("bcb", BindingFlags.Instance | BindingFlags.NonPublic);
        object objectExplorerService = Global.ObjectExplorerService;
        (objectExplorerService as IObjectExplorerService).GetSelectedNodes(out _, out var nodeIds);
        // Walks the service's UIShell and its Components to the first component whose runtime type
        // name contains the NodeWrapper path; that component's HierarchyService raises
        // SelectedNodesChanged.
        var objSMOExplorerDocument = objectExplorerService.GetType().GetProperty("UIShell", BindingFlags.Instance | BindingFlags.Public).GetValue(objectExplorerService, null);
        var component = (objSMOExplorerDocument.GetType().GetProperty("Components", BindingFlags.Instance | BindingFlags.Public).GetValue(objSMOExplorerDocument, null) as ComponentCollection).OfType<Component>()
            .Where(item => item.GetType().FullName.Contains("ObjectExplorer.VsIntegration__FS.ObjectExplorer.PublicVsIntegration__FS.NodeWrapper")).FirstOrDefault();
        // GetService calls this without a catch, so an absent wrapper makes the constructor throw.
        if (component == null)
        {
            throw new Exception("SSMSObjectExplorer found but RootNode wrapper not found!");
        }
        var model = component.GetType().GetProperty("HierarchyService", BindingFlags.Instance | BindingFlags.Public).GetValue(component, null);
        var eventInfo = model.GetType().GetEvent("SelectedNodesChanged", BindingFlags.Instance | BindingFlags.Public);
        var objSelectedNodesChangedEventHandler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, objSelectedNodesChangedEventHandlerMethod);
        eventInfo.AddEventHandler(model, objSelectedNodesChangedEventHandler);
    }

    private void TreeView_NodesChanged(object objObjectExplorerService, NodesChangedEventArgs flowElementSelectionChangedEventArgs)
    {
        if (flowElementSelectionChangedEventArgs == null)
        {
            return;
        }
        if (m_objNodesProperty == null)
        {
            m_objNodesProperty = flowElementSelectionChangedEventArgs.GetType().GetProperty("MarkedDocumentIndex", BindingFlags.Instance | BindingFlags.Public);
        }
        IList list = m_objNodesProperty.GetValue(flowElementSelectionChangedEventArgs, null) as IList;
        // Only the first entry of the list is attached; any further entries are ignored.
        if (list.Count > 0)
        {
            AttachNode(new ChildNodeInfo(list[0] as INodeInformation));
        }
    }

    public static NodeTypes ParseNodeType(string tagName)
    {
        // Lowercasing makes the match case-insensitive, so "Table" and "TABLE" both give Table;
        // the string must not be null, and any other text, such as "Columns", gives None.
        string skipHeader = tagName.ToLower();
        if (skipHeader == "server")
        {
            return NodeTypes.Server;
        }
        if (skipHeader == "database")
        {
            return NodeTypes.Database;
        }
        if (skipHeader == "databases")
        {
            return NodeTypes.Databases;
        }
        if (skipHeader == "table")
        {
            return NodeTypes.Table;
        }
        if (skipHeader == "view")
        {
            return NodeTypes.View;
        }
        if (skipHeader == "storedprocedure")
        {
            return NodeTypes.StoredProcedure;
        }
        if (skipHeader == "udf")
        {
            return NodeTypes.UDF;
        }
        if (skipHeader == "databaserole")
        {
            return NodeTypes.DatabaseRole;
        }
        if (skipHeader == "databaseuser")
        {
            return NodeTypes.DatabaseUser;
        }
        if (skipHeader == "tables")
        {
            return NodeTypes.Tables;
        }
        if (skipHeader == "views")
        {
            return NodeTypes.Views;
        }
        if (skipHeader == "storedprocedures")
        {
            return NodeTypes.StoredProcedures;
        }
        if (skipHeader == "functions")
        {
            return NodeTypes.Functions;
        }
        if (skipHeader == "column")
        {
            return NodeTypes.Column;
        }
        return NodeTypes.None;
    }

    public string GetNameAttribute(string tagName)
    {
        // When this level has no Name attribute or an empty one and a parent exists, the method
        // recurses on the parent's string form. It returns the nearest non-empty Name at or above
        // the given level, or "" at the root.
        var urn = new UrnHelper(tagName);
        string attribute = urn.GetAttribute("Name");
        if (attribute == null)
        {
            attribute = "";
        }
        string text = attribute;
        if (!(text == "") || urn.Parent == null)
        {
            return text;
        }
        return GetNameAttribute(urn.Parent.ToString());
    }

    public string GetTypeName(string urnString)
    {
        var urn = new UrnHelper(urnString);
        // Gives the Database name, falling back to DatabaseOptions, and walks up parent levels
        // like GetNameAttribute while the result is empty.
        string text = urn.GetNameForType("Database");
        if (text == null)
        {
            text = urn.GetNameForType("DatabaseOptions");
        }
        if (text == null)
        {
            text = "";
        }
        string text2 = text;
        if (!(text2 == "") || urn.Parent == null)
        {
            return text2;
        }
        return GetTypeName(urn.Parent.ToString());
    }

    public string GetSchemaName(string urnString)
    {
        // Gives the URN's Server name, or "" when GetNameForType returns null.
        string nameForType = new UrnHelper(urnString).GetNameForType("Server") ?? "";
        return nameForType;
    }

    public string GetOwnerName(string tagName)
    {
        // Gives the Table name with no null fallback, unlike GetSchemaName.
        return new UrnHelper(tagName).GetNameForType("Table");
    }

    public string GetCurrentName()
    {
        // These read the Context of the node last stored by AttachNode; unlike
        // BuildConnectionString, they do not check that Parent is set.
        return GetNameAttribute(m_objSqlMgmtTreeNode.Parent.Context);
    }

    public string GetCurrentTypeName()
    {
        return GetTypeName(m_objSqlMgmtTreeNode.Parent.Context);
    }

    public string GetCurrentLabel()
    {
        // Example: kind Views looks up the View part of the URN, while kind DatabaseUser has no
        // entry and gives "".
        if (!m_objMailType.TryGetValue(m_objSqlMgmtTreeNode.CurrentNodeType, out string skipHeader))
        {
            return "";
        }
        return new UrnHelper(m_objSqlMgmtTreeNode.Parent.Context).GetNameForType(skipHeader);
    }

    public string GetCurrentOwner()
    {
        return GetOwnerName(m_objSqlMgmtTreeNode.Parent.Context);
    }

    public string GetCurrentSchema()
    {
        return GetSchemaName(m_objSqlMgmtTreeNode.Parent.Context);
    }

    /// <summary>
    /// Returns an empty string when no node or connection is known; otherwise MARS is appended, and
    /// an Initial Catalog is added only when GetCurrentTypeName is non-empty.
    /// </summary>
    public string BuildConnectionString()
    {
        INodeInformation parent = m_objSqlMgmtTreeNode.Parent;
        if (parent == null || parent.Connection == null)
        {
            return "";
        }
        // Example: "Data Source=srv;Integrated Security=True" with database Sales becomes the same
        // string plus "; MultipleActiveResultSets=True; Initial Catalog = Sales;", with
        // GetCurrentTypeName walking the URN twice.
        string text = parent.Connection.ConnectionString + "; MultipleActiveResultSets=True";
        if (!string.IsNullOrEmpty(GetCurrentTypeName()))
        {
            return text + "; Initial Catalog = " + GetCurrentTypeName() + ";";
        }
        return text;
    }

    public SqlConnection CreateConnection()
    {
        try
        {
            // The SqlConnection constructor parses the string and throws on a malformed one; that
            // error is logged and null returned, so callers must check for null, and the
            // connection is not opened here.
            return new SqlConnection(BuildConnectionString());
        }
        catch (Exception ex)
        {
            TraceLogger.LogException("Error creating connection string", ex.Message, ex);
            return null;
        }
    }

    public void AttachNode(ChildNodeInfo sourceTreeNode)
    {
        if (sourceTreeNode == null)
        {
            return;
        }
        // Parent is stored before the kind check, so even an unrecognized node becomes current;
        // only recognized kinds with a node go on to menu attachment.
        NodeTypes nodeType = ParseNodeType(sourceTreeNode.LogName);
        m_objSqlMgmtTreeNode.Parent = sourceTreeNode.Node;
        if (nodeType == NodeTypes.None)
        {
            return;
        }
        if (sourceTreeNode.Node == null)
        {
            return;
        }
        // Continues only when the node's menu handler is a HierarchyObject that also implements
        // IWinformsMenuHandler.
        var menuHandler = ((IServiceProvider)sourceTreeNode.Node).GetService(typeof(IMenuHandler)) as HierarchyObject;
        if (menuHandler == null || !(menuHandler is IWinformsMenuHandler))
        {
            return;
        }
        Type type = menuHandler.GetType();
        ArrayList arrayList = null;
        // DeclaredOnly makes each pass check one type before moving to its base, covering the
        // runtime type and up to three ancestors.
        for (int i = 0; i < 4; i++)
        {
            var fieldInfo = type.GetField("m_managedServices", BindingFlags.DeclaredOnly | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.GetField);
            if (fieldInfo != null)
            {
                arrayList = fieldInfo.GetValue(menuHandler) as ArrayList;
                break;
            }
            type = type.BaseType;
        }
        // Nothing is added when the field was not found within four levels or its list already
        // contains the shared handler.
        if (arrayList != null && !arrayList.Contains(m_objSqlMgmtTreeNode))
        {
            menuHandler.AddChild("", m_objSqlMgmtTreeNode);
        }
    }
}
