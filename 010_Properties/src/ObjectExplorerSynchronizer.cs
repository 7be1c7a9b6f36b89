/*
 * Drives Object Explorer to connect to, or reveal, a server object, and caches compiled property
 * getters. PropertyAccessor turns each public property of a type into an object-to-object
 * delegate, once per type. ObjectExplorerController either starts a connection or selects an
 * object on an existing connection. When the target node cannot be produced yet, it hooks tree
 * events and fills a path stack, and each later tree event runs Refresh, which pops that stack one
 * level at a time. Events are unhooked once the stack empties, a lookup fails or an exception is
 * thrown.
 */
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

/// <summary>
/// Pairs a property name with a getter that takes the instance as object and returns the value as
/// object.
/// </summary>
public class PropertyAccessor
{
    /// <summary>
    /// One accessor array per type. Under contention GetOrAdd may run the factory more than once,
    /// but it stores a single result.
    /// </summary>
    private static readonly ConcurrentDictionary<Type, PropertyAccessor[]> _cache = new();

    public string Name { get; set; }

    public Func<object, object> Getter { get; set; }

    public static PropertyAccessor[] GetAccessors(Type type)
    {
        // Covers public properties only. GetGetMethod(true) also accepts a non-public getter on
        // such a property.
        return _cache.GetOrAdd(type, static t => t.GetProperties().Select(propInfo =>
        {
            var getMethod = propInfo.GetGetMethod(true);
            var target = propInfo.DeclaringType;
            var result = propInfo.PropertyType;
            var propGetDelegateType = typeof(Func<,>).MakeGenericType(target, result);
            // The delegate is open: its first parameter receives the instance, so one delegate
            // serves every object of the declaring type.
            var openDelegate = Delegate.CreateDelegate(propGetDelegateType, getMethod!);
            // For a string property on type T this yields Func<T,string>, which is then wrapped as
            // a lambda that casts its argument to T and returns the string as object.
            var genericDelegate = _genericMethod.MakeGenericMethod(target, result);
            var closedDelegate = (Func<object, object>)genericDelegate.Invoke(null, [openDelegate])!;
            return new PropertyAccessor { Name = propInfo.Name, Getter = closedDelegate };
        }).ToArray());
    }

    /// <summary>
    /// Resolved once. Static fields initialise in textual order, so this and _cache are both set
    /// before GetAccessors can run.
    /// </summary>
    private static readonly MethodInfo _genericMethod =
        typeof(PropertyAccessor).GetMethod(nameof(CallInnerDelegate), BindingFlags.Static | BindingFlags.NonPublic)!;

    /// <summary>
    /// An argument that is not a TClass throws InvalidCastException at call time. Value-type
    /// results are boxed on return.
    /// </summary>
    private static Func<object, object> CallInnerDelegate<TClass, TResult>(Func<TClass, TResult> deleg)
    {
        return target =>
        {
            return deleg((TClass) target);
        };
    }
} 
public class ObjectExplorerController
{
    #region fields
    private readonly PackageHost _package;

    /// <summary>
    /// Marker pushed after each path entry when syncActiveWindow is set. Refresh recognises it by
    /// value and then reads the entry below it.
    /// </summary>
    private readonly string _serverName = "SERVERNAME";

    /// <summary>
    /// Filled by _PushPath and drained by Refresh across several tree events.
    /// </summary>
    private readonly Stack _objectPath = new Stack();
    #endregion

    #region constructor
    public ObjectExplorerController(PackageHost package)
    {
        _package = package;
    }
    #endregion

    #region methods

    private void _Connect(string path,
        UIConnectionInfo ci)
    {
        // Hooking and stacking happen before ConnectToServer, so tree events raised by the
        // connection find the path ready.
        HookTreeEvents();

        _PushPath(path, true);

        SharedServices.ObjectExplorerService.ConnectToServer(ci);
    }

    private void _Select(string expression)
    {
        INodeInformation sourceNode;

        sourceNode = SharedServices.ObjectExplorerService.FindNode(expression);

        // A non-null node means the object is already reachable, so the tree is synchronized to it
        // directly. Otherwise the path is expanded level by level through Refresh.
        var result = _package.w.CreateTreeNode(sourceNode);

        if (null != result)
        {
            SharedServices.ObjectExplorerService.SynchronizeTree(sourceNode);
            result.EnsureVisible();
            return;
        }

        HookTreeEvents();
        _PushPath(expression, true);
        Refresh();
    }

    public ConnectionResult Connect(UIConnectionInfo conDetails)
    {
        return ConnectWithContext(conDetails, null);
    }

    /// <summary>
    /// Returns Error when no root item is found and Filtered when a filter covers the path. It
    /// returns Ok otherwise, including when a connection has only been started.
    /// </summary>
    public ConnectionResult ConnectWithContext(UIConnectionInfo conDetails, ResourceNode node)
    {
        var showObjectFilter = false;

        try
        {
            // Does ObjectExplorer already have this server?
            var databaseName = UIConnectionInfoUtil.GetDatabaseName(conDetails);
            // showObjectFilter is set here and passed on to GetHierarchy.
            var isAlreadyConnected = _package.w.CheckIfAlreadyConnected(conDetails, out showObjectFilter);
            string path;

            if (!isAlreadyConnected)
            {
                path = _package.w.BuildNameFilter(conDetails.ServerName, databaseName, node);
                _Connect(path, conDetails);
            }
            else
            {
                IExplorerHierarchy hierarchy;
                INavigableItem root;

                hierarchy = _package.w.GetHierarchy(conDetails, showObjectFilter);

                root = ObjectExplorerBridge.TargetServer.Getter(hierarchy.Root) as INavigableItem;

                if (null == root)
                {
                    return ConnectionResult.Error;
                }

                // On an existing connection the path starts from the schema name in the root's
                // context, not from conDetails.ServerName.
                var schemaName = _package.w.GetContextSchemaName(((INodeContext)root.Context).Context);
                path = _package.w.BuildNameFilter(schemaName, databaseName, node);

                if (_IsFiltered(path))
                {
                    return ConnectionResult.Filtered;
                }

                _Select(path);
            }
        }
        catch
        {
            // Removes any hook made by _Connect or _Select before the exception propagates.
            UnhookTreeEvents();
            throw;
        }

        return ConnectionResult.Ok;
    }

    /// <summary>
    /// Any lookup step that yields null returns false, so a missing node, service, field or map
    /// counts as not filtered.
    /// </summary>
    private bool _IsFiltered(string path)
    {
        const string Unnamed = "<Unnamed>";

        var isFiltered = false;

        var typeFilter = new ObjectUrn(path);
        var nodePrefix = string.Concat(@"/", typeFilter.GetNameForType(@"SqlServer"), $@"/{Unnamed}");

        var provider = (IServiceProvider)SharedServices.ObjectExplorerService.FindNode(nodePrefix);
        var filterStorage = provider?.GetService(typeof(IFilterStorage)) as IFilterStorage;

        if (null == filterStorage) return isFiltered;

        var type = filterStorage.GetType();
        // filterTypeMap is a static non-public field read by reflection. For a static field the
        // object passed to GetValue is ignored.
        var hashTableMap = type.GetField("filterTypeMap", BindingFlags.Static | BindingFlags.NonPublic);
        if (null == hashTableMap) return isFiltered;

        var hashMap = hashTableMap.GetValue(filterStorage) as Hashtable;
        if (null == hashMap) return isFiltered;

        // A key counts only if it starts with the server prefix and also contains the URN's type,
        // so filters on other servers or types are ignored.
        isFiltered = hashMap.Keys.OfType<string>().Any(key =>
        {
            if (key.StartsWith(nodePrefix))
            {
                return key.Contains(typeFilter.Type);
            }

            return false;
        });

        return isFiltered;
    }

    private void OnTreeViewEvent(object sender, TreeViewEventArgs e)
    {
        var treeView = sender as TreeView;

        if (null == treeView) return;

        // WinForms controls must be used on their owning thread, so calls from other threads are
        // marshalled with Invoke.
        if (treeView.InvokeRequired)
        {
            treeView.Invoke(new MethodInvoker(() =>
            {
                Refresh();
                treeView.Refresh();
            }));
        }
        else
        {
            Refresh();
            treeView.Refresh();
        }
    }

    private void _PushPath(string path, bool syncActiveWindow)
    {
        // Clearing first makes each new request replace any unfinished walk.
        _objectPath.Clear();

        var urn = new ObjectUrn(path);
        _objectPath.Push(urn.Value);

        if (syncActiveWindow)
        {
            _objectPath.Push(_serverName);
        }

        // Ancestors are pushed after the target, so the topmost one is popped first. A parentless
        // root is skipped. With ancestors A > B > C and syncActiveWindow, the stack is C, marker,
        // B, marker (top), and the pops resolve B, B, C, C.
        var result = urn.Parent;

        while (result != null)
        {
            if (result.Parent != null)
            {
                _objectPath.Push(result.Value);

                if (syncActiveWindow)
                {
                    _objectPath.Push(_serverName);
                }
            }

            result = result.Parent;
        }
    }

    /// <summary>
    /// Walks down the stacked path, building a tree node per level. It stops early when a level
    /// cannot be built yet and resumes on the next tree event, since the handler stays hooked until
    /// the stack is empty.
    /// </summary>
    private void Refresh()
    {
        try
        {
            TreeNode currentTreeNode = null;
            INodeInformation selectedNodeInformation = null;

            do
            {
                if (_objectPath.Count == 0)
                {
                    if (selectedNodeInformation != null)
                        SharedServices.ObjectExplorerService.SynchronizeTree(selectedNodeInformation);
                    break;
                }

                var expression = _objectPath.Pop().ToString();

                var isServerExpression = expression == _serverName;
                // The marker is consumed, but its entry is only peeked, so the next pass pops and
                // resolves that entry again.
                if (isServerExpression)
                    expression = _objectPath.Peek().ToString();

                selectedNodeInformation = SharedServices.ObjectExplorerService.FindNode(expression);
                if (selectedNodeInformation == null)
                {
                    UnhookTreeEvents();
                    return;
                }

                currentTreeNode = _package.w.CreateTreeNode(selectedNodeInformation);
                // continue goes to the while test, which holds here, so the walk moves to the next
                // entry.
                if (null != currentTreeNode) continue;

                if (isServerExpression)
                {
                    if (selectedNodeInformation.Parent != null)
                    {
                        selectedNodeInformation = selectedNodeInformation.Parent;
                    }
                }

                // When no node can be built, the tree is synced to this level and the loop exits,
                // leaving the rest of the stack for later.
                SharedServices.ObjectExplorerService.SynchronizeTree(selectedNodeInformation);
            } while (currentTreeNode != null);

            if (_objectPath.Count == 0)
            {
                UnhookTreeEvents();
            }
        }
        catch
        {
            UnhookTreeEvents();
            throw;
        }
    }

    private void HookTreeEvents()
    {
        // Hook and unhook each wrap OnTreeViewEvent in a new delegate. Delegates over the same
        // target and method compare equal.
        _package.w.RegisterHandler(new ObjectExplorerBridge.ExplorerTreeEventHandler(OnTreeViewEvent));
    }

    private void UnhookTreeEvents()
    {
        _package.w.UnregisterHandler(new ObjectExplorerBridge.ExplorerTreeEventHandler(OnTreeViewEvent));
    }

    #endregion
}
