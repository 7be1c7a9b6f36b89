/*
 * Manages SQL script editor windows in the IDE host. It maps DTE windows and documents to shell
 * window frames by file path, takes each frame's document view as a WinForms control, and reads or
 * binds connection info on that control, either through the script editor types or by reflection.
 * New script windows are opened through the script factory. The constructor stores the IDE main
 * window in a static field that every instance shares and each new instance overwrites. It also
 * registers RepairWindow as the focus-change callback, which re-enables toolbar controls and hands
 * the focused editor's text view to the connector's view tracker.
 */
using EnvDTE;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.ComponentModelHost;
using Microsoft.VisualStudio.Editor;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.TextManager.Interop;
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

public partial class ScriptWindowManager
{
	/// <summary>
	/// Includes non-public instance methods so ConnectEditor can reach editor methods that are not
	/// part of the public surface.
	/// </summary>
	private const BindingFlags EditorMethodFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	/// <summary>
	/// Static, so MainWindow returns whatever the most recently constructed instance captured.
	/// </summary>
	private static EnvDTE.Window _mainWindow;
	private CommandHelpers _documentEvents;
	private WindowEventHandler _windowEvents;
	private AddInConnector _connector;

	public ScriptWindowManager(AddInConnector connector)
	{
		this._connector = connector;
		this._documentEvents = new CommandHelpers();
		this._windowEvents = new WindowEventHandler();
		ScriptWindowManager._mainWindow = this._connector.Dte.MainWindow;
		// Only the repair callback is registered here, and the other two window handlers are
		// passed as null.
		this.SubscribeWindowEvents(null, null, new WindowEventHandler.WindowEventCallback(this.RepairWindow));
	}

	/// <summary>
	/// Runs on each focus change. Controls captioned "E&amp;xecute" stay enabled. Every other
	/// toolbar control is enabled only when the focused window holds a document, so a tool window
	/// disables them.
	/// </summary>
	private void RepairWindow(EnvDTE.Window GotFocus, EnvDTE.Window LostFocus)
	{
		bool hasDocument = GotFocus.Document != null;
		// CommandBar control collections are 1-based, so the loop runs from 1 through Count
		// inclusive.
		for (int index = 1; index <= this._connector.Controller.ToolBar.Controls.Count; index++)
		{
			CommandBarControl control = this._connector.Controller.ToolBar.Controls[index];
			if (control.Caption == "E&xecute" || control.Caption == "E&xecute")
			{
				control.Enabled = true;
			} else {
				control.Enabled = hasDocument;
			}
		}
		if (hasDocument)
		{
			// Only document windows have a text view to hand to the tracker, so this step is
			// skipped for tool windows.
			IVsTextView vsTextViewProperty = this.GetTextView(GotFocus.Document);
			this._connector.ViewTracker.RepairToolbarForActiveEditor(vsTextViewProperty);
		}
	}

	public void SubscribeWindowEvents(WindowEventHandler.WindowEventAction windowHandler, WindowEventHandler.WindowEventAction lastActiveWindowHandler, WindowEventHandler.WindowEventCallback repairToolbarBindingHandler)
	{
		WindowEvents windowEvents = _connector.Dte.Events.get_WindowEvents(null);
		_windowEvents.Advise(windowEvents, windowHandler, lastActiveWindowHandler, repairToolbarBindingHandler);
	}

	public void SubscribeDocumentEvents(CommandHelpers.DocumentEventCallback documentOpeningHandler, CommandHelpers.DocumentEventAction documentOpenedHandler, CommandHelpers.DocumentEventAction documentClosingHandler, CommandHelpers.DocumentEventAction documentSavedHandler)
	{
		DocumentEvents documentEvents = _connector.Dte.Events.get_DocumentEvents(null);
		_documentEvents.Advise(documentEvents, documentOpeningHandler, documentOpenedHandler, documentClosingHandler, documentSavedHandler);
	}

	public static EnvDTE.Window MainWindow
	{
		get
		{
			return ScriptWindowManager._mainWindow;
		}
	}

	public IVsWindowFrame GetWindowFrame(EnvDTE.Window window)
	{
		return this.GetWindowFrame(window.Document);
	}

	public IVsWindowFrame GetWindowFrame(Document doc)
	{
		IVsWindowFrame result = null;
		try
		{
			if (doc != null)
			{
				// The frame is looked up by full file path, so a document whose Path and Name do
				// not combine to its open moniker yields no frame.
				string path = Path.Combine(doc.Path, doc.Name);
				uint itemId;
				IVsUIHierarchy ppHier;
				VsShellUtilities.IsDocumentOpen((System.IServiceProvider)ServiceCache.ServiceProvider, path, VSConstants.LOGVIEWID_Primary, out ppHier, out itemId, out result);
			}
		}
		catch (Exception ex)
		{
			// Lookup failures are logged and swallowed, so callers see a null frame rather than an
			// exception.
			ErrorLogger.Log("GetVsWindowFrame error: ", ex.Message, ex);
		}
		return result;
	}

	public bool GetWindowFlag(EnvDTE.Window wnd)
	{
		IVsWindowFrame frame = this.GetWindowFrame(wnd);
		// A window without an open document has no frame, so it has no flag.
		if (frame == null)
			return false;
		// Convert.ToBoolean turns a null property value into false.
		object value;
		frame.GetProperty((int)__VSFPROPID2.VSFPROPID_OverrideDirtyState, out value);
		return Convert.ToBoolean(value);
	}

	/// <summary>
	/// Returns the HRESULT from SetProperty, or E_FAIL when the window has no frame.
	/// </summary>
	public int SetWindowFlag(EnvDTE.Window wnd)
	{
		IVsWindowFrame frame = this.GetWindowFrame(wnd);
		if (frame == null)
			return VSConstants.E_FAIL;
		return frame.SetProperty((int)__VSFPROPID2.VSFPROPID_OverrideDirtyState, true);
	}

	public UIConnectionInfo GetConnectionInfo(IVsWindowFrame windowFrame)
	{
		if (windowFrame == null)
			return null;
		object ppunkDocView;
		windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out ppunkDocView);
		System.Windows.Forms.Control control = ppunkDocView as System.Windows.Forms.Control;
		if (control == null)
			return null;
		// Looks up a public property named "ConnectionInfo" on the runtime type. Any view lacking
		// it, or returning another type, gives null.
		System.Reflection.PropertyInfo property = control.GetType().GetProperty("ConnectionInfo");
		return property == null ? null : property.GetValue(control, null) as UIConnectionInfo;
	}

	public UIConnectionInfo GetConnectionInfo(EnvDTE.Window window)
	{
		return this.GetConnectionInfo(this.GetWindowFrame(window));
	}

	/// <summary>
	/// Returns null when the active editor holds more than one connection. For example, a list of 2
	/// yields null, while a null list or a list of 1 yields the single Connection. Script editor
	/// controls are read through their typed members, and any other control through the same-named
	/// properties via reflection.
	/// </summary>
	public UIConnectionInfo CurrentConnectionInfo
	{
		get
		{
			System.Windows.Forms.Control currentIDEControl = this.ActiveEditorControl;
			if (currentIDEControl == null)
				return null;
			if (currentIDEControl is SqlScriptEditorControl)
			{
				SqlScriptEditorControl scriptEditorControl = currentIDEControl as SqlScriptEditorControl;
				if (((ScriptAndResultsEditorControl)scriptEditorControl).ConnectionInfoList != null && ((List<UIConnectionInfo>)((ScriptAndResultsEditorControl)scriptEditorControl).ConnectionInfoList).Count > 1)
					return null;
				return ((ScriptAndResultsEditorControl)scriptEditorControl).Connection;
			}
			System.Reflection.PropertyInfo property = currentIDEControl.GetType().GetProperty("ConnectionInfo");
			if (property == null)
				return null;
			System.Reflection.PropertyInfo propertyInfo = currentIDEControl.GetType().GetProperty("ConnectionInfoList");
			if (propertyInfo != null)
			{
				List<UIConnectionInfo> uiConnectionInfoList = propertyInfo.GetValue(currentIDEControl, null) as List<UIConnectionInfo>;
				if (uiConnectionInfoList != null && uiConnectionInfoList.Count > 1)
					return null;
			}
			return property.GetValue(currentIDEControl, null) as UIConnectionInfo;
		}
	}

	public UIConnectionGroupInfo ConnectionGroupInfo
	{
		get
		{
			SqlScriptEditorControl scriptEditorControl = this.ActiveEditorControl as SqlScriptEditorControl;
			if (scriptEditorControl == null)
				return null;
			return ((ScriptAndResultsEditorControl)scriptEditorControl).ConnectionInfoList;
		}
	}

	/// <summary>
	/// Does nothing when the active view is not a script editor, because ConnectEditor returns on a
	/// null editor.
	/// </summary>
	public void ApplyConnection(UIConnectionInfo connectionInfo)
	{
		this.ConnectEditor(this.ActiveEditorControl as SqlScriptEditorControl, connectionInfo);
	}

	/// <summary>
	/// Creates a connection from the info and invokes one parameterless editor method, resolved by
	/// name, before opening it. It then binds the open connection with SetConnection and invokes a
	/// second resolved method. If Open throws, the binding and the second call are skipped.
	/// </summary>
	public void ConnectEditor(SqlScriptEditorControl ssec, UIConnectionInfo connectionInfo)
	{
		if (connectionInfo == null)
			return;
		SqlScriptEditorControl scriptEditorControl = ssec;
		if (scriptEditorControl == null)
			return;
		SqlConnection connection = SqlConnectionHelper.CreateConnectionFromInfo(connectionInfo);
		ssec.GetType().GetMethod(StringResolver.ResolveString(4490), EditorMethodFlags).Invoke(ssec, null);
		connection.Open();
		((ScriptAndResultsEditorControl)scriptEditorControl).SetConnection(connectionInfo, (IDbConnection)connection);
		ssec.GetType().GetMethod(StringResolver.ResolveString(4511), EditorMethodFlags).Invoke(ssec, null);
	}

	public EnvDTE.Window OpenScriptWindow(string contents, UIConnectionInfo connectionInfo)
	{
		foreach (Document document in _connector.Dte.Documents)
		{
			// The string is compared against each open document's full name. A match is activated
			// and returned instead of creating a new script.
			if (document.FullName == contents)
			{
				document.ActiveWindow.Activate();
				return document.ActiveWindow;
			}
		}
		IScriptFactory scriptFactory = ServiceLocator.ScriptFactory;
		if (scriptFactory == null)
			return null;
		else
		{
			// The factory's open-file mode is saved and, when no connection is given, temporarily
			// set to 1. The finally block restores the saved mode whether or not CreateNewScript
			// throws.
			OpenFileModeEnum openFileMode = scriptFactory.OpenFileMode;
			if (connectionInfo == null)
				scriptFactory.OpenFileMode = (OpenFileModeEnum)1;
			try
			{
				scriptFactory.CreateNewScript(contents, connectionInfo, (IDbConnection)null);
			}
			catch
			{
				throw;
			}
			finally
			{
				scriptFactory.OpenFileMode = openFileMode;
			}
			// The result is read from DTE's ActiveDocument, so it is the new script only if
			// creation made that script active.
			if (_connector.Dte.ActiveDocument == null)
				return null;
			EnvDTE.Window activeWindow = _connector.Dte.ActiveDocument.ActiveWindow;
			if (activeWindow != null)
				activeWindow.Activate();
			return activeWindow;
		}
	}

	public EnvDTE.Window CreateBlankScriptWindow(UIConnectionInfo connectionInfo)
	{
		IScriptFactory scriptFactory = ServiceLocator.ScriptFactory;
		if (scriptFactory == null)
			return null;
		object script = scriptFactory.CreateNewBlankScript(ScriptType.Sql, connectionInfo, (IDbConnection)null);
		if (_connector.Dte.ActiveDocument == null)
			return null;
		EnvDTE.Window activeWindow = _connector.Dte.ActiveDocument.ActiveWindow;
		if (activeWindow != null)
			activeWindow.Activate();
		return activeWindow;
	}

	/// <summary>
	/// Reuses the connection of the window the factory reports as active. With no active
	/// connection, a blank script without a connection is created.
	/// </summary>
	public EnvDTE.Window CreateScriptForActiveConnection()
	{
		IScriptFactory scriptFactory = ServiceLocator.ScriptFactory;
		if (scriptFactory == null)
			return null;
		else
			return scriptFactory.CurrentlyActiveWndConnectionInfo == null ? this.CreateBlankScriptWindow(null) : this.CreateBlankScriptWindow(scriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo);
	}

	/// <summary>
	/// Reads the selection monitor's document-frame element, which can stay set while a tool window
	/// has focus.
	/// </summary>
	public IVsWindowFrame ActiveWindowFrame
	{
		get
		{
			object pvar = null;
			if (ServiceLocator.MonitorSelection == null)
				return null;
			ServiceLocator.MonitorSelection.GetCurrentElementValue((uint)VSConstants.VSSELELEMID.SEID_DocumentFrame, out pvar);
			return pvar as IVsWindowFrame;
		}
	}

	/// <summary>
	/// Reads the selection monitor's window-frame element, which can be a tool window.
	/// </summary>
	public IVsWindowFrame ActiveDocumentFrame
	{
		get
		{
			object pvar = null;
			if (ServiceLocator.MonitorSelection == null)
				return null;
			ServiceLocator.MonitorSelection.GetCurrentElementValue((uint)VSConstants.VSSELELEMID.SEID_WindowFrame, out pvar);
			return pvar as IVsWindowFrame;
		}
	}

	public System.Windows.Forms.Control ActiveEditorControl
	{
		get
		{
			// ActiveEditorControl returns null for views that are not WinForms controls, and for
			// no frame at all.
			IVsWindowFrame frameDataContent = this.ActiveWindowFrame;
			if (frameDataContent == null)
				return null;
			object ppunkDocView;
			this.ActiveWindowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out ppunkDocView);
			return ppunkDocView as System.Windows.Forms.Control;
		}
	}

	public IVsTextView ActiveTextView
	{
		get
		{
			System.Windows.Forms.Control currentIdeControl = this.ActiveEditorControl;
			IVsTextView lppTextView = null;
			// Only code windows expose a last active view, so any other editor yields null.
			if (currentIdeControl is IVsCodeWindow)
				(currentIdeControl as IVsCodeWindow).GetLastActiveView(out lppTextView);
			return lppTextView;
		}
	}

	public System.Windows.Forms.StatusStrip StatusBar
	{
		get
		{
			// Searches only the direct child controls of the active editor and takes the first
			// StatusStrip found.
			return this.ActiveEditorControl?.Controls.OfType<System.Windows.Forms.StatusStrip>().FirstOrDefault<System.Windows.Forms.StatusStrip>();
		}
	}

	/// <summary>
	/// Scans every open document and matches by reference on the code window's last active view.
	/// Errors during the scan are swallowed and end in null.
	/// </summary>
	public Document FindDocumentByTextView(IVsTextView pView)
	{
		if (pView != null)
		{
			try
			{
				foreach (Document document in _connector.Dte.Documents)
				{
					Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame vsWindowFrame = this.GetWindowFrame(document);
					if (vsWindowFrame != null)
					{
						object ppunkDocView;
						vsWindowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out ppunkDocView);
						if (ppunkDocView is Microsoft.VisualStudio.TextManager.Interop.IVsCodeWindow)
						{
							IVsTextView lppTextView;
							(ppunkDocView as Microsoft.VisualStudio.TextManager.Interop.IVsCodeWindow).GetLastActiveView(out lppTextView);
							if (object.ReferenceEquals(pView, lppTextView))
								return document;
						}
					}
				}
			}
			catch
			{
			}
		}
		return null;
	}

	public System.Windows.Forms.Control GetDocumentControl(Document document)
	{
		// Only frames of the concrete WindowFrame class pass this cast. Any other IVsWindowFrame
		// implementation gives null.
		Microsoft.VisualStudio.Platform.WindowManagement.WindowFrame vsWindowFrame = this.GetWindowFrame(document) as Microsoft.VisualStudio.Platform.WindowManagement.WindowFrame;
		if (vsWindowFrame == null)
			return null;
		object ppunkDocView;
		((IVsWindowFrame)vsWindowFrame).GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out ppunkDocView);
		return ppunkDocView as System.Windows.Forms.Control;
	}

	public IVsTextView GetTextView(Document document)
	{
		IVsTextView lppTextView = null;
		System.Windows.Forms.Control control = this.GetDocumentControl(document);
		if (control is IVsCodeWindow)
			(control as IVsCodeWindow).GetLastActiveView(out lppTextView);
		return lppTextView;
	}

	/// <summary>
	/// Compares each document's view object by reference with the given control. This is a linear
	/// scan, and exceptions are swallowed.
	/// </summary>
	public Document FindDocumentByControl(System.Windows.Forms.Control control)
	{
		if (control == null)
			return null;
		try
		{
			foreach (Document document in _connector.Dte.Documents)
			{
				Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame vsWindowFrame = this.GetWindowFrame(document);
				if (vsWindowFrame != null)
				{
					object ppunkDocView;
					vsWindowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out ppunkDocView);
					if (ppunkDocView == control)
						return document;
				}
			}
		}
		catch
		{
		}
		return null;
	}

	/// <summary>
	/// Converts a legacy text view to its WPF text view through the editor adapters service,
	/// obtained from the component model.
	/// </summary>
	public Microsoft.VisualStudio.Text.Editor.IWpfTextView GetWpfTextView2(IVsTextView vsTextView)
	{
		return ((IComponentModel)ServiceCache.ServiceProvider.GetService(typeof(SComponentModel))).GetService<IVsEditorAdaptersFactoryService>().GetWpfTextView(vsTextView);
	}
}
