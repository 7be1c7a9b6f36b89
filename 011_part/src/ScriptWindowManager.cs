/*
 * Gives access to the document windows of a Visual Studio based SQL editor shell and to the script
 * editors inside them. It covers enumerating and pinning frames, reading connection details,
 * opening or creating scripts, saving, switching connections and reaching text views. Most members
 * go from a frame to its hosted WinForms control through GetFrameControl or the same frame
 * property. They then either cast that control to SqlScriptEditorControl or find a member on its
 * runtime type by reflection. The active frame is read fresh from the selection service on each
 * access, and the constructor registers OnFrameActivated with the host so activations reach this
 * class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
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

public class ScriptWindowManager
{
    private HostContext host;

    public ScriptWindowManager(HostContext context)
    {
        host = context;
        // Registration happens at construction, so frame activations are forwarded from the moment
        // the manager exists.
        host.y.AddElementHandler(new SelectionEventListener.FrameElementHandler(OnFrameActivated));
    }

    /// <summary>
    /// Hands the frame's text view, which may be null, to host.aa.a and always returns true.
    /// </summary>
    private bool OnFrameActivated(IVsWindowFrame frame)
    {
        IVsTextView vsTextView = host.ab.GetTextView(frame);
        host.aa.a(vsTextView);
        return true;
    }

    /// <summary>
    /// Because this is an iterator, the UI-thread check and the service lookup run only when
    /// enumeration starts, not when the method is called.
    /// </summary>
    public IEnumerable<IVsWindowFrame> EnumerateFrames()
    {
        ThreadHelper.ThrowIfNotOnUIThread(PayloadLoader.LookupPayload(30251));
        IVsUIShell uiShell = host.f<IVsUIShell>(typeof(SVsUIShell));
        if (uiShell == null)
        {
            yield break;
        }

        IEnumWindowFrames windowFrames;
        uiShell.GetDocumentWindowEnum(out windowFrames);
        if (windowFrames == null)
        {
            yield break;
        }

        IVsWindowFrame[] buffer = new IVsWindowFrame[1];
        uint fetched;
        // Frames are fetched one at a time into a reused one-slot buffer, and the loop stops at
        // the first non-zero result or when nothing was fetched.
        while (windowFrames.Next(1, buffer, out fetched) == 0 && fetched == 1)
        {
            yield return buffer[0];
        }
    }

    /// <summary>
    /// The result of GetProperty is ignored, so on failure pvar stays null and
    /// Convert.ToBoolean(null) yields false, the same as an unpinned frame.
    /// </summary>
    public bool IsPinned(IVsWindowFrame frame)
    {
        if (frame == null)
        {
            return false;
        }

        frame.GetProperty(IntTable.fg(190), out var pvar);
        return Convert.ToBoolean(pvar);
    }

    /// <summary>
    /// Returns the raw HRESULT, where 0 means success; unlike IsPinned there is no null check, so a
    /// null frame throws.
    /// </summary>
    public int Pin(IVsWindowFrame frame)
    {
        return frame.SetProperty(IntTable.fg(190), true);
    }

    /// <summary>
    /// Each stage returns null instead of throwing: a null frame, a frame property that is not a
    /// Control, or a runtime type with no public property of the looked-up name.
    /// </summary>
    public UIConnectionInfo GetConnectionInfo(IVsWindowFrame frame)
    {
        if (frame == null)
        {
            return null;
        }

        frame.GetProperty(IntTable.fg(186), out var pvar);
        Control control = pvar as Control;
        if (control == null)
        {
            return null;
        }

        PropertyInfo property = control.GetType().GetProperty(PayloadLoader.LookupPayload(30463));
        if (property == null)
        {
            return null;
        }

        return property.GetValue(control, null) as UIConnectionInfo;
    }

    /// <summary>
    /// Only a SqlScriptEditorControl yields a list; any other hosted control gives null.
    /// </summary>
    public UIConnectionGroupInfo GetConnectionInfoList(IVsWindowFrame frame)
    {
        if (!(GetFrameControl(frame) is SqlScriptEditorControl sqlScriptEditorControl))
        {
            return null;
        }

        return sqlScriptEditorControl.ConnectionInfoList;
    }

    /// <summary>
    /// Yields a connection only when the active editor is bound to a single one. For example, a
    /// ConnectionInfoList with Count 2 returns null, while Count 1 or a null list returns
    /// target.Connection.
    /// </summary>
    public UIConnectionInfo ActiveConnection
    {
        get
        {
            Control activeTarget = FrameControl;
            if (activeTarget == null)
            {
                return null;
            }

            if (activeTarget is SqlScriptEditorControl target)
            {
                if (target.ConnectionInfoList != null && target.ConnectionInfoList.Count > 1)
                {
                    return null;
                }

                return target.Connection;
            }

            // For editors other than SqlScriptEditorControl, the first property found by
            // reflection is required, and the second is only used to detect several connections.
            PropertyInfo property = activeTarget.GetType().GetProperty(PayloadLoader.LookupPayload(30442));
            if (property == null)
            {
                return null;
            }

            PropertyInfo property2 = activeTarget.GetType().GetProperty(PayloadLoader.LookupPayload(30229));
            // The pattern matches only a List<UIConnectionInfo> holding two or more items; a value
            // of any other type does not block the result.
            if (property2 != null && property2.GetValue(activeTarget, null) is List<UIConnectionInfo> { Count: > 1 })
            {
                return null;
            }

            return property.GetValue(activeTarget, null) as UIConnectionInfo;
        }
    }

    public UIConnectionGroupInfo ActiveConnectionList
    {
        get
        {
            if (!(FrameControl is SqlScriptEditorControl sqlScriptEditorControl))
            {
                return null;
            }

            return sqlScriptEditorControl.ConnectionInfoList;
        }
    }

    public IVsWindowFrame FindOpenDocument(string path)
    {
        IVsWindowFrame windowFrame;
        if (VsShellUtilities.IsDocumentOpen(ServiceCache.ServiceProvider, path, Guid.Empty, out IVsUIHierarchy _, out var _, out windowFrame))
        {
            return windowFrame;
        }

        return null;
    }

    /// <summary>
    /// Maps an editor back to its frame through the file name reported by its document data, so it
    /// finds the frame only while that file is open.
    /// </summary>
    public IVsWindowFrame FindFrameForControl(Control control)
    {
        if (control is SqlScriptEditorControl sqlScriptEditorControl && sqlScriptEditorControl.DocData is IPersistFileFormat persistFileFormat)
        {
            persistFileFormat.GetCurFile(out string ppszFilename, out uint _);
            return FindOpenDocument(ppszFilename);
        }

        return null;
    }

    /// <summary>
    /// Reuses and shows a frame that already has the path open; otherwise it opens the file through
    /// the shared script factory.
    /// </summary>
    public IVsWindowFrame OpenScript(string path, UIConnectionInfo connectionInfo, bool openAsDocument)
    {
        IVsWindowFrame vsWindowFrame = FindOpenDocument(path);
        if (vsWindowFrame != null)
        {
            vsWindowFrame.Show();
            return vsWindowFrame;
        }

        IScriptFactory scriptFactory = ServiceLocator.ScriptFactory;
        if (scriptFactory == null)
        {
            return null;
        }

        OpenFileModeEnum openFileMode = scriptFactory.OpenFileMode;
        // OpenFileMode on the shared factory is changed only inside this try, and the finally
        // block restores the saved value even if opening throws.
        try
        {
            if (openAsDocument)
            {
                scriptFactory.OpenFileMode = (OpenFileModeEnum)1;
                VsShellUtilities.OpenDocument(host.r, path, VSConstants.LOGVIEWID_Primary, out IVsUIHierarchy _, out uint _, out vsWindowFrame);
                // ApplyConnection returns at once when connectionInfo is null, so opening as a
                // document without a connection leaves the editor unconnected.
                ApplyConnection(vsWindowFrame, connectionInfo);
            }
            else
            {
                // With a connection supplied, the factory's existing mode is kept and the
                // connection is passed to CreateNewScript.
                if (connectionInfo == null)
                {
                    scriptFactory.OpenFileMode = (OpenFileModeEnum)1;
                }

                object scriptEditor = scriptFactory.CreateNewScript(path, connectionInfo, null);
                // Can return null if the new editor is not a SqlScriptEditorControl or its file
                // cannot be matched to an open frame.
                vsWindowFrame = FindFrameForControl(scriptEditor as Control);
            }
        }
        finally
        {
            scriptFactory.OpenFileMode = openFileMode;
        }

        return vsWindowFrame;
    }

    public bool SaveFrame(IVsWindowFrame frame)
    {
        return SaveDocument(frame, true);
    }

    /// <summary>
    /// Requires the UI thread, and returns false whenever a frame property cannot be read or the
    /// document data is not IVsPersistDocData2.
    /// </summary>
    public bool SaveDocument(IVsWindowFrame frame, bool save)
    {
        ThreadHelper.ThrowIfNotOnUIThread(PayloadLoader.LookupPayload(30216));
        if (frame == null)
        {
            return false;
        }

        if (frame.GetProperty(IntTable.fg(191), out var pvar) != 0)
        {
            return false;
        }

        int num = (int)pvar;
        if (frame.GetProperty(IntTable.fg(192), out var pvar2) != 0)
        {
            return false;
        }

        if (!(pvar2 is IVsPersistDocData2 vsPersistDocData))
        {
            return false;
        }

        string pbstrMkDocumentNew;
        int pfSaveCanceled;
        int errorCode = vsPersistDocData.SaveDocData((VSSAVEFLAGS)IntTable.fg(5), out pbstrMkDocumentNew, out pfSaveCanceled);
        // The document is marked clean only when the save succeeded and was not cancelled.
        if (ErrorHandler.Succeeded(errorCode) && pfSaveCanceled == 0)
        {
            vsPersistDocData.SetDocDataDirty(0);
        }
        // The result reflects only the HRESULT, so a save the user cancelled still returns true.
        return ErrorHandler.Succeeded(errorCode);
    }

    /// <summary>
    /// Targets whichever frame is active at call time; with no active frame this does nothing.
    /// </summary>
    public void ChangeConnection(UIConnectionInfo connectionInfo)
    {
        ApplyConnection(ActiveFrame, connectionInfo);
    }

    /// <summary>
    /// Only frames hosting a SqlScriptEditorControl are affected, and null arguments make this a
    /// no-op.
    /// </summary>
    public void ApplyConnection(IVsWindowFrame frame, UIConnectionInfo connectionInfo)
    {
        if (connectionInfo == null || frame == null)
        {
            return;
        }

        if (!(GetFrameControl(frame) is SqlScriptEditorControl sqlScriptEditorControl))
        {
            return;
        }

        Cursor.Current = Cursors.WaitCursor;
        // Steps run in a fixed order: a reflected method on the control, then opening the new
        // connection, then SetConnection, then a second reflected method. The control therefore
        // always receives an already open connection.
        SqlConnection connection = ConnectionFactory.c(connectionInfo);

        ((object)sqlScriptEditorControl).GetType().GetMethod(PayloadLoader.LookupPayload(30264), (BindingFlags)IntTable.fg(24)).Invoke(sqlScriptEditorControl, null);

        // If Open throws, the remaining steps do not run, including the cursor reset.
        connection.Open();
        sqlScriptEditorControl.SetConnection(connectionInfo, connection);

        ((object)sqlScriptEditorControl).GetType().GetMethod(PayloadLoader.LookupPayload(30243), (BindingFlags)IntTable.fg(24)).Invoke(sqlScriptEditorControl, null);

        Cursor.Current = Cursors.Default;
    }

    public IVsWindowFrame GetWindowFrame(IVsTextView textView)
    {
        // Only text views that also implement IVsTextViewEx and report HRESULT 0 give a frame.
        if (textView is IVsTextViewEx vsTextViewEx && vsTextViewEx.GetWindowFrame(out var ppUnk) == 0)
        {
            return ppUnk as IVsWindowFrame;
        }

        return null;
    }

    /// <summary>
    /// The frame comes from ActiveFrame after creation rather than from the returned editor, so the
    /// result is whatever frame the selection service reports as current at that moment.
    /// </summary>
    public IVsWindowFrame CreateBlankScript(UIConnectionInfo connectionInfo)
    {
        if (ServiceLocator.ScriptFactory == null)
        {
            return null;
        }

        IScriptFactory scriptFactory = ServiceLocator.ScriptFactory;
        object scriptEditor = scriptFactory.CreateNewBlankScript(ScriptType.Sql, connectionInfo, null);
        IVsWindowFrame frame = ActiveFrame;
        if (frame == null)
        {
            return null;
        }

        frame.Show();
        return frame;
    }

    public IVsWindowFrame OpenNewScript()
    {
        if (ServiceLocator.ScriptFactory == null)
        {
            return null;
        }

        // A new script inherits the connection of the currently active script window, or none if
        // that window has no connection.
        if (ServiceLocator.ScriptFactory.CurrentlyActiveWndConnectionInfo == null)
        {
            return CreateBlankScript(null);
        }

        return CreateBlankScript(ServiceLocator.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo);
    }

    public IVsWindowFrame ActiveFrame
    {
        get
        {
            if (ServiceLocator.MonitorSelection == null)
            {
                return null;
            }

            // Each read queries the selection monitor again, so consecutive reads can return
            // different frames.
            ServiceLocator.MonitorSelection.GetCurrentElementValue((uint)IntTable.fg(5), out var varValue);
            return varValue as IVsWindowFrame;
        }
    }

    public IVsWindowFrame DocumentFrame
    {
        get
        {
            if (ServiceLocator.MonitorSelection == null)
            {
                return null;
            }

            ServiceLocator.MonitorSelection.GetCurrentElementValue(1u, out var varValue);
            return varValue as IVsWindowFrame;
        }
    }

    /// <summary>
    /// Reads the same frame property as GetFrameControl, but for the active frame.
    /// </summary>
    public Control FrameControl
    {
        get
        {
            if (ActiveFrame == null)
            {
                return null;
            }

            ActiveFrame.GetProperty(IntTable.fg(186), out var pvar);
            return pvar as Control;
        }
    }

    public IVsTextView TextView
    {
        get
        {
            IVsWindowFrame frame = ActiveFrame;
            if (frame == null)
            {
                return null;
            }

            return VsShellUtilities.GetTextView(frame);
        }
    }

    /// <summary>
    /// Searches only the control's direct children, so a StatusStrip nested deeper is not found.
    /// </summary>
    public StatusStrip StatusBar => FrameControl?.Controls.OfType<StatusStrip>().FirstOrDefault();

    public Control GetFrameControl(IVsWindowFrame frame)
    {
        if (frame == null)
        {
            return null;
        }

        frame.GetProperty(IntTable.fg(186), out var pvar);
        return pvar as Control;
    }

    /// <summary>
    /// Unlike TextView, the frame is passed straight through without a null check.
    /// </summary>
    public IVsTextView GetTextView(IVsWindowFrame frame)
    {
        return VsShellUtilities.GetTextView(frame);
    }

    public IWpfTextView GetWpfTextView2(IVsTextView textView)
    {
        if (textView == null)
        {
            return null;
        }

        // Converts the legacy IVsTextView to its WPF view through the editor adapters service
        // obtained from the MEF component model.
        return
        ((IComponentModel)ServiceCache.ServiceProvider.GetService(typeof(SComponentModel))).GetService<IVsEditorAdaptersFactoryService>().GetWpfTextView(textView);
    }

    /// <summary>
    /// Returns null when the frame is null or has no text view, and otherwise defers to
    /// GetWpfTextView2.
    /// </summary>
    public IWpfTextView GetWpfTextViewForFrame(IVsWindowFrame frame)
    {
        if (frame == null)
        {
            return null;
        }

        IVsTextView textView = VsShellUtilities.GetTextView(frame);
        if (textView == null)
        {
            return null;
        }

        return GetWpfTextView2(textView);
    }
}
