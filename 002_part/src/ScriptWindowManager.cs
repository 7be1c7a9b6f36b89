/*
 * Finds and opens script editor windows in the host. The constructor stores the main window in a
 * shared static, creates the document and window event routers, and passes setUpMenuItems as the
 * selection-changed callback so that editor context-menu items are enabled or disabled. Lookup
 * members go from a window to its frame, then to the frame's document view control, and then use
 * reflection on that control to read connection details. Opening members first reuse an already
 * open document; otherwise they ask MyDataContext.ScriptFactory to create a script and take
 * whichever document is active afterwards.
 */
using System;

using EnvDTE;
using EnvDTE80;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using System.Reflection;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.VisualStudio.CommandBars;

public class ScriptWindowManager {

    /// <summary>
    /// Static, so it is shared by all instances, and each constructor call overwrites it with the
    /// host's main window; LastScriptWindow returns it.
    /// </summary>
    private static Window previewPaneWindow = null;
    private DocumentEventRouter __documentEvents;
    private WindowEventRouter __windowEvents;
    private HostContext __appContext;
    public ScriptWindowManager(HostContext appContext) {
        __appContext = appContext;
        __documentEvents = new DocumentEventRouter();
        previewPaneWindow = __appContext.m_application.MainWindow;
        __windowEvents = new WindowEventRouter();
        // Only the selection-changed callback is supplied; the closed and activated callbacks are
        // null, so the entry skips them.
        this.SubscribeWindowEvents(null, null, new WindowEventRouter.WindowSelectionChangedHandler(this.setUpMenuItems));
    }
    /// <summary>
    /// obj is the window that gained focus. Command bar controls are indexed from 1, hence the loop
    /// runs from 1 to Count inclusive. The two explore items stay enabled in every window; every
    /// other item is enabled only when the focused window has a Document and is disabled when
    /// Document is null.
    /// </summary>
    private void setUpMenuItems(Window obj, Window lostFocus) {
        var isDoc = obj.Document != null;
        for (int flg = 1; flg <= __appContext.m_commandBars.EditorContextMenu.Controls.Count; flg++) {
            CommandBarControl ctrl = __appContext.m_commandBars.EditorContextMenu.Controls[flg];
            // The ampersand marks the access key, so a caption must match exactly, ampersand
            // included.
            if ((ctrl.Caption == "Explore selected text with &Intellisense" || ctrl.Caption == "Explore &selected text"))
                ctrl.Enabled = true;
            else
                ctrl.Enabled = isDoc;
        }
    }
    public void SubscribeWindowEvents(WindowEventRouter.WindowPredicate cbWindowClosed
    , WindowEventRouter.WindowPredicate cbWindowActivated
    , WindowEventRouter.WindowSelectionChangedHandler cbWindowSelectionChanged) {
        // A null filter subscribes to events from all windows rather than one;
        // SubscribeDocumentEvents does the same for documents.
        WindowEvents windowEvents = __appContext.m_application.Events.WindowEvents[null];
        __windowEvents.wireUpWindowEvents(windowEvents, cbWindowClosed, cbWindowActivated, cbWindowSelectionChanged);
    }
    public void SubscribeDocumentEvents(DocumentEventRouter.DocumentSavingHandler cbDocumentSaved
    , DocumentEventRouter.DocumentPredicate cbDocumentOpenedOrClosed
    , DocumentEventRouter.DocumentPredicate cbDocumentOpened
    , DocumentEventRouter.DocumentPredicate cbDocumentClosed) {
        DocumentEvents docEvents = __appContext.m_application.Events.DocumentEvents[null];
        __documentEvents.wireUpDocumentEvents(docEvents, cbDocumentSaved, cbDocumentOpenedOrClosed, cbDocumentOpened, cbDocumentClosed);
    }
    public static Window LastScriptWindow {
        get { return previewPaneWindow; }
    }
    /// <summary>
    /// Builds the full path from the document's folder and name and asks the shell whether that
    /// path is open in the primary view; the out frame stays null when it is not. Any exception,
    /// including the one from a window without a document, is logged and also yields null.
    /// </summary>
    public IVsWindowFrame FindDocumentFrame(Window w) {
        IVsWindowFrame windowFrame=null;
        try {
            string pathToFileToOpen = System.IO.Path.Combine(w.Document.Path, w.Document.Name);
            uint itemId;
            IVsUIHierarchy uiHiearchy;
            VsShellUtilities.IsDocumentOpen(
                    (System.IServiceProvider)ServiceCache.ServiceProvider,
                    pathToFileToOpen,
                    VSConstants.LOGVIEWID_Primary,
                    out uiHiearchy,
                    out itemId,
                    out windowFrame
                );

        } catch (Exception ex) {
            TraceLogger.LogException("GetWindowFrameInWindow", ex.Message, ex);
        }
        return windowFrame;

    }
    /// <summary>
    /// Returns null at the first step that finds nothing: no open frame, a view that is not a
    /// WinForms control, no public UIConnectionInfo property, or a value of another type. A failing
    /// HRESULT from GetProperty throws instead.
    /// </summary>
    public Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo FindConnectionInfo(Window w) {
        var windowFrame = this.FindDocumentFrame(w);
        if (windowFrame == null)
            return null;
        object pvar;
        ErrorHandler.ThrowOnFailure(windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out pvar));
        var windowControl = pvar as System.Windows.Forms.Control;
        if (windowControl == null)
            return null;
        var p = windowControl.GetType().GetProperty("UIConnectionInfo");
        if (p == null)
            return null;
        var ret = p.GetValue(windowControl, null);
        return ret as Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo;
    }
    /// <summary>
    /// Unlike FindConnectionInfo, this works on the current frame and reads the control's
    /// ServerConnection property, and it keeps the value only if it is a UIConnectionInfo.
    /// </summary>
    public Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo ConnectionInfo {
        get {
            var captureWindow = this.WindowFrameControl;
            if (captureWindow == null)
                return null;
            var p = captureWindow.GetType().GetProperty("ServerConnection");
            if (p == null)
                return null;
            return p.GetValue(captureWindow, null) as Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo;
        }
    }
    /// <summary>
    /// Same reflection path as ConnectionInfo, reading ConnectionGroup instead.
    /// </summary>
    public Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionGroupInfo ConnectionGroupInfo {
        get {
            var captureWindow = this.WindowFrameControl;
            if (captureWindow == null)
                return null;
            var p = captureWindow.GetType().GetProperty("ConnectionGroup");
            if (p == null)
                return null;
            return p.GetValue(captureWindow, null) as Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionGroupInfo;
        }
    }
    ///<summary>
    ///Open SqlQuery with path provided.
    ///</summary>
    public Window FindDocumentWindow(string qpTempFilePath, Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo UIcurInfo) {
        // FullName must equal qpTempFilePath exactly as a string; a match is activated and
        // returned without using the script factory.
        foreach (Document doc in __appContext.m_application.Documents) {
            if (doc.FullName == qpTempFilePath) {
                doc.ActiveWindow.Activate();
                return doc.ActiveWindow;
            }
        }
        IScriptFactory scriptFactory = MyDataContext.ScriptFactory;
        if (scriptFactory == null)
            return null;
        // The factory's open mode is saved and is switched to ReplaceConnection only when a
        // connection is given. The finally block restores it whether or not CreateNewScript
        // throws, and any exception still propagates.
        OpenFileModeEnum ofm = scriptFactory.OpenFileMode;
        if (UIcurInfo != null)
            scriptFactory.OpenFileMode = OpenFileModeEnum.ReplaceConnection;
        try {
            scriptFactory.CreateNewScript(qpTempFilePath, UIcurInfo, null);
        } catch {                
            throw;
        } finally {
            scriptFactory.OpenFileMode = ofm;
        }
        // The new script is taken to be whatever document is active afterwards; when no document
        // is active, null is returned.
        if (__appContext.m_application.ActiveDocument == null)
            return null;
        var window = __appContext.m_application.ActiveDocument.ActiveWindow;
        if (window != null) {
            window.Activate();
        }
        return window;
    }
    ///<summary>
    ///Open a blank SqlQuery with the connection provided.
    ///</summary>
    public Window CreateBlankScriptWindow(Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo UIcurInfo) {
        // As in FindDocumentWindow, the result is the active document's window after the factory
        // opens a blank SQL script.
        var scriptFactory = MyDataContext.ScriptFactory;
        if (scriptFactory == null)
            return null;
        object pvar = scriptFactory.CreateNewBlankScript(ScriptType.Sql, UIcurInfo, null);
        if (__appContext.m_application.ActiveDocument == null)
            return null;
        var window = __appContext.m_application.ActiveDocument.ActiveWindow;
        if (window != null) {
            window.Activate();
        }
        return window;
    }
    public Window GetActiveConnectionWindow() {
        var bC = MyDataContext.ScriptFactory;
        if (bC == null)
            return null;
        // When the active window has no connection info, the blank script opens with a null
        // connection.
        if (bC.CurrentlyActiveWndConnectionInfo == null)
            return this.CreateBlankScriptWindow(null);
        return this.CreateBlankScriptWindow(bC.CurrentlyActiveWndConnectionInfo.UIConnectionInfo);
    }

    public IVsWindowFrame CurrentWindowFrame {
        get {
            object pvar = null;

            if (MyDataContext.ExtensibilityModel == null)
                return null;
            // Keeps the queried element only if it is a window frame; ActiveWindowFrame makes the
            // same call with element id 0 instead of 4.
            MyDataContext.ExtensibilityModel.GetCurrentElementValue(4, out pvar);
            return pvar as IVsWindowFrame;
        }
    }

    public IVsWindowFrame ActiveWindowFrame {
        get {
            object pvar = null;

            if (MyDataContext.ExtensibilityModel == null)
                return null;
            MyDataContext.ExtensibilityModel.GetCurrentElementValue(0, out pvar);
            return pvar as IVsWindowFrame;
        }
    }

    public System.Windows.Forms.Control WindowFrameControl {
        get {
            // The frame's DocView is the control that hosts the document. A failing HRESULT
            // throws, and a view that is not a WinForms control yields null.
            var windowFrame = this.CurrentWindowFrame;
            if (windowFrame == null)
                return null;
            object pvar;
            ErrorHandler.ThrowOnFailure(windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out pvar));
            return pvar as System.Windows.Forms.Control;
        }
    }

    public Microsoft.VisualStudio.TextManager.Interop.IVsTextView TextView {
        get {
            var captureWindow = this.WindowFrameControl;
            var view = default(Microsoft.VisualStudio.TextManager.Interop.IVsTextView);
            // Only a control that implements IVsCodeWindow supplies a last active view; any other
            // control, or no control, leaves view null.
            if (captureWindow is Microsoft.VisualStudio.TextManager.Interop.IVsCodeWindow) {
                (captureWindow as Microsoft.VisualStudio.TextManager.Interop.IVsCodeWindow).GetLastActiveView(out view);
            }
            return view;
        }
    }
    public System.Windows.Forms.StatusBar StatusBar {
        get {
            System.Windows.Forms.Control activeDocumentWindow = this.WindowFrameControl;
            // This expects the status bar at child index 1; with no current window control there
            // is none.
            if (activeDocumentWindow == null)
                return null;
            // Controls[1] throws when the control has fewer than two children, and a child of
            // another type gives null.
            return activeDocumentWindow.Controls[1] as System.Windows.Forms.StatusBar;
        }
    }
}
