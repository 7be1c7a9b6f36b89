/*
 * Extends the query editor's tabs and windows. It saves the active window's server and database
 * before a connection change, runs an auto-rename check before a query runs, and after a query
 * writes a "Start:" label to the status bar and renames the tab. It can also open a connection
 * dialog, override a window frame's caption and move a document tab. Every method, constructor and
 * property body runs between an aspect's OnEntry and OnExit calls, and its OnException decides
 * through FlowBehavior whether a failure is swallowed, thrown or rethrown. EdPlusSettings.Instance
 * is the shared state that switches most of this behaviour on or off.
 */
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Platform.WindowManagement;
using Microsoft.VisualStudio.PlatformUI.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.VisualStudio.TextManager.Interop;
using PostSharp.Aspects;
using PostSharp.Extensibility;
using SSMSToolsPackFeatures.EdPlus;
using System;
using System.Configuration;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;

/// <summary>
/// Query-window extension built on Quad, reaching the editor through base.Host. The attribute keeps
/// the type hidden from COM.
/// </summary>
[ComVisible(false)]
public class EdPlusTabExtension : Quad
{
    /// <summary>
    /// A server name and database name pair, captured before a connection change. Both fields start
    /// as empty strings, so they are never null unless a caller assigns null.
    /// </summary>
    private class ConnectionInfo
    {
        public string ServerName;
        public string DatabaseName;

        [PostSharp.Aspects.Internals.DebuggerAspectGeneratedCode]
        static ConnectionInfo()
        {
            // Sets up ConnectionAspects before any instance constructor calls ConstructorAspect.
            ConnectionAspects.Initialize();
        }

        public ConnectionInfo()
        {
            this.ServerName = "";
            this.DatabaseName = "";
            // The target is null and there are no arguments, so the aspect sees only the entry,
            // exit and any exception.
            MethodExecutionArgs obj = new MethodExecutionArgs((object) null, Arguments.Empty);
            ConnectionAspects.ConstructorAspect.OnEntry(obj);
            try
            {
            }
            catch (System.Exception e)
            {
                obj.Exception = e;
                ConnectionAspects.ConstructorAspect.OnException(obj);
                // Continue and Return clear the exception and leave the object with its
                // empty-string defaults. ThrowException throws whatever exception the handler left
                // on obj. Any other value rethrows the original with its stack trace.
                switch (obj.FlowBehavior)
                {
                    case FlowBehavior.Continue:
                    case FlowBehavior.Return:
                        obj.Exception = (System.Exception) null;
                        return;
                    case FlowBehavior.ThrowException:
                        throw obj.Exception;
                    default:
                        throw;
                }
            }
            finally
            {
                // OnExit runs on every path, including the early return and both throws.
                ConnectionAspects.ConstructorAspect.OnExit(obj);
            }
        }
    }

    /// <summary>
    /// Used as the Name key for the start-time label, so UpdateStartTime finds, updates or removes
    /// that one label and never adds a second.
    /// </summary>
    private string statusLabelName;
    private EditorCommandHandler editorCommandHandler;
    private ConnectionInfoProvider connectionInfoProvider;
    private AutoRenameChecker autoRenameChecker;
    private DockTabMover dockTabMover;
    private TabManager tabManager;
    private WindowTracker windowTracker;
    /// <summary>
    /// The server and database of the active query window from the last allowed connection change.
    /// It is null when either setting is off at that moment, when there is no connection, or when
    /// the database name is empty.
    /// </summary>
    private EdPlusTabExtension.ConnectionInfo previousConnection;

    static EdPlusTabExtension()
    {
        // Must run before TypeInitializerAspect is used on the next line.
        AspectInterceptors.Initialize();
        MethodExecutionArgs obj = new MethodExecutionArgs((object)null, PostSharp.Aspects.Arguments.Empty);
        AspectInterceptors.TypeInitializerAspect.OnEntry(obj);
        try
        {
            // Stores a resource string in the shared settings Context under "IsSearchPowerUser".
            // This runs once, before the type's first use.
            EdPlusSettings.Instance.Context["IsSearchPowerUser"] = (object)ResourceStringLoader.GetString(70824);
        }
        catch (Exception ex)
        {
            obj.Exception = ex;
            AspectInterceptors.TypeInitializerAspect.OnException(obj);
            switch (obj.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    obj.Exception = (Exception)null;
                    // If the handler swallows the exception, type initialization completes without
                    // that Context entry being set.
                    return;
                case FlowBehavior.ThrowException:
                    throw obj.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AspectInterceptors.TypeInitializerAspect.OnExit(obj);
        }
    }

    /// <summary>
    /// Returns the shared EdPlusSettings singleton. If an exception is swallowed, null is returned,
    /// so callers must handle null.
    /// </summary>
    public override ApplicationSettingsBase Settings
    {
        get
        {
            ApplicationSettingsBase applicationSettingsBase = (ApplicationSettingsBase)null;
            MethodExecutionArgs obj = new MethodExecutionArgs((object)null, Arguments.Empty);
            AspectInterceptors.SettingsAspect.OnEntry(obj);
            try
            {
                applicationSettingsBase = (ApplicationSettingsBase)EdPlusSettings.Instance;
            }
            catch (Exception ex)
            {
                obj.Exception = ex;
                AspectInterceptors.SettingsAspect.OnException(obj);
                switch (obj.FlowBehavior)
                {
                    case FlowBehavior.Continue:
                    case FlowBehavior.Return:
                        obj.Exception = (Exception)null;
                        break;
                    case FlowBehavior.ThrowException:
                        throw obj.Exception;
                    default:
                        throw;
                }
            }
            finally
            {
                AspectInterceptors.SettingsAspect.OnExit(obj);
            }
            return applicationSettingsBase;
        }
    }

    /// <summary>
    /// Delegates to Host.ViewFilter. It yields false only when the filter says so or when the
    /// aspect swallows an exception.
    /// </summary>
    private bool IsEditorView(IVsTextView view)
    {
        MethodExecutionArgs meea = new MethodExecutionArgs((object) null, Arguments.Create<IVsTextView>(view));
        AspectInterceptors.IsEditorViewAspect.OnEntry(meea);
        try
        {
            return base.Host.ViewFilter.IsEditorView(view);
        }
        catch (Exception ex)
        {
            meea.Exception = ex;
            AspectInterceptors.IsEditorViewAspect.OnException(meea);
            switch (meea.FlowBehavior) {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    meea.Exception = (Exception)null;
                    break;

                case FlowBehavior.ThrowException:
                    throw meea.Exception;

                default:
                    throw;
            }
        }
        finally
        {
            AspectInterceptors.IsEditorViewAspect.OnExit(meea);
        }

        return false;
    }

    /// <summary>
    /// Same pattern as IsEditorView: true only when Host.ViewFilter reports a query view, and false
    /// when an exception is swallowed.
    /// </summary>
    private bool IsQueryView(IVsTextView view)
    {
        MethodExecutionArgs meea = new MethodExecutionArgs((object) null, Arguments.Create<IVsTextView>(view));
        AspectInterceptors.IsQueryViewAspect.OnEntry(meea);
        try
        {
            return base.Host.ViewFilter.IsQueryView(view);
        }
        catch (Exception ex)
        {
            meea.Exception = ex;
            AspectInterceptors.IsQueryViewAspect.OnException(meea);
            switch (meea.FlowBehavior) {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    meea.Exception = (Exception)null;
                    break;

                case FlowBehavior.ThrowException:
                    throw meea.Exception;

                default:
                    throw;
            }
        }
        finally
        {
            AspectInterceptors.IsQueryViewAspect.OnExit(meea);
        }

        return false;
    }

    /// <summary>
    /// Has the shape of an EnvDTE command BeforeExecute handler (command guid, id, custom in/out
    /// and cancel flag). Here it only records the current connection and leaves cancelDefault
    /// alone.
    /// </summary>
    private void OnBeforeChangeConnection(
        string guid,
        int id,
        ref object customIn,
        ref object customOut,
        ref bool cancelDefault)
    {
        // Arguments.Create captures the values at entry, so later writes to the ref parameters are
        // not reflected in meea.
        MethodExecutionArgs meea = new MethodExecutionArgs((object) null, Arguments.Create<string, int, object, object, bool>(guid, id, customIn, customOut, cancelDefault));
        AspectInterceptors.BeforeChangeConnectionAspect.OnEntry(meea);
        try
        {
            // Both Enabled and SwitchDbAutomatically must be true, otherwise nothing is recorded
            // and any earlier previousConnection is kept.
            if (!EdPlusSettings.Instance.Enabled || !EdPlusSettings.Instance.SwitchDbAutomatically)
                return;
            // Cleared before the checks below, so a value from an earlier change cannot survive
            // when the active window has no connection or no database.
            this.previousConnection = (EdPlusTabExtension.ConnectionInfo) null;
            UIConnectionInfo connectionInfo = base.Host.ActiveQueryWindow.ConnectionInfo;
            if (connectionInfo == (UIConnectionInfo) null)
                return;
            string sqlDatabaseName = UIConnectionInfoUtil.GetDatabaseName(connectionInfo);
            // A connection with a server but an empty database name leaves previousConnection
            // null.
            if (string.IsNullOrEmpty(sqlDatabaseName))
                return;
            this.previousConnection = new EdPlusTabExtension.ConnectionInfo();
            this.previousConnection.ServerName = connectionInfo.ServerName;
            this.previousConnection.DatabaseName = sqlDatabaseName;
        }
        catch (Exception ex)
        {
            meea.Exception = ex;
            AspectInterceptors.BeforeChangeConnectionAspect.OnException(meea);
            switch (meea.FlowBehavior) {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    meea.Exception = (Exception)null;

                    return;

                case FlowBehavior.ThrowException:
                    throw meea.Exception;

                default:
                    throw;
            }
        }
        finally
        {
            AspectInterceptors.BeforeChangeConnectionAspect.OnExit(meea);
        }
    }

    /// <summary>
    /// Returns true whether the user confirms or cancels the dialog. It returns false only when an
    /// exception was swallowed by the aspect.
    /// </summary>
    private bool ShowConnectionDialog()
    {
        MethodExecutionArgs meea = new MethodExecutionArgs((object) null, Arguments.Empty);
        AspectInterceptors.ShowConnectionDialogAspect.OnEntry(meea);
        try
        {
            using (ConnectionDialog connectionDialog = new ConnectionDialog())
            {
                if (connectionDialog.ShowDialog() == DialogResult.OK)
                {
                    // Tab colours are refreshed only after OK. With colouring on this calls
                    // UpdateTabColors(true, false), and with it off UpdateTabColors(false, true).
                    bool coloringEnabled = ColorResolver.IsColoringEnabled();
                    base.Host.QueryTabs.UpdateTabColors(coloringEnabled, !coloringEnabled);
                }
            }
            return true;
        }
        catch (Exception ex)
        {
            meea.Exception = ex;
            AspectInterceptors.ShowConnectionDialogAspect.OnException(meea);
            switch (meea.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    meea.Exception = (Exception)null;
                    break;
                case FlowBehavior.ThrowException:
                    throw meea.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AspectInterceptors.ShowConnectionDialogAspect.OnExit(meea);
        }
        return false;
    }

    /// <summary>
    /// When enabled, cancelDefault takes the result of autoRenameChecker.Check(), so true cancels
    /// the default execute command. When disabled, cancelDefault keeps its incoming value.
    /// </summary>
    private void OnBeforeExecuteQuery(
        string guid,
        int id,
        ref object customIn,
        ref object customOut,
        ref bool cancelDefault)
    {
        MethodExecutionArgs meea = new MethodExecutionArgs((object) null, Arguments.Create<string, int, object, object, bool>(guid, id, customIn, customOut, cancelDefault));
        AspectInterceptors.BeforeExecuteQueryAspect.OnEntry(meea);
        try
        {
            if (!EdPlusSettings.Instance.Enabled)
                return;
            cancelDefault = this.autoRenameChecker.Check();
        }
        catch (Exception ex)
        {
            meea.Exception = ex;
            AspectInterceptors.BeforeExecuteQueryAspect.OnException(meea);
            switch (meea.FlowBehavior) {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    meea.Exception = (Exception)null;
                    break;

                case FlowBehavior.ThrowException:
                    throw meea.Exception;

                default:
                    throw;
            }
        }
        finally
        {
            AspectInterceptors.BeforeExecuteQueryAspect.OnExit(meea);
        }
    }

    private void OnAfterExecuteQuery(
        string guid,
        int id,
        ref object customIn,
        ref object customOut)
    {
        MethodExecutionArgs meea = new MethodExecutionArgs((object) null, Arguments.Create<string, int, object, object>(guid, id, customIn, customOut));
        AspectInterceptors.AfterExecuteQueryAspect.OnEntry(meea);
        try
        {
            // Runs before renaming. If UpdateStartTime's own aspect rethrows, the renaming below
            // is skipped and this method's handler receives that exception.
            this.UpdateStartTime();
            // A choice of 0 renames from the script text. Any other value renames using the regex
            // path.
            if (EdPlusSettings.Instance.AutoRenameTabsChoice == 0)
                this.tabManager.AutoRenameFromScript();
            else
                this.tabManager.AutoRenameFromRegex();
        }
        catch (Exception ex)
        {
            meea.Exception = ex;
            AspectInterceptors.AfterExecuteQueryAspect.OnException(meea);
            switch (meea.FlowBehavior) {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    meea.Exception = (Exception)null;

                    return;

                case FlowBehavior.ThrowException:
                    throw meea.Exception;

                default:
                    throw;
            }
        }
        finally
        {
            AspectInterceptors.AfterExecuteQueryAspect.OnExit(meea);
        }
    }

    /// <summary>
    /// Keeps a single "Start:" label on the active query window's status bar in step with the
    /// ShowStartTime setting. It does nothing when the extension is disabled or the window has no
    /// status bar.
    /// </summary>
    private void UpdateStartTime()
    {
        MethodExecutionArgs meea = new MethodExecutionArgs((object) null, Arguments.Empty);
        AspectInterceptors.UpdateStartTimeAspect.OnEntry(meea);
        try
        {
            if (!EdPlusSettings.Instance.Enabled)
                return;
            StatusStrip statusBar = base.Host.ActiveQueryWindow.StatusBar;
            if (statusBar == null)
                return;
            string text = "Start: ";
            // A setting of 0 removes any existing label, so turning the option off also clears a
            // label left from an earlier run.
            if (EdPlusSettings.Instance.ShowStartTime == (byte) 0)
            {
                if (statusBar.Items.ContainsKey(this.statusLabelName))
                    statusBar.Items.RemoveByKey(this.statusLabelName);
                return;
            }
            // A value of 1 appends the time of day, as the options page shows it. Any other non-zero
            // value appends the full default date and time of the current culture.
            if (EdPlusSettings.Instance.ShowStartTime == (byte) 1)
                text += DateTime.Now.ToString("h:mm:ss tt");
            else
                text += DateTime.Now.ToString();
            // An existing label is updated in place, which keeps exactly one label per status bar.
            if (statusBar.Items.ContainsKey(this.statusLabelName))
            {
                statusBar.Items[this.statusLabelName].Text = text;
                return;
            }
            ToolStripStatusLabel toolStripStatusLabel = new ToolStripStatusLabel();
            toolStripStatusLabel.Text = text;
            toolStripStatusLabel.Name = this.statusLabelName;
            // Index 1 places the label after the first item. Insert at 1 needs the strip to
            // already hold at least one item, otherwise it throws and OnException decides what
            // happens.
            statusBar.Items.Insert(1, (ToolStripItem) toolStripStatusLabel);
        }
        catch (Exception ex)
        {
            meea.Exception = ex;
            AspectInterceptors.UpdateStartTimeAspect.OnException(meea);
            switch (meea.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    meea.Exception = (Exception)null;
                    break;
                case FlowBehavior.ThrowException:
                    throw meea.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AspectInterceptors.UpdateStartTimeAspect.OnExit(meea);
        }
    }

    /// <summary>
    /// Static helper that sets the frame's OverrideCaption to the given text. A null frame is
    /// ignored.
    /// </summary>
    public static void SetWindowCaption(WindowFrame frame, string caption)
    {
        MethodExecutionArgs meea = new MethodExecutionArgs((object) null, Arguments.Create<WindowFrame, string>(frame, caption));
        AspectInterceptors.SetWindowCaptionAspect.OnEntry(meea);
        try
        {
            if (frame == null)
                return;
            frame.OverrideCaption = caption;
        }
        catch (Exception ex)
        {
            meea.Exception = ex;
            AspectInterceptors.SetWindowCaptionAspect.OnException(meea);
            switch (meea.FlowBehavior) {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    meea.Exception = (Exception)null;

                    return;

                case FlowBehavior.ThrowException:
                    throw meea.Exception;

                default:
                    throw;
            }
        }
        finally
        {
            AspectInterceptors.SetWindowCaptionAspect.OnExit(meea);
        }
    }

    /// <summary>
    /// Static helper that passes the element and position unchanged to DockOperations.MoveTab with
    /// true as the third argument. Any exception goes through MoveDocumentTabAspect.
    /// </summary>
    public static void MoveDocumentTab(ViewElement element, int position)
    {
        MethodExecutionArgs meea = new MethodExecutionArgs((object) null, Arguments.Create<ViewElement, int>(element, position));
        AspectInterceptors.MoveDocumentTabAspect.OnEntry(meea);
        try
        {
            DockOperations.MoveTab(element, position, true);
        }
        catch (Exception ex)
        {
            meea.Exception = ex;
            AspectInterceptors.MoveDocumentTabAspect.OnException(meea);
            switch (meea.FlowBehavior) {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    meea.Exception = (Exception)null;

                    return;

                case FlowBehavior.ThrowException:
                    throw meea.Exception;

                default:
                    throw;
            }
        }
        finally
        {
            AspectInterceptors.MoveDocumentTabAspect.OnExit(meea);
        }
    }
}
