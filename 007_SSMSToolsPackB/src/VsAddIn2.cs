/*
 * Connects a COM-visible add-in to the host's DTE automation object and exposes that object, plus
 * a set of helper modules, to the rest of the program. Initialize reads AddInState.ProductVersion
 * and DteInstance, so LoadProductVersion, which itself needs DteInstance, must run before it.
 * Initialize records shared process state in AddInState and builds each helper module with a
 * reference back to this object. Command execution and status queries go to the builder held by
 * CommandBridge. Disconnection removes commands, resets listeners and ends the selection-event
 * subscription.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using Microsoft.VisualStudio.Shell;

[ComVisible(true)]
public class VsAddIn2 : IDTExtensibility2, IDTCommandTarget
{
	/// <summary>
	/// Every listener in this list has Reset called on it when the host shuts down or the user
	/// closes the add-in.
	/// </summary>
	protected List<SettingsStoreBase> ListenerList = new List<SettingsStoreBase>();

	protected DTE2 DteInstance;

	protected AddIn AddInInstance;

	public DTE2 AddInGlobals => DteInstance;

	public AddIn AddInDescriptor => AddInInstance;

	public IEnumerable<SettingsStoreBase> Listeners => ListenerList;

	public DateTime StartTime { get; private set; }

	public ObjectExplorerBridge PrimaryModule { get; private set; }

	public MenuBuilder MenuHost { get; private set; }

	public SelectionMonitor SelectionWatcher { get; private set; }

	public TextViewEventListener CommandDispatcher { get; private set; }

	public WindowManager WindowController { get; private set; }

	public ScriptWindowManager Settings { get; private set; }

	public ToolbarSetup CommandBridge { get; private set; }

	public CommandBinder Errors { get; private set; }

	public SchemaCache Log { get; private set; }

	public ServiceRegistry Services { get; private set; }

	public SqlScriptEditorHooks Events { get; private set; }

	protected VsAddIn2()
	{
		StartTime = DateTime.Now;
	}

	protected void LoadProductVersion()
	{
		// Reads the product version from the file version info of the host executable at
		// DteInstance.FullName, so DteInstance must already be set.
		AddInState.ProductVersion = new Version(FileVersionInfo.GetVersionInfo(DteInstance.FullName).ProductVersion);
	}

	protected void Initialize(bool createToolbars, string hostKey, bool verbose, string logPath)
	{
		// ToString(2) keeps only major and minor, so a version of 15.0.1 gives "15.0".
		TraceLog.AttachFileListener(AddInState.ProductVersion.ToString(2), logPath);
		TraceLog.SetVerbose(verbose);
		AddInState.EnvironmentInfo = BuildEnvironmentInfo();
		AddInState.HostKey = hostKey;
		// Captures the context of the calling thread, which is null on a thread that has none.
		AddInState.SyncContext = SynchronizationContext.Current;
		int mainWindowHash = DteInstance.MainWindow.GetHashCode();
		AddInState.MainWindowId = mainWindowHash.ToString();
		// These modules exist only after Initialize; Exec, QueryStatus and OnDisconnection check
		// CommandBridge for null to tell whether it has run.
		PrimaryModule = new ObjectExplorerBridge(this);
		SelectionWatcher = new SelectionMonitor(this);
		Settings = new ScriptWindowManager(this);
		CommandBridge = new ToolbarSetup(this, createToolbars);
		Errors = new CommandBinder(this);
		CommandDispatcher = new TextViewEventListener(this);
		WindowController = new WindowManager(this);
		Services = new ServiceRegistry(this);
		Log = new SchemaCache(this);
		Events = new SqlScriptEditorHooks(this);
		MenuHost = new MenuBuilder(this);
	}

	private DataTable BuildEnvironmentInfo()
	{
		// Builds a table with three string columns, and each row fills them in order.
		DataTable table = new DataTable(EmbeddedResourceLoader.GetDataValue(13996));
		table.Columns.Add(EmbeddedResourceLoader.GetDataValue(13963), typeof(string));
		table.Columns.Add(EmbeddedResourceLoader.GetDataValue(14006), typeof(string));
		table.Columns.Add(EmbeddedResourceLoader.GetDataValue(13965), typeof(string));
		table.Rows.Add(EmbeddedResourceLoader.GetDataValue(13985), EmbeddedResourceLoader.GetDataValue(13987), AddInState.ProductVersion);
		table.Rows.Add(EmbeddedResourceLoader.GetDataValue(13985), EmbeddedResourceLoader.GetDataValue(13955), AddInGlobals.LocaleID);
		// If enumerating the host's add-ins throws, only this row is skipped and the rows after it
		// are still added.
		try
		{
			string addInNames = "";
			foreach (AddIn addIn in AddInGlobals.AddIns)
			{
				// Each name is followed by the separator, so a non-empty list ends with a trailing
				// separator.
				addInNames = addInNames + addIn.Name + EmbeddedResourceLoader.GetDataValue(13975);
			}
			table.Rows.Add(EmbeddedResourceLoader.GetDataValue(13985), EmbeddedResourceLoader.GetDataValue(13968), addInNames);
		}
		catch
		{
		}
		table.Rows.Add(EmbeddedResourceLoader.GetDataValue(13985), EmbeddedResourceLoader.GetDataValue(14052), Environment.OSVersion.VersionString);
		table.Rows.Add(EmbeddedResourceLoader.GetDataValue(13985), EmbeddedResourceLoader.GetDataValue(14020), Environment.Version.ToString(IntConstants.Value(12)));
		table.Rows.Add(EmbeddedResourceLoader.GetDataValue(13985), EmbeddedResourceLoader.GetDataValue(14068), Environment.ProcessorCount);
		return table;
	}

	public virtual void OnAddInsUpdate(ref Array custom)
	{
	}

	public virtual void OnBeginShutdown(ref Array custom)
	{
	}

	public virtual void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
	{
	}

	public virtual void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
	{
		// Teardown runs only for host shutdown or user close, so other disconnect modes leave
		// commands and subscriptions in place.
		if (disconnectMode != ext_DisconnectMode.ext_dm_HostShutdown && disconnectMode != ext_DisconnectMode.ext_dm_UserClosed)
		{
			return;
		}
		if (CommandBridge == null)
		{
			return;
		}
		// Commands are removed first, then listeners are reset, and the selection-event cookie
		// held by SelectionWatcher is released last.
		CommandBridge.Builder.RemoveCommands();
		foreach (SettingsStoreBase listener in ListenerList)
		{
			listener.Reset();
		}
		VsServices.VsMonitorSelection.UnadviseSelectionEvents(SelectionWatcher.Cookie);
	}

	public virtual void OnStartupComplete(ref Array custom)
	{
	}

	public void Exec(string CmdName, vsCommandExecOption ExecuteOption, ref object VariantIn, ref object VariantOut, ref bool Handled)
	{
		try
		{
			if (CommandBridge == null)
			{
				return;
			}
			// Any exception from the builder is shown in a modal error dialog rather than passed
			// back to the host.
			Handled = CommandBridge.Builder.ExecuteCommand(CmdName);
		}
		catch (Exception th)
		{
			using (ErrorReportForm form = new ErrorReportForm(th))
			{
				form.ShowDialog();
			}
		}
	}

	public void QueryStatus(string CmdName, vsCommandStatusTextWanted NeededText, ref vsCommandStatus StatusOption, ref object CommandText)
	{
		if (CommandBridge == null)
		{
			return;
		}
		// If Initialize has not run, StatusOption is left as the host passed it.
		StatusOption = CommandBridge.Builder.GetCommandStatus(CmdName);
	}

	public TInterface GetServiceByType<TInterface>(Type serviceType, Type interfaceType) where TInterface : class
	{
		// Uses the GUID attributes of the two given types as the service and interface IDs.
		return QueryServiceByGuid<TInterface>(serviceType.GUID, interfaceType.GUID);
	}

	public TInterface QueryServiceByGuid<TInterface>(Guid serviceGuid, Guid riidGuid) where TInterface : class
	{
		IntPtr ppvObject;
		((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)DteInstance).QueryService(ref serviceGuid, ref riidGuid, out ppvObject);
		// A zero pointer means the service was not found, so the caller gets null.
		if (ppvObject == IntPtr.Zero)
		{
			return null;
		}
		try
		{
			return Marshal.GetObjectForIUnknown(ppvObject) as TInterface;
		}
		finally
		{
			// The Release balances the reference handed out by QueryService, and the runtime
			// wrapper holds its own reference.
			Marshal.Release(ppvObject);
		}
	}

	public Package PackageHost { get; set; }

	public TInterface GetManagedService<TInterface>(Type serviceType) where TInterface : class
	{
		// PackageHost must be set before this is called, or the cast and call will fail.
		return ((System.IServiceProvider)PackageHost).GetService(serviceType) as TInterface;
	}

	protected bool IsSupportedVersion()
	{
		// Returns true only when the major version, formatted with the loaded format string,
		// equals "15".
		return AddInState.ProductVersion.Major.ToString(EmbeddedResourceLoader.GetDataValue(13871)) == "15";
	}
}
