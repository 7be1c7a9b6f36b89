/*
 * The COM-visible add-in entry point: it implements IDTExtensibility2 and IDTCommandTarget, keeps
 * the host DTE2 object, and builds a set of helper objects that each receive this connector.
 * Derived classes set Dte and AddInInstance, then call InitializeVersion before LogConnection,
 * because LogConnection and DoSysInfo read ArgumentFormatter.SsmsVersion. LogConnection fills
 * static ArgumentFormatter fields and creates the helpers, and Exec and QueryStatus hand command
 * names to Controller.Factory. OnDisconnection removes menu items, runs the shutdown list and
 * unadvises selection events. The GetService overloads resolve services either through the DTE's
 * OLE service provider or through HostPackage.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Extensibility;
using Microsoft.VisualStudio.Shell;

#endregion

[SuppressMessage( "ReSharper", "ObjectCreationAsStatement" )]
[SuppressMessage( "ReSharper", "UnusedMember.Global" )]
[ComVisible( true )]
public class AddInConnector : IDTExtensibility2, IDTCommandTarget
{
  #region Stuff

  /// <summary>
  /// Must be assigned before InitializeVersion, LogConnection or the Guid-based GetService run,
  /// since each dereferences it.
  /// </summary>
  protected DTE2  Dte;
  protected AddIn AddInInstance;
  /// <summary>
  /// Read by OnDisconnection, which calls Initialize on each entry, and exposed read-only as
  /// Listeners; this class never adds to it.
  /// </summary>
  protected List<SettingsSerializerBase> shutdownItems = new List<SettingsSerializerBase>();

  protected AddInConnector()
  {
    this.ConnectTime2 = DateTime.Now;
  }

  protected void InitializeVersion()
  {
    // FullName is the host executable's path; the Version constructor throws if its ProductVersion
    // is null or not a dotted number.
    ArgumentFormatter.SsmsVersion = new Version( FileVersionInfo.GetVersionInfo( this.Dte.FullName ).ProductVersion );
  }

  protected void LogConnection( bool displayWarnings, string toolsPackVersion, bool onlyIfIsDebug, string logSource )
  {
    // ToString(2) keeps only major and minor, so a product version 13.0.16106.4 is passed on as
    // "13.0".
    ErrorLogger.Initialize( ArgumentFormatter.SsmsVersion.ToString( 2 ), logSource );
    ErrorLogger.MakeAvailable( onlyIfIsDebug );

    // DoSysInfo adds SsmsVersion as a row, so InitializeVersion must already have run.
    ArgumentFormatter.SysInfo               = this.DoSysInfo();
    ArgumentFormatter.SsmsToolsPackVersion  = toolsPackVersion;
    // Captures the calling thread's context, which is null if that thread has none installed.
    ArgumentFormatter.CurrentSyncContext    = SynchronizationContext.Current;

    int hashCode = this.Dte.MainWindow.GetHashCode();
    ArgumentFormatter.MainWindowHashCode = hashCode.ToString();

    #region Packages

    // Helpers are created in this order and each gets this connector; a helper's constructor that
    // reads a property assigned further down still sees null.
    this.CommandRegistry2  = new ObjectExplorerBridge( this );
    this.SelectionWatcher2 = new SelectionWatcher( this );
    this.OptionsPage2      = new ScriptWindowManager( this );
    this.Controller        = new ToolbarManager( this, displayWarnings );
    this.StatusTracker     = new CommandBinder( this );
    this.ShortcutHandler2  = new TextViewEvents( this );
    this.SettingsStore2    = new SettingsStore( this );
    this.ButtonBinding     = new ButtonBinding( this );
    this.CommandRouter     = new SchemaCache( this );
    this.MenuBinding       = new ScriptEditorHooks( this );
    this.ToolbarManager2   = new ToolbarManager2( this );

    #endregion
  }

  #endregion

  #region Properties Implementation - DTE2

  public DTE2 AddInState => this.Dte;

  #endregion

  #region Properties Implementation - AddIn

  public AddIn AddInInstance2 => this.AddInInstance;

  #endregion

  #region Properties Implementation - Packages

  public IEnumerable<SettingsSerializerBase> Listeners => this.shutdownItems;

  #endregion

  public DateTime ConnectTime2 { get; private set; }

  public ObjectExplorerBridge CommandRegistry2 { get; private set; }

  public ToolbarManager2 ToolbarManager2 { get; private set; }

  public SelectionWatcher SelectionWatcher2 { get; private set; }

  public TextViewEvents ShortcutHandler2 { get; private set; }

  public SettingsStore SettingsStore2 { get; private set; }

  public ScriptWindowManager OptionsPage2 { get; private set; }

  public ToolbarManager Controller { get; private set; }

  public CommandBinder StatusTracker { get; private set; }

  public SchemaCache CommandRouter { get; private set; }

  public ButtonBinding ButtonBinding { get; private set; }

  public ScriptEditorHooks MenuBinding { get; private set; }

  /// <summary>
  /// Builds a three-column string table of system facts; non-string values such as LocaleID and
  /// ProcessorCount are converted by the DataTable into the string columns.
  /// </summary>
  DataTable DoSysInfo()
  {
    DataTable dtSysInfo = new DataTable( "SysInfo" );
    dtSysInfo.Columns.Add( "Category", typeof( string ) );
    dtSysInfo.Columns.Add( "Key", typeof( string ) );
    dtSysInfo.Columns.Add( "Value", typeof( string ) );

    dtSysInfo.Rows.Add( "System", "SsmsVersion", ArgumentFormatter.SsmsVersion );
    dtSysInfo.Rows.Add( "System", "LocaleID", this.AddInState.LocaleID );

    try
    {
      string addIns = "";

      // Each name gets a trailing separator, so add-ins A and B give "A, B, ", and no add-ins give
      // an empty string.
      foreach ( AddIn addin in this.AddInState.AddIns )
        addIns += addin.Name + ", ";

      // If enumerating add-ins throws, the catch below swallows it and the AddIns row is simply
      // left out.
      dtSysInfo.Rows.Add( "System", "AddIns", addIns );
    }
    catch
    {
    }

    dtSysInfo.Rows.Add( "System", "OSVersion", Environment.OSVersion.VersionString );
    dtSysInfo.Rows.Add( "System", "CLR Version", Environment.Version.ToString( 3 ) );
    dtSysInfo.Rows.Add( "System", "CLR Cores", Environment.ProcessorCount );

    return dtSysInfo;
  }
  #region Implementation of IDTExtensibility2

  public virtual void OnAddInsUpdate( ref Array custom ) { }


  public virtual void OnBeginShutdown( ref Array custom ) { }

  [SuppressMessage("ReSharper", "UnusedParameter.Global")]
  public virtual void OnConnection( object application, ext_ConnectMode connectMode, object addInInst,
                                    ref Array custom ) { }


  public virtual void OnDisconnection( ext_DisconnectMode removeMode, ref Array custom )
  {
    //-----------------------------------------
    // Called when the tools are being unloaded
    //-----------------------------------------
    if ( removeMode != ext_DisconnectMode.ext_dm_HostShutdown
         && removeMode != ext_DisconnectMode.ext_dm_UserClosed )
      return;

    // Controller is null when LogConnection never ran, so there is nothing to tear down.
    if ( this.Controller == null )
      return;

    this.Controller.Factory.DestroyMenuItems();

    foreach ( SettingsSerializerBase item in this.shutdownItems )
    {
      item.Initialize();
    }

    // Relies on SelectionWatcher2 having been created by LogConnection; its cookie identifies the
    // subscription to cancel.
    VsServices.VsMonitorSelection.UnadviseSelectionEvents( this.SelectionWatcher2.GetCookie );
  }

  public virtual void OnStartupComplete( ref Array custom ) { }

  #endregion

  #region Implementation of IDTCommandTarget

  public void Exec( string CmdName, vsCommandExecOption ExecuteOption, ref object VariantIn, ref object VariantOut,
                    ref bool Handled )
  {
    try
    {
      // With no Controller, Handled keeps the value the host passed in.
      if ( this.Controller == null )
        return;

      Handled = this.Controller.Factory.Exec( CmdName );
    }
    catch(Exception ex)
    {
      // Exceptions are shown in a modal error dialog instead of propagating back to the host.
      using ( ErrorReportForm cb = new ErrorReportForm( ex ) )
      {
        cb.ShowDialog();
      }
    }
  }

  public void QueryStatus( string CmdName, vsCommandStatusTextWanted NeededText, ref vsCommandStatus StatusOption,
                           ref object CommandText )
  {
    if ( this.Controller == null )
      return;

    // If Controller is null, StatusOption keeps the value the host passed in.
    StatusOption = this.Controller.Factory.QueryStatus( CmdName );
  }

  #endregion

  #region Implementation of IServiceProvider

  public T GetService<T>( Type service, Type specific ) where T : class
  {
    // Uses the GUID attribute of each type as the service and interface identifiers.
    return this.GetService<T>( service.GUID, specific.GUID );
  }
  public T GetService<T>( Guid service, Guid specific ) where T : class
  {
    IntPtr pSettings;

    // The returned HRESULT is not checked; a zero pointer alone produces a null result.
    int hresult = ( (Microsoft.VisualStudio.OLE.Interop.IServiceProvider)this.Dte ).QueryService( ref service, ref specific, out pSettings );

    if ( pSettings == IntPtr.Zero )
      return null;

    try
    {
      return Marshal.GetObjectForIUnknown( pSettings ) as T;
    }
    finally
    {
      // GetObjectForIUnknown holds its own reference through the runtime wrapper, so releasing the
      // pointer from QueryService keeps the COM reference count balanced.
      Marshal.Release( pSettings );
    }
  }

  #endregion

  #region Implementation of IVsPackage

  public Package HostPackage { get; set; }

  #region Implementation of IServiceProvider

  /// <summary>Gets the service object of the specified type.</summary>
  /// <returns>A service object of type <paramref name="serviceType" />.-or- A <see cref="T:System.Runtime.InteropServices.COMException" />, if all of the GUIDs representing <paramref name="serviceType" /> are not found. -or- null if there is no service object of type <paramref name="serviceType" />.</returns>
  /// <param name="serviceType">An object that specifies the type of service object to get. </param>
  [SuppressMessage("ReSharper", "AssignNullToNotNullAttribute")]
  public T GetService<T>( Type serviceType ) where T : class
  {
    // HostPackage must be set first; a service that is not of type T comes back as null.
    return ( (System.IServiceProvider)this.HostPackage ).GetService( serviceType ) as T;
  }

  #endregion


  #endregion


  protected bool Shell()
  {
    return true;
  }

}
