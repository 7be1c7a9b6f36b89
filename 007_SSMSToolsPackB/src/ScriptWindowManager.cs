using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.ComponentModelHost;
using Microsoft.VisualStudio.Editor;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.TextManager.Interop;
using System;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;

public class ScriptWindowManager
{
    /// <summary>
    /// The main window of the environment.
    /// </summary>
    private static Window mainWindow;

    /// <summary>
    /// Sets up document change events.
    /// </summary>
    private DocumentEventSink documentEventSink;

    /// <summary>
    /// Sets up window change events.
    /// </summary>
    private WindowEventSink windowEventSink;

    private VsAddIn2 addIn;


    public ScriptWindowManager(VsAddIn2 package)
    {
        this.addIn = package;

        // Setup the document and window event handling.
        this.documentEventSink = new DocumentEventSink();
        this.windowEventSink = new WindowEventSink();

        // Remember the main window.
        mainWindow = addIn.AddInGlobals.MainWindow;

        // Listen for window activation.
        this.AdviseWindowEvents(null, null, new WindowEventSink.WindowEventHandler(this.OnWindowActivated));
    }

    private void OnWindowActivated(Window gotFocus, Window lostFocus)
    {
        // Every toolbar button is updated on each activation, including windows without a document
        // such as tool windows.
        bool hasDocument = gotFocus.Document != null;

        // The database and execute buttons stay enabled, all others follow the document.
        for (int i = 1; i <= this.addIn.CommandBridge.Toolbar.Controls.Count; i++)
        {
            CommandBarControl cmdButton = this.addIn.CommandBridge.Toolbar.Controls[i];
            // The match uses the exact caption, including the ampersand access-key marker. A
            // renamed caption falls into the document-dependent branch.
            if (cmdButton.Caption == "S&elect Databases" || cmdButton.Caption == "E&xecute")
                cmdButton.Enabled = true;
            else
                cmdButton.Enabled = hasDocument;
        }

        // Notify the window controller of the text view of the new document.
        if (hasDocument)
        {
            // The text view may be null when the document's control is not a code window, and it
            // is passed on as is.
            IVsTextView textView = this.GetDocumentTextView(gotFocus.Document);
            this.addIn.WindowController.OnTextViewActivated(textView);
        }
    }

    /// <summary>
    /// Register the window event callbacks.
    /// </summary>
    public void AdviseWindowEvents(WindowEventSink.WindowEventCallback firstCallback, WindowEventSink.WindowEventCallback secondCallback, WindowEventSink.WindowEventHandler handler)
    {
        // Passing a null window subscribes to events from all windows, not one in particular.
        WindowEvents windowEvents = (WindowEvents)this.addIn.AddInGlobals.Events.get_WindowEvents((Window)null);
        this.windowEventSink.Advise(windowEvents, firstCallback, secondCallback, handler);
    }

    public void AdviseDocumentEvents(DocumentEventSink.DocumentEventHandler handler, DocumentEventSink.DocumentEventCallback firstCallback, DocumentEventSink.DocumentEventCallback secondCallback, DocumentEventSink.DocumentEventCallback thirdCallback)
    {
        // Passing a null document subscribes to events from all documents.
        DocumentEvents documentEvents = (DocumentEvents)this.addIn.AddInGlobals.Events.get_DocumentEvents((Document)null);
        this.documentEventSink.Advise(documentEvents, handler, firstCallback, secondCallback, thirdCallback);
    }

    public static Window MainWindow { get { return mainWindow; } }

    public Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame GetWindowFrame(Window window)
    {
        return this.GetDocumentFrame(window.Document);
    }

    /// <summary>
    /// Get the IVsWindowFrame for the passed in Document object.
    /// </summary>
    public Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame GetDocumentFrame(Document document)
    {
        Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame frame = null;

        try
        {
            // A null document gives a null frame without logging anything. The catch below logs
            // all other failures and returns whatever frame was set before the throw, usually
            // null.
            if (document == null)
                return null;

            // The frame is found by the full file path, which is built from the directory and the
            // file name.
            string text2 = Path.Combine(document.Path, document.Name);
            Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy hierarchy;
            uint num;
            Microsoft.VisualStudio.Shell.VsShellUtilities.IsDocumentOpen(Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.ServiceProvider, text2, Microsoft.VisualStudio.VSConstants.LOGVIEWID_Primary, out hierarchy, out num, out frame);
        }
        catch (Exception ex)
        {
            TraceLog.LogException(EmbeddedResourceLoader.GetDataValue(7846), ex.Message, ex);
        }
        return frame;
    }

    /// <summary>
    /// Read the frame flag of the passed in window.
    /// </summary>
    /// <param name="window">The window to check.</param>
    public bool IsWindowFlagSet(Window window )
    {
        object obj = null;
        // GetWindowFrame returns null for a window without a document or with no open frame; such
        // a window has no flag, and SetWindowFlag reports a failure for it.
        this.GetWindowFrame(window)?.GetProperty(-4001, out obj);
        // Convert.ToBoolean returns false when the property is null.
        return Convert.ToBoolean(obj);
    }

    /// <summary>
    /// Set the frame flag for the passed in window.
    /// </summary>
    /// <param name="window">The window to edit.</param>
    public int SetWindowFlag(Window window)
    {
        return this.GetWindowFrame(window)?.SetProperty(-4001, (object) true) ?? Microsoft.VisualStudio.VSConstants.E_FAIL;
    }

    /// <summary>
    /// Return the UIConnectionInfo for the passed in window frame.
    /// </summary>
    /// <param name="w">The window frame to read.</param>
    public Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo GetConnectionInfo(Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame w)
    {
        if (w == null)
            return null;

        object p;
        int num = w.GetProperty(-4000, out p);

        Control control = p as Control;

        if (control == null)
            return null;

        // Reflection is used so that any hosted control with a public CurrentConnectionInfo
        // property works, not only SqlScriptEditorControl.
        global::System.Reflection.PropertyInfo property = control.GetType().GetProperty("CurrentConnectionInfo");

        if(property == null)
            return null;

        return property.GetValue(control, null) as Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo;
    }

    public Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo GetConnectionInfoForWindow(Window w)
    {
        return this.GetConnectionInfo(this.GetWindowFrame(w));
    }

    /// <summary>
    /// Attempt to retrieve the connection from the active window.
    /// </summary>
    /// <returns>Returns the active connection.</returns>
    public Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo ActiveConnectionInfo
    {
        get
        {
            Control activeView = this.FrameControl;

            if (activeView == null)
                return null;

            if (activeView is SqlScriptEditorControl)
            {
                // Determine if there are multiple connections.
                SqlScriptEditorControl control = (SqlScriptEditorControl)activeView;

                // With more than one connection in the list there is no single active connection,
                // so null is returned instead of picking one.
                if ((control.ConnectionInfoList != null) && (control.ConnectionInfoList.Count > 1))
                {
                    return null;
                }

                return control.Connection;
            }

            // Other editor controls are read through reflection. They need a public "Connection"
            // property, otherwise the result is null.
            global::System.Reflection.PropertyInfo property = activeView.GetType().GetProperty("Connection");

            if (property == null)
                return null;

            global::System.Reflection.PropertyInfo property2 = activeView.GetType().GetProperty("ConnectionInfoList");

            // The same multi-connection rule applies. The list must be a List of UIConnectionInfo
            // for the count check to take effect. Any other type is skipped and the single
            // connection is returned.
            if (property2 != null)
            {
                System.Collections.Generic.List<Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo> list = property2.GetValue(activeView, null) as System.Collections.Generic.List<Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo>;

                if(list != null && list.Count > 1)
                    return null;
            }

            return property.GetValue(activeView, null) as Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo;
        }
    }

    public Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionGroupInfo ConnectionGroupInfo
    {
        get
        {
            SqlScriptEditorControl sqlScriptEditorControl = this.FrameControl as SqlScriptEditorControl;

            if (sqlScriptEditorControl == null)
                return null;

            return sqlScriptEditorControl.ConnectionInfoList;
        }
    }

    /// <summary>
    /// Set the connection for the active editor control.
    /// </summary>
    public void ApplyConnection(Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo connectionInfo)
    {
        this.ConnectEditor(this.FrameControl as SqlScriptEditorControl , connectionInfo);
    }

    public void ConnectEditor(SqlScriptEditorControl sqlScriptEditorControl, Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo connectionInfo)
    {
        SqlScriptEditorControl sqlScriptEditor = sqlScriptEditorControl;

        if (connectionInfo == null || sqlScriptEditor == null)
            return;

        SqlConnection connection = SqlHelper.CreateConnectionFromInfo(connectionInfo);
        // The cast value 36 is BindingFlags.Instance (4) plus BindingFlags.NonPublic (32), so only
        // non-public instance methods are found. If the method is missing, GetMethod returns null
        // and Invoke throws before the new connection is set.
        object value = sqlScriptEditor.GetType().GetMethod("ResetConnectionInfo", (global::System.Reflection.BindingFlags)36).Invoke(sqlScriptEditor, null);
        // The reset must run before SetConnection, and the combo box is filled after it, so the
        // editor never shows the old connection state next to the new one.
        sqlScriptEditor.SetConnection(connectionInfo, connection);
        sqlScriptEditor.GetType().GetMethod("PopulateTreeViewComboBox_UserConnected", (global::System.Reflection.BindingFlags)36).Invoke(sqlScriptEditor, null);
        // The connection is opened only after the editor holds it. If Open throws, the editor
        // already carries this connection.
        connection.Open();
    }

    /// <summary>
    /// Open's a new or existing query window.
    /// </summary>
    /// <param name="fileName">The name of the file to open.</param>
    /// <param name="connectionInfo">The connection for a new script.</param>
    public Window OpenScript(string fileName, Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo connectionInfo)
    {
        Window result = null;

        // First attempt to use and existing open window.
        foreach (Document document in this.addIn.AddInGlobals.Documents)
        {
            // The match is an exact, case-sensitive string comparison against FullName. A path
            // that differs only in case or form opens a second window.
            if (document.FullName == fileName)
            {
                // An already open document is brought to the front and returned, and
                // connectionInfo is ignored.
                document.ActiveWindow.Activate();
                result = document.ActiveWindow;
                return result;
            }
        }

        // Create a new document.
        IScriptFactory scriptFactory = VsServices.ScriptFactory;

        if (scriptFactory == null)
            return null;

        // The factory's open mode is shared state. It is saved here and restored in the finally
        // block so a failed CreateNewScript cannot leave it changed for later callers.
        OpenFileModeEnum previousOpenFileMode = scriptFactory.OpenFileMode;

        // Without a connection, existing files open in a new container. With a connection, the
        // factory's current mode is kept as is.
        if (connectionInfo == null)
            scriptFactory.OpenFileMode = OpenFileModeEnum.ExistingFilesOpenNewContainer;

        try
        {
            scriptFactory.CreateNewScript(fileName, connectionInfo, null);
        }
        catch
        {
            // Rethrowing keeps the original stack trace, and the finally block still restores the
            // mode.
            throw;
        }
        finally
        {
            scriptFactory.OpenFileMode = previousOpenFileMode;
        }

        // CreateNewScript does not return the window, so the new script is taken to be the
        // document that is active afterwards.
        if (this.addIn.AddInGlobals.ActiveDocument != null)
        {
            Window activeWindow = this.addIn.AddInGlobals.ActiveDocument.ActiveWindow;

            if(activeWindow != null)
                activeWindow.Activate();

            return activeWindow;
        }

        return null;
    }

    public Window CreateBlankScript(Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo connectionInfo)
    {
        IScriptFactory scriptFactory = VsServices.ScriptFactory;

        if(scriptFactory == null)
            return null;

        // CreateNewBlankScript's return value is not used. The window is taken from the active
        // document instead.
        object obj = scriptFactory.CreateNewBlankScript(ScriptType.Query, connectionInfo, null);

        if (this.addIn.AddInGlobals.ActiveDocument == null)
            return null;

        Window activeWindow = this.addIn.AddInGlobals.ActiveDocument.ActiveWindow;

        if (activeWindow != null)
            activeWindow.Activate();

        return activeWindow;
    }

    /// <summary>
    /// Create a new Query Editor's with the a copy of the current connection.
    /// </summary>
    public Window CreateScriptForActiveConnection()
    {
        IScriptFactory scriptFactory = VsServices.ScriptFactory;

        if (scriptFactory == null)
            return null;

        // Without an active window connection a blank script is created with no connection.
        if (scriptFactory.CurrentlyActiveWndConnectionInfo == null)
            return this.CreateBlankScript(null);

        return this.CreateBlankScript(scriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo);
    }

    /// <summary>
    /// Get the focused window frame.
    /// </summary>
    public Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame FocusedWindowFrame
    {
        get
        {
            object _params0 = null;

            if (VsServices.VsMonitorSelection == null)
                return null;

            VsServices.VsMonitorSelection.GetCurrentElementValue(2, ref _params0);

            return _params0 as Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame;
        }
    }

    /// <summary>
    /// Get the active window frame.
    /// </summary>
    public Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame ActiveWindowFrame
    {
        get
        {
            object _params0 = null;

            if (VsServices.VsMonitorSelection == null)
                return null;

            VsServices.VsMonitorSelection.GetCurrentElementValue(1, ref _params0);

            return _params0 as Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame;
        }
    }

    /// <summary>
    /// Get the control hosted in the focused window frame.
    /// </summary>
    public Control FrameControl
    {
        get
        {
            Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame windowFrame = this.FocusedWindowFrame;

            if (windowFrame == null)
                return null;

            object obj;
            windowFrame.GetProperty(-4000, out obj);

            return obj as System.Windows.Forms.Control;
        }
    }

    /// <summary>
    /// Return the last active text view of the focused window.
    /// </summary>
    public Microsoft.VisualStudio.TextManager.Interop.IVsTextView FrameTextView
    {
        get
        {
            Control activeView = this.FrameControl;

            Microsoft.VisualStudio.TextManager.Interop.IVsTextView result = null;

            // Only a control that is also a code window has a text view. Any other control gives
            // null.
            if(activeView is Microsoft.VisualStudio.TextManager.Interop.IVsCodeWindow)
                (activeView as Microsoft.VisualStudio.TextManager.Interop.IVsCodeWindow).GetLastActiveView(out result);

            return result;
        }
    }

    /// <summary>
    /// Return the status strip of the focused window's control.
    /// </summary>
    public System.Windows.Forms.StatusStrip StatusBar
    {
        get
        {
            // FrameControl is null when no window frame has focus, and null is then returned.
            // Only direct child controls are searched, and the first status strip is returned.
            return this.FrameControl?.Controls.OfType<System.Windows.Forms.StatusStrip>().FirstOrDefault();
        }
    }

    /// <summary>
    /// Get the Document for the IVsTextview window.
    /// </summary>
    public Document FindDocumentByTextView(Microsoft.VisualStudio.TextManager.Interop.IVsTextView textView)
    {
        Document result = null;

        object obj2 = null;

        if (textView != null)
        {
            try
            {
                // Each document's frame is looked up in turn, so the cost grows with the number of
                // open documents. Any exception ends the search quietly with null or the match
                // already found.
                foreach (Document document in this.addIn.AddInGlobals.Documents)
                {
                    Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame windowFrame = this.GetDocumentFrame(document);

                    if (windowFrame != null)
                    {
                        windowFrame.GetProperty(-4000, out obj2);
                        if (obj2 is Microsoft.VisualStudio.TextManager.Interop.IVsCodeWindow)
                        {
                            Microsoft.VisualStudio.TextManager.Interop.IVsTextView lastActiveView;
                            (obj2 as Microsoft.VisualStudio.TextManager.Interop.IVsCodeWindow).GetLastActiveView(out lastActiveView);

                            // This compares references. The view must be the same COM object that
                            // the code window returns as its last active view.
                            if (textView == lastActiveView)
                            {
                                result = document;
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        return result;
    }

    /// <summary>
    /// Get the control hosted in the window frame of the passed in document.
    /// </summary>
    public Control GetDocumentControl(Document document)
    {
        object @object;

        // Only frames of the concrete WindowFrame type are accepted. Any other frame
        // implementation yields null.
        Microsoft.VisualStudio.Platform.WindowManagement.WindowFrame windowFrame = this.GetDocumentFrame(document) as Microsoft.VisualStudio.Platform.WindowManagement.WindowFrame;

        if (windowFrame == null)
            return null;

        windowFrame.GetProperty(-4000, out @object);

        return @object as System.Windows.Forms.Control;
    }

    /// <summary>
    /// Get the last active text view for the passed in document.
    /// </summary>
    public Microsoft.VisualStudio.TextManager.Interop.IVsTextView GetDocumentTextView(Document document)
    {
        System.Windows.Forms.Control editor = this.GetDocumentControl(document);

        if(editor == null)
            return null;

        Microsoft.VisualStudio.TextManager.Interop.IVsTextView result = null;

        if (editor is Microsoft.VisualStudio.TextManager.Interop.IVsCodeWindow)
            (editor as Microsoft.VisualStudio.TextManager.Interop.IVsCodeWindow).GetLastActiveView(out result);

        return result;
    }

    /// <summary>
    /// Return the document for a passed in editor control.
    /// </summary>
    public Document FindDocumentByControl(System.Windows.Forms.Control control)
    {
        if (control == null)
            return null;

        Document result = null;

        try
        {
            foreach (Document document in this.addIn.AddInGlobals.Documents)
            {
                Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame windowFrame = this.GetDocumentFrame(document);

                if (windowFrame != null)
                {
                    object obj2;
                    windowFrame.GetProperty(-4000, out obj2);
                    // This is a reference comparison, so only the exact hosted control matches,
                    // not a child of it.
                    if (obj2 == control)
                    {
                        result = document;
                        break;
                    }
                }
            }
        }
        catch
        {
        }

        return result;
    }

    /// <summary>
    /// Get the WPF text view for the passed in text view.
    /// </summary>
    public IWpfTextView GetWpfTextView2(IVsTextView textView)
    {
        // The editor adapters service maps the old IVsTextView to its WPF view. This throws if the
        // component model service is unavailable.
        return ((IComponentModel)ServiceCache.ServiceProvider.GetService(typeof( SComponentModel))).GetService<IVsEditorAdaptersFactoryService>().GetWpfTextView(textView);
    }
}
