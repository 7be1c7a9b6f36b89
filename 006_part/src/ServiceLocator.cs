/*
 * Gives static access to Management Studio shell services through ServiceCache, to the local
 * registered-server list, and to EnvDTE text documents. Nothing is cached in this class. Each
 * service getter reads ServiceCache again under one shared lock, so concurrent reads are
 * serialized. The registered-server getter and the document helpers take no lock.
 */
using System.Runtime.InteropServices;

[ComVisible(false)]
public static class ServiceLocator
{
    /// <summary>
    /// Shared by the four service getters, so only one of them reads ServiceCache at a time.
    /// </summary>
    private static readonly object syncRoot = new object();

    /// <summary>
    /// A public, non-readonly static field, so a change made by any caller applies to every user of
    /// this class.
    /// </summary>
    public static char Delimiter = '.';

    public static Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IObjectExplorerService ObjectExplorerService
    {
        get
        {
            // The as cast returns null when the provider gives no object or an object of another
            // type. Callers must allow for a null service.
            lock (syncRoot)
                return Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.ServiceProvider.GetService(typeof(Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IObjectExplorerService)) as Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IObjectExplorerService;
        }
    }
    public static Microsoft.SqlServer.Management.UI.VSIntegration.Editors.IScriptFactory ScriptFactory
    {
        get
        {
            lock (syncRoot)
                return Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.ScriptFactory;
        }
    }

    public static System.Windows.Forms.IWin32Window MainShellWindow
    {
        get
        {
            lock (syncRoot)
                return Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.MainShellWindow;
        }
    }

    public static Microsoft.SqlServer.Management.UI.VSIntegration.IVsMonitorSelection VsMonitorSelection
    {
        get
        {
            lock (syncRoot)
                return Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.VSMonitorSelection;
        }
    }

    public static System.Collections.Generic.IList<Microsoft.SqlServer.Management.RegisteredServers.RegisteredServer> RegisteredServerList
    {
        get
        {
            try
            {
                // Reads the database-engine group of the local registered-servers file store and
                // returns every server registered beneath it.
                return Microsoft.SqlServer.Management.RegisteredServers.RegisteredServersStore.LocalFileStore.DatabaseEngineServerGroup.GetDescendantRegisteredServers();
            }
            catch (System.Exception ex)
            {
                // Any failure is logged and reported as null, so callers must check for null as
                // well as for an empty list.
                TraceLog.WriteException("Erro ao acessar estrutura de arquivos XML do Registered Servers.", ex.Message, ex);
                return null;
            }
        }
    }

    public static EnvDTE.TextDocument GetActiveTextDocument(EnvDTE.Window window)
    {
        // A null window throws a plain Exception, while a window with no document returns null.
        if (window == null)
            throw new System.Exception("Arg window não pode ser nulo.");
        // Object("TextDocument") asks the document for its text model. The as cast returns null
        // for documents that are not text.
        return window.Document != null ? window.Document.Object("TextDocument") as EnvDTE.TextDocument : null;
    }

    public static EnvDTE.TextDocument GetTextDocument(EnvDTE.Document document)
    {
        if (document == null)
            throw new System.Exception("Arg document could not be null.");
        // Unlike the window overload, this does not check whether the document exists beyond the
        // null argument.
        return document.Object("TextDocument") as EnvDTE.TextDocument;
    }
}
