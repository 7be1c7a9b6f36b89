/*
 * Links to the Object Explorer tree of the management tools host, mostly through reflection. The
 * constructor looks up internal methods, a property and an accessor in the assembly that defines
 * SupportedServerCollection. It fills a map from NodeTypes to type names and creates the single
 * _currentNode entry. It then subscribes to Object Explorer context changes and to node selection
 * on the tree. On each context change the first changed node becomes _currentNode.Parent, and
 * _currentNode is added as a child of that node's hierarchy object. The GetCurrent* methods then
 * read names and connection data from the URN in that parent's Context. Tree selection events go
 * through RaiseNodeEvent to handlers registered with AddHandler.
 */
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.SqlStudio.Explorer;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;

public class ObjectExplorerBridge
{


    #region Private Members

    /// <summary>
    /// Static and assigned in the constructor from a property found on a type in the same assembly,
    /// so every new instance overwrites the value left by the previous one.
    /// </summary>
    public static PropertyInfo ContextProperty;

    // object explorer tree view
    private TreeView _explorerTree;

    // cache to store all the available node types
    private Dictionary<NodeTypes, string> _nodeTypeNames;

    /// <summary>
    /// Static and set in the constructor to the first accessor whose Name equals the looked-up
    /// name, or null when no accessor matches, because FirstOrDefault is used.
    /// </summary>
    public static PropertyAccessor ExplorerTypeInfo;

    /// <summary>
    /// Set once when the type is loaded and put in front of every type name the constructor
    /// resolves in the assembly, so all reflected types share this prefix.
    /// </summary>
    public static string UrnPrefix = PayloadLoader.LookupPayload(17704);

    // handle for this context, A container object for information reqresenting the given node.
    private ah _currentNode;

    // Object Explorer Package
    private HostContext _host;

    // get the connection information of a node
    private MethodInfo _getConnectionInfoMethod;

    //get explorer node via node information
    private MethodInfo _findTreeNodeMethod;

    // construct the node tag from the node information
    private MethodInfo _createNodeTagMethod;

    /// <summary>
    /// Event found on the tree's runtime type; when it is not found, selection events never reach
    /// the handler list, but AddHandler still works.
    /// </summary>
    private EventInfo _nodeSelectedEvent;

    /// <summary>
    /// Handlers called in registration order by RaiseNodeEvent; the list is created in
    /// SubscribeNodeSelected, so it exists only after the constructor has reached
    /// InitializeTreeEvents.
    /// </summary>
    private List<TreeViewEventHandler> _handlers;

    #endregion

    #region Constructors

    /// <summary>
    /// Order matters: the reflection lookups and the node type map are set up first, then the
    /// context subscription, and only then the tree event wiring, which needs ExplorerTree.
    /// </summary>
    public ObjectExplorerBridge(HostContext package)
    {

        // Every reflected type below is resolved from this one assembly, which is found through a
        // public type it defines.
        var assembly = Assembly.GetAssembly(typeof(SupportedServerCollection));

        // This method is later invoked with a null target, so it must be static; it takes the node
        // information and yields a UIConnectionInfo in GetCurrentConnectionInfo and
        // GetConnectionInfoFor.
        _getConnectionInfoMethod = assembly.GetType(UrnPrefix + PayloadLoader.LookupPayload(19003)).GetMethod(PayloadLoader.LookupPayload(18977), (BindingFlags)IntTable.fg(112));

        // Picks one accessor by name from those that PropertyAccessor.GetAccessors returns for the
        // resolved type.
        ExplorerTypeInfo = PropertyAccessor.GetAccessors(assembly.GetType(UrnPrefix + PayloadLoader.LookupPayload(19012))).Where((accessor) => accessor.Name == PayloadLoader.LookupPayload(17768)).FirstOrDefault();

        // find the explorer node from the node information
        _findTreeNodeMethod = assembly.GetType(UrnPrefix + PayloadLoader.LookupPayload(18820)).GetMethod(PayloadLoader.LookupPayload(18870), (BindingFlags)IntTable.fg(112));

        // Also invoked with a null target; GetTreeNode passes its result straight to
        // _findTreeNodeMethod as the tag to search for.
        _createNodeTagMethod = assembly.GetType(UrnPrefix + PayloadLoader.LookupPayload(18781)).GetMethod(PayloadLoader.LookupPayload(18760), (BindingFlags)IntTable.fg(112));

        // The binding flags differ from the method lookups above, so this property is searched
        // with a different set of flags.
        ContextProperty = assembly.GetType(UrnPrefix + PayloadLoader.LookupPayload(18922)).GetProperty(PayloadLoader.LookupPayload(18712), (BindingFlags)IntTable.fg(24));

        // save the reference
        _host = package;

        // Filled with indexer assignments, so a repeated key replaces the earlier name rather than
        // throwing. GetCurrentNodeTypeName uses these names as the type argument for
        // ObjectUrn.GetNameForType.
        _nodeTypeNames = new Dictionary<NodeTypes, string>();

        // server node
        _nodeTypeNames[NodeTypes.Server] = PayloadLoader.LookupPayload(18941);

        // Name used for database nodes when reading the current node's URN.
        _nodeTypeNames[NodeTypes.Database] = PayloadLoader.LookupPayload(19045);

        // a list that contain all the database
        _nodeTypeNames[NodeTypes.Databases] = PayloadLoader.LookupPayload(18931);

        // table node
        _nodeTypeNames[NodeTypes.Table] = PayloadLoader.LookupPayload(18916);

        // The keys from here on are NodeTypes values computed by IntTable.fg. If two of them turn
        // out equal, the later assignment wins.
        _nodeTypeNames[(NodeTypes)IntTable.fg(169)] = PayloadLoader.LookupPayload(18892);

        _nodeTypeNames[(NodeTypes)IntTable.fg(7)] = PayloadLoader.LookupPayload(19054);

        _nodeTypeNames[(NodeTypes)IntTable.fg(175)] = PayloadLoader.LookupPayload(19071);

        _nodeTypeNames[(NodeTypes)IntTable.fg(33)] = PayloadLoader.LookupPayload(18728);

        _nodeTypeNames[(NodeTypes)IntTable.fg(179)] = PayloadLoader.LookupPayload(18835);

        _nodeTypeNames[(NodeTypes)IntTable.fg(48)] = PayloadLoader.LookupPayload(18740);

        _nodeTypeNames[(NodeTypes)IntTable.fg(180)] = PayloadLoader.LookupPayload(18776);

        _nodeTypeNames[(NodeTypes)IntTable.fg(168)] = PayloadLoader.LookupPayload(19066);

        _nodeTypeNames[(NodeTypes)IntTable.fg(160)] = PayloadLoader.LookupPayload(18690);

        _nodeTypeNames[(NodeTypes)IntTable.fg(170)] = PayloadLoader.LookupPayload(18903);

        // combination of all different NodeType together
        _currentNode = new ah(PayloadLoader.LookupPayload(18697), NodeTypes.All);

        // listen to context changes of the object explorer
        this.SubscribeContextChanged();

        // Runs last because subscribing to node selection reads ExplorerTree and needs the Object
        // Explorer service to be in place.
        this.InitializeTreeEvents();

    }

    #endregion

    #region Public Methods

    /// <summary>
    /// A container object for information representing the given node.
    /// </summary>
    public ah CurrentNode
    {
        get
        {
            return _currentNode;
        }
    }

    /// <summary>
    /// Return the object explorer tree view
    /// </summary>
    public TreeView ExplorerTree
    {
        // The tree is found lazily and cached after the first non-null result; a null result is
        // not cached, so the lookup is tried again on the next call.
        get
        {
            // A cached tree skips the reflection lookup on later calls.
            if (_explorerTree != null)
                return _explorerTree;

            // acquiring the OE tree view
            PropertyInfo explorerTreeProperty = typeof(ObjectExplorerService).GetProperty(PayloadLoader.LookupPayload(18811), (BindingFlags)IntTable.fg(181));

            // try to get the value of the tree view
            _explorerTree = explorerTreeProperty != null ? explorerTreeProperty.GetValue(ServiceLocator.ObjectExplorerService, null) as TreeView : null;

            // Null when the property is missing or its value is not a TreeView.
            return _explorerTree;
        }
    }

    /// <summary>
    /// The only step of tree event setup at present; it is kept apart so that more subscriptions
    /// can be added here.
    /// </summary>
    private void InitializeTreeEvents()
    {
        this.SubscribeNodeSelected();
    }


    /// <summary>
    /// Subscribe to the node selection event of the object explorer tree view
    /// </summary>
    private void SubscribeNodeSelected()
    {
        // The list is created before the event lookup, so AddHandler and RaiseNodeEvent work even
        // when the early return below is taken.
        _handlers = new List<TreeViewEventHandler>();

        // Looked up on the runtime type of the tree, not on TreeView, so the event can be declared
        // on a derived class.
        this._nodeSelectedEvent = this.ExplorerTree.GetType().GetEvent(PayloadLoader.LookupPayload(18784), (BindingFlags)IntTable.fg(14));

        // With no such event the bridge keeps working, but selection events are never forwarded.
        if (this._nodeSelectedEvent == null)
        {
            return;
        }

        // The next lines build the expression (sender, args) => this.c(sender, args), with this as
        // a constant captured in the tree.
        var senderExpression = Expression.Parameter(typeof(object), PayloadLoader.LookupPayload(18578));
        var argsExpression = Expression.Parameter(typeof(TreeViewEventArgs), PayloadLoader.LookupPayload(18585));

        var instance_method = Expression.Constant(this, typeof(ObjectExplorerBridge));

        // Resolves the private instance method c by its exact parameter list, so renaming c or
        // changing its signature makes this lookup return null.
        MethodInfo c_function = typeof(ObjectExplorerBridge).GetMethod("c", BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(object), typeof(TreeViewEventArgs) }, null);
        MethodCallExpression c_function_call = Expression.Call(instance_method, c_function, senderExpression, argsExpression);

        // AppInfo.f gets the lambda and returns the MethodInfo used as the handler target.
        MethodInfo handlerMethod = AppInfo.f<object, TreeViewEventArgs>(Expression.Lambda<Action<object, TreeViewEventArgs>>(c_function_call, senderExpression, argsExpression));

        // Binds that method to this instance as the event's own handler type;
        // Delegate.CreateDelegate throws when the signature does not fit that type.
        Delegate handler = System.Delegate.CreateDelegate(this._nodeSelectedEvent.EventHandlerType, this, handlerMethod);
        // Attaches to the same tree instance that ExplorerTree returns, which is the one cached on
        // first access.
        this._nodeSelectedEvent.AddEventHandler(this.ExplorerTree, handler);
    }

    /// <summary>
    /// Trampoline that the event delegate calls; it passes sender and args on unchanged.
    /// </summary>
    private void c(object sender, TreeViewEventArgs args)
    {
        this.RaiseNodeEvent(sender, args);
    }

    /// <summary>
    /// Ignores null and ignores a handler that is already registered, where List.Contains uses
    /// delegate equality, so each handler is called at most once per event.
    /// </summary>
    public void AddHandler(TreeViewEventHandler handler)
    {
        if (handler == null)
        {
            return;
        }
        if (!_handlers.Contains(handler))
        {
            _handlers.Add(handler);
        }
    }

    /// <summary>
    /// Removing a handler that was never added does nothing.
    /// </summary>
    public void RemoveHandler(TreeViewEventHandler handler)
    {
        _handlers.Remove(handler);
    }

    /// <summary>
    /// manage the on node selection event
    /// </summary>
    public void RaiseNodeEvent(object sender, TreeViewEventArgs args)
    {
        // Count is read again on each pass, so a handler added during dispatch is called in the
        // same pass, and one removed during dispatch shifts the later indexes.
        for (int i = 0; i < _handlers.Count; i++)
        {
            TreeViewEventHandler handler = _handlers[i];
            object c_node = sender;
            TreeViewEventArgs d_node = args;
            handler(c_node, d_node);
        }
    }

    /// <summary>
    /// Check if already connected to the node
    /// </summary>
    public bool CheckIfAlreadyConnected(UIConnectionInfo uiConn, out bool withDb)
    {
        // The two calls differ only in the boolean argument. The true variant is checked first,
        // and a match there reports withDb = true.
        Microsoft.SqlServer.Management.Common.SqlOlapConnectionInfoBase coreConnectionInfo = Microsoft.SqlServer.Management.UI.ConnectionDlg.UIConnectionInfoUtil.GetCoreConnectionInfo(uiConn, true);
        Microsoft.SqlServer.Management.Common.SqlOlapConnectionInfoBase serverConnectionInfo = Microsoft.SqlServer.Management.UI.ConnectionDlg.UIConnectionInfoUtil.GetCoreConnectionInfo(uiConn, false);

        TreeView treeView = this.ExplorerTree;

        // The method is looked up on the tree's runtime type; when it is absent, the method falls
        // through and returns false with withDb false.
        MethodInfo priGtaMethod = treeView.GetType().GetMethod(PayloadLoader.LookupPayload(18587), (BindingFlags)IntTable.fg(14));
        if (null != priGtaMethod)
        {
            // Convert.ToBoolean turns a null invoke result into false, so a method that returns
            // nothing counts as not connected.
            if (Convert.ToBoolean(priGtaMethod.Invoke(treeView, new object[] { coreConnectionInfo })))
            {
                withDb = true;
                return true;
            }
            else
            {
                withDb = false;
            }


            // A match here only on the second variant returns true while leaving withDb false,
            // which the caller can then pass to GetHierarchy.
            if (Convert.ToBoolean(priGtaMethod.Invoke(treeView, new object[] { serverConnectionInfo })))
            {
                return true;
            }
        }
        withDb = false;
        return false;
    }

    /// <summary>
    /// Get the hierarchy form the tree view
    /// </summary>
    public IExplorerHierarchy GetHierarchy(UIConnectionInfo uiConn, bool withDb)
    {
        // withDb picks the same connection info variant that CheckIfAlreadyConnected matched, so
        // the two calls are meant to be used together.
        SqlOlapConnectionInfoBase coreConnectionInfo = Microsoft.SqlServer.Management.UI.ConnectionDlg.UIConnectionInfoUtil.GetCoreConnectionInfo(uiConn, withDb);

        TreeView treeView = this.ExplorerTree;
        // The found method is invoked with the connection info and an empty string; the cast with
        // as yields null when the result is not an IExplorerHierarchy.
        var mi = treeView.GetType().GetMethod(PayloadLoader.LookupPayload(18611), (BindingFlags)IntTable.fg(14));

        return mi.Invoke(treeView, new object[] { coreConnectionInfo, "" }) as IExplorerHierarchy;
    }

    /// <summary>
    /// Return the object explorer tree node that contain give node information
    /// </summary>
    public TreeNode GetTreeNode(INodeInformation nodeInformation)
    {
        // Null input gives null without invoking either reflected method.
        if (nodeInformation == null)
        {
            return null;
        }

        // A two-step lookup: first build a tag from the node information, then search the tree for
        // the node carrying that tag; the result is null if it is not a TreeNode.
        var nodeTagObj = _createNodeTagMethod.Invoke(null, new object[] { nodeInformation });
        return _findTreeNodeMethod.Invoke(null, new object[] { nodeTagObj }) as TreeNode;
    }

    /// <summary>
    /// Subscribe to the context changes of the object explorer
    /// </summary>
    private void SubscribeContextChanged()
    {
        // With no Object Explorer service the bridge never receives context changes, and no error
        // is raised.
        var _objectExplorerService1 = ServiceLocator.ObjectExplorerService;
        if (_objectExplorerService1 == null)
            return;

        var _objectExplorerService2 = ServiceLocator.ObjectExplorerService as ObjectExplorerService;
        int size_of_selectedNodes;
        INodeInformation[] selectedNodes;
        _objectExplorerService2.GetSelectedNodes(out size_of_selectedNodes, out selectedNodes);

        ContextService contextService = null;
        // Takes the first ContextService among the components of the service's container and stops
        // searching there.
        foreach (System.ComponentModel.Component comp in _objectExplorerService2.Container.Components)
        {
            if (comp is ContextService)
            {
                contextService = comp as ContextService;
                break;
            }
        }

        // This exception propagates out of the constructor, so no bridge is created without a
        // context service.
        if (contextService == null)
        {
            throw new Exception(PayloadLoader.LookupPayload(18592));
        }

        // From here on, every context change reaches OnCurrentContextChanged, which calls
        // AttachChildNode.
        contextService.ObjectExplorerContext.CurrentContextChanged += new NodesChangedEventHandler(this.OnCurrentContextChanged);
    }

    private void OnCurrentContextChanged(object sender, NodesChangedEventArgs args)
    {
        // Only the first changed node is used; an empty change list is ignored, and _currentNode
        // keeps its previous parent.
        var changedNodes_ObjectExplorer0_NavigationContext0 = args.ChangedNodes;

        if (changedNodes_ObjectExplorer0_NavigationContext0.Count <= 0)
            return;

        NodeInfoAdapter changedNodes_ObjectExplorer0_NavigationContext0_New = new NodeInfoAdapter(changedNodes_ObjectExplorer0_NavigationContext0[0]);
        this.AttachChildNode(changedNodes_ObjectExplorer0_NavigationContext0_New);
    }

    /// <summary>
    /// The input is lowercased and compared in order against fixed strings, and the first match
    /// wins. No match yields None, which AttachChildNode uses to skip the node. A null argument
    /// makes ToLower throw NullReferenceException.
    /// </summary>
    public static NodeTypes ParseNodeType(string nodeType)
    {
        nodeType = nodeType.ToLower();
        if (nodeType == PayloadLoader.LookupPayload(18634))
            return NodeTypes.Server;

        if (nodeType == PayloadLoader.LookupPayload(18673))
            return NodeTypes.Databases;

        if (nodeType == PayloadLoader.LookupPayload(18664))
            return (NodeTypes)IntTable.fg(182);

        if (nodeType == PayloadLoader.LookupPayload(18437))
            return NodeTypes.Database;

        if (nodeType == PayloadLoader.LookupPayload(18485))
            return (NodeTypes)IntTable.fg(169);

        if (nodeType == PayloadLoader.LookupPayload(18518))
            return NodeTypes.Table;

        if (nodeType == PayloadLoader.LookupPayload(18508))
            return (NodeTypes)IntTable.fg(160);

        if (nodeType == PayloadLoader.LookupPayload(18537))
            return (NodeTypes)IntTable.fg(175);

        if (nodeType == PayloadLoader.LookupPayload(18309))
            return (NodeTypes)IntTable.fg(7);

        if (nodeType == PayloadLoader.LookupPayload(18362))
            return (NodeTypes)IntTable.fg(150);

        if (nodeType == PayloadLoader.LookupPayload(18399))
            return (NodeTypes)IntTable.fg(48);

        if (nodeType == PayloadLoader.LookupPayload(18403))
            return (NodeTypes)IntTable.fg(179);

        if (nodeType == PayloadLoader.LookupPayload(18186))
            return (NodeTypes)IntTable.fg(33);

        if (nodeType == PayloadLoader.LookupPayload(18218))
            return (NodeTypes)IntTable.fg(168);

        if (nodeType == PayloadLoader.LookupPayload(18271))
            return (NodeTypes)IntTable.fg(180);

        if (nodeType == PayloadLoader.LookupPayload(18292))
            return (NodeTypes)IntTable.fg(170);

        return NodeTypes.None;
    }
    #endregion
    #region Name building

    /// <summary>
    /// Returns a type name chosen by testing node.c against byte patterns in a fixed order, where
    /// the first match wins. A null node and a node that matches nothing both get the same fallback
    /// string.
    /// </summary>
    public string GetUrnTypeName(ScriptObject node)
    {
        if (node == null)
        {
            return PayloadLoader.LookupPayload(18076);
        }

        // Pattern {1} is checked before the others, so a node matching it never reaches the later
        // tests.
        if (node.c(new byte[] { 1 }))
        {
            return PayloadLoader.LookupPayload(18053);
        }

        // For pattern {2} the choice depends on node.k rather than node itself. If none of the
        // three patterns on node.k match, the fallback is returned at once, without trying the
        // patterns further down.
        if (node.c(new byte[] { 2 }))
        {
            if (node.k.c(new byte[] { (byte)IntTable.fg(183) }))
            {
                return PayloadLoader.LookupPayload(18060);
            }

            if (node.k.c(new byte[] { (byte)IntTable.fg(184) }))
            {
                return PayloadLoader.LookupPayload(18105);
            }

            if (node.k.c(new byte[] { (byte)IntTable.fg(55), (byte)IntTable.fg(74) }))
            {
                return PayloadLoader.LookupPayload(18085);
            }

            return PayloadLoader.LookupPayload(18076);
        }

        if (node.c(new byte[] { (byte)IntTable.fg(183) }))
        {
            return PayloadLoader.LookupPayload(18112);
        }

        if (node.c(new byte[] { (byte)IntTable.fg(184) }))
        {
            return PayloadLoader.LookupPayload(18118);
        }

        if (node.c(new byte[] { (byte)IntTable.fg(84) }))
        {
            return PayloadLoader.LookupPayload(18123);
        }

        // Three different two-byte patterns lead to one shared result.
        if (node.c(new byte[] { (byte)IntTable.fg(77), (byte)IntTable.fg(74) }) || node.c(new byte[] { (byte)IntTable.fg(74), (byte)IntTable.fg(81) }) || node.c(new byte[] { (byte)IntTable.fg(55), (byte)IntTable.fg(74) }))
        {
            return PayloadLoader.LookupPayload(18171);
        }

        if (node.c(new byte[] { (byte)IntTable.fg(94), (byte)IntTable.fg(81) }))
        {
            return PayloadLoader.LookupPayload(18159);
        }

        return PayloadLoader.LookupPayload(18076);
    }

    /// <summary>
    /// Puts name between two fixed strings and leaves the characters inside name as they are.
    /// </summary>
    public string BracketName(string name)
    {
        return PayloadLoader.LookupPayload(17943) + name + PayloadLoader.LookupPayload(17926);
    }

    /// <summary>
    /// Starts from a base string built from parentName and name, then appends segments chosen by
    /// the same pattern checks and order as GetUrnTypeName. A null node returns only the base.
    /// </summary>
    public string BuildQualifiedName(string parentName, string name, ScriptObject node)
    {
        string text = PayloadLoader.LookupPayload(17929) + (parentName + PayloadLoader.LookupPayload(17976)) + name + PayloadLoader.LookupPayload(17964);
        if (node == null)
        {
            return text;
        }
        if (node.c(new byte[] { 1 }))
        {
            // Pattern {1} appends only node.h.
            return text + PayloadLoader.LookupPayload(17967) + node.h + PayloadLoader.LookupPayload(17964);
        }
        if (node.c(new byte[] { 2 }))
        {
            // Under pattern {2} three levels are used in the order node.k.h, node.k.k.h, then
            // node.h, so node.k and node.k.k must both exist.
            if (node.k.c(new byte[] { (byte)IntTable.fg(183) }))
            {
                return string.Concat(new string[]
                    {
                        text,
                        PayloadLoader.LookupPayload(18015),
                        node.k.h,
                        PayloadLoader.LookupPayload(17998),
                        node.k.k.h,
                        PayloadLoader.LookupPayload(18046),
                        node.h,
                        PayloadLoader.LookupPayload(17964)
                    });
            }
            // Same layout as the branch above, but with a different leading segment for this
            // pattern.
            if (node.k.c(new byte[] { (byte)IntTable.fg(184) }))
            {
                return string.Concat(new string[]
                    {
                        text,
                        PayloadLoader.LookupPayload(17808),
                        node.k.h,
                        PayloadLoader.LookupPayload(17998),
                        node.k.k.h,
                        PayloadLoader.LookupPayload(18046),
                        node.h,
                        PayloadLoader.LookupPayload(17964)
                    });
            }
            // If node.k matches none of the three patterns, control leaves this branch and the
            // base text is returned.
            if (node.k.c(new byte[] { (byte)IntTable.fg(55), (byte)IntTable.fg(74) }))
            {
                return string.Concat(new string[]
                    {
                        text,
                        PayloadLoader.LookupPayload(17822),
                        node.k.h,
                        PayloadLoader.LookupPayload(17998),
                        node.k.k.h,
                        PayloadLoader.LookupPayload(18046),
                        node.h,
                        PayloadLoader.LookupPayload(17964)
                    });
            }
        }
        else
        {
            // The non-{2} branches append node.h and then node.k.h between the separators, so
            // node.k must be set for these kinds.
            if (node.c(new byte[] { (byte)IntTable.fg(183) }))
            {
                return string.Concat(new string[]
                    {
                        text,
                        PayloadLoader.LookupPayload(18015),
                        node.h,
                        PayloadLoader.LookupPayload(17998),
                        node.k.h,
                        PayloadLoader.LookupPayload(17964)
                    });
            }
            if (node.c(new byte[] { (byte)IntTable.fg(184) }))
            {
                return string.Concat(new string[]
                    {
                        text,
                        PayloadLoader.LookupPayload(17808),
                        node.h,
                        PayloadLoader.LookupPayload(17998),
                        node.k.h,
                        PayloadLoader.LookupPayload(17964)
                    });
            }
            if (node.c(new byte[] { (byte)IntTable.fg(84) }))
            {
                return string.Concat(new string[]
                    {
                        text,
                        PayloadLoader.LookupPayload(17851),
                        node.h,
                        PayloadLoader.LookupPayload(17998),
                        node.k.h,
                        PayloadLoader.LookupPayload(17964)
                    });
            }
            // Like GetUrnTypeName, these three patterns share one result and also share their
            // leading segment.
            if (node.c(new byte[] { (byte)IntTable.fg(77), (byte)IntTable.fg(74) }) || node.c(new byte[] { (byte)IntTable.fg(74), (byte)IntTable.fg(81) }) || node.c(new byte[] { (byte)IntTable.fg(55), (byte)IntTable.fg(74) }))
            {
                return string.Concat(new string[]
                    {
                        text,
                        PayloadLoader.LookupPayload(17822),
                        node.h,
                        PayloadLoader.LookupPayload(17998),
                        node.k.h,
                        PayloadLoader.LookupPayload(17964)
                    });
            }
            if (node.c(new byte[] { (byte)IntTable.fg(94), (byte)IntTable.fg(81) }))
            {
                return string.Concat(new string[]
                    {
                        text,
                        PayloadLoader.LookupPayload(17876),
                        node.h,
                        PayloadLoader.LookupPayload(17998),
                        node.k.h,
                        PayloadLoader.LookupPayload(17964)
                    });
            }
        }
        // Reached by nodes that match no pattern, and by {2} nodes whose node.k matches none.
        return text;
    }
    #endregion

    #region Helper methods

    /// <summary>
    /// Reads one attribute at the given URN level. If it is empty or missing, the method repeats on
    /// the parent URN until it finds a non-empty value or reaches the root. For example, a leaf
    /// without the attribute whose parent has it returns the parent's value.
    /// </summary>
    public static string GetTopLevelName(string urn)
    {
        ObjectUrn urn2 = new ObjectUrn(urn);
        string nameForType = urn2.GetAttribute(PayloadLoader.LookupPayload(17861));
        if (nameForType == null)
        {
            nameForType = "";
        }
        if (nameForType == "" && urn2.Parent != null)
        {
            return GetTopLevelName(urn2.Parent.ToString());
        }
        return nameForType;
    }

    /// <summary>
    /// Tries two type names in turn at each level, then climbs to the parent URN in the same way as
    /// GetTopLevelName; it returns "" only when no level has a value.
    /// </summary>
    public string GetParentTypeName(string urn)
    {
        ObjectUrn urn2 = new ObjectUrn(urn);
        string text = urn2.GetNameForType(PayloadLoader.LookupPayload(17868));
        if (text == null)
        {
            text = urn2.GetNameForType(PayloadLoader.LookupPayload(17906));
            if (text == null)
            {
                text = "";
            }
        }
        if (text == "" && urn2.Parent != null)
        {
            return this.GetParentTypeName(urn2.Parent.ToString());
        }
        return text;
    }

    /// <summary>
    /// A missing name is normalised to "", unlike GetDisplayName, which can return null.
    /// </summary>
    public string GetOwnerName(string urn)
    {
        string nameForType = new ObjectUrn(urn).GetNameForType(PayloadLoader.LookupPayload(17911));
        if (nameForType == null)
        {
            nameForType = "";
        }
        return nameForType;
    }

    /// <summary>
    /// Returns GetNameForType as is, so a URN without this type yields null rather than "".
    /// </summary>
    public string GetDisplayName(string urn)
    {
        return new ObjectUrn(urn).GetNameForType(PayloadLoader.LookupPayload(17888));
    }

    /// <summary>
    /// Like GetOwnerName, it turns a missing name into "".
    /// </summary>
    private string GetServerName(string urn)
    {
        string nameForType = new ObjectUrn(urn).GetNameForType(PayloadLoader.LookupPayload(17895));
        if (nameForType == null)
        {
            nameForType = "";
        }
        return nameForType;
    }

    private string GetDatabaseName(string urn)
    {
        string nameForType = new ObjectUrn(urn).GetNameForType(PayloadLoader.LookupPayload(17684));
        if (nameForType == null)
        {
            nameForType = "";
        }
        return nameForType;
    }

    /// <summary>
    /// This and the other GetCurrent* methods read the Context of _currentNode.Parent, which
    /// AttachChildNode sets from the most recent context change.
    /// </summary>
    public string GetCurrentServerName()
    {
        return this.GetServerName(((INodeContext)this._currentNode.Parent).Context);
    }

    public string GetCurrentDatabaseName()
    {
        return this.GetDatabaseName(((INodeContext)this._currentNode.Parent).Context);
    }

    public string GetCurrentTopLevelName()
    {
        return GetTopLevelName(((INodeContext)this._currentNode.Parent).Context);
    }

    public string GetCurrentParentTypeName()
    {
        return this.GetParentTypeName(((INodeContext)this._currentNode.Parent).Context);
    }

    /// <summary>
    /// The key is _currentNode.i; a value with no entry in _nodeTypeNames gives "" without parsing
    /// the URN.
    /// </summary>
    public string GetCurrentNodeTypeName()
    {
        string type;
        if (this._nodeTypeNames.TryGetValue(this._currentNode.i, out type))
        {
            ObjectUrn urn = new ObjectUrn(((INodeContext)this._currentNode.Parent).Context);
            return urn.GetNameForType(type);
        }
        return "";
    }

    public string GetCurrentDisplayName()
    {
        return this.GetDisplayName(((INodeContext)this._currentNode.Parent).Context);
    }

    public string GetCurrentOwnerName()
    {
        return this.GetOwnerName(((INodeContext)this._currentNode.Parent).Context);
    }

    /// <summary>
    /// ConnectionFactory.d gets the result of GetCurrentConnectionInfo, which may be null; a null
    /// answer is turned into "".
    /// </summary>
    public string GetConnectionDatabaseName()
    {
        string text = ConnectionFactory.d(this.GetCurrentConnectionInfo());
        if (text == null)
        {
            text = "";
        }
        return text;
    }

    /// <summary>
    /// Returns null when there is no parent node, the parent has no connection, or the reflected
    /// method was not found.
    /// </summary>
    public UIConnectionInfo GetCurrentConnectionInfo()
    {
        if (this._currentNode.Parent == null || ((INodeContext)this._currentNode.Parent).Connection == null || _getConnectionInfoMethod == null)
        {
            return null;
        }

        UIConnectionInfo uIConnectionInfo = _getConnectionInfoMethod.Invoke(null, new object[] { this._currentNode.Parent }) as UIConnectionInfo;
        // The database name below is set on the result of Copy, not on the object the reflected
        // method returned.
        uIConnectionInfo = uIConnectionInfo.Copy();
        // Only an empty database name is filled in, and the value used is GetCurrentOwnerName.
        // When that is also empty, the connection is returned without a database name.
        if (string.IsNullOrEmpty(Microsoft.SqlServer.Management.UI.ConnectionDlg.UIConnectionInfoUtil.GetDatabaseName(uIConnectionInfo)))
        {
            string text = this.GetCurrentOwnerName();
            if (!string.IsNullOrEmpty(text))
            {
                Microsoft.SqlServer.Management.UI.ConnectionDlg.UIConnectionInfoUtil.SetDatabaseName(uIConnectionInfo, text);
            }
        }
        return uIConnectionInfo;
    }

    /// <summary>
    /// Unlike GetCurrentConnectionInfo, this calls neither Copy nor the database fill-in; it
    /// returns what the reflected method gives, or null.
    /// </summary>
    public UIConnectionInfo GetConnectionInfoFor(INodeInformation nodeInformation)
    {
        if (nodeInformation == null || _getConnectionInfoMethod == null)
        {
            return null;
        }
        return _getConnectionInfoMethod.Invoke(null, new object[] { nodeInformation }) as UIConnectionInfo;
    }

    /// <summary>
    /// Called from OnCurrentContextChanged with the first changed node.
    /// </summary>
    public void AttachChildNode(NodeInfoAdapter node)
    {
        // A null node leaves Parent unchanged.
        if (node == null)
        {
            return;
        }

        // Parent is updated before the None check, so an unrecognised node type still becomes the
        // current parent. When j is All, the entry is attached under every node.
        this._currentNode.Parent = node.NodeInformation;
        if (this._currentNode.j != NodeTypes.All)
        {
            NodeTypes nodeTypes = ParseNodeType(node.UrnPath);
            if (nodeTypes == NodeTypes.None)
            {
                return;
            }
        }
        // Checked after Parent is assigned, so a node without information still sets Parent to
        // null, and the GetCurrent* methods then use that.
        if (node.NodeInformation == null)
        {
            return;
        }
        // The node's menu handler must be a HierarchyObject that also implements
        // IWinformsMenuHandler; anything else ends the method without attaching.
        HierarchyObject hierarchyObject = ((IMenuHandler)((IServiceProvider)node.NodeInformation).GetService(typeof(IMenuHandler))) as HierarchyObject;
        if (hierarchyObject == null || !(hierarchyObject is IWinformsMenuHandler))
        {
            return;
        }
        Type type = hierarchyObject.GetType();
        IList arrayList = null;
        int num = 0;
        // Looks for the named field on the runtime type and at most three base types, four levels
        // in all, and stops at the first hit. For example, a field declared on the grandparent
        // type is found when num is 2.
        while (num < 4)
        {
            FieldInfo field = type.GetField(PayloadLoader.LookupPayload(17672), (BindingFlags)IntTable.fg(110));
            if (field != null)
            {
                // A field whose value is not an ArrayList leaves arrayList null, and then nothing
                // is attached.
                arrayList = (field.GetValue(hierarchyObject) as ArrayList);
                break;
            }
            type = type.BaseType;
            num++;
        }
        // The Contains check keeps _currentNode from being added twice to the same hierarchy
        // object across repeated context changes.
        if (arrayList != null && !arrayList.Contains(this._currentNode))
        {
            // _currentNode is the one instance shared across all nodes, so each selected node gets
            // this same object added under a fixed key.
            hierarchyObject.AddChild(PayloadLoader.LookupPayload(17721), this._currentNode);
        }
    }
    #endregion

    #region Inner Classes

    // Holds the delegate for context node changed handling
    public delegate void TreeViewEventHandler(object sender, TreeViewEventArgs e);

    /// <summary>
    /// Flags for specifying different types of nodes. Different combination can be created using these entries
    /// </summary>
    [Flags]
    public enum NodeTypes : long
    {

        /// <summary>
        /// all bits set
        /// </summary>
        All = -1,

        /// <summary>
        /// defined value for None
        /// </summary>
        None = 0,

        /// <summary>
        /// Server node
        /// </summary>
        Server = 1,

        /// <summary>
        /// Database node
        /// </summary>
        Database = 2,

        /// <summary>
        /// Node folder that contain all databases
        /// </summary>
        Databases = 4,

        /// <summary>
        /// Table node
        /// </summary>
        Table = 8,

        /// <summary>
        /// View node
        /// </summary>
        View = 16,

        /// <summary>
        /// Stored procedure node
        /// </summary>
        StoredProcedure = 32,

        /// <summary>
        /// User Defined Function node
        /// </summary>
        UDF = 64,

        /// <summary>
        /// Database Role node
        /// </summary>
        DatabaseRole = 128,

        /// <summary>
        /// Database User node
        /// </summary>
        DatabaseUser = 256,

        /// <summary>
        /// Folder contain all tables node
        /// </summary>
        Tables = 512,

        /// <summary>
        /// Folder contain all the views
        /// </summary>
        Views = 1024,

        /// <summary>
        /// Folder contain stored procedures
        /// </summary>
        StoredProcedures = 2048,

        /// <summary>
        /// Folder contain all User Defined Functions
        /// </summary>
        Functions = 4096,

        /// <summary>
        /// Column node
        /// </summary>
        Column = 8192,

        /// <summary>
        /// Linked server database
        /// </summary>
        LinkedServerDatabase = 16384,

        /// <summary>
        /// system databases node
        /// </summary>
        SystemDatabases = 32768,

        /// <summary>
        /// 65535 sets the low 16 bits, the OR of the 16 single-bit members from Server (1) to
        /// SystemDatabases (32768). All is -1, so in this long-based enum it sets all 64 bits, and
        /// the two values differ.
        /// </summary>
        AllInEnum = 65535
    }


    #endregion
    /// <summary>
    /// Values follow declaration order from 0 to 15, so Server is 5.
    /// </summary>
    public enum NodeKindCode
    {
        Kind0,
        Kind1,
        Kind2,
        Kind3,
        Kind4,
        Server,
        Kind6,
        Kind7,
        Kind8,
        Kind9,
        Kind10,
        Kind11,
        Kind12,
        Kind13,
        Kind14,
        Kind15
    }
}
