/*
 * Hosts an add-in inside a Visual Studio-based SQL Server shell. AddInHost implements the DTE
 * add-in and command-target interfaces. Once dte is set and LoadVersion then Initialize have run,
 * it owns one instance of each feature component, each built with a reference back to the host.
 * Exec and QueryStatus hand command names to ScriptRunner once it exists, and OnDisconnection
 * tears that down on shutdown or user close. CommandControl tracks the toolbar buttons made from
 * one DTE command so they can be removed together, and VsServices gives locked access to cached
 * shell services.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.Management.RegisteredServers;

///
/// Wrapper around DTE command and the CommandBarControl created from the command (if any).
/// Command may have several CommandBarControl (for separate command bars).
/// A delegate (a parameterless function returning true/false) can be attached and invoked through Execute.
///
public sealed class CommandControl
{
    public CommandControl(Command command)
    {
        this.controls = new List<CommandBarControl>();
        this.command = command;
    }

    public Command Command
    {
        get
        {
            return this.command;
        }
    }

    public void SetExecuteHandler(ExecuteHandler handler)
    {
        this.executeHandler = handler;
    }

    /// <summary>
    /// SetExecuteHandler must be called first; invoking the null delegate throws
    /// NullReferenceException.
    /// </summary>
    public bool Execute()
    {
        return this.executeHandler();
    }

    public CommandBarControl AddButton(CommandBar commandBar)
    {
        // Command bar positions are 1-based, so Count + 1 appends after the last control; a bar
        // holding 3 controls gets the new button at position 4.
        return this.AddButtonAt(commandBar, commandBar.Controls.Count + 1, false);
    }

    public CommandBarControl AddButtonAt(CommandBar commandBar, int position, bool beginGroup)
    {
        // Every control created here is recorded so DeleteAll can remove it later, and a command
        // can be placed on several bars this way.
        CommandBarControl control = (CommandBarControl)this.command.AddControl(commandBar, position);
        control.BeginGroup = beginGroup;
        this.controls.Add(control);
        return control;
    }

    public void DeleteAll()
    {
        // The loop walks backwards because DeleteControl removes entries from the same list;
        // walking forward by index would skip the element after each removed one.
        for (int index = this.controls.Count - 1; (index >= 0); index = (index - 1))
        {
            CommandBarControl control = this.controls[index];
            this.DeleteControl(control);
        }

        // The command itself is deleted only after its controls, and any failure is swallowed so
        // teardown continues.
        try
        {
            this.command.Delete();
        }
        catch
        {
        }
    }

    public void DeleteControl(CommandBarControl control)
    {
        try
        {
            control.Delete(true);
            // The control is removed from tracking only after Delete succeeds, so a control whose
            // Delete throws stays in the list.
            this.controls.Remove(control);
        }
        catch
        {
        }
    }

    private Command command;
    private List<CommandBarControl> controls;
    private ExecuteHandler executeHandler;

    public delegate bool ExecuteHandler();
}

[System.Runtime.InteropServices.ComVisible(false)]
public static class VsServices
{
    /// <summary>
    /// Every getter here takes the same lock around the ServiceCache access, so lookups from
    /// different threads are serialized.
    /// </summary>
    public static IObjectExplorerService ObjectExplorerService
    {
        get
        {
            lock (VsServices.syncRoot)
            {
                return ServiceCache.ServiceProvider.GetService(typeof(IObjectExplorerService)) as IObjectExplorerService;
            }
        }
    }
    public static IScriptFactory ScriptFactory
    {
        get
        {
            lock (VsServices.syncRoot)
            {
                return ServiceCache.ScriptFactory;
            }
        }
    }
    public static char Separator = '\x18';
    public static System.Windows.Forms.IWin32Window MainShellWindow
    {
        get
        {
            lock (VsServices.syncRoot)
            {
                return ServiceCache.MainShellWindow;
            }
        }
    }
    public static Microsoft.SqlServer.Management.UI.VSIntegration.IVsMonitorSelection MonitorSelection
    {
        get
        {
            lock (VsServices.syncRoot)
            {
                return ServiceCache.VSMonitorSelection;
            }
        }
    }

    /// <summary>
    /// This getter takes no lock and returns null after logging when the local server store cannot
    /// be read, so callers must handle null.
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
                Logger.e("DoConverSelections", ex.Message, ex);
                return null;
            }
            
        }
    }

    private static readonly object syncRoot = new object();
    
    public static TextDocument GetTextDocument(EnvDTE.Window window)
    {
        if (window == null)
        {
            throw new Exception("Exception while getting TextDocument  wParam was null");
        }
        // A window with no document yields null rather than an exception; only a null window
        // throws.
        if(window.Document!=null)
            return window.Document.Object("TextDocument") as TextDocument;
        return null; 
    }
    public static TextDocument ToTextDocument(EnvDTE.Document document)
    {
        if (document == null)
        {
            throw new Exception("Exception while getting TextDocument  wParam was null");
        }
        // The as-cast yields null if the document's object is not a TextDocument.
        return document.Object("TextDocument") as TextDocument;
    }
}

public class TypeBinding
{
    private Extension extension;
    private System.Type boundType;
    public Extension Extension {
        get { return this.extension; }
        set { this.extension = value; }
    }
    
    public System.Type BoundType {
        get { return this.boundType; }
        set { this.boundType = value; }
    }
}

#region --PBSqlBenchmark--
public class UsageStats
{
	public long TotalBytes;
	public int Count;
}
#endregion

#region --PBPackageInfo--

public class ExplorerNode  
{
	private INodeInformation nodeInformation;

	public ExplorerNode(INodeInformation nodeInformation)
	{
		this.nodeInformation = nodeInformation;
	}

	public INodeInformation NodeInformation // NodeInfo
	{
		get { return this.nodeInformation; }
	}
	/// <summary>
	/// The same node object is returned through its INodeContext interface, so both properties are
	/// always the same instance or both null.
	/// </summary>
	public INodeContext NodeContext // NodeCtx
	{
		get { return this.nodeInformation; }
	}

	public string UrnPath
	{ // Urn
		get
		{
			// A node built with null information reports empty strings instead of throwing.
			if (this.nodeInformation == null) { return ""; }
			return this.nodeInformation.UrnPath;
		}
	}
	public string Context
	{ // Ctx
		get
		{
			if (this.nodeInformation == null) { return ""; }
			return this.nodeInformation.Context;
		}
	}
}
#endregion

#region --PBUserControl--
[ComVisible(true)]
public class OptionsControl : UserControl
{
	protected void InitializeView()
	{
	}
}
#endregion

#region --PBAddin--
[ComVisible(true)]
public class AddInHost : Extensibility.IDTExtensibility2, EnvDTE.IDTCommandTarget
{
	protected AddInHost()
	{
		this.StartTime = DateTime.Now;
	}

	/// <summary>
	/// dte must already be set; the ProductVersion text of the host executable is parsed into a
	/// Version, which Initialize and BuildEnvironmentTable then read.
	/// </summary>
	protected void LoadVersion()
	{
		AppResources.mf = new Version(System.Diagnostics.FileVersionInfo.GetVersionInfo(dte.FullName).ProductVersion);
	} 
	
	/// <summary>
	/// Requires LoadVersion first, because AppResources.mf is formatted here (ToString(2) gives
	/// major.minor, e.g. "10.50") and read again by BuildEnvironmentTable.
	/// </summary>
	protected void Initialize(bool option, string name, bool logFlag, string logInfo)
	{
		int mainWindowHash = default(int);
		Logger.a(AppResources.mf.ToString(2), logInfo);
		Logger.b(logFlag);
		AppResources.mc = this.BuildEnvironmentTable();
		AppResources.me = name;
		// The calling thread's SynchronizationContext is stored; it is null if that thread has
		// none.
		AppResources.md = System.Threading.SynchronizationContext.Current;
		mainWindowHash = dte.MainWindow.GetHashCode();
		AppResources.mg = mainWindowHash.ToString();
		// Components are constructed in this order and each receives the host; a constructor that
		// reads a host property assigned further down still sees null.
		this.ConnectionManager = new ObjectExplorerBridge(this);
		this.ObjectBrowser = new Handlers(this);
		this.SqlEditor = new SqlEditorBase(this);
		this.ScriptRunner = new ScriptRunnerBase(this, option);
		this.ResultsViewer = new ResultsViewerBase(this);
		this.NodeBinder = new NodeBinderBase(this);
		this.QueryEditor = new QueryEditorBase(this);
		this.CommandHandler = new CommandHandlerBase(this);
		this.SettingsStore = new RegisteredServerCache(this);
		this.StateTracker = new ScriptEditorHooks(this);
		this.ToolWindowManager = new ToolWindowManagerBase(this);
	}

	/// <summary>
	/// Enumerated by OnDisconnection, which calls Initialize on each item during teardown.
	/// </summary>
	protected List<SettingsProviderBase> hostedItems = new List<SettingsProviderBase>();
	protected DTE2 dte;
	protected AddIn addIn;
	private DateTime startTime;
	private ObjectExplorerBridge connectionManager;
	private ToolWindowManagerBase toolWindowManager;
	private Handlers objectBrowser;
	private NodeBinderBase nodeBinder;
	private QueryEditorBase queryEditor;
	private SqlEditorBase sqlEditor;
	private ScriptRunnerBase scriptRunner;
	private ResultsViewerBase resultsViewer;
	private RegisteredServerCache settingsStore;
	private CommandHandlerBase commandHandler;
	private ScriptEditorHooks stateTracker;
	public DTE2 Dte
	{
		get { return dte; }
	}
	public AddIn AddIn
	{
		get { return this.addIn; }
	}
	public IEnumerable<SettingsProviderBase> HostedItems
	{
		get { return this.hostedItems; }
	}
	public DateTime StartTime
	{
		get { return this.startTime; }
		private set { this.startTime = value; }
	}
	public ObjectExplorerBridge ConnectionManager
	{
		get { return this.connectionManager; }
		private set { this.connectionManager = value; }
	}
	public ToolWindowManagerBase ToolWindowManager
	{
		get { return this.toolWindowManager; }
		private set { this.toolWindowManager = value; }
	}
	public Handlers ObjectBrowser
	{
		get { return this.objectBrowser; }
		private set { this.objectBrowser = value; }
	}
	public NodeBinderBase NodeBinder
	{
		get { return this.nodeBinder; }
		private set { this.nodeBinder = value; }
	}
	public QueryEditorBase QueryEditor
	{
		get { return this.queryEditor; }
		private set { this.queryEditor = value; }
	}
	public SqlEditorBase SqlEditor
	{
		get { return this.sqlEditor; }
		private set { this.sqlEditor = value; }
	}
	public ScriptRunnerBase ScriptRunner
	{
		get { return this.scriptRunner; }
		private set { this.scriptRunner = value; }
	}
	public ResultsViewerBase ResultsViewer
	{
		get { return this.resultsViewer; }
		private set { this.resultsViewer = value; }
	}
	public RegisteredServerCache SettingsStore
	{
		get { return this.settingsStore; }
		private set { this.settingsStore = value; }
	}
	public CommandHandlerBase CommandHandler
	{
		get { return this.commandHandler; }
		private set { this.commandHandler = value; }
	}
	public ScriptEditorHooks StateTracker
	{
		get { return this.stateTracker; }
		private set { this.stateTracker = value; }
	}

	/// <summary>
	/// Builds a three-column string table of environment facts, one row per fact, each with
	/// "Product" in the name column.
	/// </summary>
	private DataTable BuildEnvironmentTable()
	{
		DataTable table = new DataTable("Sheet1");
		table.Columns.Add("name", typeof(System.String));
		table.Columns.Add("value", typeof(System.String));
		table.Columns.Add("info", typeof(System.String));
		table.Rows.Add(new object[] {
		"Product",
		"SSMSPlus",
		AppResources.mf});
		table.Rows.Add(new object[] {
		"Product",
		"Lang",
		this.Dte.LocaleID});
		// If enumerating the add-ins throws, only the Addins row is left out; the rows before and
		// after are still added.
		try
		{
			string addInNames = "";
			foreach (AddIn item in this.Dte.AddIns)
			{
				// Each name is followed by a semicolon, so add-ins A and B give "A;B;".
				addInNames = addInNames + item.Name + ";";
			}
			table.Rows.Add(new object[] {
			"Product",
				"Addins",
			addInNames});
		}
		catch
		{
		}
		table.Rows.Add(new object[] {
		"Product",
		"Machine",
		Environment.OSVersion.VersionString});
		table.Rows.Add(new object[] {
		"Product",
		"Net",
		Environment.Version.ToString(3)});
		table.Rows.Add(new object[] {
		"Product",
		"Proc",
		Environment.ProcessorCount});
		return table;
	}

	#region --IDTExtensibility2 Members--

	public virtual void OnAddInsUpdate(ref Array custom)
	{
	}

	public virtual void OnBeginShutdown(ref Array custom)
	{
	}

	public virtual void OnConnection(object application, Extensibility.ext_ConnectMode connectMode, object addInInst, ref Array custom)
	{
	}

	public virtual void OnDisconnection(Extensibility.ext_DisconnectMode disconnectMode, ref Array custom)
	{
		// Teardown runs only for host shutdown or user close, and only if Initialize ran, since
		// ScriptRunner is null before that; other disconnect modes do nothing.
		if ((disconnectMode == Extensibility.ext_DisconnectMode.ext_dm_HostShutdown || disconnectMode == Extensibility.ext_DisconnectMode.ext_dm_UserClosed) && (this.ScriptRunner != null))
		{
			this.ScriptRunner.m.ClearCommands();
			foreach (SettingsProviderBase item in this.hostedItems)
			{
				item.Initialize();
			}
			// Unadvises ObjectBrowser.c from the shell's selection events.
			VsServices.MonitorSelection.UnadviseSelectionEvents(this.ObjectBrowser.c);
		}
	}

	public virtual void OnStartupComplete(ref Array custom)
	{
	}

	#endregion

	#region --IDTCommandTarget Members--
	
	public void Exec(string commandName, vsCommandExecOption executeOption, ref object variantIn, ref object variantOut, ref bool handled)
	{
		try
		{
			// Before Initialize, handled is left as the caller passed it.
			if (this.ScriptRunner == null)
			{
				return;
			}
			handled = this.ScriptRunner.m.IsChecked(commandName);
		}
		catch (Exception ex)
		{
			// Any exception from the lookup is shown in a modal ErrorReportForm instead of
			// propagating to the host.
			using (ErrorReportForm form1 = new ErrorReportForm(ex))
			{
				// Show the Form
				form1.ShowDialog();
			}
		}

	}

	public void QueryStatus(string commandName, vsCommandStatusTextWanted neededText, ref vsCommandStatus status, ref object commandText)
	{
		// Before Initialize, status is left unchanged.
		if (this.ScriptRunner == null)
		{
			return;
		}
		status = this.ScriptRunner.m.GetStatus(commandName);
	}
	#endregion

	public T GetService<T>(Type serviceType, Type interfaceType) where T : class
	{
		// Both types are reduced to their GUID attributes, so each must carry the service or
		// interface GUID the shell expects.
		return this.GetServiceByGuid<T>(serviceType.GUID, interfaceType.GUID);
	}

	public T GetServiceByGuid<T>(Guid serviceGuid, Guid interfaceGuid) where T : class
	{
		IntPtr pointer;
		// The HRESULT is not checked; success is judged only by whether a pointer came back.
		int result = ((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)this.dte).QueryService(ref serviceGuid, ref interfaceGuid, out pointer);
		if (pointer != IntPtr.Zero)
		{
			try
			{
				// The as-cast yields null if the object does not implement T.
				return Marshal.GetObjectForIUnknown(pointer) as T;
			}
			finally
			{
				// The runtime wrapper holds its own reference, so the reference QueryService
				// handed out is released here, in finally so it happens even when the cast fails.
				Marshal.Release(pointer);
			}
		}
		else
		{
			return null;
		}
	}
}
#endregion

#region --PBUrn--
public class ObjectUrn : Microsoft.SqlServer.Management.Sdk.Sfc.Urn
{
    /// <summary>
    /// Passes the URN string to the Sfc Urn base unchanged.
    /// </summary>
    public ObjectUrn(string urn) : base( urn) { }
    public ObjectUrn() : base() { }
}
#endregion
