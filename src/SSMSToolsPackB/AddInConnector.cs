/*
 * Connects an add-in to the DTE automation host by implementing the add-in lifecycle and
 * command-target interfaces. Derived classes must assign dteInstance, then call ReadHostVersion
 * before SetUpServices, because SetUpServices and BuildInfoTable both read
 * ArgumentPacker.AssemblyVersion. SetUpServices fills static ArgumentPacker state and creates each
 * helper component, passing this connector so the helpers can reach the shell through its
 * properties and service lookups. Command execution and status queries go to Controller.Builder.
 * Disconnection releases the commands, calls Initialize on each handler and stops selection
 * notifications.
 */
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.SqlStudio.Explorer;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

[ComVisible(true)]
public partial class AddInConnector : Extensibility.IDTExtensibility2, EnvDTE.IDTCommandTarget
{
	protected DTE2 dteInstance;
	protected AddIn addInInstance;
	/// <summary>
	/// Serializers whose Initialize is called, in list order, during OnDisconnection.
	/// </summary>
	protected List<SettingsSerializer> handlers = new List<SettingsSerializer>();
	private DateTime loadTime;
	private ObjectExplorerBridge objectExplorer;
	private ServiceHolder serviceHolder;
	private SelectionWatcher selectionEvents;
	private TextViewEventSink textManagerEvents;
	private TextViewTracker viewTracker;
	private ScriptWindowManager scriptWindows;
	private CommandBarSet controller;
	private CommandEventBinder commandEvents;
	private ServerCatalog catalog;
	private TabControlLocator tabLocator;
	private EditorEventHub editorEvents;
	private Package hostPackage;
	protected AddInConnector()
	{
		// Records when the connector was constructed, before any services exist.
		this.LoadTime = System.DateTime.Now;
	}
	protected void ReadHostVersion()
	{
		ArgumentPacker.AssemblyVersion = new Version(FileVersionInfo.GetVersionInfo(this.dteInstance.FullName).ProductVersion);
	}
	/// <summary>
	/// Sets up logging first, so the later steps can log failures. The version is written as two
	/// fields, for example "16.0". SynchronizationContext.Current is captured from the calling
	/// thread and is null on a thread that has none.
	/// </summary>
	protected void SetUpServices(bool setupFlag, string addInName, bool loggingEnabled, string logDirectory)
	{
		int windowHash = 0;
		ErrorLogger.InitializeLogFile(ArgumentPacker.AssemblyVersion.ToString(2), logDirectory);
		ErrorLogger.SetLoggingEnabled(loggingEnabled);
		ArgumentPacker.InfoTable = this.BuildInfoTable();
		ArgumentPacker.AddInName = addInName;
		ArgumentPacker.UiContext = SynchronizationContext.Current;
		// The main window is identified only by the hash of its automation object, stored as a
		// string.
		windowHash = this.dteInstance.MainWindow.GetHashCode();
		ArgumentPacker.MainWindowHash = windowHash.ToString();
		// Each helper receives this connector and can read the helpers assigned before it.
		// ServiceHolder is created last.
		this.ObjectExplorer = new ObjectExplorerBridge(this);
		this.SelectionEvents = new SelectionWatcher(this);
		this.ScriptWindows = new ScriptWindowManager(this);
		this.Controller = new CommandBarSet(this, setupFlag);
		this.CommandEvents = new CommandEventBinder(this);
		this.TextManagerEvents = new TextViewEventSink(this);
		this.ViewTracker = new TextViewTracker(this);
		this.TabLocator = new TabControlLocator(this);
		this.Catalog = new ServerCatalog(this);
		this.EditorEvents = new EditorEventHub(this);
		this.ServiceHolder = new ServiceHolder(this);
	}
    public DTE2 Dte
    {
        get { return this.dteInstance; }
    }
    public AddIn CurrentAddIn
    {
        get { return this.addInInstance; }
    }
    public IEnumerable<SettingsSerializer> Handlers
    {
        get { return this.handlers; }
    }
    public DateTime LoadTime
    {
        get
        {
            return this.loadTime;
        }
        private set
        {
            this.loadTime = value;
        }
    }
    public ObjectExplorerBridge ObjectExplorer
    {
        get
        {
            return this.objectExplorer;
        }
        private set
        {
            this.objectExplorer = value;
        }
    }
    public ServiceHolder ServiceHolder
    {
        get
        {
            return this.serviceHolder;
        }
        private set
        {
            this.serviceHolder = value;
        }
    }
    public SelectionWatcher SelectionEvents
    {
        get
        {
            return this.selectionEvents;
        }
        private set
        {
            this.selectionEvents = value;
        }
    }
    public TextViewEventSink TextManagerEvents
    {
        get
        {
            return this.textManagerEvents;
        }
        private set
        {
            this.textManagerEvents = value;
        }
    }
    public TextViewTracker ViewTracker
    {
        get
        {
            return this.viewTracker;
        }
        private set
        {
            this.viewTracker = value;
        }
    }
    public ScriptWindowManager ScriptWindows
    {
        get
        {
            return this.scriptWindows;
        }
        private set
        {
            this.scriptWindows = value;
        }
    }
    public CommandBarSet Controller
    {
        get
        {
            return this.controller;
        }
        private set
        {
            this.controller = value;
        }
    }
    public CommandEventBinder CommandEvents
    {
        get
        {
            return this.commandEvents;
        }
        private set
        {
            this.commandEvents = value;
        }
    }
    public ServerCatalog Catalog
    {
        get
        {
            return this.catalog;
        }
        private set
        {
            this.catalog = value;
        }
    }
    public TabControlLocator TabLocator
    {
        get
        {
            return this.tabLocator;
        }
        private set
        {
            this.tabLocator = value;
        }
    }
    public EditorEventHub EditorEvents
    {
        get
        {
            return this.editorEvents;
        }
        private set
        {
            this.editorEvents = value;
        }
    }
    /// <summary>
    /// Builds a diagnostic table of Type/Name/Value rows, all marked "Info". Non-string values such
    /// as the version, locale ID and processor count go into string-typed columns.
    /// </summary>
    private DataTable BuildInfoTable()
    {
        DataTable table = new System.Data.DataTable("SSMSPlus Information");
        table.Columns.Add("Type", typeof(string));
        table.Columns.Add("Name", typeof(string));
        table.Columns.Add("Value", typeof(string));
        table.Rows.Add(new object[]
		{
			"Info",
			"SSMSPlus Version",
			ArgumentPacker.AssemblyVersion
		});
        table.Rows.Add(new object[]
		{
			"Info",
			"LocaleID",
			this.Dte.LocaleID
		});
        // Each add-in name is followed by ", ", so two add-ins give "A, B, ". If enumerating
        // AddIns throws, only the Add-ins row is dropped and the later rows are still added.
        string text = "";
        try
        {
            foreach (AddIn extenderAddIn in this.Dte.AddIns)
            {
                text = text + extenderAddIn.Name + ", ";
            }
            table.Rows.Add(new object[]
			{
				"Info",
				"Add-ins",
				text
			});
        }
        catch
        {
        }
        table.Rows.Add(new object[]
		{
			"Info",
			"OS Version",
			Environment.OSVersion.VersionString
		});
        table.Rows.Add(new object[]
        {
            "Info",
            "CLR Version",
            Environment.Version.ToString()
        });
        table.Rows.Add(new object[]
        {
            "Info",
            "Processor Count",
            Environment.ProcessorCount
        });
        return table;
    }
    public virtual void OnAddInsUpdate(ref Array custom)
    {
    }
    public virtual void OnBeginShutdown(ref Array custom)
    {
    }
	public virtual void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref Array custom)
	{
	}
    /// <summary>
    /// Runs cleanup only on host shutdown or when the user closes the add-in. A null Controller
    /// means SetUpServices never ran, so there is nothing to release.
    /// </summary>
    public virtual void OnDisconnection(Extensibility.ext_DisconnectMode mode, ref Array custom)
    {
        if (mode != Extensibility.ext_DisconnectMode.ext_dm_HostShutdown && mode != Extensibility.ext_DisconnectMode.ext_dm_UserClosed)
            return;
        if (this.Controller == null)
            return;
        this.Controller.Builder.ReleaseCommands();
        foreach (SettingsSerializer current in this.handlers)
        {
            current.Initialize();
        }
        // Uses the cookie held by SelectionWatcher to unregister the selection events.
        ServiceLocator.MonitorSelection.UnadviseSelectionEvents(this.SelectionEvents.adviseCookie);
    }
    public virtual void OnStartupComplete(ref Array custom)
    {
    }
    /// <summary>
    /// Sets handled to whether the builder supports the command. Any exception is shown in a crash
    /// report dialog and does not reach the host.
    /// </summary>
    public void Exec(string commandName, vsCommandExecOption executeOption, ref object variantIn, ref object variantOut, ref bool handled)
    {
        try
        {
            if (this.Controller == null)
                return;
            handled = this.Controller.Builder.IsCommandSupported(commandName);
        }
        catch (Exception ex)
        {
            using (CrashReportForm crashReportForm = new CrashReportForm(ex))
            {
                crashReportForm.ShowDialog();
            }
        }
    }
    public void QueryStatus(string commandName, vsCommandStatusTextWanted neededText, ref vsCommandStatus status, ref object commandText)
    {
        // Before setup, status keeps whatever value the host passed in.
        if (this.Controller == null)
            return;
        status = this.Controller.Builder.GetCommandStatus(commandName);
    }
    /// <summary>
    /// Looks up the service by the GUIDs of the service type and the interface type.
    /// </summary>
    public T GetServiceByTypes<T>(Type serviceType, Type interfaceType) where T : class
    {
        return this.QueryServiceByGuid<T>(serviceType.GUID, interfaceType.GUID);
    }
    /// <summary>
    /// Queries the DTE object as a COM service provider. The HRESULT is not checked, and only a
    /// null pointer yields default(T), which is null.
    /// </summary>
    public T QueryServiceByGuid<T>(Guid serviceGuid, Guid interfaceGuid) where T : class
    {
        IntPtr intPtr;
        int hresult = ((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)this.dteInstance).QueryService(ref serviceGuid, ref interfaceGuid, out intPtr);
        if (intPtr == IntPtr.Zero)
        {
            return default(T);
        }
        T result;
        try
        {
            // Returns null if the object does not implement T.
            result = (Marshal.GetObjectForIUnknown(intPtr) as T);
        }
        finally
        {
            // The runtime wrapper holds its own reference, so the raw reference returned by
            // QueryService is released here whether or not the cast succeeds.
            Marshal.Release(intPtr);
        }
        return result;
    }
    public Package HostPackage
    {
        get
        {
            return this.hostPackage;
        }
        set
        {
            this.hostPackage = value;
        }
    }
    /// <summary>
    /// Needs HostPackage to be set first. The result is null when the service is missing or not a
    /// T.
    /// </summary>
    public T GetManagedService<T>(Type serviceType) where T : class
    {
        return ((System.IServiceProvider)this.HostPackage).GetService(serviceType) as T;
    }
    protected bool IsVersionMatch()
    {
        // True only when the host's major version is 16.
        return ArgumentPacker.AssemblyVersion.Major.ToString() == "16";
    }
}
