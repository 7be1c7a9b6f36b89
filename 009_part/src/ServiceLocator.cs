/*
 * Gives static access to shell services for the SQL Server Management tools. Four service getters
 * read ServiceCache under one shared lock. RegisteredServers loads the local file store's database
 * engine servers, logs any failure and returns null instead. Two helpers turn a DTE window or
 * document into its TextDocument object, and a shared delimiter character is exposed as well.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

[ComVisible(false)]
public static class ServiceLocator
{

	/// <summary>
	/// Shared by the four service getters only, so their reads are serialized with each other;
	/// RegisteredServers and the document helpers take no lock.
	/// </summary>
	private static readonly object SyncRoot = new object();

	public static Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IObjectExplorerService ObjectExplorerService
	{
		get
		{
			lock (SyncRoot)
			{
				// GetService combined with as gives null, not an exception, when the service is
				// absent or is of another type.
				return Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.ServiceProvider.GetService(typeof(Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IObjectExplorerService)) as Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IObjectExplorerService;
			}
		}
	}

	public static Microsoft.SqlServer.Management.UI.VSIntegration.Editors.IScriptFactory ScriptFactory
	{
		get
		{
			lock (SyncRoot)
			{
				return Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.ScriptFactory;
			}
		}
	}

	public static System.Windows.Forms.IWin32Window MainWindow
	{
		get
		{
			lock (SyncRoot)
			{
				return Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.MainShellWindow;
			}
		}
	}

	public static Microsoft.SqlServer.Management.UI.VSIntegration.IVsMonitorSelection MonitorSelection
	{
		get
		{
			lock (SyncRoot)
			{
				return Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.VSMonitorSelection;
			}
		}
	}

	public static System.Collections.Generic.IList<Microsoft.SqlServer.Management.RegisteredServers.RegisteredServer> RegisteredServers
	{
		get
		{
			try
			{
				// Any exception is logged and turned into null, so callers must check the result
				// for null rather than catch an exception.
				return Microsoft.SqlServer.Management.RegisteredServers.RegisteredServersStore.LocalFileStore.DatabaseEngineServerGroup.GetDescendantRegisteredServers();
			}
			catch (Exception ex)
			{
				TraceLog.LogException(StringTable.fe(11743), ex.Message, ex);
				return null;
			}
		}
	}

	public static EnvDTE.TextDocument GetWindowDocument(EnvDTE.Window window)
	{
		// The object casts force plain reference comparisons with null. A null window throws, but
		// a window without a document returns null.
		if ((object)window == null)
		{
			throw new Exception(StringTable.fe(11739));
		}
		if ((object)window.Document == null)
		{
			return null;
		}
		// Object(kind) returns the document's automation object of the requested kind, and the as
		// cast yields null if that object is not a TextDocument.
		return window.Document.Object(StringTable.fe(11752)) as EnvDTE.TextDocument;
	}

	public static EnvDTE.TextDocument GetTextDocument(EnvDTE.Document document)
	{
		if ((object)document == null)
		{
			throw new Exception(StringTable.fe(11775));
		}
		// Unlike GetWindowDocument, there is no separate null-document case after the argument
		// check.
		return document.Object(StringTable.fe(11662)) as EnvDTE.TextDocument;
	}

	/// <summary>
	/// Static but not readonly, so any code can reassign this shared character; its initial value
	/// is read from the constant table once, at type initialization.
	/// </summary>
	public static char Delimiter = (char)ConstantTable.fi(23);

}
