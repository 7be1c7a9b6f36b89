/*
 * Wraps the Visual Studio / SQL Server Management Studio shell so callers can find the window
 * frame, editor control, text view and connection behind a document or the active window, and can
 * open or create query windows. The constructor stores the host, records the main window in a
 * static field and hooks window activation to HandleWindowActivation, which toggles command bar
 * items and forwards the new text view to the host's event service. Most document lookups go from
 * document to frame through GetWindowFrame, then read the frame's DocView property to get a
 * WinForms control. That control is then cast to SqlScriptEditorControl or IVsCodeWindow, or
 * probed by reflection for "Connection" and "ConnectionInfoList" properties. Lookups on the active
 * window start instead from the shell selection monitor's current document frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class SqlEditorWindowHelper
{
    /// <summary>
    /// Static, so it is shared by every instance; each construction overwrites it with the main
    /// window, and nothing else in this class assigns it.
    /// </summary>
    private static EnvDTE.Window _lastActiveWindow;
    /// <summary>
    /// Receives the hookups made by SubscribeDocumentEvents; it must exist before that method is
    /// called.
    /// </summary>
    private DocumentEventHandler DocFrameMonitor;
    /// <summary>
    /// Receives the hookups made by SubscribeWindowEvents, including the one made from the
    /// constructor.
    /// </summary>
    private WindowEventHandler WndFrameMonitor;
    /// <summary>
    /// Host giving access to the DTE application object, the command bar service and the
    /// active-events service used throughout the class.
    /// </summary>
    private AddInHost uiOptions;
    /// <summary>
    /// The order of steps matters: uiOptions must be set before MainWindow is read, and both
    /// monitors must exist before SubscribeWindowEvents is called, because that call uses uiOptions
    /// and WndFrameMonitor.
    /// </summary>
    public SqlEditorWindowHelper(AddInHost _uiOptions)
    {
        uiOptions = _uiOptions;
        _lastActiveWindow = uiOptions.app.MainWindow;
        //register the document / window monitoring
        DocFrameMonitor = new DocumentEventHandler();
        WndFrameMonitor = new WindowEventHandler();
        // Only the sink is supplied; both callback slots are passed as null.
        SubscribeWindowEvents(null, null, new WindowEventHandler.WindowEventSink(this.HandleWindowActivation));
    }

    /// <summary>
    /// A window counts as valid only when it has a Document. For example, activating a tool window
    /// with no document disables every command bar control except Page Setup and Close, and skips
    /// the text view notification.
    /// </summary>
    private void HandleWindowActivation(EnvDTE.Window NewWindow, EnvDTE.Window OldWindow)
    {
        bool isValidWindow = NewWindow.Document != null;
        foreach (Microsoft.VisualStudio.CommandBars.CommandBarControl barControl in uiOptions.cmdUiService.CommandBar.Controls)
        {
            // The match is an exact string comparison that includes the ampersand accelerator
            // marker, so a caption without the ampersand would fall through to the general rule
            // below.
            if (barControl.Caption == "Page &Setup...")
            {//enable this
                barControl.Enabled = true;
                continue;
            }
            if (barControl.Caption == "&Close")
            {//enable this
                barControl.Enabled = true;
                continue;
            }
            //the rest
            barControl.Enabled = isValidWindow;
        }
        // 
        if (isValidWindow)
        {
            // The result can be null when the document's view is not a code window, and that null
            // is passed on to OnTextViewChanged.
            Microsoft.VisualStudio.TextManager.Interop.IVsTextView textView = GetTextViewForDocument(NewWindow.Document);
            //call it
            uiOptions.actEvtsService.OnTextViewChanged(textView);
        }
    }

    #region "Public Methods"
    /// <summary>
    /// The null argument is the DTE window filter; with no filter, activation events are raised for
    /// every window, not for one window only.
    /// </summary>
    public void SubscribeWindowEvents(WindowEventHandler.WindowEventCallback OldWndHandler, WindowEventHandler.WindowEventCallback OldWndHandler1, WindowEventHandler.WindowEventSink NewWndHandler)
    {
        // The events object is handed to the monitor, which does the actual wiring of the three
        // handlers.
        EnvDTE.WindowEvents events = uiOptions.app.Events.WindowEvents[null];//we are putting to no window
        //
        WndFrameMonitor.HookWindowActivated(events, OldWndHandler, OldWndHandler1, NewWndHandler);
    }

    /// <summary>
    /// All four handlers are forwarded unchanged to the document monitor, with the same null
    /// filter, so events cover every document.
    /// </summary>
    public void SubscribeDocumentEvents(DocumentEventHandler.DocumentEventSink OldDocHandler, DocumentEventHandler.DocumentEventCallback OldDocHandler2, DocumentEventHandler.DocumentEventCallback OldDocHandler3, DocumentEventHandler.DocumentEventCallback NewDocHandler)
    {
        EnvDTE.DocumentEvents events = uiOptions.app.Events.DocumentEvents[null];//we are putting to no window
        //
        DocFrameMonitor.HookDocEvents(events, OldDocHandler, OldDocHandler2, OldDocHandler3, NewDocHandler);
    }

    /// <summary>
    /// Returns the window captured at construction time.
    /// </summary>
    public static EnvDTE.Window LastActiveWindow
    {
        get { return _lastActiveWindow; }
    }
    #endregion
    /// <summary>
    /// Goes through window.Document, so a window with no document yields a null frame from
    /// GetWindowFrame.
    /// </summary>
    public Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame GetWindowFrameForWindow(EnvDTE.Window window)
    {
        return GetWindowFrame(window.Document);
    }

    /// <summary>
    /// Rebuilds the full path and asks the shell whether that file is open in its primary view;
    /// only then is the frame filled in. A null document, a file that is not open, or any exception
    /// all give null, and exceptions are logged rather than rethrown.
    /// </summary>
    public Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame GetWindowFrame(EnvDTE.Document doc)
    {
        string filePath;
        uint itemID;
        Microsoft.VisualStudio.Shell.Interop.IVsUIHierarchy hierarchy;
        Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame windowFrame = null;

        try
        {
            if (doc == null)
                return null;

            //we are good to continue.
            filePath = System.IO.Path.Combine(doc.Path, doc.Name);

            Microsoft.VisualStudio.Shell.VsShellUtilities.IsDocumentOpen((System.IServiceProvider)Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.ServiceProvider
                   , filePath
                   , Microsoft.VisualStudio.VSConstants.LOGVIEWID_Primary
                   , out hierarchy, out itemID, out windowFrame);

        }
        catch (Exception ex) { TraceLogger.LogException("GetWindowFrameFromDoc()", ex.Message, ex); }

        return windowFrame;
    }

    /// <summary>
    /// Reads the frame's IsSpecialFileTab property; Convert.ToBoolean turns a null value into
    /// false.
    /// </summary>
    public bool ActiveConnectionInfo(EnvDTE.Window window)
    {
        object objVal;
        GetWindowFrameForWindow(window).GetProperty((int)Microsoft.VisualStudio.Shell.Interop.__VSFPROPID.VSFPROPID_IsSpecialFileTab, out objVal);
        return Convert.ToBoolean(objVal);
    }
    /// <summary>
    /// Sets the same IsSpecialFileTab property to true and returns the HRESULT from SetProperty,
    /// where 0 means success.
    /// </summary>
    public int ConnectionGroupInfo(EnvDTE.Window window)
    {
        return GetWindowFrameForWindow(window).SetProperty((int)Microsoft.VisualStudio.Shell.Interop.__VSFPROPID.VSFPROPID_IsSpecialFileTab, true);
    }
    /// <summary>
    /// Walks frame, then DocView control, then a public "Connection" property found by reflection,
    /// returning null at the first missing step. If the property exists but holds another type, the
    /// as-cast also yields null.
    /// </summary>
    public Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo GetConnectionInfoFromFrame(Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame winFrame)
    {
        if (winFrame == null)
            return null;

        object objDocView;
        winFrame.GetProperty((int)Microsoft.VisualStudio.Shell.Interop.__VSFPROPID.VSFPROPID_DocView, out objDocView);
        System.Windows.Forms.Control docControl = objDocView as System.Windows.Forms.Control;
        //
        if (docControl == null)
            return null;

        //
        System.Reflection.PropertyInfo propValue = docControl.GetType().GetProperty("Connection");
        //
        if (propValue == null)
            return null;

        //use it
        return propValue.GetValue(docControl,null) as Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo;
    }
    /// <summary>
    /// Chains the window-to-frame and frame-to-connection lookups, so any null along the way comes
    /// back as null.
    /// </summary>
    public Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo CurrentWindowFrame(EnvDTE.Window window)
    {
        return GetConnectionInfoFromFrame(GetWindowFrameForWindow(window));
    }
    /// <summary>
    /// get the connection off of the active window
    /// </summary>
    public Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo ActiveConnection
    {
        // Typed editors are read directly and other controls by reflection. In both cases a
        // ConnectionInfoList holding more than one connection makes the result null. Example: a
        // list of 2 gives null; a list of 1 or 0, or no list, gives the single Connection value.
        get
        {
            System.Windows.Forms.Control oControl = ActiveWindowControl;
            //
            if (oControl == null)
                return null;

            Microsoft.SqlServer.Management.UI.VSIntegration.Editors.SqlScriptEditorControl winFormToConnFrom = oControl as Microsoft.SqlServer.Management.UI.VSIntegration.Editors.SqlScriptEditorControl;
            //
            if (winFormToConnFrom != null)
            {
                if (winFormToConnFrom.ConnectionInfoList != null)
                {
                    //
                    if (winFormToConnFrom.ConnectionInfoList.Count > 1)
                    {
                        return null;
                    }
                }
                return winFormToConnFrom.Connection;
            }
            else
            {
                // Without a public "Connection" property there is nothing to return, so this check
                // comes before the list check.
                System.Reflection.PropertyInfo propValue = oControl.GetType().GetProperty("Connection");
                //
                if (propValue == null)
                    return null;

                // The list limit applies only when the property exists and its value is a
                // List<UIConnectionInfo>; any other type skips the check.
                System.Reflection.PropertyInfo propValueConnectionInfoList = oControl.GetType().GetProperty("ConnectionInfoList");
                //
                if (propValueConnectionInfoList != null)
                {
                    //use it
                    List<Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo> cons = propValueConnectionInfoList.GetValue(oControl,null)
                        as List<Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo>;

                    if (cons != null)
                    {
                        if (cons.Count > 1)
                            return null;
                    }
                }
                //ok
                return propValue.GetValue(oControl,null) as Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo;
            }
        }
    }

    /// <summary>
    /// Returns the whole connection list, but only for a SqlScriptEditorControl; any other active
    /// control gives null.
    /// </summary>
    public Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionGroupInfo ActiveConnectionGroup
    {
        get
        {
            Microsoft.SqlServer.Management.UI.VSIntegration.Editors.SqlScriptEditorControl winFormToConnFrom;
            winFormToConnFrom = ActiveWindowControl as Microsoft.SqlServer.Management.UI.VSIntegration.Editors.SqlScriptEditorControl;
            //
            if (winFormToConnFrom == null)
                return null;
            //
            return winFormToConnFrom.ConnectionInfoList;
        }
    }
    //
    /// <summary>
    /// Sets the current Window Connection
    /// </summary>
    /// <param name="conn"></param>
    public void SetConnection2(Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo conn)
    {
        // A non-editor or missing active control becomes null here, and ApplyConnection then
        // returns without doing anything.
        Microsoft.SqlServer.Management.UI.VSIntegration.Editors.SqlScriptEditorControl winsFrame;
        winsFrame = ActiveWindowControl as Microsoft.SqlServer.Management.UI.VSIntegration.Editors.SqlScriptEditorControl;
        //
        ApplyConnection(winsFrame, conn);
    }
    /// <summary>
    /// The order of steps is: build a SqlConnection from the UI info, create a new text buffer
    /// through a non-public method, open the connection, attach it, then run the non-public
    /// results-tab connect handler. If Open throws, the exception propagates after the buffer was
    /// created and before the connection is attached.
    /// </summary>
    public void ApplyConnection(Microsoft.SqlServer.Management.UI.VSIntegration.Editors.SqlScriptEditorControl winFrame, Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo conn)
    {

        if (conn == null)
            return;

        if (winFrame == null)
            return;

        //create a connection that is based off of the connection UI based info
        System.Data.SqlClient.SqlConnection sqlCon = SqlHelper.CreateConnectionFromInfo(conn);

        //create a script
        winFrame.GetType().GetMethod("CreateNewTextBuffer", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod)
                                .Invoke(winFrame, null);
        // The connection is opened here, before SetConnection receives it.
        sqlCon.Open();
        winFrame.SetConnection(conn, sqlCon);
        winFrame.GetType().GetMethod("OnResultsAddTabConnect", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.InvokeMethod)
                            .Invoke(winFrame, null); 
    }
    //
    /// <summary>
    /// opens a file window with a given connection and file name (full path)
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="connInfo"></param>
    /// <returns></returns>
    public EnvDTE.Window OpenScript(string fileName, Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo connInfo)
    {
        // An already-open document is reused and activated when its FullName equals fileName. This
        // is a case-sensitive, exact string comparison, so "C:\a.sql" and "c:\a.sql" would not
        // match and the file would go through the factory below.
        foreach (EnvDTE.Document doc in uiOptions.app.Documents)
        {
            if (doc.FullName == fileName)
            {
                EnvDTE.Window returnWindow = doc.ActiveWindow;
                doc.ActiveWindow.Activate();
                return returnWindow;
            }
        }

        // The script factory is needed to open a file not already open; without it no window is
        // produced.
        Microsoft.SqlServer.Management.UI.VSIntegration.Editors.IScriptFactory scriptFactory = ShellServices.ScriptFactory;
        if (scriptFactory == null)
            return null;
        //
        Microsoft.SqlServer.Management.UI.VSIntegration.Editors.OpenFileModeEnum openMode = scriptFactory.OpenFileMode;
        // The previous mode is saved so that opening a file with no connection can suppress the
        // connection UI temporarily.
        if (connInfo == null)
            scriptFactory.OpenFileMode = Microsoft.SqlServer.Management.UI.VSIntegration.Editors.OpenFileModeEnum.NoControlUI;

        try
        {
            scriptFactory.CreateNewScript(fileName, connInfo, null);
        }
        finally
        {
            // Runs even if CreateNewScript throws, so the factory's global mode is always
            // restored.
            scriptFactory.OpenFileMode = openMode;
        }

        // The new script is assumed to be the active document afterwards; if no document is
        // active, null is returned.
        if ((uiOptions.app.ActiveDocument as object) == null)
            return null;

        // Reads the window through the active document rather than from CreateNewScript's call,
        // which returns nothing here.
        EnvDTE.Window actWindow = uiOptions.app.ActiveDocument.ActiveWindow;
        //
        if ((actWindow as object) == null)
            return actWindow;

        //set it active
        actWindow.Activate();

        return actWindow;
    }

    /// <summary>
    /// opens a new query window to the specified connection
    /// </summary>
    /// <returns></returns>		
    public EnvDTE.Window CreateBlankScript(Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo connFrom)
    {
        // Without the factory no blank script can be created, so null is returned.
        Microsoft.SqlServer.Management.UI.VSIntegration.Editors.IScriptFactory sqlEditorFactory= ShellServices.ScriptFactory;

        if (sqlEditorFactory == null)
            return null;
        //
        object objScript = sqlEditorFactory.CreateNewBlankScript(
            Microsoft.SqlServer.Management.UI.VSIntegration.Editors.ScriptType.Sql,
            (connFrom),
            null);
        //with the document
        if (uiOptions.app.ActiveDocument as object == null)
            return null;

        //
        EnvDTE.Window winTemp = uiOptions.app.ActiveDocument.ActiveWindow;
        //activate it
        if (winTemp as object != null)
        {
            // The window is activated only when it exists; a null window is returned as is.
            winTemp.Activate();
        }
        return winTemp;
    }
    /// <summary>
    /// opens a new query window on a given connection
    /// </summary>
    /// <returns></returns>		
    public EnvDTE.Window CreateScriptFromActiveWindow()
    {
        // Copies the connection of the currently active query window into a new blank script.
        Microsoft.SqlServer.Management.UI.VSIntegration.Editors.IScriptFactory sqlEditorFactory = ShellServices.ScriptFactory;

        if (sqlEditorFactory == null)
            return null;

        // When the active window has no connection info, the new script is created with a null
        // connection.
        if (sqlEditorFactory.CurrentlyActiveWndConnectionInfo == null)
            return CreateBlankScript(null);

        return CreateBlankScript(sqlEditorFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo);
    }
    /// <summary>
    /// Gets the active document window frame
    /// </summary>
    public Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame ActiveWindowFrame
    {
        get
        {
            // Uses the document frame selection element, so tool windows are ignored and the last
            // active document frame is returned.
            object objWnd = null;
            //
            if (ShellServices.MonitorSelection == null)
                return null;
            // The out value comes back as an object and is cast below; anything that is not an
            // IVsWindowFrame gives null.
            ShellServices.MonitorSelection.GetCurrentElementValue((uint)Microsoft.VisualStudio.VSConstants.VSSELELEMID.SEID_DocumentFrame, out objWnd);
            //
            return objWnd as Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame;
        }
    }
    /// <summary>
    /// Gets the active window frame
    /// </summary>
    public Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame ScriptFactoryHost
    {
        get
        {
            // Differs from ActiveWindowFrame only in asking for the window frame element, which
            // can also be a tool window frame.
            object objWnd = null;
            //
            if (ShellServices.MonitorSelection == null)
                return null;
            ShellServices.MonitorSelection.GetCurrentElementValue((uint)Microsoft.VisualStudio.VSConstants.VSSELELEMID.SEID_WindowFrame, out objWnd);
            //
            return objWnd as Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame;
        }
    }
    /// <summary>
    /// Gets the current window frame view for the active window
    /// </summary>
    public System.Windows.Forms.Control ActiveWindowControl 
    {
        // DocView values that are not WinForms controls, as well as a missing frame, give null.
        get
        {
            Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame oFrame = ActiveWindowFrame;
            //
            if (oFrame == null)
                return null;
            //
            object docControl;
            oFrame.GetProperty((int)Microsoft.VisualStudio.Shell.Interop.__VSFPROPID.VSFPROPID_DocView, out docControl);
            return docControl as System.Windows.Forms.Control;
        }
    }

    public Microsoft.VisualStudio.TextManager.Interop.IVsTextView ActiveTextViewFromFrame
    {
        get
        {
            // Only code windows expose text views; for any other control the result stays null.
            // GetLastActiveView returns the pane that last had focus in a split editor.
            System.Windows.Forms.Control scriptToExec = ActiveWindowControl;
            Microsoft.VisualStudio.TextManager.Interop.IVsTextView objTextView = null;
            //
            if (scriptToExec is Microsoft.VisualStudio.TextManager.Interop.IVsCodeWindow)
                (scriptToExec as Microsoft.VisualStudio.TextManager.Interop.IVsCodeWindow).GetLastActiveView(out objTextView);
            return objTextView;
        }
    }
    public System.Windows.Forms.StatusStrip ActiveWindowStatusFrame
    {
        get
        {
            // Searches only the direct children of the active control, not nested ones, and
            // returns the first StatusStrip or null.
            return this.ActiveWindowControl.Controls.OfType<System.Windows.Forms.StatusStrip>().FirstOrDefault();
        }
    }
    /// <summary>
    /// Gets the active document based on a text view
    /// </summary>
    /// <param name="textView"></param>
    /// <returns></returns>
    public EnvDTE.Document FindDocumentForTextView(Microsoft.VisualStudio.TextManager.Interop.IVsTextView textView)
    {
        // Scans every open document, maps each one to its frame and code window, and compares that
        // window's last active view with the given one by reference. The first match wins; a null
        // view, no match or any exception during the scan all give null.
        EnvDTE.Document returnDoc = default(EnvDTE.Document);
        //
        object objScript = null;
        Microsoft.VisualStudio.TextManager.Interop.IVsTextView objDoc = null;
        //
        if (textView != null)
        {
            try
            {
                // Uses the enumerator directly so that a break can stop the scan at the first
                // match.
                System.Collections.IEnumerator enumDocs = uiOptions.app.Documents.GetEnumerator();
                //
                while (enumDocs.MoveNext())
                {
                    EnvDTE.Document doc = (EnvDTE.Document)enumDocs.Current;

                    Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame sourceFrame = GetWindowFrame(doc);

                    if (sourceFrame != null)
                    {
                        // Frames whose DocView is not a code window are skipped.
                        sourceFrame.GetProperty((int)Microsoft.VisualStudio.Shell.Interop.__VSFPROPID.VSFPROPID_DocView, out objScript);
                        //
                        if (objScript is Microsoft.VisualStudio.TextManager.Interop.IVsCodeWindow)
                        {
                            (objScript as Microsoft.VisualStudio.TextManager.Interop.IVsCodeWindow).GetLastActiveView(out objDoc);
                            //
                            if (textView == objDoc)
                            {
                                returnDoc = doc;
                                break;
                            }
                        }
                    }
                }
            }
            catch { }
        }
        return returnDoc;
    }
    public System.Windows.Forms.Control GetDocumentControl(EnvDTE.Document doc)
    {
        // The frame must be the concrete WindowFrame class; another IVsWindowFrame implementation
        // gives null, unlike the interface-based lookups above.
        Microsoft.VisualStudio.Platform.WindowManagement.WindowFrame sourceFrame = GetWindowFrame(doc) as Microsoft.VisualStudio.Platform.WindowManagement.WindowFrame;
        //
        if (sourceFrame == null)
            return null;
        //
        object outObj;
        sourceFrame.GetProperty((int)Microsoft.VisualStudio.Shell.Interop.__VSFPROPID.VSFPROPID_DocView, out outObj);
        return outObj as System.Windows.Forms.Control;
    }

    public Microsoft.VisualStudio.TextManager.Interop.IVsTextView GetTextViewForDocument(EnvDTE.Document pDoc)
    {
        // Returns the last active view of the document's code window, or null when the document
        // has no frame or its control is not a code window.
        System.Windows.Forms.Control oCtr = GetDocumentControl(pDoc);
        //
        Microsoft.VisualStudio.TextManager.Interop.IVsTextView objTextView = null;
        //
        if (oCtr is Microsoft.VisualStudio.TextManager.Interop.IVsCodeWindow)
            (oCtr as Microsoft.VisualStudio.TextManager.Interop.IVsCodeWindow).GetLastActiveView(out objTextView);
        return objTextView;
    }
    
    /// <summary>
    /// gets the document based on the current active window frame (control reference)
    /// </summary>
    /// <param name="frameControl"></param>
    /// <returns></returns>

    public EnvDTE.Document FindDocumentForControl(System.Windows.Forms.Control frameControl)
    {
        //
        EnvDTE.Document returnDoc = default(EnvDTE.Document);

        //
        if (frameControl == null)
            return null;
        //
        try
        {
            // Same scan as FindDocumentForTextView, but the DocView object itself is compared by
            // reference with the given control; the first match is returned, and any exception
            // leaves the result null.
            System.Collections.IEnumerator enumDocs = uiOptions.app.Documents.GetEnumerator();
            //
            while (enumDocs.MoveNext())
            {
                EnvDTE.Document tempDoc = (EnvDTE.Document)enumDocs.Current;

                Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame sourceFrame = GetWindowFrame(tempDoc);

                if (sourceFrame != null)
                {
                    object objScript;
                    // Every document with an open frame is checked, whatever the type of its view.
                    sourceFrame.GetProperty((int)Microsoft.VisualStudio.Shell.Interop.__VSFPROPID.VSFPROPID_DocView, out objScript);
                    //
                    if (objScript == frameControl)
                    {
                        returnDoc = tempDoc;
                        break;
                    }
                }
            }
        }
        catch { }
        //
        return returnDoc;
    }

    /// <summary>
    /// Gets the editor adapter factory from the component model service and uses it to map a legacy
    /// IVsTextView to its WPF text view.
    /// </summary>
    public Microsoft.VisualStudio.Text.Editor.IWpfTextView GetWpfTextView2(Microsoft.VisualStudio.TextManager.Interop.IVsTextView pTextView)
    {
        //
        Microsoft.VisualStudio.Editor.IVsEditorAdaptersFactoryService editorAdapterSer =
            ((Microsoft.VisualStudio.ComponentModelHost.IComponentModel)Microsoft.SqlServer.Management.UI.VSIntegration.ServiceCache.ServiceProvider
            .GetService(typeof(Microsoft.VisualStudio.ComponentModelHost.SComponentModel)))
            .GetService<Microsoft.VisualStudio.Editor.IVsEditorAdaptersFactoryService>();
        //
        return editorAdapterSer.GetWpfTextView(pTextView);
    }
}
