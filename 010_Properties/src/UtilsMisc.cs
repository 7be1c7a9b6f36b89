/*
 * Groups small shared helpers: a static facade that returns cached shell services under one lock,
 * plain data holders, a URN subclass, a null-tolerant wrapper for Object Explorer node
 * information, and a user-control base that follows Visual Studio theme changes. SharedServices
 * reads ScriptFactory, MainShellWindow and MonitorSelection from ServiceCache inside the same
 * lock, while ObjectExplorerService is a settable property with no lock. ThemedUserControl
 * subscribes to the static ThemeChanged event when constructed and unsubscribes when disposed, so
 * derived controls only override OnThemeChanged and may call ApplyGridColors to restyle grids.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.VisualStudio.Shell.Interop;
using System.Windows.Forms;
using System.Web.Services.Description;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using System.Data.SqlClient;
using System.Runtime.ExceptionServices;
using Microsoft.SqlServer.Management.RegisteredServers;
using System.Runtime.InteropServices;

[ComVisible(false)]
public static class SharedServices
{
    /// <summary>
    /// A single lock object is shared by the three cached-service getters, so their reads of
    /// ServiceCache never overlap.
    /// </summary>
    static readonly Object _globalLock = new Object();

    public static char Delimiter = '\x01A1';

    public static IScriptFactory ScriptFactory
    {
        get { lock (_globalLock) { return ServiceCache.ScriptFactory; } }
    }
    public static Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IObjectExplorerService ObjectExplorerService { get; set; }

    public static IWin32Window MainShellWindow
    {
        get { lock (_globalLock) { return ServiceCache.MainShellWindow; } }
    }
    public static IVsMonitorSelection MonitorSelection
    {
        get { lock (_globalLock) { return ServiceCache.VSMonitorSelection; } }
    }        

    public static System.Collections.Generic.IList<RegisteredServer> RegisteredServers
    {
        get
        {
            try
            {
                // Collects registered servers from the database engine group of the local store,
                // including servers in nested groups.
                return RegisteredServersStore.LocalFileStore.DatabaseEngineServerGroup.GetDescendantRegisteredServers();
            }
            catch (System.Exception x)
            {
                TraceLogger.LogException("Globals.RegisteredServers: ", x.Message, x);
                // On any failure the error is logged and null is returned, not an empty list, so
                // callers must check for null.
                return null;
            }
        }
    }
}

#region TypeBinding
/// <summary>
/// Mutable holder that pairs a ColumnKind with a CLR type.
/// </summary>
public class TypeBinding
{
    ColumnKind _target;
    System.Type _targetType;
    
    public ColumnKind Target
    {
        get { return _target; }
        set { _target = value; }
    }

    public System.Type TargetType
    {
        get { return _targetType; }
        set { _targetType = value; }
    }
}
#endregion

#region CounterPair
public class CounterPair
{
    public long Total;
    public int Count;
}
#endregion

#region ObjectUrn
/// <summary>
/// Adds only constructors: a parameterless one and one that passes the URN string to the Urn base.
/// </summary>
public class ObjectUrn : Urn
{
    public ObjectUrn()
    {
    }
    public ObjectUrn(string s) : base(s)
    {
    }

}

#endregion

#region NodeInfoWrapper
// shim over IObjectExplorer's INodeInformation node info.
public class NodeInfoWrapper
{
    INodeInformation _NodeInformation;

    public NodeInfoWrapper(INodeInformation NodeInformation)
    {
        _NodeInformation = NodeInformation;
    }
    public INodeInformation NodeInformation {
        get { return _NodeInformation; }
    }
    public INodeContext NodeContext
    {
      // This is the same object as NodeInformation typed as INodeContext, so it is null whenever
      // the wrapped info is null, unlike UrnPath and Context.
      get { return NodeInformation; }
    }
    public string UrnPath
    {
        get
        {
            // A missing node yields an empty string, so callers can read the path without a null
            // check.
            if (_NodeInformation == null)
            {
                return "";
            }
            else
            {
                return NodeInformation.UrnPath;
            }
        }
    }
    public string Context
    {
        get
        {
            if (_NodeInformation == null)
            {
                return "";
            }
            else
            {
                return NodeInformation.Context;
            }
        }
    }
}

#endregion

public class ThemedUserControl : System.Windows.Forms.UserControl
{
    public ThemedUserControl() : base()
    {
        // The static event keeps a reference to this control until Dispose(true) removes the
        // handler, so a control that is never disposed stays reachable.
        Microsoft.VisualStudio.PlatformUI.VSColorTheme.ThemeChanged += VSColorTheme_ThemeChanged;

    }
    private void VSColorTheme_ThemeChanged(Microsoft.VisualStudio.PlatformUI.ThemeChangedEventArgs e)
    {
        // The event args are ignored; overrides must read the new colors themselves, for example
        // through VSColorTheme.GetThemedColor.
        this.OnThemeChanged();
    }
    protected virtual void OnThemeChanged()
    {
        // each object that wants to respond to theme changes should override this
        // and adjust to watever color constructs they have changed.
    }

    protected virtual void ApplyGridColors(DataGridView resultsGrid, Color foreColor, Color backColor)
    {

        // The border color is read from the current theme when this method is called, so it must
        // be called again after a theme change to pick up new colors.
        System.Drawing.Color borderColor = Microsoft.VisualStudio.PlatformUI.VSColorTheme.GetThemedColor(Microsoft.VisualStudio.PlatformUI.EnvironmentColors.ToolWindowBorderColorKey);

        resultsGrid.ColumnHeadersDefaultCellStyle.ForeColor = foreColor;
        resultsGrid.ColumnHeadersDefaultCellStyle.SelectionForeColor = foreColor;
        // With visual styles on, WinForms ignores the header cell style colors, so this flag is
        // needed for the header colors set here to show.
        resultsGrid.EnableHeadersVisualStyles = false;
        resultsGrid.DefaultCellStyle.BackColor = backColor;
        resultsGrid.DefaultCellStyle.ForeColor = foreColor;
        resultsGrid.ForeColor = foreColor;
        resultsGrid.ColumnHeadersDefaultCellStyle.BackColor = backColor;
        resultsGrid.BorderStyle = BorderStyle.None;
        resultsGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
        // Header selection colors match the normal header colors, so a selected header looks the
        // same as an unselected one; cell selection colors are left at their defaults.
        resultsGrid.ColumnHeadersDefaultCellStyle.SelectionBackColor = backColor;
        resultsGrid.GridColor = borderColor;
        resultsGrid.BackgroundColor = backColor;            
    }

    protected override void Dispose(bool disposing)
    {
        // The handler is removed only on an explicit Dispose, not on the finalizer path, where
        // disposing is false.
        switch (disposing)
        {
            case true:
                Microsoft.VisualStudio.PlatformUI.VSColorTheme.ThemeChanged -= VSColorTheme_ThemeChanged;
                break;
        }

        base.Dispose(disposing);
    }
}
