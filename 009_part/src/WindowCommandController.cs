/*
 * Links the add-in to the host IDE's window and document events, and maps between DTE windows and
 * documents, shell window frames, the WinForms controls in those frames, text views and SQL editor
 * connections. The constructor stores the connector, puts its main window in a static field, and
 * routes window events to OnWindowActivated, which enables command bar controls and passes the
 * focused document's text view to the menu. Most lookups go from a Document to its frame through
 * GetWindowFrame, then read a frame property to get the hosted control. Connection helpers read or
 * replace the connection of the active SQL script editor. Query windows are opened through the
 * script factory.
 */
using EnvDTE;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Control = System.Windows.Forms.Control;

public class WindowCommandController
{
    /// <summary>
    /// Supplies the DTE object, event sources, router and menu that every member uses; it is set
    /// only in the constructor.
    /// </summary>
    private DteConnector connector;

    public WindowCommandController(DteConnector connector)
    {
        this.connector = connector;
        // The static field is overwritten by each new instance, so MainWindow returns the main
        // window of the most recently built controller.
        class_search_tools_window = this.connector.AddInState.MainWindow;

        document_events = new DocumentEventSink();
        window_events = new WindowEventSink();

        // The focus handlers are null and only the activation handler is supplied; both sinks must
        // exist before this call because DteWindowEvents uses window_events.
        this.DteWindowEvents(null, null,
            new WindowEventSink.WindowEventHandler(this.OnWindowActivated));
    }
    private static EnvDTE.Window class_search_tools_window;
    DocumentEventSink document_events;
    WindowEventSink window_events;

    private void OnWindowActivated(EnvDTE.Window gotfocus, EnvDTE.Window lostfocus)
    {
        // The rest of the method depends on whether the window that gained focus shows a document;
        // tool windows without one disable most commands.
        bool active_document_is_not_null = gotfocus.Document != null;

        // The CommandBar Controls collection is indexed from 1, so the loop runs from 1 up to and
        // including Count.
        for (int control_index = 1; control_index
            <= connector.Router.i.Controls.Count; control_index++)
        {
            Microsoft.VisualStudio.CommandBars.CommandBarControl command_bar_control =
                connector.Router.i.Controls[control_index];

            bool command_is_execute_in_program = command_bar_control.Caption == "E&xecute in Program";
            bool command_is_execute = command_bar_control.Caption == "&Execute";
            // The two captions are matched exactly, including their accelerator ampersands. These
            // two commands stay enabled in every case; every other control follows the document
            // check.
            if (command_is_execute_in_program
                || command_is_execute)
                command_bar_control.Enabled = true;
            else command_bar_control.Enabled = active_document_is_not_null;
        }
        if (active_document_is_not_null)
        {
            // The text view comes from GetTextView, which returns null when the document's frame
            // does not host a code window.
            Microsoft.VisualStudio.TextManager.Interop.IVsTextView vsTextView = this.GetTextView(gotfocus.Document);
            connector.Menu.a(vsTextView);
        }
    }

    public void DteWindowEvents(
        WindowEventSink.WindowHandler gotfocus,
        WindowEventSink.WindowHandler lostfocus,
        WindowEventSink.WindowEventHandler xevent)
    {
        // The null argument asks for window events from every window, not from one window.
        WindowEvents dte_window_events = connector.AddInState.Events
            .get_WindowEvents(null);
        window_events.a(dte_window_events, gotfocus, lostfocus, xevent);
    }

    public void DteDocumentEvents
        (DocumentEventSink.DocumentEventHandler beforeclosing,
        DocumentEventSink.DocumentHandler opened,
        DocumentEventSink.DocumentHandler saved,
        DocumentEventSink.DocumentHandler closed)
    {
        DocumentEvents documentEvents = connector.AddInState
            .Events.get_DocumentEvents(null);
        document_events.a(documentEvents, beforeclosing, opened, saved, closed);
    }

    public static EnvDTE.Window MainWindow
    {
        get
        {
            return class_search_tools_window;
        }
    }

    public Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame GetWindowFrame(EnvDTE.Window window)
    {
        return this.GetWindowFrame(window.Document);
    }

    public Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame GetWindowFrame(EnvDTE.Document document)
    {
        Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame vsWindowFrame = null;
        try
        {
            if (document == null)
            {
                return null;
            }
            // For example, a Path of "q\" and a Name of "a.sql" give "q\a.sql", which is the key
            // used to find the open document.
            string path = System.IO.Path.Combine(document.Path, document.Name);
            Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy vsUIHierarchy;
            uint num;
            // Only the primary logical view is matched. When the document is not open, the out
            // frame is left null.
            Microsoft.VisualStudio.Shell.VsShellUtilities.IsDocumentOpen(
                Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.ServiceProvider, path,
                Microsoft.VisualStudio.VSConstants.LOGVIEWID_Primary, out vsUIHierarchy, out num,
                out vsWindowFrame);
        }
        catch (Exception ex)
        {
            // Any exception is logged and not rethrown, so callers see the frame or null and never
            // an exception from this method.
            TraceLog.LogException("exception: ", ex.Message, ex);
        }
        return vsWindowFrame;
    }

    /// <summary>
    /// GetWindowFrame returns null for a window without a document; such a window has no flag, and
    /// SetFrameFlag reports a failure for it.
    /// </summary>
    public bool GetFrameFlag(EnvDTE.Window window)
    {
        object obj = null;
        // When there is no frame, GetProperty is skipped and obj stays null;
        // Convert.ToBoolean(null) gives false.
        this.GetWindowFrame(window)?.GetProperty(ConstantTable.fi(189), out obj);
        return Convert.ToBoolean(obj);
    }

    public int SetFrameFlag(EnvDTE.Window window)
    {
        // Returns the HRESULT from SetProperty, or E_FAIL when no frame exists.
        return this.GetWindowFrame(window)?.SetProperty(ConstantTable.fi(189), true) ?? Microsoft.VisualStudio.VSConstants.E_FAIL;
    }

    public Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo GetConnectionInfo(Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame wFrame)
    {
        if (wFrame == null)
        {
            return null;
        }
        object obj;
        // The HRESULT in num is not checked; the cast below decides the result.
        int num = wFrame.GetProperty(ConstantTable.fi(188), out obj);
        Control control;
        if ((control = (obj as Control)) == null)
        {
            return null;
        }
        // GetProperty with only a name finds public properties, so a non-public Connection
        // property also leads to null.
        System.Reflection.PropertyInfo property = control.GetType().GetProperty("Connection");
        if (property == null)
        {
            return null;
        }
        return property.GetValue(control, null) as Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo;
    }

    public Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo GetConnectionInfo(EnvDTE.Window window)
    {
        return this.GetConnectionInfo(this.GetWindowFrame(window));
    }

    public Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo ActiveConnectionInfo
    {
        get
        {
            Control control = this.FrameControl;
            if (control == null)
            {
                return null;
            }
            // The SQL script editor is read through its typed API; any other control falls back to
            // reflection on the names that come from StringTable.
            Microsoft.SqlServer.Management.UI.VSIntegration.Editors.SqlScriptEditorControl sqlScriptEditorControl
                = control as Microsoft.SqlServer.Management.UI.VSIntegration.Editors.SqlScriptEditorControl;
            if (sqlScriptEditorControl != null)
            {
                // A connection list with more than one entry gives null instead of one connection,
                // so callers cannot act on a single server by mistake. A null list or a count of 0
                // or 1 returns Connection.
                if (sqlScriptEditorControl.ConnectionInfoList != null
                    && sqlScriptEditorControl.ConnectionInfoList.Count > 1)
                {
                    return null;
                }
                return sqlScriptEditorControl.Connection;
            }
            System.Reflection.PropertyInfo connectionProperty = control.GetType().GetProperty(StringTable.fe(1448));
            if (connectionProperty == null)
            {
                return null;
            }
            System.Reflection.PropertyInfo connectionListProperty = control.GetType().GetProperty(StringTable.fe(1469));
            // The list check only applies when the control has the list property; without it, the
            // single connection property is returned as is.
            if (connectionListProperty != null)
            {
                List<Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo> connectionList
                    = connectionListProperty.GetValue(control, null) as List<Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo>;
                // For example, a list of 2 connections returns null, and a list of 1 returns the
                // value of the connection property.
                if (connectionList != null && connectionList.Count > 1)
                {
                    return null;
                }
            }
            return connectionProperty.GetValue(control, null) as Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo;
        }
    }

    public Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionGroupInfo ActiveConnectionGroup
    {
        get
        {
            Microsoft.SqlServer.Management.UI.VSIntegration.Editors.SqlScriptEditorControl sqlScriptEditorControl
                = this.FrameControl as Microsoft.SqlServer.Management.UI.VSIntegration.Editors.SqlScriptEditorControl;
            if (sqlScriptEditorControl == null)
            {
                return null;
            }
            // Null when the active frame's control is not a SQL script editor.
            return sqlScriptEditorControl.ConnectionInfoList;
        }
    }

    public void set_current_sscript_window_connection(
        Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo ciUI)
    {
        Microsoft.SqlServer.Management.UI.VSIntegration.Editors.SqlScriptEditorControl sqlScriptEditorControl
            = this.FrameControl as Microsoft.SqlServer.Management.UI.VSIntegration.Editors.SqlScriptEditorControl;
        // A null cast result is passed on; the called method then returns without doing anything.
        this.set_the_correct_sscript_window_connection_1(sqlScriptEditorControl, ciUI);
    }

    public void set_the_correct_sscript_window_connection_1(Microsoft.SqlServer.Management.UI.VSIntegration.Editors.SqlScriptEditorControl sqlScriptEditorControl, Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo ciUI)
    {
        if (ciUI == null)
        {
            return;
        }
        if (sqlScriptEditorControl == null)
        {
            return;
        }
        // The order matters: the editor gets the connection before it is opened, so if Open
        // throws, the editor already holds the unopened connection.
        Microsoft.Data.SqlClient.SqlConnection connection = SqlHelper.CreateConnection(ciUI);
        sqlScriptEditorControl.SetConnection(ciUI, connection);
        connection.Open();
        // Two non-public handlers on the editor are invoked by reflection after the switch, first
        // the database one and then the connection-info one.
        sqlScriptEditorControl.GetType().GetMethod("OnDatabaseChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(sqlScriptEditorControl, null);
        sqlScriptEditorControl.GetType().GetMethod("OnUIConnectionInfoChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(sqlScriptEditorControl, null);
    }

    public EnvDTE.Window OpenNewQueryWindow(string sqlStatement, Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo uiConnectionInfo)
    {
        EnvDTE.Window window = null;
        // The string is compared with each open document's full name; on a match, that window is
        // activated and returned without creating a script.
        foreach (EnvDTE.Document document in this.connector.AddInState.Documents)
        {
            if (document.FullName == sqlStatement)
            {
                window = document.ActiveWindow;
                document.ActiveWindow.Activate();
                return window;
            }
        }
        Microsoft.SqlServer.Management.UI.VSIntegration.Editors.IScriptFactory scriptFactory
            = ServiceLocator.ScriptFactory;
        if (scriptFactory == null)
        {
            return null;
        }
        Microsoft.SqlServer.Management.UI.VSIntegration.Editors.OpenFileModeEnum openFileMode
            = scriptFactory.OpenFileMode;

        // With no connection, the factory's open mode is changed so that it prompts for a new
        // connection.
        if (uiConnectionInfo == null)
            scriptFactory.OpenFileMode = Microsoft
                .SqlServer.Management.UI.VSIntegration.Editors.OpenFileModeEnum.PromptNewConnection;
        try
        {
            scriptFactory.CreateNewScript(sqlStatement, uiConnectionInfo, null);
        }
        finally
        {
            // The original open mode is restored even when CreateNewScript throws, so the
            // factory's shared setting does not keep the prompt mode.
            scriptFactory.OpenFileMode = openFileMode;
        }
        // The result is the active window of whatever document is active after creation, and it is
        // null when no document is active.
        if (this.connector.AddInState.ActiveDocument != null)
        {
            EnvDTE.Window activeWindow = this.connector.AddInState.ActiveDocument.ActiveWindow;
            if (activeWindow != null)
                activeWindow.Activate();
            return activeWindow;
        }
        return null;
    }

    public EnvDTE.Window OpenBlankQueryWindow(Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo uiConnectionInfo)
    {
        Microsoft.SqlServer.Management.UI.VSIntegration.Editors.IScriptFactory scriptFactory
            = ServiceLocator.ScriptFactory;
        if (scriptFactory == null)
        {
            return null;
        }
        object ret = scriptFactory.CreateNewBlankScript(Microsoft.SqlServer.Management.UI.VSIntegration.Editors.ScriptType.Sql, uiConnectionInfo, null);
        // As in OpenNewQueryWindow, the window returned is the one belonging to the active
        // document after the blank script is created.
        if (this.connector.AddInState.ActiveDocument == null)
        {
            return null;
        }
        EnvDTE.Window activeWindow = this.connector.AddInState.ActiveDocument.ActiveWindow;
        if (activeWindow != null)
        {
            activeWindow.Activate();
        }
        return activeWindow;
    }

    public EnvDTE.Window OpenBlankQueryWindowForActiveConnection()
    {
        Microsoft.SqlServer.Management.UI.VSIntegration.Editors.IScriptFactory scriptFactory
            = ServiceLocator.ScriptFactory;
        if (scriptFactory == null)
        {
            return null;
        }
        // Falls back to a null connection when the currently active window has no connection info.
        if (scriptFactory.CurrentlyActiveWndConnectionInfo != null)
        {
            return this.OpenBlankQueryWindow(scriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo);
        }
        return this.OpenBlankQueryWindow(null);
    }

    public Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame CurrentElementFrame
    {
        get
        {
            if (ServiceLocator.MonitorSelection == null)
            {
                return null;
            }
            object obj;
            // Reads the current element value from the selection monitor for the element ID given
            // by the table; anything that is not a window frame gives null.
            ServiceLocator.MonitorSelection.GetCurrentElementValue((uint)ConstantTable.fi(5), out obj);
            return obj as Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame;
        }
    }

    public Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame SecondaryElementFrame
    {
        get
        {
            if (ServiceLocator.MonitorSelection == null)
            {
                return null;
            }
            object obj;
            // The same lookup with element ID 1.
            ServiceLocator.MonitorSelection.GetCurrentElementValue(1, out obj);
            return obj as Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame;
        }
    }

    public Control FrameControl
    {
        get
        {
            // CurrentElementFrame is read twice here, and each read queries the selection service
            // again.
            if (this.CurrentElementFrame == null)
            {
                return null;
            }
            object obj;
            this.CurrentElementFrame.GetProperty(ConstantTable.fi(188), out obj);
            return obj as Control;
        }
    }

    public Microsoft.VisualStudio.TextManager.Interop.IVsTextView ActiveTextView
    {
        get
        {
            IVsTextView result = null;
            // The frame's control is cast as a code window, and the last active text view is taken
            // from it; otherwise the result is null.
            if ((this.FrameControl as IVsCodeWindow) != null)
            {
                (this.FrameControl as IVsCodeWindow).GetLastActiveView(out result);
            }
            return result;
        }
    }

    public System.Windows.Forms.StatusStrip StatusBar
    {
        get
        {
            // Returns null when there is no FrameControl; otherwise the first StatusStrip
            // directly inside it, or null.
            Control frameControl = this.FrameControl;
            if (frameControl == null)
            {
                return null;
            }
            return Enumerable.FirstOrDefault<StatusStrip>(Enumerable.OfType<System.Windows.Forms.StatusStrip>(frameControl.Controls));
        }
    }

    public EnvDTE.Document QueryEditorWindowFromTextView(IVsTextView ptextView)
    {
        object obj = null;
        if (ptextView != null)
        {
            try
            {
                // Linear scan of open documents: each document's frame control is checked for
                // being a code window, and its last active view is compared by reference with the
                // given view.
                foreach (EnvDTE.Document documentInEnvdter in this.connector.AddInState.Documents)
                {
                    Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame windowFrame
                        = this.GetWindowFrame(documentInEnvdter);
                    if (windowFrame != null)
                    {
                        windowFrame.GetProperty(ConstantTable.fi(188), out obj);
                        if (obj as Microsoft.VisualStudio.TextManager.Interop.IVsCodeWindow != null)
                        {
                            IVsTextView ptextViewDocWin;
                            (obj as Microsoft.VisualStudio.TextManager.Interop.IVsCodeWindow).GetLastActiveView(out ptextViewDocWin);
                            if (ptextView == ptextViewDocWin)
                            {
                                return documentInEnvdter;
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

    public Control WindowFrameEnvdteObject(EnvDTE.Document doc)
    {
        object result = null;
        // Only frames of the concrete WindowFrame class are accepted; any other frame
        // implementation, or no frame, gives null.
        Microsoft.VisualStudio.Platform.WindowManagement.WindowFrame windowFrame
            = this.GetWindowFrame(doc) as Microsoft.VisualStudio.Platform.WindowManagement.WindowFrame;
        if (windowFrame == null)
        {
            return null;
        }
        windowFrame.GetProperty(ConstantTable.fi(188), out result);
        return result as Control;
    }

    public Microsoft.VisualStudio.TextManager.Interop.IVsTextView GetTextView(EnvDTE.Document doc)
    {
        IVsTextView result = null;
        // Used by OnWindowActivated; null when the document's frame control is missing or is not a
        // code window.
        Control control = this.WindowFrameEnvdteObject(doc);
        if (control as IVsCodeWindow != null)
        {
            (control as IVsCodeWindow).GetLastActiveView(out result);
        }
        return result;
    }

    public EnvDTE.Document GetDocument(Control control)
    {
        if (control == null)
        {
            return null;
        }
        try
        {
            // The reverse of WindowFrameEnvdteObject: returns the first open document whose frame
            // property holds this exact control instance. Exceptions are swallowed and give null.
            foreach (EnvDTE.Document documentInEnvdter in this.connector.AddInState.Documents)
            {
                Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame vsWindowFrame
                    = this.GetWindowFrame(documentInEnvdter);
                if (vsWindowFrame != null)
                {
                    object windowOccupierFrame;
                    vsWindowFrame.GetProperty(ConstantTable.fi(188), out windowOccupierFrame);
                    if (windowOccupierFrame == control)
                    {
                        return documentInEnvdter;
                    }
                }
            }
        }
        catch
        {
        }
        return null;
    }

    public Microsoft.VisualStudio.Text.Editor.IWpfTextView GetWpfTextView(Microsoft.VisualStudio.TextManager.Interop.IVsTextView vsTextView)
    {
        // The component model comes from the SQL tools service provider, and its editor adapter
        // factory converts the legacy text view into the WPF editor view.
        Microsoft.VisualStudio.ComponentModelHost.IComponentModel componentModel 
            = Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.ServiceProvider.GetService(
                typeof(Microsoft.VisualStudio.ComponentModelHost.SComponentModel))
            as Microsoft.VisualStudio.ComponentModelHost.IComponentModel;
        return componentModel.GetService<Microsoft.VisualStudio.Editor.IVsEditorAdaptersFactoryService>().GetWpfTextView(vsTextView);
    }
}
