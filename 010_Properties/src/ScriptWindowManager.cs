/*
 * Finds, opens, creates and saves SQL script document windows in the Visual Studio shell, and
 * reads or applies the database connection of those windows. The constructor subscribes to the
 * package's event hub so that each frame the hub reports has its text view passed to the package's
 * ChangeObserver. Members for the active window read the document frame from
 * SharedServices.MonitorSelection. Members that take a frame go through its DocView, casting it to
 * SqlScriptEditorControl or reaching its members by reflection. OpenScript changes the script
 * factory's OpenFileMode for one open and restores it in a finally block.
 */
using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.ComponentModelHost;
using Microsoft.VisualStudio.Editor;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.TextManager.Interop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

public class ScriptWindowManager
{
    /// <summary>
    /// Set once in the constructor; supplies the event hub, window manager, change observer,
    /// service provider and GetService used below.
    /// </summary>
    PackageHost package;

    public ScriptWindowManager(PackageHost package)
    {
        this.package = package;
        package.Events.Subscribe(new ShellEventHub.DelegateRegistration(HandlerTextView));
    }

    /// <summary>
    /// Gets the text view through the package's WindowManager rather than this instance's helper,
    /// hands it to RunChecks, and returns true in every case.
    /// </summary>
    bool HandlerTextView(IVsWindowFrame frame)
    {
        IVsTextView view = package.WindowManager.GetTextViewFromFrame(frame);

        package.ChangeObserver.RunChecks(view);

        return true;
    }

    /// <summary>
    /// An iterator, so ThrowIfNotOnUIThread and the service lookups run on the first MoveNext and
    /// not when the method is called; a missing shell service or enumerator gives an empty
    /// sequence.
    /// </summary>
    public IEnumerable<IVsWindowFrame> EnumerateWindowFrames()
    {
        ThreadHelper.ThrowIfNotOnUIThread();

        IVsUIShell uishell = package.GetService<IVsUIShell>(typeof(SVsUIShell));

        if (uishell == null)
            yield break;

        uishell.GetDocumentWindowEnum(out IEnumWindowFrames emumFrames);

        if (emumFrames is null)
            yield break;

        // One-slot buffer reused by every Next call; each frame is yielded before the next fetch
        // overwrites the slot.
        IVsWindowFrame[] frames = new IVsWindowFrame[1];
        uint fetched;

        // Stops as soon as Next returns anything other than S_OK or fetches no frame.
        while ((emumFrames.Next(1, frames, out fetched) == VSConstants.S_OK) && (fetched == 1))
        {
            IVsWindowFrame frame = frames[0];
            yield return frame;
        }
    }

    /// <summary>
    /// Reads the provisional flag that MarkAsScript sets; Convert.ToBoolean maps an unset (null)
    /// value to false.
    /// </summary>
    public bool IsMarkedScript(IVsWindowFrame frame)
    {
        if (frame == null)
            return false;

        frame.GetProperty((int)__VSFPROPID5.VSFPROPID_IsProvisional, out object markValue);
        return Convert.ToBoolean(markValue);
    }

    /// <summary>
    /// Returns the HRESULT from SetProperty so callers can check whether the flag was stored.
    /// </summary>
    public int MarkAsScript(IVsWindowFrame frame)
    {
        return frame.SetProperty((int)__VSFPROPID5.VSFPROPID_IsProvisional, true);
    }

    /// <summary>
    /// Does nothing when there is no active document frame or its view is not a script editor,
    /// because ApplyConnection returns early for both.
    /// </summary>
    public void SetConnectionForActive(UIConnectionInfo conn)
    {
        ApplyConnection(this.CurrentFrame, conn);
    }

    /// <summary>
    /// Order matters here: the control receives the connection info and the new SqlConnection
    /// first, then its status icon is hidden, the cursor is reset, the connection is opened, and
    /// OnConnect runs against the open connection.
    /// </summary>
    public void ApplyConnection(IVsWindowFrame frame, UIConnectionInfo conn)
    {
        if (conn == null)
            return;

        var control = GetFrameControl(frame) as SqlScriptEditorControl;

        if (control == null)
            return;

        Cursor.Current = Cursors.WaitCursor;
        SqlConnection sqlConn = SqlConnectionHelper.CreateDefaultConnection(conn);

        control.SetConnection(conn, sqlConn);

        // HideStatusIcon and OnConnect are non-public instance methods, looked up by name on the
        // control's runtime type.
        MethodInfo hide = control.GetType().GetMethod("HideStatusIcon", BindingFlags.NonPublic | BindingFlags.Instance);
        hide.Invoke(control, null);

        Cursor.Current = Cursors.Default;
        sqlConn.Open();
        MethodInfo methodOnConnect = control.GetType().GetMethod("OnConnect", BindingFlags.NonPublic | BindingFlags.Instance);
        methodOnConnect.Invoke(control, null);
    }

    /// <summary>
    /// A document already open at scriptPath is only shown and returned; uiconn is not applied to
    /// it. Otherwise the shell opens the file and applies uiconn when activate is true, and the
    /// script factory creates the script when it is false. Returns null when no script factory is
    /// available.
    /// </summary>
    public IVsWindowFrame OpenScript(string scriptPath, UIConnectionInfo uiconn, bool activate)
    {
        IVsWindowFrame existingFrame = FindOpenDocument(scriptPath);
        if (existingFrame != null)
        {
            existingFrame.Show();

            return existingFrame;
        }

        IScriptFactory scriptFactory = SharedServices.ScriptFactory;
        if (scriptFactory == null)
            return null;

        OpenFileModeEnum existingMode = scriptFactory.OpenFileMode;

        try
        {
            if (activate)
            {
                // ReadOnly applies only to this shell open; the finally block restores the
                // previous mode even if opening throws.
                scriptFactory.OpenFileMode = OpenFileModeEnum.ReadOnly;

                VsShellUtilities.OpenDocument(package.ServiceProvider, scriptPath, VSConstants.LOGVIEWID_Primary, out IVsUIHierarchy hierarchy, out uint itemId, out existingFrame);
                ApplyConnection(existingFrame, uiconn);
            }
            else
            {
                // With a connection, the factory's current mode is kept. Without one, the script
                // is created in ReadOnly mode.
                if (uiconn == null)
                    scriptFactory.OpenFileMode = OpenFileModeEnum.ReadOnly;

                object newBlankScript = scriptFactory.CreateNewScript(scriptPath, uiconn, null);
                // Resolves the frame through the new control's file path; the result is null if
                // the factory did not return a SqlScriptEditorControl.
                existingFrame = FindFrameForControl(newBlankScript as Control);
            }
        }
        finally
        {
            scriptFactory.OpenFileMode = existingMode;
        }

        return existingFrame;
    }

    public bool SaveFrame(IVsWindowFrame frame)
    {
        return SaveDocument(frame, forcedReadOnly: true);
    }

    /// <summary>
    /// Returns false for a null frame, a failed property read, or doc data that is not
    /// IVsPersistDocData2. Otherwise it returns whether SaveDocData succeeded, so a save the user
    /// cancels still returns true when the HRESULT is a success. Must run on the UI thread.
    /// </summary>
    public bool SaveDocument(IVsWindowFrame frame, bool forcedReadOnly)
    {
        ThreadHelper.ThrowIfNotOnUIThread();

        if (frame == null)
            return false;

        if (frame.GetProperty((int)__VSFPROPID.VSFPROPID_IsNewDocument, out object isNewValue) != VSConstants.S_OK)
            return false;

        // The cast throws if the property value is not a bool.
        _ = (bool)isNewValue;

        if (frame.GetProperty((int)__VSFPROPID.VSFPROPID_DocData, out object docData) != VSConstants.S_OK)
            return false;

        if (!(docData is IVsPersistDocData2 docDataVS))
            return false;

        // The document is marked clean only when the save succeeded and was not cancelled.
        int result1 = docDataVS.SaveDocData(VSSAVEFLAGS.VSSAVE_Save, out _, out int saveCanceled);
        if (ErrorHandler.Succeeded(result1) && saveCanceled == 0)
            docDataVS.SetDocDataDirty(0);
        return ErrorHandler.Succeeded(result1);
    }

    #region window frame searches

    /// <summary>
    /// The frame returned is whatever document frame the selection monitor reports right after
    /// creation, not one found from the created script object. That frame is shown before it is
    /// returned.
    /// </summary>
    public IVsWindowFrame CreateBlankScript(UIConnectionInfo uiconn)
    {
        IScriptFactory scriptFactory = SharedServices.ScriptFactory;

        if (scriptFactory == null)
            return null;

        object newBlankScript = scriptFactory.CreateNewBlankScript(ScriptType.Sql, uiconn, null);
        IVsWindowFrame newFrame = CurrentFrame;

        if (newFrame == null)
            return null;

        newFrame.Show();

        return newFrame;
    }

    /// <summary>
    /// Uses the connection of the window the script factory reports as active; with no such window
    /// the new script has no connection.
    /// </summary>
    public IVsWindowFrame CreateScriptForActiveConnection()
    {
        IScriptFactory scriptFactory = SharedServices.ScriptFactory;

        if (scriptFactory == null)
            return null;

        if (scriptFactory.CurrentlyActiveWndConnectionInfo == null)
            return CreateBlankScript(null);

        UIConnectionInfo uiconn = scriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo;

        return CreateBlankScript(uiconn);
    }

    /// <summary>
    /// SEID_DocumentFrame gives the active document window. Null when the selection monitor is
    /// unavailable or no document frame is selected.
    /// </summary>
    public IVsWindowFrame CurrentFrame
    {
        get
        {
            IVsMonitorSelection monitorSelection = SharedServices.MonitorSelection;
            object pvar = null;

            if (monitorSelection == null)
                return null;

            SharedServices.MonitorSelection.GetCurrentElementValue((uint)VSConstants.VSSELELEMID.SEID_DocumentFrame, out pvar);
            return pvar as IVsWindowFrame;
        }
    }

    /// <summary>
    /// Unlike CurrentFrame, this reads SEID_WindowFrame, the active window frame of any kind, so it
    /// can return a tool window.
    /// </summary>
    public IVsWindowFrame DocumentFrame
    {
        get
        {
            IVsMonitorSelection monitorSelection = SharedServices.MonitorSelection;
            object pvar = null;

            if (monitorSelection == null)
                return null;

            SharedServices.MonitorSelection.GetCurrentElementValue((uint)VSConstants.VSSELELEMID.SEID_WindowFrame, out pvar);
            return pvar as IVsWindowFrame;
        }
    }

    /// <summary>
    /// The active frame's DocView as a WinForms Control; null when there is no frame or the view is
    /// not a Control.
    /// </summary>
    public Control FrameControl
    {
        get
        {
            IVsWindowFrame frame = this.CurrentFrame;

            if (frame == null)
                return null;

            this.CurrentFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out object docObject);
            return docObject as Control;
        }
    }

    public IVsTextView FrameTextView
    {
        get
        {
            IVsWindowFrame docFrame = this.CurrentFrame;

            if (docFrame is null)
                return null;

            return VsShellUtilities.GetTextView(docFrame);
        }
    }

    /// <summary>
    /// First StatusStrip among the direct child controls of the active frame's view, or null.
    /// </summary>
    public StatusStrip StatusBar
    {
        get { return this.FrameControl?.Controls.OfType<StatusStrip>().FirstOrDefault(); }
    }

    public Control GetFrameControl(IVsWindowFrame frame)
    {
        if (frame == null)
            return null;

        frame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out object docObject);
        return docObject as Control;
    }

    public IVsTextView GetTextViewFromFrame(IVsWindowFrame fram)
    {
        return VsShellUtilities.GetTextView(fram);
    }

    /// <summary>
    /// Uses ServiceCache.ServiceProvider to reach the component model, whose editor adapters
    /// service maps the legacy IVsTextView to its WPF view.
    /// </summary>
    public IWpfTextView GetWpfTextView2(IVsTextView textView)
    {
        if (textView == null)
            return null;

        IComponentModel componentModel = (IComponentModel)ServiceCache.ServiceProvider.GetService(typeof(SComponentModel));
        return componentModel.GetService<IVsEditorAdaptersFactoryService>().GetWpfTextView(textView);
    }

    public IWpfTextView GetWpfTextViewFromFrame(IVsWindowFrame frame)
    {
        if (frame == null)
            return null;

        IVsTextView textView = VsShellUtilities.GetTextView(frame);

        if (textView == null)
            return null;

        return GetWpfTextView2(textView);
    }

    /// <summary>
    /// Finds a public property named ConnectionInfo by reflection, so any pane type exposing it
    /// works. Null when the property is absent or its value is not a UIConnectionInfo.
    /// </summary>
    public UIConnectionInfo GetConnectionInfo(IVsWindowFrame frame)
    {
        if (frame == null)
            return null;

        frame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out object ppunk);

        Control pane = ppunk as Control;

        if (pane == null)
            return null;

        PropertyInfo prop = pane.GetType().GetProperty("ConnectionInfo");

        if (prop == null)
            return null;

        return prop.GetValue(pane, null) as UIConnectionInfo;
    }

    public UIConnectionGroupInfo GetConnectionInfoList(IVsWindowFrame frame)
    {
        SqlScriptEditorControl docControl = GetFrameControl(frame) as SqlScriptEditorControl;

        if (docControl != null)
        {
            return docControl.ConnectionInfoList;
        }

        return null;
    }

    public UIConnectionGroupInfo ActiveConnectionList
    {
        get
        {
            SqlScriptEditorControl docControl = FrameControl as SqlScriptEditorControl;

            if (docControl != null)
            {
                return docControl.ConnectionInfoList;
            }

            return null;
        }
    }

    /// <summary>
    /// A view holding more than one connection has no single current connection, so null is
    /// returned. Example: a ConnectionInfoList of count 2 gives null, and count 1 gives the
    /// Connection property. For views other than SqlScriptEditorControl the count check applies
    /// only when the list value is a List&lt;UIConnectionInfo&gt;.
    /// </summary>
    public UIConnectionInfo CurrentConnection
    {

        get
        {
            Control docControl = FrameControl;

            if (docControl == null)
                return null;

            if (docControl is SqlScriptEditorControl)
            {
                SqlScriptEditorControl control = docControl as SqlScriptEditorControl;

                if (control.ConnectionInfoList != null && control.ConnectionInfoList.Count > 1)
                {
                    return null;
                }
                else
                {
                    return control.Connection;
                }
            }
            else
            {
                PropertyInfo propConnection = docControl.GetType().GetProperty("Connection");

                if (propConnection == null)
                    return null;

                PropertyInfo propConnectionInfoList = docControl.GetType().GetProperty("ConnectionInfoList");

                if (propConnectionInfoList != null)
                {
                    List<UIConnectionInfo> list = propConnectionInfoList.GetValue(docControl, null) as List<UIConnectionInfo>;

                    if (list != null && list.Count > 1)
                    {
                        return null;
                    }
                }

                return propConnection.GetValue(docControl, null) as UIConnectionInfo;
            }
        }
    }

    /// <summary>
    /// Looks the document up by path; returns its frame when it is open and null otherwise.
    /// </summary>
    public IVsWindowFrame FindOpenDocument(string scriptPath)
    {
        if (VsShellUtilities.IsDocumentOpen(ServiceCache.ServiceProvider, scriptPath, Guid.Empty, out IVsUIHierarchy uiHierarchy, out uint id, out IVsWindowFrame windowFrame))
            return windowFrame;

        return null;
    }

    /// <summary>
    /// Reads the file path from the control's DocData through IPersistFileFormat.GetCurFile and
    /// looks the frame up by that path. Null for other controls or doc data types.
    /// </summary>
    public IVsWindowFrame FindFrameForControl(Control control)
    {
        SqlScriptEditorControl docView = control as SqlScriptEditorControl;

        if (docView != null)
        {
            if (docView.DocData is Microsoft.VisualStudio.Shell.Interop.IPersistFileFormat formatDoc)
            {
                formatDoc.GetCurFile(out string docPath, out _);
                return FindOpenDocument(docPath);
            }
        }

        return null;
    }

    /// <summary>
    /// Only views implementing IVsTextViewEx can report their frame; any other view, or a non-S_OK
    /// result, gives null.
    /// </summary>
    public IVsWindowFrame GetFrameFromTextView(IVsTextView textView)
    {
        if (textView is IVsTextViewEx textViewEx && textViewEx.GetWindowFrame(out object frame) == VSConstants.S_OK)
            return frame as IVsWindowFrame;

        return null;
    }

    #endregion


}
