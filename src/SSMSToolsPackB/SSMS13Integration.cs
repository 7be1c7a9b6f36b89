/*
 * Supports an SSMS add-in with reflection-based helpers: a per-type cache of property getters
 * exposed as object-to-object delegates, an Object Explorer connector that connects to or locates
 * a node by its URN path, and a hub that passes a script editor's query publish events on to
 * registered callbacks. The connector keeps the target path on a stack and works down it each time
 * the tree selection changes. It detaches its selection handler once the stack is empty or a step
 * cannot be resolved. The hub hooks each SQL script editor when a document event fires and
 * forwards the before and after publish events to its two handler lists.
 */
using EnvDTE;
using Microsoft.SqlServer.Management.QueryExecution;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.VisualStudio.TextManager.Interop;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IServiceProvider = System.IServiceProvider;

/// <summary>
/// Pairs a property name with a getter that takes and returns object, so callers can read
/// properties of types known only at run time.
/// </summary>
public class PropertyAccessorCache
{
    private string name;
    private Func<object, object> valueGetter;
    public string Name
    {
        get { return this.name; }
        set { this.name = value; }
    }
    public Func<object, object> ValueGetter
    {
        get { return this.valueGetter; }
        set { this.valueGetter = value; }
    }
    // 1 time reflection cache
    static readonly ConcurrentDictionary<Type, PropertyAccessorCache[]> accessors = new ConcurrentDictionary<Type, PropertyAccessorCache[]>();
    
    /// <summary>
    /// Open generic handle, closed later over each property's declaring and result types to build a
    /// typed wrapper.
    /// </summary>
    static readonly MethodInfo CallInnerDelegateInfo = typeof(PropertyAccessorCache).GetMethod("CallInnerDelegate", BindingFlags.NonPublic | BindingFlags.Static);
    public static PropertyAccessorCache[] GetAccessors(Type t)
    {
        // Each type is reflected once; afterwards callers share the same array. Static properties,
        // properties with no getter and properties with index parameters are left out.
        return accessors.GetOrAdd(t, (y) =>
            y.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(x => x.CanRead && x.GetIndexParameters().Length == 0).Select(
            x =>
            {
                // get our getter
                MethodInfo getMethod = x.GetGetMethod(true);
                // The declaring type is used rather than t, so an inherited property's getter
                // binds against the class that defines it.
                Type classType = x.DeclaringType;
                Type outputType = x.PropertyType;
                // A struct's getter cannot bind as an open Func taking the struct by value, so it is
                // read through reflection.
                if (classType.IsValueType)
                    return new PropertyAccessorCache() { Name = x.Name, ValueGetter = obj => x.GetValue(obj, null) };
                
                // convert to a func<object,object>
                Delegate getterDelegate = Delegate.CreateDelegate(typeof(Func<,>).MakeGenericType(classType, outputType), getMethod);
                // Closes CallInnerDelegate over the two types and invokes it to wrap the typed
                // Func in one that takes object. Reflection is paid here once, so later reads are
                // plain delegate calls.
                Func<object, object> getter = (Func<object, object>)CallInnerDelegateInfo.MakeGenericMethod(classType, outputType).Invoke(null, new object[] { getterDelegate });
                return new PropertyAccessorCache() { Name = x.Name, ValueGetter = getter
                };
            })
        .ToArray());
    }
    // wrapper for recasting
    private static Func<object, object> CallInnerDelegate<TClass, TResult>(Func<TClass, TResult> deleg)
    {
        // The cast to TClass throws InvalidCastException when the wrapper is given an object of an
        // unrelated type.
        return (obj) =>
            {
                return deleg((TClass)obj);
            };
    }
}
/// <summary>
/// Brings Object Explorer to a node given by a URN-style path, connecting first when the server is
/// not yet in the tree.
/// </summary>
public class ObjectExplorerConnector
{
    private AddInConnector connector;
    /// <summary>
    /// Sentinel pushed above each path entry; popping it means the entry beneath is only peeked,
    /// not yet consumed.
    /// </summary>
    private string pathMarker = "To disambiguate";
    /// <summary>
    /// Holds the pending path with the level nearest the root on top; PushObjectExplorerPath clears
    /// and refills it, and SyncFromStack drains it.
    /// </summary>
    private Stack objectExplorerPathLastTry = new Stack();
    public ObjectExplorerConnector(AddInConnector connector)
    {
        this.connector = connector;
    }
    #region Object Explorer support methods
    /// <summary>
    /// The handler is attached and the path stacked before ConnectToServer, so the tree selection
    /// changes that follow drive SyncFromStack.
    /// </summary>
    void TryToConnectToNode(string findId, UIConnectionInfo ci)
    {
        this.AttachSelectionHandler();
        this.PushObjectExplorerPath(findId, true);
        ServiceLocator.ObjectExplorerService.ConnectToServer(ci);
    }
    /// <summary>
    /// When the target node already has a tree node, it is synchronized and scrolled into view
    /// directly. Otherwise the path is stacked, the first step runs now and later steps wait for
    /// selection changes.
    /// </summary>
    private void TryToSync(string findId)
    {
        INodeInformation ni = ServiceLocator.ObjectExplorerService.FindNode(findId);
        TreeNode tNode = this.connector.ObjectExplorer.FindTreeNode(ni);
        if (tNode != null)
        {
            ServiceLocator.ObjectExplorerService.SynchronizeTree(ni);
            tNode.EnsureVisible();
            return;
        }
        this.AttachSelectionHandler();
        this.PushObjectExplorerPath(findId, true);
        this.SyncFromStack();
    }
    /// <summary>
    /// Selection changes can arrive off the tree's thread, so the stack walk and the refresh are
    /// marshalled through Invoke.
    /// </summary>
    private void OnTreeSelectionChanged(object sender, TreeViewEventArgs e)
    {
        TreeView treeView = sender as TreeView;
        if (treeView == null)
            return;
        if (treeView.InvokeRequired)
        {
            treeView.Invoke(new MethodInvoker(() =>
            {
                this.SyncFromStack();
                treeView.Refresh();
            }));
            return;
        }
        this.SyncFromStack();
        treeView.Refresh();
    }
    private void AttachSelectionHandler()
    {
        this.connector.ObjectExplorer.AddSelectionHandler(new ObjectExplorerBridge.SelectionChangedHandler(this.OnTreeSelectionChanged));
    }
    private void DetachSelectionHandler()
    {
        this.connector.ObjectExplorer.RemoveSelectionHandler(new ObjectExplorerBridge.SelectionChangedHandler(this.OnTreeSelectionChanged));
    }
    #endregion
    #region Object Explorer interface methods
    public ConnectionResult Connect(UIConnectionInfo ci)
    {
        return ConnectOrActivate(ci, null);
    }
    /// <summary>
    /// Returns Connected for a new connection or a reachable node, ServerNotFound when the
    /// hierarchy root yields no navigable server item, and Filtered when a stored filter key
    /// already covers the target. Connect passes null for preconnectedServer.
    /// </summary>
    public ConnectionResult ConnectOrActivate(UIConnectionInfo ci, ResourceNode preconnectedServer)
    {
        try
        {
            string dbName = UIConnectionInfoUtil.GetDatabaseName(ci);
            string findId;
            if (!connector.ObjectExplorer.CheckIfAlreadyConnected(ci, out bool alreadyTyped))
            {
                findId = connector.ObjectExplorer.BuildDisplayPath(ci.ServerName, dbName, preconnectedServer);
                this.TryToConnectToNode(findId, ci);
                return ConnectionResult.Connected;
            }
            // For an existing connection, the server part of the path comes from the URN name of
            // the server node in the tree, not from ci.ServerName.
            IExplorerHierarchy hierarchy = connector.ObjectExplorer.GetHierarchy(ci, alreadyTyped);
            var serversNode = ObjectExplorerBridge.ServerTypeInfo.ValueGetter(hierarchy.Root) as INavigableItem;
            if (serversNode == null)
                return ConnectionResult.ServerNotFound;

            string diId = connector.ObjectExplorer.GetUrnName(((INodeContext)serversNode.Context).Context);
            findId = connector.ObjectExplorer.BuildDisplayPath(diId, dbName, preconnectedServer);
            if (this.IsAlreadyFiltered(findId))
                return ConnectionResult.Filtered;
            this.TryToSync(findId);
            return ConnectionResult.Connected;
        }
        catch
        {
            // Any failure removes the selection handler so a half-finished walk stops reacting to
            // selection changes, then the exception propagates.
            this.DetachSelectionHandler();
            throw;
        }
    }
    /// <summary>
    /// Returns false when the filter node, its IFilterStorage service, the non-public filters field
    /// or its Hashtable is missing. Otherwise it returns true if some key starts with the filters
    /// prefix and contains the URN's type.
    /// </summary>
    private bool IsAlreadyFiltered(string name)
    {
        SfcUrn urn = new SfcUrn(name);
        string prefix = "FilterRoot/" + urn.GetNameForType("SSMS_ObjectExplorerStatus") + "/Filters";
        IFilterStorage storage = ((IServiceProvider)ServiceLocator.ObjectExplorerService.FindNode(prefix))?.GetService(typeof(IFilterStorage)) as IFilterStorage;
        if (storage == null)
            return false;
        FieldInfo filtersField = storage.GetType().GetField("filters", BindingFlags.NonPublic | BindingFlags.Instance);
        if (filtersField == null)
            return false;
        Hashtable filters = filtersField.GetValue(storage) as Hashtable;
        if (filters == null)
            return false;
        return filters.Keys.OfType<string>().Any(key => key.StartsWith(prefix) && key.Contains(urn.Type));
    }
    /// <summary>
    /// Trace for A/B/C with markers: pushes A/B/C, marker, A/B, marker. The root A is skipped
    /// because it has no parent, so the walk starts one level below the root.
    /// </summary>
    private void PushObjectExplorerPath(string di_id, bool withMarkers)
    {
        objectExplorerPathLastTry.Clear();

        SfcUrn urn = new SfcUrn(di_id);
        objectExplorerPathLastTry.Push(urn.Value);
        if (withMarkers)
            objectExplorerPathLastTry.Push(this.pathMarker);
        Urn parent = urn.Parent;
        while (parent != null)
        {
            if (parent.Parent != null)
            {
                objectExplorerPathLastTry.Push(parent.Value);
                if (withMarkers)
                    objectExplorerPathLastTry.Push(this.pathMarker);
            }
            parent = parent.Parent;
        }
    }
    /// <summary>
    /// Pops entries until one has no tree node yet. After a popped marker, the walk syncs the
    /// peeked node's parent and comes back to that same entry on the next selection change.
    /// </summary>
    private void SyncFromStack()
    {
        try
        {
            TreeNode tn = null;
            INodeInformation t = null;
            while (true)
            {
                // Stack drained: synchronize to the last node found and stop.
                if (objectExplorerPathLastTry.Count == 0)
                {
                    if (t != null)
                        ServiceLocator.ObjectExplorerService.SynchronizeTree(t);
                    break;
                }
                string id = objectExplorerPathLastTry.Pop().ToString();
                bool isMarker = id == this.pathMarker;
                if (isMarker)
                    id = objectExplorerPathLastTry.Peek().ToString();
                t = ServiceLocator.ObjectExplorerService.FindNode(id);
                if (t == null)
                {
                    // A step Object Explorer cannot resolve ends the walk; the remaining entries
                    // stay until the next push clears them.
                    this.DetachSelectionHandler();
                    return;
                }
                tn = this.connector.ObjectExplorer.FindTreeNode(t);
                // tree node doesn't exist yet, sync and wait for the next selection
                if (tn == null)
                {
                    if (isMarker)
                        if (t.Parent != null)
                            t = t.Parent;
                    ServiceLocator.ObjectExplorerService.SynchronizeTree(t);
                    break;
                }
            }
            // While entries remain, the handler stays attached, so the next selection change
            // resumes the walk.
            if (objectExplorerPathLastTry.Count == 0)
            {
                this.DetachSelectionHandler();
            }
        }
        catch
        {
            this.DetachSelectionHandler();
            throw;
        }
    }
    #endregion
}
/// <summary>
/// Collects callbacks and runs them when a SQL script editor's query worker raises
/// BeforeQueryPublish or AfterQueryPublish.
/// </summary>
public class EditorEventHub
{
    public delegate void ScriptHandler();
    public delegate void TextViewHandler(IVsTextView ivt);
    private AddInConnector owner;
    private List<ScriptHandler> beforeDocumentSave;
    private List<TextViewHandler> documentCompleted;
    private MethodInfo queryWorkerGetter;
    public EditorEventHub(AddInConnector connector)
    {
        owner = connector;
        connector.ScriptWindows.SubscribeDocumentEvents(null, new CommandHelpers.DocumentEventAction(this.ExtensibilityIntegration), null, null);
        documentCompleted = new List<TextViewHandler>();
        beforeDocumentSave = new List<ScriptHandler>();
        // Looked up once by its non-public name b; ExtensibilityIntegration invokes it on each
        // editor control to get the object whose publish events are hooked.
        queryWorkerGetter = typeof(SqlScriptEditorControl).GetMethod("b", BindingFlags.NonPublic | BindingFlags.Instance);
    }
    /// <summary>
    /// Returns false when the document's control is not a SqlScriptEditorControl, and true
    /// otherwise, even when the worker has neither publish event.
    /// </summary>
    private bool ExtensibilityIntegration(Document document)
    {
        Control control = this.owner.ScriptWindows.GetDocumentControl(document);
        var editor = control as SqlScriptEditorControl;
        if (editor == null) return false;
        var queryWorker = queryWorkerGetter.Invoke(control, null);
        var beforePublish = queryWorker.GetType().GetEvent("BeforeQueryPublish", BindingFlags.Public | BindingFlags.Instance);
        if (beforePublish != null)
        {
            // CreateDelegate turns the handler, bound to this, into the event's own delegate type;
            // binding throws ArgumentException if that type's signature does not fit an (object,
            // EventArgs) method.
            Delegate beforeQueryPublish = Delegate.CreateDelegate(beforePublish.EventHandlerType, this, new EventHandler(FileIsSavingStartedHandler).Method);
            beforePublish.AddEventHandler(queryWorker, beforeQueryPublish);
        }
        var afterPublish = queryWorker.GetType().GetEvent("AfterQueryPublish", BindingFlags.Public | BindingFlags.Instance);
        if (afterPublish != null)
        {
            Delegate afterQueryPublish = Delegate.CreateDelegate(afterPublish.EventHandlerType, this, new EventHandler(FileIsSavingHandler).Method);
            afterPublish.AddEventHandler(queryWorker, afterQueryPublish);
        }
        return true;
    }
    private void FileIsSavingStartedHandler(object sender, EventArgs e)
    {
       // Callbacks run in registration order; one that throws stops those after it.
       foreach (var handler in this.beforeDocumentSave)
        {
            handler();
        }
    }
    private void FileIsSavingHandler(object sender, EventArgs e)
    {
        // The text span is read from the sender's non-public field b, and callbacks run only when
        // its TextView is an IVsTextView.
        ITextSpan span = sender.GetType().GetField("b", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sender) as ITextSpan;
        // couldn't get a reference
        if (span == null) 
            return;

        if (span.TextView is IVsTextView ivt)
        {
            foreach (var handler in this.documentCompleted)
            {
                handler(ivt);
            }
        }
    }
    public void AddScriptHandler(ScriptHandler handler)
    {
        // Contains compares delegates by target and method, so registering the same method on the
        // same instance twice adds it once.
        if (!this.beforeDocumentSave.Contains(handler))
            this.beforeDocumentSave.Add(handler);
    }
    public void AddTextViewHandler(TextViewHandler handler)
    {
        // Duplicates are skipped by the same delegate-equality check; these callbacks receive the
        // IVsTextView taken from the publishing worker.
        if (!this.documentCompleted.Contains(handler))
            this.documentCompleted.Add(handler);

    }
}
