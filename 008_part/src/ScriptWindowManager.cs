/*
 * Wraps the host shell's window, document and script-editor services for the add-in. DTE windows
 * and documents are turned into shell window frames by looking up their open file path, and each
 * frame's hosted control is read through a frame property. Connection details are then pulled off
 * that control, either directly or through reflection. The active frame comes from the selection
 * monitor, and every active-window lookup chains through it. The constructor stores the main
 * window in a static field and subscribes OnWindowActivated. The script-opening methods go through
 * the script factory and then return the shell's active document window.
 */
using EnvDTE;
using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.ComponentModelHost;
using Microsoft.VisualStudio.Editor;
using Microsoft.VisualStudio.Platform.WindowManagement;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.TextManager.Interop;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

public class ScriptWindowManager
{
	/// <summary>
	/// Static, so every caller sees the main window stored by the most recently constructed
	/// manager; it is null until one is constructed.
	/// </summary>
	public static Window MainWindow
	{
		get
		{
			return ScriptWindowManager.mainWindow;
		}
	}

	public ScriptWindowManager(AddInConnector connector)
	{
		this.connector = connector;
		ScriptWindowManager.mainWindow = this.connector.AddInState.MainWindow;
		this.documentEvents = new DocumentEventSubscriber();
		this.windowEvents = new WindowEventSubscriber();
		// Only the activation callback is subscribed; the created and closing handlers are passed
		// as null.
		this.AdviseWindowEvents(null, null, new WindowEventSubscriber.WindowEventCallback(this.OnWindowActivated));
	}

	/// <summary>
	/// Walks the command bar's controls with an upper bound that includes Count. Two controls,
	/// matched by caption, get a fixed enabled state, and every other control is enabled only when
	/// the focused window has a document.
	/// </summary>
	private void OnWindowActivated(Window gotFocus, Window lostFocus)
	{
		bool hasDocument = gotFocus.Document != null;
		for (int i = IntDecoder.fi(1); i <= this.connector.Controller.i.Controls.Count; i += IntDecoder.fi(1))
		{
			CommandBarControl commandBarControl = this.connector.Controller.i.Controls[i];
			if (commandBarControl.Caption == StringVault.LookupString(7336) || commandBarControl.Caption == StringVault.LookupString(7389))
			{
				commandBarControl.Enabled = IntDecoder.fi(1) != 0;
			}
			else
			{
				commandBarControl.Enabled = hasDocument;
			}
		}
		// Only a window with a document can supply a text view; GetDocumentTextView can still
		// return null when the document has no frame or its control is not a code window.
		if (hasDocument)
		{
			IVsTextView view = this.GetDocumentTextView(gotFocus.Document);
			this.connector.SettingsStore2.a(view);
		}
	}

	/// <summary>
	/// Null handlers are passed through to the subscriber unchanged, as the constructor does for
	/// created and closing.
	/// </summary>
	public void AdviseWindowEvents(WindowEventSubscriber.WindowFrameHandler created, WindowEventSubscriber.WindowFrameHandler closing, WindowEventSubscriber.WindowEventCallback activated)
	{
		WindowEvents events = this.connector.AddInState.Events.get_WindowEvents(null);
		this.windowEvents.a(events, created, closing, activated);
	}

	public void AdviseDocumentEvents(DocumentEventSubscriber.DocumentEventCallback callback, DocumentEventSubscriber.DocumentEventDelegate first, DocumentEventSubscriber.DocumentEventDelegate second, DocumentEventSubscriber.DocumentEventDelegate third)
	{
		DocumentEvents events = this.connector.AddInState.Events.get_DocumentEvents(null);
		this.documentEvents.a(events, callback, first, second, third);
	}

	public IVsWindowFrame GetWindowFrame(Window window)
	{
		return this.GetDocumentFrame(window.Document);
	}

	/// <summary>
	/// Rebuilds the document's full path from its folder and name and asks the shell whether that
	/// file is open in its primary view. The out frame stays null when it is not open. Any
	/// exception is logged and the frame obtained so far, normally null, is returned.
	/// </summary>
	public IVsWindowFrame GetDocumentFrame(Document document)
	{
		IVsWindowFrame vsWindowFrame = null;
		try
		{
			if (document == null)
			{
				return null;
			}
			string file = Path.Combine(document.Path, document.Name);
			IVsUIHierarchy ppHierarchy = null;
			uint num;
			VsShellUtilities.IsDocumentOpen((IServiceProvider)ServiceCache.ServiceProvider, file, VSConstants.LOGVIEWID_Primary, out ppHierarchy, out num, out vsWindowFrame);
		}
		catch (Exception ex)
		{
			ErrorLogger.e(StringVault.LookupString(7414), ex.Message, ex);
		}
		return vsWindowFrame;
	}

	public bool IsWindowFlagSet(Window window)
	{
		object property = null;
		// GetWindowFrame returns null for a window with no document or no frame; such a window
		// has no flag, and SetWindowFlag reports a failure for it.
		this.GetWindowFrame(window)?.GetProperty(IntDecoder.fi(189), out property);
		return Convert.ToBoolean(property);
	}

	public int SetWindowFlag(Window window)
	{
		// Returns the shell's result code from SetProperty, or E_FAIL when the window has no
		// frame.
		return this.GetWindowFrame(window)?.SetProperty(IntDecoder.fi(189), IntDecoder.fi(1) != 0) ?? VSConstants.E_FAIL;
	}

	/// <summary>
	/// Reads the frame's hosted control, then a property looked up by name through reflection. Any
	/// missing step yields null: no frame, a view that is not a Control, no such property, or a
	/// value of another type.
	/// </summary>
	public UIConnectionInfo GetFrameConnectionInfo(IVsWindowFrame frame)
	{
		if (frame == null)
		{
			return null;
		}
		object obj;
		frame.GetProperty(IntDecoder.fi(188), out obj);
		Control control = obj as Control;
		if (control == null)
		{
			return null;
		}
		PropertyInfo property = control.GetType().GetProperty(StringVault.LookupString(7418));
		if (property == null)
		{
			return null;
		}
		return property.GetValue(control, null) as UIConnectionInfo;
	}

	public UIConnectionInfo GetWindowConnectionInfo(Window window)
	{
		return this.GetFrameConnectionInfo(this.GetWindowFrame(window));
	}

	/// <summary>
	/// SqlScriptEditorControl is read directly, while other controls are probed by reflection for a
	/// connection property and an optional list property. Whenever the connection list holds more
	/// entries than the decoded threshold, null is returned instead of any single connection.
	/// </summary>
	public UIConnectionInfo ActiveConnectionInfo
	{
		get
		{
			Control control = this.ActiveWindowControl;
			if (control == null)
			{
				return null;
			}
			SqlScriptEditorControl sqlScriptEditorControl = control as SqlScriptEditorControl;
			if (sqlScriptEditorControl != null)
			{
				if (sqlScriptEditorControl.ConnectionInfoList != null && sqlScriptEditorControl.ConnectionInfoList.Count > IntDecoder.fi(1))
				{
					return null;
				}
				return sqlScriptEditorControl.Connection;
			}
			// A control other than the script editor must expose the connection property; without
			// it there is nothing to read.
			PropertyInfo connectionProperty = control.GetType().GetProperty(StringVault.LookupString(7393));
			if (connectionProperty == null)
			{
				return null;
			}
			PropertyInfo listProperty = control.GetType().GetProperty(StringVault.LookupString(7404));
			// The list property is optional. When it is absent, or its value is not a List of
			// UIConnectionInfo, the count check is skipped and the single connection is returned.
			if (listProperty != null)
			{
				List<UIConnectionInfo> list = listProperty.GetValue(control, null) as List<UIConnectionInfo>;
				if (list != null && list.Count > IntDecoder.fi(1))
				{
					return null;
				}
			}
			return connectionProperty.GetValue(control, null) as UIConnectionInfo;
		}
	}

	/// <summary>
	/// Null unless the active control is the SQL script editor; unlike ActiveConnectionInfo, there
	/// is no reflection fallback.
	/// </summary>
	public UIConnectionGroupInfo ActiveConnectionGroupInfo
	{
		get
		{
			SqlScriptEditorControl sqlScriptEditorControl = this.ActiveWindowControl as SqlScriptEditorControl;
			UIConnectionGroupInfo result;
			if (sqlScriptEditorControl == null)
			{
				result = null;
			}
			else
			{
				result = sqlScriptEditorControl.ConnectionInfoList;
			}
			return result;
		}
	}

	/// <summary>
	/// Does nothing when the active control is not a SQL script editor, because ApplyConnection
	/// returns early on a null editor.
	/// </summary>
	public void SetActiveConnection(UIConnectionInfo connectionInfo)
	{
		SqlScriptEditorControl editor = this.ActiveWindowControl as SqlScriptEditorControl;
		this.ApplyConnection(editor, connectionInfo);
	}

	/// <summary>
	/// A new SqlConnection is built from the info and opened before the editor is touched, so a
	/// failing Open throws out of here with the editor unchanged. Methods found by name through
	/// reflection run before and after SetConnection.
	/// </summary>
	public void ApplyConnection(SqlScriptEditorControl editor, UIConnectionInfo connectionInfo)
	{
		if (connectionInfo == null || editor == null)
		{
			return;
		}
		SqlConnection sqlConnection = SqlConnectionHelper.CreateConnectionFromInfo(connectionInfo);
		sqlConnection.Open();
		editor.GetType().GetMethod(StringVault.LookupString(7939), (BindingFlags)IntDecoder.fi(25)).Invoke(editor, null);
		editor.SetConnection(connectionInfo, sqlConnection);
		editor.GetType().GetMethod(StringVault.LookupString(7947), (BindingFlags)IntDecoder.fi(25)).Invoke(editor, null);
	}

	/// <summary>
	/// If a document with exactly this full name is already open, its window is activated and
	/// returned without creating anything. The name comparison is ordinal and case-sensitive.
	/// </summary>
	public Window OpenScriptFile(string fileName, UIConnectionInfo connectionInfo)
	{
		Window result = null;
		foreach (Document document in this.connector.AddInState.Documents)
		{
			bool flag = document.FullName == fileName;
			if (flag)
			{
				document.ActiveWindow.Activate();
				result = document.ActiveWindow;
				return result;
			}
		}
		IScriptFactory scriptFactory = VsServices.ScriptFactory;
		if (scriptFactory == null)
		{
			return null;
		}
		// The factory's open mode is saved and changed only when no connection is given. The
		// finally block restores it even if CreateNewScript throws.
		OpenFileModeEnum openFileMode = scriptFactory.OpenFileMode;
		if (connectionInfo == null)
		{
			scriptFactory.OpenFileMode = (OpenFileModeEnum)IntDecoder.fi(1);
		}
		try
		{
			scriptFactory.CreateNewScript(fileName, connectionInfo, null);
		}
		finally
		{
			scriptFactory.OpenFileMode = openFileMode;
		}
		// The new script's window is taken from whatever document is active after creation; null
		// when none is active.
		if (this.connector.AddInState.ActiveDocument == null)
		{
			return null;
		}
		Window activeWindow = this.connector.AddInState.ActiveDocument.ActiveWindow;
		if (activeWindow != null)
		{
			activeWindow.Activate();
		}
		return activeWindow;
	}

	/// <summary>
	/// Creates a script of the decoded type with the given connection, then returns and activates
	/// the active document's window, or null.
	/// </summary>
	public Window CreateBlankScript(UIConnectionInfo connectionInfo)
	{
		IScriptFactory scriptFactory = VsServices.ScriptFactory;
		if (scriptFactory == null)
		{
			return null;
		}
		scriptFactory.CreateNewBlankScript((ScriptType)IntDecoder.fi(0), connectionInfo, null);
		if (this.connector.AddInState.ActiveDocument == null)
		{
			return null;
		}
		Window window = this.connector.AddInState.ActiveDocument.ActiveWindow;
		if (window != null)
		{
			window.Activate();
		}
		return window;
	}

	/// <summary>
	/// Copies the active window's connection into a new blank script, or creates one with no
	/// connection when the active window has none.
	/// </summary>
	public Window CreateScriptFromActiveWindow()
	{
		IScriptFactory scriptFactory = VsServices.ScriptFactory;
		Window result;
		if (scriptFactory == null)
		{
			result = null;
		}
		else
		{
			bool flag = scriptFactory.CurrentlyActiveWndConnectionInfo == null;
			if (flag)
			{
				result = this.CreateBlankScript(null);
			}
			else
			{
				result = this.CreateBlankScript(scriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo);
			}
		}
		return result;
	}

	/// <summary>
	/// Queries the selection monitor for an element by decoded id. Null when the service is
	/// unavailable or the element is not a window frame.
	/// </summary>
	public IVsWindowFrame CurrentWindowFrame
	{
		get
		{
			if (VsServices.VsMonitorSelection == null)
			{
				return null;
			}
			object obj = null;
			VsServices.VsMonitorSelection.GetCurrentElementValue((uint)IntDecoder.fi(5), out obj);
			return obj as IVsWindowFrame;
		}
	}

	/// <summary>
	/// Same pattern as CurrentWindowFrame, but with a different element id.
	/// </summary>
	public IVsWindowFrame SelectedWindowFrame
	{
		get
		{
			if (VsServices.VsMonitorSelection == null)
			{
				return null;
			}
			object obj = null;
			VsServices.VsMonitorSelection.GetCurrentElementValue((uint)IntDecoder.fi(1), out obj);
			return obj as IVsWindowFrame;
		}
	}

	/// <summary>
	/// CurrentWindowFrame is evaluated twice, and each evaluation is a fresh query to the selection
	/// monitor. Any view object that is not a Control gives null.
	/// </summary>
	public Control ActiveWindowControl
	{
		get
		{
			if (this.CurrentWindowFrame == null)
			{
				return null;
			}
			object obj;
			this.CurrentWindowFrame.GetProperty(IntDecoder.fi(188), out obj);
			return obj as Control;
		}
	}

	/// <summary>
	/// Null unless the active control is a code window, in which case its last active view is
	/// returned.
	/// </summary>
	public IVsTextView ActiveTextView
	{
		get
		{
			Control control = this.ActiveWindowControl;
			IVsTextView ivsTextView = null;
			if (control is IVsCodeWindow)
			{
				(control as IVsCodeWindow).GetLastActiveView(out ivsTextView);
			}
			return ivsTextView;
		}
	}

	public StatusStrip StatusBar
	{
		get
		{
			// Returns null when no window control is active or the control holds no status strip.
			return this.ActiveWindowControl?.Controls.OfType<StatusStrip>().FirstOrDefault<StatusStrip>();
		}
	}

	/// <summary>
	/// Scans every open document and compares the given view by reference with each code window's
	/// last active view; the first match wins. A null view, or any exception during the scan,
	/// yields null.
	/// </summary>
	public Document FindDocumentForTextView(IVsTextView textView)
	{
		object obj = null;
		IVsTextView lastView = null;
		if (textView != null)
		{
			try
			{
				foreach (object item in this.connector.AddInState.Documents)
				{
					Document document = (Document)item;
					IVsWindowFrame ivsWindowFrame = this.GetDocumentFrame(document);
					if (ivsWindowFrame != null)
					{
						ivsWindowFrame.GetProperty(IntDecoder.fi(188), out obj);
						if (obj is IVsCodeWindow)
						{
							(obj as IVsCodeWindow).GetLastActiveView(out lastView);
							if (textView == lastView)
							{
								return document;
							}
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

	/// <summary>
	/// Only frames of the concrete WindowFrame type qualify; any other IVsWindowFrame
	/// implementation gives null.
	/// </summary>
	public Control GetDocumentControl(Document document)
	{
		WindowFrame windowFrame = this.GetDocumentFrame(document) as WindowFrame;
		bool flag = windowFrame == null;
		Control result;
		if (flag)
		{
			result = null;
		}
		else
		{
			object obj;
			windowFrame.GetProperty(IntDecoder.fi(188), out obj);
			result = obj as Control;
		}
		return result;
	}

	public IVsTextView GetDocumentTextView(Document document)
	{
		Control control = this.GetDocumentControl(document);
		IVsTextView ivsTextView = null;
		if (control is IVsCodeWindow)
		{
			(control as IVsCodeWindow).GetLastActiveView(out ivsTextView);
		}
		return ivsTextView;
	}

	/// <summary>
	/// Matches the frame's view object to the given control by reference equality; any exception
	/// ends the search with null.
	/// </summary>
	public Document FindDocumentByControl(Control control)
	{
		if (control == null)
		{
			return null;
		}
		try
		{
			foreach (object item in this.connector.AddInState.Documents)
			{
				Document document = (Document)item;
				IVsWindowFrame ivsWindowFrame = this.GetDocumentFrame(document);
				if (ivsWindowFrame != null)
				{
					object obj;
					ivsWindowFrame.GetProperty(IntDecoder.fi(188), out obj);
					if (obj == control)
					{
						return document;
					}
				}
			}
		}
		catch
		{
		}
		return null;
	}

	/// <summary>
	/// Maps a legacy text view to its WPF text view through the editor adapters service obtained
	/// from the component model.
	/// </summary>
	public IWpfTextView GetWpfTextView2(IVsTextView textView)
	{
		return ((IComponentModel)ServiceCache.ServiceProvider.GetService(typeof(SComponentModel))).GetService<IVsEditorAdaptersFactoryService>().GetWpfTextView(textView);
	}

	/// <summary>
	/// Static and shared by all instances; each constructor overwrites it.
	/// </summary>
	private static Window mainWindow;

	private DocumentEventSubscriber documentEvents;

	private WindowEventSubscriber windowEvents;

	private AddInConnector connector;
}
