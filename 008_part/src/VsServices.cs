/*
 * Static access point to management shell services. The Object Explorer service, script factory,
 * main shell window and monitor selection are each read from ServiceCache under one shared lock.
 * Registered servers come from the local file store on every access; a failure is logged and
 * yields null. Two helpers turn an EnvDTE window or document into a TextDocument.
 */
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using System;
using System.Collections.Generic;
using Microsoft.SqlServer.Management.RegisteredServers;
using System.Runtime.InteropServices;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using System.Windows.Forms;

[ComVisible(false)]
public static class VsServices
{
    public static IObjectExplorerService ObjectExplorerService
    {
        get
        {
            // The lock covers only the lookup, and callers use the returned service outside it.
            lock (syncRoot)
            {
                // The as-cast yields null when the provider returns nothing or an object of
                // another type.
                return ServiceCache.ServiceProvider.GetService(typeof(Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IObjectExplorerService)) as Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IObjectExplorerService;
            }
        }
    }
    public static IScriptFactory ScriptFactory
    {
        get
        {
            lock (syncRoot)
            {
                return ServiceCache.ScriptFactory;
            }
        }
    }
    public static IWin32Window MainShellWindow
    {
        get
        {
            lock (syncRoot)
            {
                return ServiceCache.MainShellWindow;
            }
        }
    }
    public static Microsoft.SqlServer.Management.UI.VSIntegration.IVsMonitorSelection VsMonitorSelection
    {
        get
        {
            lock (syncRoot)
            {
                return ServiceCache.VSMonitorSelection;
            }
        }
    }
    /// <summary>
    /// Nothing is cached, so each read queries the store again; callers must handle a null result
    /// after a logged failure.
    /// </summary>
    public static IList<RegisteredServer> AllRegisteredServers
    {
        get
        {
            try
            {
                // Descendants are requested, so servers in nested groups under the database engine
                // group are included.
                return RegisteredServersStore.LocalFileStore.DatabaseEngineServerGroup.GetDescendantRegisteredServers();
            }
            catch (Exception x)
            {
                ErrorLogger.e(StringVault.LookupString(13490), x.Message, x);
                return null;
            }
        }
    }

    static readonly object syncRoot = new object();

    /// <summary>
    /// Set from a decoded integer when the class is initialized; being public and not readonly, it
    /// can be reassigned.
    /// </summary>
    public static char SeparatorChar = (char)IntDecoder.fi(23);

    /// <summary>
    /// Get the text document from a given window object.
    /// </summary>
    public static EnvDTE.TextDocument GetTextDocument(EnvDTE.Window w)
    {
        // A null window throws, whereas a window with no document returns null, so callers see two
        // different outcomes.
        if (w == null)
        {
            throw new Exception(StringVault.LookupString(13494));
        }

        if (w.Document == null)
        {
            return null;
        }

        // The as-cast gives null when the document object is not a text document.
        return w.Document.Object(StringVault.LookupString(13473)) as EnvDTE.TextDocument;
    }

    /// <summary>
    /// Unlike GetTextDocument, it takes the document directly, throws on null and otherwise returns
    /// null for non-text documents.
    /// </summary>
    public static EnvDTE.TextDocument AsTextDocument(EnvDTE.Document d)
    {
        if (d == null)
        {
            throw new Exception(StringVault.LookupString(13522));
        }

        return d.Object(StringVault.LookupString(13507)) as EnvDTE.TextDocument;
    }
}
