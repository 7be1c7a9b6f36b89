/*
 * Gives static access to host services. The Object Explorer, script factory, main shell window and
 * monitor selection are each read from ServiceCache while holding one shared lock. The local
 * registered servers come from the registered servers store, with failures logged. Two helpers
 * turn an EnvDTE window or document into its TextDocument, and the file also declares small
 * holders for an item descriptor and type, a start and count, and a UserControl base.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.SqlServer.Management.RegisteredServers;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

//-----------------------------------------------------------
// ServiceLocator
//-----------------------------------------------------------
[ComVisible(false)]
public static partial class ServiceLocator
{
    //-----------------------------------------------------------
    // Globals
    //------------------------------------------------------------
    public static IObjectExplorerService ObjectExplorerService
    {
        get {
            lock (_syncRoot) {
                // Asks the service provider again on every read instead of keeping the result.
                return ServiceCache.ServiceProvider.GetService (typeof (IObjectExplorerService)) as IObjectExplorerService;
            }
        }
    } // end of ObjectExplorerService

    // Returns the script factory.
    public static IScriptFactory ScriptFactory {
        get {
            lock (_syncRoot) {
                return ServiceCache.ScriptFactory;
            }
        }
    } // end of ScriptFactory

    // the current UI hosting window
    public static IWin32Window MainShellWindow {
        get {
            lock (_syncRoot) {
                return ServiceCache.MainShellWindow;
            }
        }
    } // end of MainShellWindow

    // VS monitor selection
    public static IVsMonitorSelection MonitorSelection {
        get {
            lock (_syncRoot) {
                return ServiceCache.VSMonitorSelection;
            }
        }
    } // end of MonitorSelection

    // local registered servers
    public static IList<RegisteredServer> RegisteredServerList {
        get {
            try {
                // Any exception is logged under the RegisteredServers tag and turned into null, so
                // callers must handle a null list as well as an empty one. This getter does not
                // take _syncRoot.
                return RegisteredServersStore.LocalFileStore.DatabaseEngineServerGroup.GetDescendantRegisteredServers ();
            } catch (Exception e) {
                ErrorLogger.Log ("RegisteredServers", e.Message, e);
                return null;
            }
        }
    } // end of RegisteredServerList

    //-----------------------------------------------------------
    // Query editor access
    //-----------------------------------------------------------

    // get the current txt doc
    public static TextDocument GetWindowTextDocument (Window window)
    {
        // A null window throws, while a window with no document yields null, so callers face both
        // outcomes.
        if (window == null) {
            throw new Exception ("The window is not properly initialized.");
        } else if (window.Document != null) {
            // The as cast gives null when the automation object is not a TextDocument.
            return window.Document.Object ("TextDocument") as TextDocument;
        }
        return null;
    } // end of GetWindowTextDocument

    // get the editor txtDoc
    public static TextDocument GetDocumentTextDocument (Document doc)
    {
        // Unlike the window version, there is no separate no-document case: a null doc throws, and
        // a non-text document gives null through the as cast.
        if (doc == null) {
            throw new Exception ("Not a valid document.");
        }

        return doc.Object ("TextDocument") as TextDocument;
    } // end of GetDocumentTextDocument
    /// <summary>
    /// One lock object serializes the four service getters above.
    /// </summary>
    static readonly object _syncRoot = new object ();

    /// <summary>
    /// A double-quote character held in a static field shared by all callers.
    /// </summary>
    public static char Delimiter = '\"';
} // end of class ServiceLocator

//-----------------------------------------------------------
// Item type info
//-----------------------------------------------------------
public partial class ItemTypeInfo
{
    private ItemDescriptor _descriptor;
    private Type _itemType;

    public ItemDescriptor Descriptor { get { return _descriptor; } set { _descriptor = value; } }
    public Type ItemType { get { return _itemType; } set { _itemType = value; } }
} // end of class ItemTypeInfo

//-----------------------------------------------------------
// RangeInfo
//-----------------------------------------------------------
public partial class RangeInfo
{
    /// <summary>
    /// Start is a 64-bit value, while Count is a 32-bit int.
    /// </summary>
    public long Start;
    public int Count;

    public RangeInfo ()
    {
        // do nothing
    }
} // end of class RangeInfo

//-----------------------------------------------------------
// BaseHostControl
//-----------------------------------------------------------
[ComVisible(true)]
public class BaseHostControl : UserControl
{
    protected void RefreshView ()
    {
    }
}  // end of BaseHostControl
