/*
 * Connects an add-in to the Object Explorer of SQL Server Management Studio, mostly through
 * reflection on types in the assembly that holds SupportedServerCollection. The constructor looks
 * up the reflected members and fills the node-type map. It then subscribes to the explorer's
 * context changes and hooks the tree's node-changed event. When the context changes, AttachNode
 * makes the first changed node the Parent of a single shared menu node, and may add that menu node
 * to the node's menu handler. The many getters read names from the URN in that Parent's context.
 * Tree selection events go to registered handlers in the order they were added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

public class ObjectExplorerBridge
{
    /// <summary>
    /// Prefix put in front of each type name that the constructor resolves in the SSMS assembly. It
    /// is read once, when the class is first used.
    /// </summary>
    public static string ServiceNamespace = EmbeddedResourceLoader.GetDataValue(7598);

    /// <summary>
    /// Static, so every construction overwrites it and all instances share the last value.
    /// </summary>
    public static PropertyInfo ServerInfoProperty;

    /// <summary>
    /// Set by FirstOrDefault, so it is null when no accessor has the looked-up name; like
    /// ServerInfoProperty, each new instance replaces it.
    /// </summary>
    public static PropertyAccessor ExplorerService;

    /// <summary>
    /// Cache behind ExplorerTree; it stays null until a lookup succeeds.
    /// </summary>
    private TreeView oExplorer;

    /// <summary>
    /// Maps a node type to the type name that GetNodeTypeName passes to ObjectUrn.GetNameForType; a
    /// type with no entry makes that method return "".
    /// </summary>
    private Dictionary<NodeTypes, string> dNodeDefs;

    /// <summary>
    /// The one menu node this bridge owns; AttachNode reassigns its Parent on every context change
    /// instead of making new nodes.
    /// </summary>
    private ExplorerMenuNode m_oCurrentNode;

    private VsAddIn2 m_oAddIn;

    /// <summary>
    /// The three reflected methods below are static and are invoked with a null target.
    /// </summary>
    private MethodInfo dGetItsUiConnMethod;

    private MethodInfo dGetNodeFromItemMethod;

    private MethodInfo dGetItsNodeMethod;

    private EventInfo OeNodeChangedEvent;

    /// <summary>
    /// Created in SetupMenueClickEvent, so AddHandler, RemoveHandler and InvokeHandlers rely on the
    /// constructor having got that far.
    /// </summary>
    private List<SelectionChangedHandler> dHandlers;

    public ObjectExplorerBridge(VsAddIn2 a_oAddIn)
    {
        // The assembly is found through a type it is known to contain, so no file path or assembly
        // name is needed.
        Assembly ssmsLibAssembly = Assembly.GetAssembly(typeof(SupportedServerCollection));
        dGetItsUiConnMethod = ssmsLibAssembly.GetType(ServiceNamespace + EmbeddedResourceLoader.GetDataValue(5979)).GetMethod(EmbeddedResourceLoader.GetDataValue(5969), (BindingFlags)IntConstants.Get(125));
        PropertyAccessor[] accessors = PropertyAccessor.GetAccessors(ssmsLibAssembly.GetType(ServiceNamespace + EmbeddedResourceLoader.GetDataValue(4274)));
        // Several accessors could share a name; only the first match is kept.
        ExplorerService = accessors.Where(accessor => accessor.Name == EmbeddedResourceLoader.GetDataValue(7662)).FirstOrDefault();
        dGetNodeFromItemMethod = ssmsLibAssembly.GetType(ServiceNamespace + EmbeddedResourceLoader.GetDataValue(4526)).GetMethod(EmbeddedResourceLoader.GetDataValue(4536), (BindingFlags)IntConstants.Get(125));
        dGetItsNodeMethod = ssmsLibAssembly.GetType(ServiceNamespace + EmbeddedResourceLoader.GetDataValue(4326)).GetMethod(EmbeddedResourceLoader.GetDataValue(4347), (BindingFlags)IntConstants.Get(125));
        ServerInfoProperty = ssmsLibAssembly.GetType(ServiceNamespace + EmbeddedResourceLoader.GetDataValue(4215)).GetProperty(EmbeddedResourceLoader.GetDataValue(4165), (BindingFlags)IntConstants.Get(25));

        m_oAddIn = a_oAddIn;

        // Assignment uses the indexer, so a key that occurs twice overwrites the earlier value
        // instead of throwing.
        dNodeDefs = new Dictionary<NodeTypes, string>();
        dNodeDefs[NodeTypes.Server] = EmbeddedResourceLoader.GetDataValue(4116);
        dNodeDefs[NodeTypes.Database] = EmbeddedResourceLoader.GetDataValue(4152);
        dNodeDefs[NodeTypes.Databases] = EmbeddedResourceLoader.GetDataValue(4134);
        dNodeDefs[NodeTypes.Table] = EmbeddedResourceLoader.GetDataValue(4248);
        dNodeDefs[(NodeTypes)IntConstants.Get(40)] = EmbeddedResourceLoader.GetDataValue(4290);
        dNodeDefs[(NodeTypes)IntConstants.Get(7)] = EmbeddedResourceLoader.GetDataValue(4205);
        dNodeDefs[(NodeTypes)IntConstants.Get(175)] = EmbeddedResourceLoader.GetDataValue(4292);
        dNodeDefs[(NodeTypes)IntConstants.Get(46)] = EmbeddedResourceLoader.GetDataValue(4246);
        dNodeDefs[(NodeTypes)IntConstants.Get(181)] = EmbeddedResourceLoader.GetDataValue(4191);
        dNodeDefs[(NodeTypes)IntConstants.Get(61)] = EmbeddedResourceLoader.GetDataValue(4147);
        dNodeDefs[(NodeTypes)IntConstants.Get(182)] = EmbeddedResourceLoader.GetDataValue(4139);
        dNodeDefs[(NodeTypes)IntConstants.Get(39)] = EmbeddedResourceLoader.GetDataValue(4140);
        dNodeDefs[(NodeTypes)IntConstants.Get(174)] = EmbeddedResourceLoader.GetDataValue(4127);
        dNodeDefs[(NodeTypes)IntConstants.Get(41)] = EmbeddedResourceLoader.GetDataValue(4200);

        m_oCurrentNode = new ExplorerMenuNode(EmbeddedResourceLoader.GetDataValue(4315), NodeTypes.All);

        // SubscribeToOe throws when no context service is found, and then SetupExplorerEvents
        // never runs and dHandlers stays null. Keep this order in mind if you change it.
        SubscribeToOe();
        SetupExplorerEvents();
    }

    public ExplorerMenuNode CurrentNode
    {
        get { return m_oCurrentNode; }
    }

    public TreeView ExplorerTree
    {
        get
        {
            // Only a non-null result is cached, so a failed lookup is tried again on the next
            // access.
            if (oExplorer != null) return oExplorer;

            PropertyInfo pi = typeof(Microsoft.SqlServer.Management.SqlStudio.Explorer.ObjectExplorerService).GetProperty(EmbeddedResourceLoader.GetDataValue(4507), (BindingFlags)IntConstants.Get(183));
            // Yields null when the property is missing or its value is not a TreeView; callers
            // such as SetupMenueClickEvent dereference the result directly.
            oExplorer = (pi != null ? pi.GetValue(VsServices.ObjectExplorerService, null) : null) as TreeView;
            return oExplorer;
        }
    }

    private void SetupExplorerEvents()
    {
        SetupMenueClickEvent();
    }

    private void SetupMenueClickEvent()
    {
        // Created before the event lookup, so handlers can still be registered when the event is
        // missing, even though nothing will then raise them.
        dHandlers = new List<SelectionChangedHandler>();
        OeNodeChangedEvent = ExplorerTree.GetType().GetEvent(EmbeddedResourceLoader.GetDataValue(4502), (BindingFlags)IntConstants.Get(14));

        // Without the event no handler is attached, and InvokeHandlers only runs if someone calls
        // it directly.
        if (OeNodeChangedEvent == null) return;
        // Builds a lambda (object, TreeViewEventArgs) that calls OeNodeChangedEventHandler on this
        // instance. The MethodInfo that ExpressionHelper takes from it is then bound with the
        // event's own delegate type, so that type need not be known at compile time.
        ParameterExpression @event = Expression.Parameter(typeof(object), EmbeddedResourceLoader.GetDataValue(4576)),
          e = Expression.Parameter(typeof(TreeViewEventArgs), EmbeddedResourceLoader.GetDataValue(4601));
        MethodInfo handlerMethod = typeof(ObjectExplorerBridge).GetMethod("OeNodeChangedEventHandler", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(object), typeof(TreeViewEventArgs) }, null);
        MethodCallExpression call = Expression.Call(Expression.Constant(this, typeof(ObjectExplorerBridge)), handlerMethod, @event, e);
        MethodInfo mi = ExpressionHelper.GetMethod<object, TreeViewEventArgs>(Expression.Lambda<Action<object, TreeViewEventArgs>>(call, @event, e));
        // CreateDelegate throws if the method's signature does not fit the event's handler type,
        // and the constructor then fails.
        Delegate handler = Delegate.CreateDelegate(OeNodeChangedEvent.EventHandlerType, this, mi);
        OeNodeChangedEvent.AddEventHandler(ExplorerTree, handler);
    }

    /// <summary>
    /// Receives the tree's node-changed event and passes sender and arguments through unchanged.
    /// </summary>
    private void OeNodeChangedEventHandler(object o, TreeViewEventArgs e)
    {
        InvokeHandlers(o, e);
    }

    /// <summary>
    /// Null is ignored. Contains uses delegate equality (same target and method), so adding the
    /// same handler twice leaves one entry.
    /// </summary>
    public void AddHandler(SelectionChangedHandler a_oHandler)
    {
        if (a_oHandler == null) return;
        if (!dHandlers.Contains(a_oHandler))
        {
            dHandlers.Add(a_oHandler);
        }
    }

    /// <summary>
    /// Removing a handler that was never added does nothing, because List.Remove just returns
    /// false.
    /// </summary>
    public void RemoveHandler(SelectionChangedHandler a_oHandler)
    {
        dHandlers.Remove(a_oHandler);
    }

    /// <summary>
    /// Count is read again on every pass, so a handler added by another handler during the loop is
    /// called in the same round. An exception in one handler stops the ones after it.
    /// </summary>
    public void InvokeHandlers(object sender, TreeViewEventArgs e)
    {
        for (int i = 0; i < dHandlers.Count; i++)
        {
            SelectionChangedHandler handler = dHandlers[i];
            handler(sender, e);
        }
    }

    /// <summary>
    /// Asks the tree twice whether a node exists for the connection: first for the core info built
    /// with true, then for the one built with false. For example, a match on the first query gives
    /// true with withDb true; a match only on the second gives true with withDb false; no match
    /// gives false and false.
    /// </summary>
    public bool CheckIfAlreadyConnected(UIConnectionInfo uiConn, out bool withDb)
    {
        SqlOlapConnectionInfoBase connInfo = UIConnectionInfoUtil.GetCoreConnectionInfo(uiConn, true);
        SqlOlapConnectionInfoBase connInfoBase = UIConnectionInfoUtil.GetCoreConnectionInfo(uiConn, false);

        var tree = ExplorerTree;
        MethodInfo findNodeForConnectionInfoBase = tree.GetType().GetMethod(EmbeddedResourceLoader.GetDataValue(4603), (BindingFlags)IntConstants.Get(14));
        // Convert.ToBoolean turns a null return into false, so a method that returns nothing
        // counts as "not connected".
        bool res1 = Convert.ToBoolean(findNodeForConnectionInfoBase.Invoke(tree, new object[] { connInfo }));

        if (res1)
        {
            withDb = true;
            return true;
        }
        else
        {
            bool res2 = Convert.ToBoolean(findNodeForConnectionInfoBase.Invoke(tree, new object[] { connInfoBase }));
            if (res2)
            {
                withDb = false;
                return true;
            }
        }

        withDb = false;
        return false;
    }

    /// <summary>
    /// withDb picks which core connection info is built, the same choice that
    /// CheckIfAlreadyConnected reports. An empty string is passed as the second argument. The `as`
    /// cast gives null when the result is not an IExplorerHierarchy.
    /// </summary>
    public IExplorerHierarchy GetHierarchy(UIConnectionInfo uiConn, bool withDb)
    {
        SqlOlapConnectionInfoBase connInfo = UIConnectionInfoUtil.GetCoreConnectionInfo(uiConn, withDb);
        TreeView explorer = ExplorerTree;
        var createHierarchyMethod = explorer.GetType().GetMethod(EmbeddedResourceLoader.GetDataValue(4547), (BindingFlags)IntConstants.Get(14));
        return createHierarchyMethod.Invoke(explorer, new object[] { connInfo, "" }) as IExplorerHierarchy;
    }

    /// <summary>
    /// Two reflected steps: node information to its node, then that node to its TreeNode. The
    /// result is null when the final object is not a TreeNode.
    /// </summary>
    public TreeNode FindTreeNode(INodeInformation a_oItem)
    {
        if (a_oItem == null)
            return null;

        object node = dGetItsNodeMethod.Invoke(null, new object[] { a_oItem });
        return dGetNodeFromItemMethod.Invoke(null, new object[] { node }) as TreeNode;
    }

    private void SubscribeToOe()
    {
        IObjectExplorerService rawOe = VsServices.ObjectExplorerService;
        // Without the service there is nothing to subscribe to, and construction goes on quietly.
        if (rawOe == null) return;

        var oes = VsServices.ObjectExplorerService as Microsoft.SqlServer.Management.SqlStudio.Explorer.ObjectExplorerService;
        int index;
        INodeInformation[] nodes;
        oes.GetSelectedNodes(out index, out nodes);

        Microsoft.SqlServer.Management.SqlStudio.Explorer.ContextService cts = null;
        // Scans the components of the service's container and uses the first ContextService it
        // finds.
        foreach (Component c in ((Component)oes).Container.Components)
        {
            if (c is Microsoft.SqlServer.Management.SqlStudio.Explorer.ContextService)
            {
                cts = c as Microsoft.SqlServer.Management.SqlStudio.Explorer.ContextService;
                break;
            }
        }

        if (cts == null)
        {
            throw new Exception(EmbeddedResourceLoader.GetDataValue(4566));
        }

        // From here on, every context change reaches ObjectExplorerContext_CurrentContextChanged,
        // which calls AttachNode.
        cts.ObjectExplorerContext.CurrentContextChanged += new NodesChangedEventHandler(ObjectExplorerContext_CurrentContextChanged);
    }

    private void ObjectExplorerContext_CurrentContextChanged(object sender, NodesChangedEventArgs e)
    {
        IList<INavigationContext> nodes = e.ChangedNodes;
        // An empty change list is ignored. Otherwise only the first changed node is attached and
        // any others are dropped.
        if (nodes.Count <= 0) return;

        AttachNode(new ExplorerNode(nodes[0]));
    }

    public static NodeTypes ParseNodeType(string sNodeName)
    {
        // The name is lower-cased and compared in order, so the first matching string wins.
        // Unmatched names give NodeTypes.None, and a null name throws.
        string sNodeNameLower = sNodeName.ToLower();
        if (sNodeNameLower == EmbeddedResourceLoader.GetDataValue(4360)) return NodeTypes.Server;
        if (sNodeNameLower == EmbeddedResourceLoader.GetDataValue(4353)) return NodeTypes.Databases;
        if (sNodeNameLower == EmbeddedResourceLoader.GetDataValue(4462)) return (NodeTypes)IntConstants.Get(184);
        if (sNodeNameLower == EmbeddedResourceLoader.GetDataValue(4429)) return NodeTypes.Database;
        if (sNodeNameLower == EmbeddedResourceLoader.GetDataValue(4445)) return (NodeTypes)IntConstants.Get(40);
        if (sNodeNameLower == EmbeddedResourceLoader.GetDataValue(4796)) return NodeTypes.Table;
        if (sNodeNameLower == EmbeddedResourceLoader.GetDataValue(4746)) return (NodeTypes)IntConstants.Get(174);
        if (sNodeNameLower == EmbeddedResourceLoader.GetDataValue(4841)) return (NodeTypes)IntConstants.Get(175);
        if (sNodeNameLower == EmbeddedResourceLoader.GetDataValue(4813)) return (NodeTypes)IntConstants.Get(7);
        if (sNodeNameLower == EmbeddedResourceLoader.GetDataValue(4824)) return (NodeTypes)IntConstants.Get(164);
        if (sNodeNameLower == EmbeddedResourceLoader.GetDataValue(4663)) return (NodeTypes)IntConstants.Get(61);
        if (sNodeNameLower == EmbeddedResourceLoader.GetDataValue(4627)) return (NodeTypes)IntConstants.Get(181);
        if (sNodeNameLower == EmbeddedResourceLoader.GetDataValue(4680)) return (NodeTypes)IntConstants.Get(46);
        if (sNodeNameLower == EmbeddedResourceLoader.GetDataValue(5032)) return (NodeTypes)IntConstants.Get(39);
        if (sNodeNameLower == EmbeddedResourceLoader.GetDataValue(5047)) return (NodeTypes)IntConstants.Get(182);
        if (sNodeNameLower == EmbeddedResourceLoader.GetDataValue(4994)) return (NodeTypes)IntConstants.Get(41);

        return NodeTypes.None;
    }

    /// <summary>
    /// Checks run in a fixed order and the first hit decides. Key {1} is tested first. Key {2} is
    /// classified by its Parent's keys. Any other node is classified by its own keys. The same
    /// fallback string is returned for a null node, for a {2} node whose parent matches nothing,
    /// and for a node that matches nothing.
    /// </summary>
    public string GetObjectTypeName(ResourceNode a_oNode)
    {
        if (a_oNode == null)
            return EmbeddedResourceLoader.GetDataValue(5114);

        if (a_oNode.HasKey(new byte[] { 1 }))
            return EmbeddedResourceLoader.GetDataValue(5069);

        // A node with key {2} needs a non-null Parent, because Parent.HasKey is called without a
        // check.
        if (a_oNode.HasKey(new byte[] { 2 }))
        {
            if (a_oNode.Parent.HasKey(new byte[] { (byte)IntConstants.Get(185) }))
                return EmbeddedResourceLoader.GetDataValue(5066);
            if (a_oNode.Parent.HasKey(new byte[] { (byte)IntConstants.Get(186) }))
                return EmbeddedResourceLoader.GetDataValue(5081);
            if (a_oNode.Parent.HasKey(new byte[] { (byte)IntConstants.Get(68), (byte)IntConstants.Get(87) }))
                return EmbeddedResourceLoader.GetDataValue(4909);
            return EmbeddedResourceLoader.GetDataValue(5114);
        }

        if (a_oNode.HasKey(new byte[] { (byte)IntConstants.Get(185) }))
            return EmbeddedResourceLoader.GetDataValue(4918);
        if (a_oNode.HasKey(new byte[] { (byte)IntConstants.Get(186) }))
            return EmbeddedResourceLoader.GetDataValue(4876);
        if (a_oNode.HasKey(new byte[] { (byte)IntConstants.Get(97) }))
            return EmbeddedResourceLoader.GetDataValue(4875);
        if (a_oNode.HasKey(new byte[] { (byte)IntConstants.Get(90), (byte)IntConstants.Get(87) })
            || a_oNode.HasKey(new byte[] { (byte)IntConstants.Get(87), (byte)IntConstants.Get(94) })
            || a_oNode.HasKey(new byte[] { (byte)IntConstants.Get(68), (byte)IntConstants.Get(87) }))
            return EmbeddedResourceLoader.GetDataValue(4891);
        if (a_oNode.HasKey(new byte[] { (byte)IntConstants.Get(107), (byte)IntConstants.Get(94) }))
            return EmbeddedResourceLoader.GetDataValue(4967);

        return EmbeddedResourceLoader.GetDataValue(5114);
    }

    /// <summary>
    /// sName is inserted unchanged between a fixed prefix and suffix.
    /// </summary>
    public string QuoteName(string sName)
    {
        return EmbeddedResourceLoader.GetDataValue(4991) + sName + EmbeddedResourceLoader.GetDataValue(4940);
    }

    /// <summary>
    /// Builds a base string from sFirst and sSecond and then adds a part chosen by the node's keys,
    /// in the same order as GetObjectTypeName. A null node, or a node that matches no key, returns
    /// only the base string.
    /// </summary>
    public string BuildQualifiedName(string sFirst, string sSecond, ResourceNode a_oNode)
    {
        string name = string.Concat(EmbeddedResourceLoader.GetDataValue(4937), sFirst, EmbeddedResourceLoader.GetDataValue(4958), sSecond, EmbeddedResourceLoader.GetDataValue(7338));
        if (a_oNode == null)
            return name;

        if (a_oNode.HasKey(new byte[] { 1 }))
            return string.Concat(name, EmbeddedResourceLoader.GetDataValue(7335), a_oNode.Name, EmbeddedResourceLoader.GetDataValue(7338));

        // For a {2} node the grandparent's name is used, so Parent and Parent.Parent must both
        // exist. If the parent matches none of the three keys, control leaves this branch and only
        // the base string is returned.
        if (a_oNode.HasKey(new byte[] { 2 }))
        {
            if (a_oNode.Parent.HasKey(new byte[] { (byte)IntConstants.Get(185) }))
                return string.Concat(name, EmbeddedResourceLoader.GetDataValue(7351), a_oNode.Parent.Name, EmbeddedResourceLoader.GetDataValue(7300), a_oNode.Parent.Parent.Name, EmbeddedResourceLoader.GetDataValue(7316), a_oNode.Name, EmbeddedResourceLoader.GetDataValue(7338));
            if (a_oNode.Parent.HasKey(new byte[] { (byte)IntConstants.Get(186) }))
                return string.Concat(name, EmbeddedResourceLoader.GetDataValue(7398), a_oNode.Parent.Name, EmbeddedResourceLoader.GetDataValue(7300), a_oNode.Parent.Parent.Name, EmbeddedResourceLoader.GetDataValue(7316), a_oNode.Name, EmbeddedResourceLoader.GetDataValue(7338));
            if (a_oNode.Parent.HasKey(new byte[] { (byte)IntConstants.Get(68), (byte)IntConstants.Get(87) }))
                return string.Concat(name, EmbeddedResourceLoader.GetDataValue(7412), a_oNode.Parent.Name, EmbeddedResourceLoader.GetDataValue(7300), a_oNode.Parent.Parent.Name, EmbeddedResourceLoader.GetDataValue(7316), a_oNode.Name, EmbeddedResourceLoader.GetDataValue(7338));
        }
        else
        {
            // In this branch the node's own name comes first, followed by its Parent's name.
            if (a_oNode.HasKey(new byte[] { (byte)IntConstants.Get(185) }))
                return string.Concat(name, EmbeddedResourceLoader.GetDataValue(7351), a_oNode.Name, EmbeddedResourceLoader.GetDataValue(7300), a_oNode.Parent.Name, EmbeddedResourceLoader.GetDataValue(7338));
            if (a_oNode.HasKey(new byte[] { (byte)IntConstants.Get(186) }))
                return string.Concat(name, EmbeddedResourceLoader.GetDataValue(7398), a_oNode.Name, EmbeddedResourceLoader.GetDataValue(7300), a_oNode.Parent.Name, EmbeddedResourceLoader.GetDataValue(7338));
            if (a_oNode.HasKey(new byte[] { (byte)IntConstants.Get(97) }))
                return string.Concat(name, EmbeddedResourceLoader.GetDataValue(7387), a_oNode.Name, EmbeddedResourceLoader.GetDataValue(7300), a_oNode.Parent.Name, EmbeddedResourceLoader.GetDataValue(7338));
            if (a_oNode.HasKey(new byte[] { (byte)IntConstants.Get(90), (byte)IntConstants.Get(87) })
                || a_oNode.HasKey(new byte[] { (byte)IntConstants.Get(87), (byte)IntConstants.Get(94) })
                || a_oNode.HasKey(new byte[] { (byte)IntConstants.Get(68), (byte)IntConstants.Get(87) }))
                return string.Concat(name, EmbeddedResourceLoader.GetDataValue(7412), a_oNode.Name, EmbeddedResourceLoader.GetDataValue(7300), a_oNode.Parent.Name, EmbeddedResourceLoader.GetDataValue(7338));
            if (a_oNode.HasKey(new byte[] { (byte)IntConstants.Get(107), (byte)IntConstants.Get(94) }))
                return string.Concat(name, EmbeddedResourceLoader.GetDataValue(7202), a_oNode.Name, EmbeddedResourceLoader.GetDataValue(7300), a_oNode.Parent.Name, EmbeddedResourceLoader.GetDataValue(7338));
        }

        return name;
    }

    /// <summary>
    /// Walks up the URN until it finds a non-empty attribute. A null attribute is treated as "". At
    /// the root it returns "", so the recursion ends after at most one call per URN level.
    /// </summary>
    public static string GetAttributeOrParent(string sUrn)
    {
        var urn = new ObjectUrn(sUrn);
        string name = urn.GetAttribute(EmbeddedResourceLoader.GetDataValue(7181));
        if (name == null) name = "";
        if (name == "" && urn.Parent != null)
            return GetAttributeOrParent(urn.Parent.ToString());

        return name;
    }

    public string GetTypeNameOrParent(string sUrn)
    {
        var urn = new ObjectUrn(sUrn);
        // The second type name is only tried when the first gives null. The recursion then climbs
        // parents as in GetAttributeOrParent.
        string name = urn.GetNameForType(EmbeddedResourceLoader.GetDataValue(7178));
        if (name == null)
            name = urn.GetNameForType(EmbeddedResourceLoader.GetDataValue(7168));

        if (name == null)
            name = "";

        if (name == "")
        {
            if (urn.Parent != null)
                return GetTypeNameOrParent(urn.Parent.ToString());
        }
        return name;
    }

    public string GetSchemaName(string sUrn)
    {
        // Null is turned into "", so callers always get a string.
        string name = new ObjectUrn(sUrn).GetNameForType(EmbeddedResourceLoader.GetDataValue(7199));
        if (name == null) name = "";
        return name;
    }

    /// <summary>
    /// Unlike the other URN getters, this returns GetNameForType's result as it is, null included.
    /// </summary>
    public string GetNameFromUrn(string sUrn)
    {
        return new ObjectUrn(sUrn).GetNameForType(EmbeddedResourceLoader.GetDataValue(7190));
    }

    private string GetDatabaseNameFromUrn(string sUrn)
    {
        string name = new ObjectUrn(sUrn).GetNameForType(EmbeddedResourceLoader.GetDataValue(7279));
        if (name == null) name = "";
        return name;
    }

    private string GetSchemaNameFromUrn(string sUrn)
    {
        string name = new ObjectUrn(sUrn).GetNameForType(EmbeddedResourceLoader.GetDataValue(7266));
        if (name == null) name = "";
        return name;
    }

    /// <summary>
    /// This and the Parent getters below cast the menu node's Parent to INodeContext and read
    /// Context without a null check. Unlike GetConnectionInfo, they should only be called after
    /// AttachNode has set a Parent.
    /// </summary>
    public string GetParentDatabaseName()
    {
        return GetDatabaseNameFromUrn(((INodeContext)m_oCurrentNode.Parent).Context);
    }

    public string GetParentSchemaName()
    {
        return GetSchemaNameFromUrn(((INodeContext)m_oCurrentNode.Parent).Context);
    }

    public string GetParentAttributeName()
    {
        return GetAttributeOrParent(((INodeContext)m_oCurrentNode.Parent).Context);
    }

    public string GetParentTypeName()
    {
        return GetTypeNameOrParent(((INodeContext)m_oCurrentNode.Parent).Context);
    }

    public string GetNodeTypeName()
    {
        // A node type with no entry in dNodeDefs returns "" without touching the URN. A mapped
        // type can still return null from GetNameForType.
        if (!dNodeDefs.TryGetValue(m_oCurrentNode.CurrentNodeType, out string s))
            return "";
        return new ObjectUrn(((INodeContext)m_oCurrentNode.Parent).Context).GetNameForType(s);
    }

    public string GetParentName()
    {
        return GetNameFromUrn(((INodeContext)m_oCurrentNode.Parent).Context);
    }

    public string GetParentSchema()
    {
        return GetSchemaName(((INodeContext)m_oCurrentNode.Parent).Context);
    }

    /// <summary>
    /// A missing connection or database name gives "", never null.
    /// </summary>
    public string GetSelectedDatabaseName()
    {
        UIConnectionInfo uiConn = GetConnectionInfo();
        string name = uiConn != null ? UIConnectionInfoUtil.GetDatabaseName(uiConn) : null;
        if (name == null) name = "";
        return name;
    }

    public UIConnectionInfo GetConnectionInfo()
    {
        // Each of the three checks below returns null early: no Parent, no connection on it, or
        // the reflected method was not resolved.
        if (m_oCurrentNode.Parent == null)
            return null;

        SqlOlapConnectionInfoBase coreConnInfo = ((INodeContext)m_oCurrentNode.Parent).Connection;
        if (coreConnInfo == null)
            return null;
        if (dGetItsUiConnMethod == null)
            return null;

        // The `as` cast is followed directly by Copy, so a result that is not a UIConnectionInfo
        // throws here rather than returning null.
        UIConnectionInfo uiConn = (dGetItsUiConnMethod.Invoke(null, new object[] { m_oCurrentNode.Parent }) as UIConnectionInfo).Copy();
        // When the connection names no database, the value from GetParentDatabaseName is used as a
        // fallback, but only if that value is non-empty.
        if (string.IsNullOrEmpty(UIConnectionInfoUtil.GetDatabaseName(uiConn)))
        {
            string dbName = GetParentDatabaseName();
            if (!string.IsNullOrEmpty(dbName))
                UIConnectionInfoUtil.SetDatabaseName(uiConn, dbName);
        }

        return uiConn;
    }

    /// <summary>
    /// Unlike GetConnectionInfo, this returns the reflected result as it is, with no Copy and no
    /// database-name fallback.
    /// </summary>
    public UIConnectionInfo ResolveConnectionInfo(INodeInformation a_oItem)
    {
        if (a_oItem == null)
            return null;
        if (dGetItsUiConnMethod == null)
            return null;
        return dGetItsUiConnMethod.Invoke(null, new object[] { a_oItem }) as UIConnectionInfo;
    }

    /// <summary>
    /// Node types are only parsed while the menu node is restricted (AllowedNodeTypes is not All,
    /// i.e. not -1). Parent is updated before any check, so Parent follows every
    /// selection, even a node this add-in does not support.
    /// </summary>
    public void AttachNode(ExplorerNode a_oNode)
    {
        if (a_oNode == null) return;

        // Set first, so the getters that read Parent follow even selections that are filtered out
        // below.
        m_oCurrentNode.Parent = a_oNode.NodeInformation;
        if ((long)m_oCurrentNode.AllowedNodeTypes != -1L)
        {
            // The parse result only acts as a filter: it is checked against None and then not
            // kept.
            NodeTypes nodeType = ParseNodeType(a_oNode.UrnPath);
            if (nodeType == NodeTypes.None) return;
        }

        if (a_oNode.NodeInformation == null) return;

        // The node information must implement IServiceProvider; otherwise this cast throws.
        var serviceProvider = (IServiceProvider)a_oNode.NodeInformation;
        HierarchyObject o = serviceProvider.GetService(typeof(IMenuHandler)) as HierarchyObject;
        // Only a menu handler that is both a HierarchyObject and an IWinformsMenuHandler is used.
        if (o == null || !(o is IWinformsMenuHandler)) return;

        Type t = o.GetType();
        ArrayList arl = null;
        // Looks for the named field on the handler's type and then on up to two base types,
        // stopping at the first one found.
        for (int level = 0; level < 3; level++)
        {
            FieldInfo fi = t.GetField(EmbeddedResourceLoader.GetDataValue(7246), (BindingFlags)IntConstants.Get(123));
            if (fi != null)
            {
                arl = fi.GetValue(o) as ArrayList;
                break;
            }
            t = t.BaseType;
        }

        if (arl == null) return;

        // The check stops the shared menu node from being added again each time the same handler
        // is reselected.
        if (!arl.Contains(m_oCurrentNode))
            o.AddChild(EmbeddedResourceLoader.GetDataValue(7257), m_oCurrentNode);
    }

    /// <summary>
    /// A long-based flag set. All is -1, which has every bit set. AllInEnum is 0xFFFF, the sum of
    /// the sixteen single-bit values from 1 to 32768 (2^0 to 2^15).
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

    /// <summary>
    /// Sixteen consecutive values from 0 to 15, not flags; only 5 has a descriptive name.
    /// </summary>
    public enum ServerKind
    {
        Code0 = 0,
        Code1 = 1,
        Code2 = 2,
        Code3 = 3,
        Code4 = 4,
        Server = 5,
        Code6 = 6,
        Code7 = 7,
        Code8 = 8,
        Code9 = 9,
        Code10 = 10,
        Code11 = 11,
        Code12 = 12,
        Code13 = 13,
        Code14 = 14,
        Code15 = 15
    }

    /// <summary>
    /// Has the same parameters as the tree's node-changed event, so InvokeHandlers can pass sender
    /// and arguments straight through.
    /// </summary>
    public delegate void SelectionChangedHandler(object sender, TreeViewEventArgs e);
}
