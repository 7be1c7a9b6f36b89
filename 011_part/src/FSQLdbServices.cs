/*
 * Groups small helper types for the hosting shell. A static locator returns cached shell services
 * from ServiceCache, reading them under one shared lock. It also loads the registered database
 * engine servers from the local store, returning null and logging when that fails. The other types
 * hold data: a binding source paired with a type, byte and row totals, a URN subclass, and a
 * wrapper over object explorer node information that yields empty strings when no node is wrapped.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.RegisteredServers;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.VisualStudio.Shell.Interop;

[ComVisible(false)]
public static class ServiceLocator
{
    /// <summary>
    /// One lock shared by the three cached-service getters, so their reads of ServiceCache never
    /// overlap each other.
    /// </summary>
    private static readonly object lockObject = new object();

    /// <summary>
    /// Assigned from outside through the property below; it stays null until a caller sets it.
    /// </summary>
    private static IObjectExplorerService objectExplorerService;
    public static char Delimiter = '/';
    public static IObjectExplorerService ObjectExplorerService
    {
        get { return objectExplorerService; }
        set { objectExplorerService = value; }
    }

    public static Microsoft.SqlServer.Management.UI.VSIntegration.Editors.IScriptFactory ScriptFactory
    {
        get
        {
            lock (lockObject)
            {
                return ServiceCache.ScriptFactory;
            }
        }
    }
    public static IWin32Window MainShellWindow
    {
        get
        {
            lock (lockObject)
            {
                return ServiceCache.MainShellWindow;
            }
        }
    }

    public static IVsMonitorSelection MonitorSelection
    {
        get
        {
            lock (lockObject)
            {
                return ServiceCache.VSMonitorSelection;
            }
        }
    }
    /// <summary>
    /// Returns every registered server under the local file store's database engine group,
    /// including those in nested groups. Any exception is logged with its message and turns into
    /// null, so callers must handle null as well as an empty list.
    /// </summary>
    public static IList<RegisteredServer> RegisteredServers
    {
        get
        {
            try
            {
                return RegisteredServersStore.LocalFileStore.DatabaseEngineServerGroup.GetDescendantRegisteredServers();
            }
            catch (Exception ex)
            {
                TraceLogger.LogException("ServerLoadingError", ex.Message, ex);
                return null;
            }
        }
    }
}

public class ServiceBinding
{
    public ServiceBinding()
    {
    }

    private BindingSource _source;
    private Type _type;

    public BindingSource Source
    {
        get { return _source; }
        set { _source = value; }
    }

    public Type ServiceType
    {
        get { return _type; }
        set { _type = value; }
    }
}
/// <summary>
/// Public counters with no logic of their own; both start at zero.
/// </summary>
public class SizeCounters
{
    public long TotalBytes;
    public int RowCount;
}

/// <summary>
/// Adds no members and only forwards the two base constructors.
/// </summary>
public class ObjectUrn : Microsoft.SqlServer.Management.Sdk.Sfc.Urn
{
    public ObjectUrn()
        : base()
    {
    }

    public ObjectUrn(string source)
        : base(source)
    {
    }
}

public class NodeInfoAdapter
{

    private INodeInformation _nodeInformation;

    public NodeInfoAdapter(INodeInformation nodeInformation)
    {
        _nodeInformation = nodeInformation;
    }

    public INodeInformation NodeInformation
    {
        get 
        { 
            return _nodeInformation; 
        }
    }

    /// <summary>
    /// Returns the same object as NodeInformation, typed as INodeContext. This compiles only
    /// because INodeInformation is assignable to that interface.
    /// </summary>
    public INodeContext NodeContext
    {
        get
        { 
            return _nodeInformation; 
        }
    }

    public string UrnPath
    {
        get
        {
            // With no wrapped node this returns an empty string instead of throwing; Context below
            // follows the same rule.
            if (_nodeInformation == null) return "";
           return _nodeInformation.UrnPath;
        }
    }

    public string Context
    {
        get
        {
            if (_nodeInformation == null) return "";
            return _nodeInformation.Context;
        }
    }
}
