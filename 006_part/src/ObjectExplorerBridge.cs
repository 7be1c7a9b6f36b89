/*
 * Bridges an add-in to the SQL Server Management Studio Object Explorer, reaching its internal
 * types and members through reflection looked up once in the constructor. Construction fills a
 * node-type-to-URN-type table, creates the shared Selection menu node, hooks the tree view's
 * before-select event and subscribes to the explorer's context changes. A context change goes
 * through SetContextFromNode, which stores the chosen node as Selection.Parent and attaches
 * Selection to that node's menu handler. The GetCurrentNode methods and CloneUIConnectionWithDb
 * then read from that stored node's context, so they reflect whichever node was passed to
 * SetContextFromNode most recently.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Reflection;

using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.SqlServer.Management.SqlStudio.Explorer;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.Management.Common;


public class ObjectExplorerBridge
{
    #region private members
    /// <summary>
    /// Cached by the ObjectExplorer property on first successful lookup; stays null, and is looked
    /// up again on the next read, while the lookup fails.
    /// </summary>
    TreeView mo_ObjectExplorer;
    /// <summary>
    /// Maps a node type to the type name passed to ObjectUrn.GetNameForType in
    /// GetCurrentNodeTypeContextAsString.
    /// </summary>
    Dictionary<NodeTypes,string> uh_TypeContext;
    /// <summary>
    /// The single menu node shared by every node this bridge attaches to; its Parent is overwritten
    /// on each context change.
    /// </summary>
    MenuNode ui_Selection;
    ExplorerContext uj_ParentPackage;
    /// <summary>
    /// Created by AttachBeforeSelectEvent before it can return early, so the hook methods always
    /// have a list to work on.
    /// </summary>
    List<NodeSelectionHandler> vg_TreeViewCallbacks;

    /// <summary>
    /// Static method found in the constructor that turns a node into a UIConnectionInfo; the
    /// connection methods return null when it is missing.
    /// </summary>
    MethodInfo http_ContextMI;
    MethodInfo convertToNodeTypeMethodInfoDelegate;
    MethodInfo GetTransientHmethodInfoDelegate;
    EventInfo TreeviewBeforeSelect;

    #endregion

    #region public Member Data
    /// <summary>
    /// Static members are reassigned by every constructor call, so the last bridge built decides
    /// their values.
    /// </summary>
    public static PropertyInfo ExplorerProperty = null;
    public static PropertyMapping CurrentServer = null;
    /// <summary>
    /// Prepended to each type name the constructor resolves from the Object Explorer assembly.
    /// </summary>
    public static string ProviderPrefix = StringLookup.fd(43330);
    #endregion

    #region enums
    /// <summary>
    /// Each named type takes one bit, so values can be combined and tested as masks.
    /// </summary>
    [Flags]
    public enum NodeTypes : long
    {
        /// <summary>
        /// All sets all 64 bits and therefore equals -1 as a long, which SetContextFromNode
        /// compares against.
        /// </summary>
        All = ~None,
        None = 0,
        Server = 1,
        Database = 1 << 1,
        Databases = 1 << 2,
        Table = 1 << 3,
        View = 1 << 4,
        StoredProcedure = 1 << 5,
        UDF = 1 << 6,
        DatabaseRole = 1 << 7,
        DatabaseUser = 1 << 8,
        Tables = 1 << 9,
        Views = 1 << 10,
        StoredProcedures = 1 << 11,
        Functions = 1 << 12,
        Column = 1 << 13,
        LinkedServerDatabase = 1 << 14,
        SystemDatabases = 1 << 15,
        /// <summary>
        /// Bits 0 through 15, which is 65535, covering every single-bit member above.
        /// </summary>
        AllInEnum = (1 << 16) - 1
    }
    #endregion

    public ObjectExplorerBridge( ExplorerContext a_Package )
    {
        // All reflective type lookups below resolve against the assembly that holds
        // SupportedServerCollection.
        Assembly lw_Asm = System.Reflection.Assembly.GetAssembly(typeof(Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.SupportedServerCollection));
        Type lw_Type = lw_Asm.GetType(ObjectExplorerBridge.ProviderPrefix + StringLookup.fd(41551));
        this.http_ContextMI = lw_Type.GetMethod(StringLookup.fd(41541), (BindingFlags)ConstantReader.fh(125));

        // Keeps the first mapping whose property name matches, or null when none does.
        ObjectExplorerBridge.CurrentServer = PropertyMapping.GetMappings(lw_Asm.GetType(ObjectExplorerBridge.ProviderPrefix + StringLookup.fd(41574))).Where(i => i.PropertyName == StringLookup.fd(43138)).FirstOrDefault();

        // Entries are set with the indexer, so a repeated key keeps the last string instead of
        // throwing as Add would.
        this.uh_TypeContext = new Dictionary<NodeTypes, string>();
        this.uh_TypeContext[NodeTypes.Database] = StringLookup.fd(42356);
        this.uh_TypeContext[NodeTypes.Databases] = StringLookup.fd(42341);
        this.uh_TypeContext[NodeTypes.Table] = StringLookup.fd(42418);
        this.uh_TypeContext[NodeTypes.Server] = StringLookup.fd(42408);
        this.uh_TypeContext[(NodeTypes)ConstantReader.fh(40)] = StringLookup.fd(42401);
        this.uh_TypeContext[(NodeTypes)ConstantReader.fh(181)] = StringLookup.fd(42462);
        this.uh_TypeContext[(NodeTypes)ConstantReader.fh(61)] = StringLookup.fd(42266);
        this.uh_TypeContext[(NodeTypes)ConstantReader.fh(182)] = StringLookup.fd(42246);
        this.uh_TypeContext[(NodeTypes)ConstantReader.fh(41)] = StringLookup.fd(42301);
        this.uh_TypeContext[(NodeTypes)ConstantReader.fh(46)] = StringLookup.fd(42280);
        this.uh_TypeContext[(NodeTypes)ConstantReader.fh(174)] = StringLookup.fd(42304);
        this.uh_TypeContext[(NodeTypes)ConstantReader.fh(7)] = StringLookup.fd(42361);
        this.uh_TypeContext[(NodeTypes)ConstantReader.fh(175)] = StringLookup.fd(42351);
        this.uh_TypeContext[(NodeTypes)ConstantReader.fh(39)] = StringLookup.fd(42143);

        this.GetTransientHmethodInfoDelegate = lw_Asm.GetType(ObjectExplorerBridge.ProviderPrefix + StringLookup.fd(42380)).GetMethod(StringLookup.fd(42369), (BindingFlags)ConstantReader.fh(125));
        this.convertToNodeTypeMethodInfoDelegate = lw_Asm.GetType(ObjectExplorerBridge.ProviderPrefix + StringLookup.fd(42441)).GetMethod(StringLookup.fd(42491), (BindingFlags)ConstantReader.fh(125));
        ObjectExplorerBridge.ExplorerProperty = lw_Asm.GetType(ObjectExplorerBridge.ProviderPrefix + StringLookup.fd(42328)).GetProperty(StringLookup.fd(42318), (BindingFlags)ConstantReader.fh(25));

        // Created with NodeTypes.All, which makes the node-type block in SetContextFromNode skip
        // for this selection.
        this.ui_Selection = new MenuNode(StringLookup.fd(42138), NodeTypes.All);

        this.uj_ParentPackage = a_Package;

        // The event hook runs before the context subscription; the latter can throw, and then the
        // constructor throws too.
        this.AttachObjectExplorerEventHandler();

        this.SetContextUsingCurrentNodeSelection();
    }//method

    public MenuNode Selection
    {
        get
        {
            return this.ui_Selection;
        }
    }

    public TreeView ObjectExplorer
    {
        get
        {
            if (this.mo_ObjectExplorer != null)
            {
                return this.mo_ObjectExplorer;
            }
            // The tree view is read from a non-public-style property of the concrete
            // ObjectExplorerService found by name at runtime, so null is returned when that
            // property is absent.
            System.Reflection.PropertyInfo lp_TreeViewPI = typeof(Microsoft.SqlServer.Management.SqlStudio.Explorer.ObjectExplorerService).GetProperty(StringLookup.fd(42127), (BindingFlags)ConstantReader.fh(183));
            this.mo_ObjectExplorer = (lp_TreeViewPI != null ? lp_TreeViewPI.GetValue(ServiceLocator.ObjectExplorerService, null) : null) as TreeView;
            return this.mo_ObjectExplorer;
        }
    }

    #region treeview node events

    private void AttachObjectExplorerEventHandler()
    {
        this.AttachBeforeSelectEvent();
    }

    private void AttachBeforeSelectEvent()
    {
        this.vg_TreeViewCallbacks = new List<NodeSelectionHandler>();

        // Callers of ObjectExplorer-based reflection here need the tree view to be resolvable when
        // construction runs.
        this.TreeviewBeforeSelect = this.ObjectExplorer.GetType().GetEvent(StringLookup.fd(42122), (BindingFlags)ConstantReader.fh(14));

        // Without the event there is nothing to hook, but the callback list already exists, so
        // hooking and unhooking still work.
        if (this.TreeviewBeforeSelect == null)
            return;

        //---
        // lambda delegate used to compile
        //---
        ParameterExpression pe_Sender = Expression.Parameter(typeof(object), StringLookup.fd(42164));
        ParameterExpression pe_EventArgs = Expression.Parameter(typeof(System.Windows.Forms.TreeViewEventArgs), StringLookup.fd(42157));
        // Builds a lambda that calls treeview_BeforeSelect on this instance; the method is found
        // by its literal name and parameter types, so renaming or changing its signature breaks
        // this lookup.
        var ce = Expression.Constant(this, typeof(ObjectExplorerBridge));

        var mce = Expression.Call(ce, typeof(ObjectExplorerBridge).GetMethod("treeview_BeforeSelect", BindingFlags.Instance | BindingFlags.NonPublic, null, new Type[] { typeof(object), typeof(System.Windows.Forms.TreeViewEventArgs) }, null), pe_Sender, pe_EventArgs);

        // The MethodInfo returned from the compiled lambda is then bound below to this instance
        // with the event's own handler type, so the delegate matches whatever type the event
        // declares.
        MethodInfo lp_CompiledBeforeSelect = TextFormatter.c<object, System.Windows.Forms.TreeViewEventArgs>(Expression.Lambda<Action<object, System.Windows.Forms.TreeViewEventArgs>>(mce, new[] { pe_Sender, pe_EventArgs }));
        //---

        Delegate treeviewBeforeSelectDelegate = Delegate.CreateDelegate(this.TreeviewBeforeSelect.EventHandlerType, this, lp_CompiledBeforeSelect);

        this.TreeviewBeforeSelect.AddEventHandler(this.ObjectExplorer, treeviewBeforeSelectDelegate);
    }

    /// <summary>
    /// Reached through the reflected before-select hook; it only forwards to the registered
    /// callbacks.
    /// </summary>
    private void treeview_BeforeSelect(object sender, TreeViewEventArgs e)
    {
        this.ExecuteEventHandlers(sender, e);
    }

    /// <summary>
    /// Null callbacks are ignored, and a callback equal to one already registered is not added
    /// again, so each runs once per selection.
    /// </summary>
    public void HookTreeViewCallback(NodeSelectionHandler a_Callback)
    {
        if (a_Callback == null)
            return;

        if (!vg_TreeViewCallbacks.Contains(a_Callback))
        {
            vg_TreeViewCallbacks.Add(a_Callback);
        }
    }

    /// <summary>
    /// Removes the first equal entry; an unregistered callback leaves the list unchanged.
    /// </summary>
    public void UnHookTreeViewCallback(NodeSelectionHandler a_Callback)
    {
        vg_TreeViewCallbacks.Remove(a_Callback);
    }

    /// <summary>
    /// Callbacks run in registration order on the caller's thread; Count is reread on each pass, so
    /// a callback that removes itself causes the next one to be skipped.
    /// </summary>
    public void ExecuteEventHandlers(object sender, TreeViewEventArgs e)
    {
        for (int i = 0; i < vg_TreeViewCallbacks.Count; i++)
        {
            var lo_Method = vg_TreeViewCallbacks[i];

            //invoke it
            lo_Method(sender, e);
        }
    }

    #endregion

    #region methods

    /// <summary>
    /// Looks for the server first with the database included, then without it; withDb tells which
    /// form matched. For example, a server listed only without a database fails the first probe,
    /// passes the second, and returns true with withDb false.
    /// </summary>
    public bool CheckIfAlreadyConnected(UIConnectionInfo uiConn, out bool withDb)
    {
        //is the server already in there and has database?
        SqlOlapConnectionInfoBase lo_ConnInfo = UIConnectionInfoUtil.GetCoreConnectionInfo(uiConn, true);

        // The search method is found by name on the tree view's runtime type and invoked with the
        // core connection info.
        var lp_FindServerInOE = this.ObjectExplorer.GetType().GetMethod(StringLookup.fd(42159), (BindingFlags)ConstantReader.fh(14));

        if (Convert.ToBoolean(lp_FindServerInOE.Invoke(this.ObjectExplorer, new object[] { lo_ConnInfo })))
        {
            withDb = true;
            return true;
        }
        else
        {
            lo_ConnInfo = UIConnectionInfoUtil.GetCoreConnectionInfo(uiConn, false);
            if (Convert.ToBoolean(lp_FindServerInOE.Invoke(this.ObjectExplorer, new object[] { lo_ConnInfo })))
            {
                withDb = false;
                return true;
            }
        }

        withDb = false;

        return false;
    }//method

    /// <summary>
    /// Invokes a reflected add method on the tree view with the connection info and an empty
    /// string; a result that is not an IExplorerHierarchy becomes null.
    /// </summary>
    public IExplorerHierarchy GetHierarchy( UIConnectionInfo uiConn, bool withDb )
    {
        SqlOlapConnectionInfoBase lo_ConnInfo = UIConnectionInfoUtil.GetCoreConnectionInfo(uiConn, withDb);
        
        var lp_AddServerToOE = this.ObjectExplorer.GetType().GetMethod(StringLookup.fd(42199), (BindingFlags)ConstantReader.fh(14));

        return lp_AddServerToOE.Invoke(this.ObjectExplorer, new object[] { lo_ConnInfo, "" }) as IExplorerHierarchy;           
    }//method

    /// <summary>
    /// convert an inodeinformation to treenode
    /// </summary>
    /// <param name="nodeCtx"></param>
    /// <returns>null if it cannot be converted</returns>
    public TreeNode TranslateNode(INodeInformation nodeCtx)
    {
        if (nodeCtx == null) 
            return null;

        // Two static reflected calls are chained: the first turns the node into an intermediate
        // object, which the second converts; a non-TreeNode result becomes null through the cast.
        object lh_Hierarchy = this.GetTransientHmethodInfoDelegate.Invoke(null, new object[] { nodeCtx });
        return this.convertToNodeTypeMethodInfoDelegate.Invoke(null, new object[] { lh_Hierarchy }) as TreeNode;
    }

    /// <summary>
    /// Returns quietly when no explorer service exists, but throws when the service's container
    /// holds no ContextService.
    /// </summary>
    private void SetContextUsingCurrentNodeSelection()
    {
        //---
        // set the current service
        //---
        IObjectExplorerService lo_OEService = ServiceLocator.ObjectExplorerService;
        if (lo_OEService == null)
        {
            return;
        }

        Microsoft.SqlServer.Management.SqlStudio.Explorer.ObjectExplorerService lo_OEService1 = ServiceLocator.ObjectExplorerService as Microsoft.SqlServer.Management.SqlStudio.Explorer.ObjectExplorerService;

        int li_Count = 0;
        INodeInformation[] la_Nodes;

        lo_OEService1.GetSelectedNodes(out li_Count, out la_Nodes);

        ContextService lo_ContextService = null;
        // Takes the first ContextService among the container's components.
        foreach (System.ComponentModel.Component lp_Comp in lo_OEService1.Container.Components)
        {
            if (lp_Comp is ContextService)
            {
                lo_ContextService = lp_Comp as ContextService;
                break;
            }
        }
        

        if (lo_ContextService == null)
        {
            throw new System.Exception(StringLookup.fd(42186));
        }

        //hook the context changed event
        lo_ContextService.ObjectExplorerContext.CurrentContextChanged += new NodesChangedEventHandler(this.CurrentContext_CurrentContextChanged);
    }

    /// <summary>
    /// Only the first changed node is used; an empty change list does nothing.
    /// </summary>
    void CurrentContext_CurrentContextChanged(object sender, NodesChangedEventArgs e)
    {
        System.Collections.Generic.IList<INavigationContext> la_Nodes = e.ChangedNodes;

        if (la_Nodes.Count > 0)
        {
            this.SetContextFromNode(new NodeAdapter(la_Nodes[0]));
        }
    }

    /// <summary>
    /// Input is lowercased, then compared in order and the first match wins; unmatched text returns
    /// None. The argument must not be null, since ToLower is called on it.
    /// </summary>
    public static NodeTypes ConvertContextType( string a_string )
    {
        a_string = a_string.ToLower();

        if (a_string == StringLookup.fd(42012))
            return NodeTypes.Server;
        else if (a_string == StringLookup.fd(42005))
            return NodeTypes.Databases;
        else if (a_string == StringLookup.fd(41986))
            return (NodeTypes)ConstantReader.fh(184);
        else if (a_string == StringLookup.fd(42017))
            return NodeTypes.Database;
        else if (a_string == StringLookup.fd(42065))
            return (NodeTypes)ConstantReader.fh(40);
        else if (a_string == StringLookup.fd(42096))
            return NodeTypes.Table;
        else if (a_string == StringLookup.fd(42910))
            return (NodeTypes)ConstantReader.fh(174);
        else if (a_string == StringLookup.fd(42941))
            return (NodeTypes)ConstantReader.fh(175);
        else if (a_string == StringLookup.fd(42913))
            return (NodeTypes)ConstantReader.fh(7);
        else if (a_string == StringLookup.fd(42956))
            return (NodeTypes)ConstantReader.fh(164);
        else if (a_string == StringLookup.fd(42987))
            return (NodeTypes)ConstantReader.fh(61);
        else if (a_string == StringLookup.fd(42759))
            return (NodeTypes)ConstantReader.fh(181);
        else if (a_string == StringLookup.fd(42844))
            return (NodeTypes)ConstantReader.fh(46);
        else if (a_string == StringLookup.fd(42876))
            return (NodeTypes)ConstantReader.fh(39);
        else if (a_string == StringLookup.fd(42859))
            return (NodeTypes)ConstantReader.fh(182);
        else if (a_string == StringLookup.fd(42646))
            return (NodeTypes)ConstantReader.fh(41);
        
        return NodeTypes.None;
    }//method

    /// <summary>
    /// Tests a_Node with byte arrays in a fixed order and returns the string of the first matching
    /// branch; a null node, an unmatched case under the second test, and no match at all return the
    /// same fallback string.
    /// </summary>
    public string GetNodeTypeName( ConnectionCallback a_Node )
    {
        if (a_Node == null)
        {
            return StringLookup.fd(42670);
        }

        if (a_Node.c(new byte[] { 1 }))
        {
            return StringLookup.fd(42657);
        }

        // In this branch the tests apply to a_Node.k rather than a_Node itself.
        if (a_Node.c(new byte[] { 2 }))
        {
            if (a_Node.k.c(new byte[] { (byte)ConstantReader.fh(185) }))
                return StringLookup.fd(42718);
            if (a_Node.k.c(new byte[] { (byte)ConstantReader.fh(186) }))
                return StringLookup.fd(42701);
            if (a_Node.k.c(new byte[] { (byte)ConstantReader.fh(68), (byte)ConstantReader.fh(87) }))
                return StringLookup.fd(42689);
            return StringLookup.fd(42670);
        }

        if (a_Node.c(new byte[] { (byte)ConstantReader.fh(185) }))
            return StringLookup.fd(42730);
        if (a_Node.c(new byte[] { (byte)ConstantReader.fh(186) }))
            return StringLookup.fd(42720);
        if (a_Node.c(new byte[] { (byte)ConstantReader.fh(97) }))
            return StringLookup.fd(42527);
        if (a_Node.c(new byte[] { (byte)ConstantReader.fh(90), (byte)ConstantReader.fh(87) }) ||
            a_Node.c(new byte[] { (byte)ConstantReader.fh(87), (byte)ConstantReader.fh(94) }) ||
            a_Node.c(new byte[] { (byte)ConstantReader.fh(68), (byte)ConstantReader.fh(87) }))
            return StringLookup.fd(42511);
        if (a_Node.c(new byte[] { (byte)ConstantReader.fh(107), (byte)ConstantReader.fh(94) }))
            return StringLookup.fd(42555);

        return StringLookup.fd(42670);
    }

    /// <summary>
    /// Places a_Name unchanged between two fixed strings.
    /// </summary>
    public string WrapName( string a_Name )
    {
        return StringLookup.fd(42547) + a_Name + StringLookup.fd(42528);
    }

    /// <summary>
    /// Starts from a base URN built from a_Head and a_Database, then appends a segment chosen by
    /// the same byte tests GetNodeTypeName uses; whenever no segment applies, the base URN is
    /// returned as is.
    /// </summary>
    public string BuildNodePath( string a_Head, string a_Database, ConnectionCallback a_Node )
    {
        string lv_URN = StringLookup.fd(42589) + a_Head + StringLookup.fd(42578) + a_Database + StringLookup.fd(42622);
        if (a_Node == null)
        {
            return lv_URN;
        }

        if (a_Node.c(new byte[] { 1 }))
        {
            // The first case appends only a_Node.h and needs no prefix.
            return lv_URN + StringLookup.fd(42619) + a_Node.h + StringLookup.fd(42622);
        }

        string lv_Prefix = null;
        if (a_Node.c(new byte[] { 2 }))
        {
            if (a_Node.k.c(new byte[] { (byte)ConstantReader.fh(185) }))
                lv_Prefix = StringLookup.fd(42603);
            else if (a_Node.k.c(new byte[] { (byte)ConstantReader.fh(186) }))
                lv_Prefix = StringLookup.fd(43450);
            else if (a_Node.k.c(new byte[] { (byte)ConstantReader.fh(68), (byte)ConstantReader.fh(87) }))
                lv_Prefix = StringLookup.fd(43432);

            if (lv_Prefix == null)
            {
                return lv_URN;
            }

            // For the second case the prefix comes from a_Node.k, and the segment appends
            // a_Node.k.h, a_Node.k.k.h and a_Node.h in that order.
            return lv_URN + lv_Prefix + a_Node.k.h + StringLookup.fd(43416) + a_Node.k.k.h + StringLookup.fd(43400) + a_Node.h + StringLookup.fd(42622);
        }

        if (a_Node.c(new byte[] { (byte)ConstantReader.fh(185) }))
            lv_Prefix = StringLookup.fd(42603);
        else if (a_Node.c(new byte[] { (byte)ConstantReader.fh(186) }))
            lv_Prefix = StringLookup.fd(43450);
        else if (a_Node.c(new byte[] { (byte)ConstantReader.fh(97) }))
            lv_Prefix = StringLookup.fd(43471);
        else if (a_Node.c(new byte[] { (byte)ConstantReader.fh(90), (byte)ConstantReader.fh(87) }) ||
            a_Node.c(new byte[] { (byte)ConstantReader.fh(87), (byte)ConstantReader.fh(94) }) ||
            a_Node.c(new byte[] { (byte)ConstantReader.fh(68), (byte)ConstantReader.fh(87) }))
            lv_Prefix = StringLookup.fd(43432);
        else if (a_Node.c(new byte[] { (byte)ConstantReader.fh(107), (byte)ConstantReader.fh(94) }))
            lv_Prefix = StringLookup.fd(43510);

        if (lv_Prefix == null)
        {
            return lv_URN;
        }

        // Otherwise the segment appends a_Node.h and then a_Node.k.h after the chosen prefix.
        return lv_URN + lv_Prefix + a_Node.h + StringLookup.fd(43416) + a_Node.k.h + StringLookup.fd(42622);
    }

    #region get string versions for current node 
    /// <summary>
    /// Reads one attribute from the URN and, while it is missing or empty, retries on the parent
    /// URN, so the nearest ancestor that has it wins; the result is empty when no level has it.
    /// </summary>
    public static string CurrentNode2URN( string a_ContextString )
    {
        ObjectUrn lo_Path = new ObjectUrn(a_ContextString);

        string xv_Head = lo_Path.GetAttribute(StringLookup.fd(43489));
        if (xv_Head == null)
        {
            xv_Head = "";
        }

        if (xv_Head == "" && lo_Path.Parent != null)
        {
            return CurrentNode2URN(lo_Path.Parent.ToString());
        }
        return xv_Head;
    }

    /// <summary>
    /// Tries two type names on each level before moving to the parent, returning empty when the
    /// root is reached without a match.
    /// </summary>
    public string CurrentNode2CtxS(string a_string)
    {
        ObjectUrn lo_Path = new ObjectUrn(a_string);
        string xv_CTXS = lo_Path.GetNameForType(StringLookup.fd(43294));
        if (xv_CTXS == null)
        {
            xv_CTXS = lo_Path.GetNameForType(StringLookup.fd(43284));
        }
        if (xv_CTXS == null)
        {
            xv_CTXS = "";
        }

        if (xv_CTXS == "" && lo_Path.Parent != null)
        {
            return this.CurrentNode2CtxS(lo_Path.Parent.ToString());
        }
        return xv_CTXS;
    }

    /// <summary>
    /// Unlike the two methods above, only the given level is checked; a missing name gives an empty
    /// string.
    /// </summary>
    public string CurrentNode2CtxD(string a_string)
    {
        string lv_DB = new ObjectUrn(a_string).GetNameForType(StringLookup.fd(43283));
        if (lv_DB == null)
        {
            lv_DB = "";
        }
        return lv_DB;
    }

    /// <summary>
    /// Returns whatever GetNameForType gives, which may be null, unlike its neighbours that turn
    /// null into an empty string.
    /// </summary>
    public string ExpressionHelper(string a_string)
    {
        ObjectUrn lo_Path = new ObjectUrn(a_string);
        return lo_Path.GetNameForType(StringLookup.fd(43274));
    }

    private string CurrentNode2QueryPath(string a_string)
    {
        ObjectUrn lo_Path = new ObjectUrn(a_string);

        string lv_QueryPath = lo_Path.GetNameForType(StringLookup.fd(43267));
        if (lv_QueryPath == null)
        {
            lv_QueryPath = "";
        }
        return lv_QueryPath;
    }

    private string CurrentNode2ConnectionType(string a_string)
    {
        ObjectUrn lo_Path = new ObjectUrn(a_string);
        string lv_ConnectionType = lo_Path.GetNameForType(StringLookup.fd(43318));
        if (lv_ConnectionType == null)
        {
            lv_ConnectionType = "";
        }
        return lv_ConnectionType;
    }

    /// <summary>
    /// These getters all read Selection.Parent.Context, so they describe the node last set by
    /// SetContextFromNode.
    /// </summary>
    public string GetCurrentNodeQueryPath()
    {
        return this.CurrentNode2QueryPath(this.Selection.Parent.Context);
    }

    public string GetCurrentNodeConnectionType()
    {
        return this.CurrentNode2ConnectionType(this.Selection.Parent.Context);
    }

    public string GetCurrentNodeContextAsURN()
    {
        return CurrentNode2URN(this.Selection.Parent.Context);
    }

    public string GetCurrentNodeContextAsCtxS()
    {
        return this.CurrentNode2CtxS(this.Selection.Parent.Context);
    }

    /// <summary>
    /// Looks up the URN type name for the selection's node type by exact value; a type without an
    /// entry in the table yields an empty string.
    /// </summary>
    public string GetCurrentNodeTypeContextAsString()
    {
        string lv_NodeType;
        bool lb_Hit = this.uh_TypeContext.TryGetValue(this.Selection.NodeType, out lv_NodeType);
        if (!lb_Hit)
        {
            return "";
        }

        return new ObjectUrn(this.Selection.Parent.Context).GetNameForType(lv_NodeType);
    }

    public string NameResolver()
    {
        return this.ExpressionHelper(this.Selection.Parent.Context);
    }

    public string GetCurrentNodeContextAsCtxD()
    {
        return this.CurrentNode2CtxD(this.Selection.Parent.Context);
    }

    public string GetCurrentConnectionText()
    {
        // A null clone is passed on as is, and a null result is turned into an empty string.
        string lv_Text = y.d(this.CloneUIConnectionWithDb());
        if (lv_Text == null)
        {
            lv_Text = "";
        }
        return lv_Text;
    }
    #endregion

    #region get the value on the UIConnectionInfo

    /// <summary>
    /// modify the connection to include the database 
    /// </summary>
    /// <returns>null if not possible</returns>
    public UIConnectionInfo CloneUIConnectionWithDb()
    {
        // Returns null when no node is selected, the node has no connection, or the reflected
        // method was not found.
        if ((this.Selection.Parent == null) ||
            (this.Selection.Parent.Connection == null) ||
            (this.http_ContextMI == null))
        {
            return null;
        }

        // Copy is called before editing, so the database name is set on that copy rather than on
        // the object the invoke returned.
        UIConnectionInfo lo_Out = (this.http_ContextMI.Invoke(null, new object[] { this.Selection.Parent }) as UIConnectionInfo).Copy();

        // An existing database name is kept; only an empty one is filled from the node's URN. For
        // example, a connection to a server with no database, while a node inside a database is
        // selected, gets that database's name.
        if (string.IsNullOrEmpty(UIConnectionInfoUtil.GetDatabaseName(lo_Out)))
        {
            //overrite UI with databasename that matches our node.
            string lv_DB = this.GetCurrentNodeContextAsCtxD();
            if (!string.IsNullOrEmpty(lv_DB))
            {
                UIConnectionInfoUtil.SetDatabaseName(lo_Out, lv_DB);
            }
        }

        return lo_Out;
    }

    /// <summary>
    /// Uses the same reflected method as CloneUIConnectionWithDb but returns its result without
    /// copying or adding a database; a non-UIConnectionInfo result becomes null.
    /// </summary>
    public UIConnectionInfo GetUIConnectionFromNodeContext(INodeInformation aKey )
    {
        if ((aKey == null) ||
            (this.http_ContextMI == null))
        {
            return null;
        }

        return this.http_ContextMI.Invoke(null, new object[] { aKey }) as UIConnectionInfo;
    }


    #endregion

    public void SetContextFromNode(NodeAdapter a_NodeContext)
    {
        if (a_NodeContext == null)
        {
            return;
        }

        //--
        // Find appropriate node type
        //--
        NodeTypes lenum_ThisNodeType = this.Selection.AllowedNodeTypes;
        // The node is stored before any check, so even a rejected node becomes the context the
        // getters read.
        this.Selection.Parent = a_NodeContext.NodeInfo;

        long li_NodeType = -1;
        
        // Runs only when AllowedNodeTypes differs from All, whose long value is -1; with the
        // selection built by the constructor this block is skipped.
        if (li_NodeType != (long)lenum_ThisNodeType)
        {
            NodeTypes le_NodeType = ObjectExplorerBridge.ConvertContextType(a_NodeContext.UrnPath);
            this.Selection.Parent = a_NodeContext.NodeInfo;

            // A URN whose type ConvertContextType does not know ends the call without touching
            // menus.
            if (le_NodeType == NodeTypes.None)
            {
                return;
            }
        }

        if (a_NodeContext.NodeInfo == null)
        {
            return;
        }

        //--
        // Get the Menu Handler of the node clicked on
        //--
        HierarchyObject lo_MCMenuHandler = ((IServiceProvider)a_NodeContext.NodeInfo).GetService(typeof(Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IMenuHandler)) as HierarchyObject;

        // Only menu handlers that are also IWinformsMenuHandler are changed.
        if ((lo_MCMenuHandler == null) || (!(lo_MCMenuHandler is IWinformsMenuHandler)))
        {
            return;
        }

        Type lo_MT = lo_MCMenuHandler.GetType();

        ArrayList lo_FilteredCommandMappings = null;

    #region Patience?

        //--
        // traverse up their mess of classes to get to the class defining fields we need.
        //--
        int li_Iterations = 0;
        // Checks the handler's own type and then up to two base types for the field, stopping at
        // the first that declares it; for instance, a field on the grandparent type is found on
        // the third pass.
        while (li_Iterations < 3)
        {
            FieldInfo lo_FI = lo_MT.GetField(StringLookup.fd(43298), (BindingFlags)ConstantReader.fh(123));
            if (lo_FI != (FieldInfo)null)
            {
                lo_FilteredCommandMappings = lo_FI.GetValue(lo_MCMenuHandler) as ArrayList;
                break;
            }

            //get the next base class 
            lo_MT = lo_MT.BaseType;

            li_Iterations++;
        }
    #endregion

        //--
        // Check if we have an object
        //--
        if (lo_FilteredCommandMappings == null)
        {
            return;
        }
        
        // The Contains check keeps the shared Selection from being added twice to the same handler
        // when the same node is chosen again.
        if (!lo_FilteredCommandMappings.Contains(this.Selection))
        {
            lo_MCMenuHandler.AddChild(StringLookup.fd(43341), this.Selection);
        }
    }//method

    #endregion

    /// <summary>
    /// Members map to 0 through 15 in order, so Server has the value 5.
    /// </summary>
    public enum NodeLevel
    {
        Level0,
        Level1,
        Level2,
        Level3,
        Level4,
        Server,
        Level6,
        Level7,
        Level8,
        Level9,
        Level10,
        Level11,
        Level12,
        Level13,
        Level14,
        Level15
    }

    /// <summary>
    /// Matches the signature of a TreeView before-select handler, so callbacks receive the sender
    /// and event args unchanged.
    /// </summary>
    public delegate void NodeSelectionHandler(object sender, TreeViewEventArgs e);
}
