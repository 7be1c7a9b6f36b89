using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using EnvDTE;
using EnvDTE80;
using Extensibility;

[ComVisible(true)]
public class DteConnector : IDTExtensibility2, IDTCommandTarget
{
    protected DTE2 dte;
    protected AddIn addIn;
    private Microsoft.VisualStudio.Shell.Package package;

    public DTE2 AddInState
    {
        get { return this.dte; }
    }
    public AddIn AddInInfo
    {
        get { return this.addIn; }
    }

    protected List<SettingsSerializerBase> features = new List<SettingsSerializerBase>();
    public IEnumerable<SettingsSerializerBase> Features { get { return this.features; } }

    /// <summary>
    /// Used to capture the time when the extension is loaded by SSMS
    /// </summary>
    public DateTime ConnectTime { get; private set; }

    public ObjectExplorerExtension Bridge { get; private set; }

    public HostHolder Solution { get; private set; }

    public SelectionWatcher Selection { get; private set; }

    public TextViewWatcher ToolWindow { get; private set; }

    public ViewRegistry Menu { get; private set; }

    public WindowCommandController Buttons { get; private set; }

    public CommandBarSetup Router { get; private set; }

    public CommandBinder Config { get; private set; }

    public ObjectCache Dispatcher { get; private set; }

    public TabLocator Projects { get; private set; }

    public SqlScriptEditorHook Output { get; private set; }

    protected DteConnector() : base()
    {
        this.ConnectTime = DateTime.Now;
    }

    protected void LoadVersion()
    {
        // The product version comes from the host executable's file version, not from this
        // assembly. Initialize formats it with ToString(2), so this must run first or Initialize
        // throws on a null version.
        GarveBexUtil.AssemblyVersion = new Version(FileVersionInfo.GetVersionInfo(this.dte.FullName).ProductVersion);
    }

    protected void Initialize(bool devBuild, string buildInfo, bool enableTracing, string license)
    {
        // Logging is configured before anything else so that failures in the helper constructors
        // below can be traced.
        TraceLog.ConfigureFileLogging(GarveBexUtil.AssemblyVersion.ToString(2), license);
        TraceLog.SetEnabled(enableTracing);
        GarveBexUtil.ServerTable = this.GetVersionTable();
        GarveBexUtil.TitleText = buildInfo;
        // Captures the context of the thread calling Initialize, so helpers can post work back to
        // it later. It is null if the caller has no synchronization context.
        GarveBexUtil.UiContext = System.Threading.SynchronizationContext.Current;

        // The main window's hash code, not its native handle, is what gets stored as status text.
        int hwnd = this.dte.MainWindow.GetHashCode();
        GarveBexUtil.StatusText = hwnd.ToString();

        // Every helper receives this connector, so properties not yet assigned are still null
        // while an earlier helper's constructor runs. Keep this order unless the dependencies
        // between helpers are known.
        this.Bridge = new ObjectExplorerExtension(this);
        this.Selection = new SelectionWatcher(this);
        this.Buttons = new WindowCommandController(this);
        this.Router = new CommandBarSetup(this, devBuild);
        this.Config = new CommandBinder(this);
        this.ToolWindow = new TextViewWatcher(this);
        this.Menu = new ViewRegistry(this);
        this.Projects = new TabLocator(this);
        this.Dispatcher = new ObjectCache(this);
        this.Output = new SqlScriptEditorHook(this);
        this.Solution = new HostHolder(this);
    }

    private DataTable GetVersionTable()
    {
        DataTable dataTable = new DataTable("Version");
        dataTable.Columns.Add("ID", typeof(string));
        dataTable.Columns.Add("ItemName", typeof(string));
        dataTable.Columns.Add("ItemValue", typeof(string));
        dataTable.Rows.Add("Version", "SSMSTools ", GarveBexUtil.AssemblyVersion);

        // This row records the host's locale ID under the SSMS label, not a version number.
        dataTable.Rows.Add("Version", "SSMS ", this.AddInState.LocaleID);
        try
        {
            // Enumerating the host's add-ins is a COM call that may throw. The empty catch only
            // drops the AddInStates row, and the remaining rows are still added.
            string addinStates = "";
            foreach (AddIn addIn in this.AddInState.AddIns)
            {
                addinStates += addIn.Name + Environment.NewLine;
            }

            dataTable.Rows.Add("Version", "AddInStates ", addinStates);
        }
        catch { }

        dataTable.Rows.Add("Version", "Operating System ", Environment.OSVersion.VersionString);
        dataTable.Rows.Add("Version", ".NET ", Environment.Version.ToString(4));
        dataTable.Rows.Add("Version", "Processors ", Environment.ProcessorCount);
        return dataTable;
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
        switch (disconnectMode)
        {
            // Unload work runs only when the host shuts down or the user closes the add-in. Other
            // disconnect modes leave everything in place.
            case ext_DisconnectMode.ext_dm_HostShutdown:
            case ext_DisconnectMode.ext_dm_UserClosed:
                {
                    // A null Router means Initialize never ran, so nothing below has been created
                    // and there is nothing to release.
                    if (this.Router == null)
                        return;

                    this.Router.Calc.h();

                    // Each feature's Initialize is called here during unload, not at startup.
                    foreach (SettingsSerializerBase feature in this.features)
                        feature.Initialize();

                    // Uses the cookie kept by the selection watcher. Doing this after the feature
                    // loop means an exception in a feature skips the unadvise.
                    ServiceLocator.MonitorSelection.UnadviseSelectionEvents(this.Selection.cookie);
                    break;
                }
            default:
                break;
        }
    }
    public virtual void OnStartupComplete(ref Array custom)
    {
    }

    /// <summary>
    /// Implements the Exec method of the IDTCommandTarget interface. This is called when the command is invoked.
    /// </summary>
    /// <param name="commandName">The name of the command to execute.</param>
    /// <param name="executeOption">Describes how the command should be run.</param>
    /// <param name="varIn">Parameters passed from the caller to the command handler.</param>
    /// <param name="varOut">Parameters passed from the command handler to the caller.</param>
    /// <param name="handled">Informs the caller if the command was handled or not.</param>
    public void Exec(string commandName, vsCommandExecOption executeOption, ref object varIn, ref object varOut, ref bool handled)
    {
        // Any exception from command routing is shown in an error dialog instead of reaching the
        // host. In that case handled keeps the value the caller passed in.
        try
        {
            if (this.Router == null)
                return;

            handled = this.Router.Calc.g(commandName);
        }
        catch (Exception ex)
        {
            using (var window = new ErrorReportForm(ex))
                window.ShowDialog();
        }
    }

    /// <summary>
    /// Implements the QueryStatus method of the IDTCommandTarget interface. This is called when the command's availability is updated
    /// </summary>
    /// <param name="commandName">The name of the command to determine state for.</param>
    /// <param name="neededText">Text that is needed for the command.</param>
    /// <param name="status">The state of the command in the user interface.</param>
    /// <param name="commandText">Text requested by the neededText parameter.</param>
    public void QueryStatus(string commandName, vsCommandStatusTextWanted neededText, ref vsCommandStatus status, ref object commandText)
    {
        // Before Initialize, status is left as the host supplied it.
        if (this.Router == null)
            return;

        status = this.Router.Calc.f(commandName);
    }

    /// <summary>
    /// Gets a service from the IServiceProvider
    /// </summary>
    /// <typeparam name="_interface">The interface of the service to get.</typeparam>
    /// <param name="classType">The class type whose GUID identifies the service.</param>
    /// <param name="interfaceType">The interface type whose GUID identifies the interface.</param>
    /// <returns>The requested service or null.</returns>
    public _interface GetServiceByType<_interface>(Type classType, Type interfaceType) where _interface : class
    {
        return this.GetServiceByGuid<_interface>(classType.GUID, interfaceType.GUID);
    }

    /// <summary>
    /// Gets a service from the IServiceProvider
    /// </summary>
    /// <typeparam name="_interface">The interface of the service to get.</typeparam>
    /// <param name="classType">The service GUID.</param>
    /// <param name="interfaceType">The interface GUID.</param>
    /// <returns>The requested service or null.</returns>
    public _interface GetServiceByGuid<_interface>(Guid classType, Guid interfaceType) where _interface : class
    {
        IntPtr serviceIntPtr = IntPtr.Zero;

        int hr = ((Microsoft.VisualStudio.OLE.Interop.IServiceProvider)this.dte).QueryService(ref classType, ref interfaceType, out serviceIntPtr);
        // The returned hr is not checked; only a non-zero pointer counts as success.
        if (serviceIntPtr != IntPtr.Zero)
        {
            _interface service = null;
            try
            {
                service = Marshal.GetObjectForIUnknown(serviceIntPtr) as _interface;
            }
            finally
            {
                // QueryService hands back an AddRef'd pointer. The runtime wrapper holds its own
                // reference, so this one is released even when the cast fails. A failed cast
                // returns null.
                Marshal.Release(serviceIntPtr);
            }

            return service;
        }

        return null;
    }

    public Microsoft.VisualStudio.Shell.Package ShellPackage
    {
        get { return this.package; }
        set { this.package = value; }
    }

    public _interface GetManagedService<_interface>(Type serviceType) where _interface : class
    {
        // Throws if ShellPackage was never assigned, since the null cast is then dereferenced.
        return ((IServiceProvider)this.ShellPackage).GetService(serviceType) as _interface;
    }

    protected bool IsEnabled()
    {
        return true;
    }
}
