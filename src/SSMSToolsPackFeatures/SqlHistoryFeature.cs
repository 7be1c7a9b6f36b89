/*
 * Captures the SQL text about to run in the active editor window and records it, with a timestamp,
 * the Windows user and a machine/connection label, in the current-window history pane, a log
 * writer and a queued logger. OnBeforeExecute is the entry point for that path and hands off to
 * LogActiveQuery. The remaining members build the menu and toolbar commands that open the history
 * views, the options dialog and the session commands, and Initialize stops both loggers and saves
 * session, pane and settings state. Every member runs its body between PostSharp aspect calls:
 * OnEntry, then OnException on failure, then OnExit. The four fields and
 * ActionLoggerSettings.GetDefault() are the state these members share.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.VisualStudio.CommandBars;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;
using OptionsDialog = ActionLoggerOptionsPage;
using SSMSToolsPackFeatures.SqlHistory;

[ComVisible(false)]
public partial class SqlHistoryFeature : PackageBase
{
    /// <summary>
    /// Receives every entry that is not excluded, through Log in LogActiveQuery; Initialize stops
    /// it.
    /// </summary>
    private ActionLogWriter logWriter;
    /// <summary>
    /// Receives the same entries as logWriter, through Enqueue; Initialize stops it before the
    /// session state is saved.
    /// </summary>
    private QueuedSqlLogger sqlLogger;
    /// <summary>
    /// Gets every captured entry, including ones the exclusion prefix keeps out of both loggers;
    /// also shown by ShowCurrentWindowHistory.
    /// </summary>
    private VisibilityHistoryPane historyPane;
    /// <summary>
    /// Its LoadResults method is the callback handed to both history forms; it also backs the
    /// toolbar button and the session-clear command.
    /// </summary>
    private SessionManager sessionManager;

    /// <summary>
    /// Walks the text from its last index down to its first, so each insertion only shifts
    /// characters that have already been visited. A null text throws at text.Length and goes
    /// through the aspect's exception path; an empty text skips the loop and comes back unchanged.
    /// </summary>
    public static string EscapeSpecialCharacters(string text)
    {
        string result = null;
        var arguments = new PostSharp.Aspects.Internals.Arguments<string>();
        arguments.Arg0 = text;
        var args = new MethodExecutionArgs(null, arguments);
        // The same pattern is used in every member: OnException's FlowBehavior decides the
        // outcome. Continue or Return clears the exception and the method returns its default
        // result. ThrowException rethrows args.Exception, and any other value rethrows the
        // original exception with its stack intact.
        AspectMethodSet05.EscapeSpecialCharactersAspect.OnEntry(args);
        try
        {
            for (int index = text.Length - IntConstants.fl(1); index >= IntConstants.fl(0); index -= IntConstants.fl(1))
            {
                char character = text[index];
                // Both checks test the character read before any insertion, so text inserted at
                // this index is never examined again.
                if (character == IntConstants.fl(85) || character == IntConstants.fl(152) || character == IntConstants.fl(79) || character == IntConstants.fl(80))
                {
                    // The suffix goes in first at index + 1 so that index still points at the
                    // character when the prefix is inserted. With prefix P and suffix S, a
                    // matching character at index 1 of "ab" gives "a" + P + "b" + S.
                    text = text.Insert(index + IntConstants.fl(1), StringTable.fh(30276));
                    text = text.Insert(index, StringTable.fh(30282));
                }
                if (character == IntConstants.fl(83))
                {
                    text = text.Insert(index, StringTable.fh(30280));
                }
            }
            // If the aspect swallows an exception, result stays null and null is returned.
            result = text;
        }
        catch (Exception ex)
        {
            args.Exception = ex;
            AspectMethodSet05.EscapeSpecialCharactersAspect.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    args.Exception = null;
                    break;
                case FlowBehavior.ThrowException:
                    throw args.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AspectMethodSet05.EscapeSpecialCharactersAspect.OnExit(args);
        }
        return result;
    }

    public override void Initialize()
    {
        var args = new MethodExecutionArgs(null, Arguments.Empty);
        AspectMethodSet05.InitializeAspect.OnEntry(args);
        try
        {
            // Both loggers are stopped before the session and visibility state and the settings
            // are saved.
            logWriter.Stop();
            sqlLogger.Stop();
            sessionManager.SaveAtShutdown();
            historyPane.SaveStartUpVisibility();
            ActionLoggerSettings.GetDefault().Save();
        }
        catch (Exception ex)
        {
            args.Exception = ex;
            AspectMethodSet05.InitializeAspect.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    args.Exception = null;
                    break;
                case FlowBehavior.ThrowException:
                    throw args.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AspectMethodSet05.InitializeAspect.OnExit(args);
        }
    }

    /// <summary>
    /// Background-worker handler; the event arguments are passed only to the aspect and are never
    /// read by DoBackgroundWork.
    /// </summary>
    private void OnBackgroundWork(object sender, DoWorkEventArgs e)
    {
        var arguments = new Arguments<object, DoWorkEventArgs>();
        arguments.Arg0 = sender;
        arguments.Arg1 = e;
        var args = new MethodExecutionArgs(null, arguments);
        AspectMethodSet05.OnBackgroundWorkAspect.OnEntry(args);
        try
        {
            this.DoBackgroundWork();
        }
        catch (Exception ex)
        {
            args.Exception = ex;
            AspectMethodSet05.OnBackgroundWorkAspect.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    args.Exception = null;
                    break;
                case FlowBehavior.ThrowException:
                    throw args.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AspectMethodSet05.OnBackgroundWorkAspect.OnExit(args);
        }
    }

    private void CreateHistoryMenu()
    {
        var args = new MethodExecutionArgs(null, Arguments.Empty);
        AspectMethodSet05.CreateHistoryMenuAspect.OnEntry(args);
        try
        {
            // No menu is built when the main bar is missing; the method then simply exits through
            // the aspect.
            if (base.Owner.Controller.MainBar != null)
            {
                // All five commands below are added to this one popup, which is appended at the
                // end of the main bar.
                CommandBar menu = base.Owner.Controller.Builder.AddPopupAtEnd(base.Owner.Controller.MainBar, StringTable.fh(30307)).CommandBar;

                CommandControl optionsCommand = base.Owner.Controller.Builder.CreateCommand((vsCommandControlType)IntConstants.fl(4), StringTable.fh(30641), StringTable.fh(30663), StringTable.fh(30675), IntConstants.fl(28), "");
                optionsCommand.AddButton(menu);
                optionsCommand.SetClickHandler(new CommandControl.ClickHandler(this.ShowOptions));

                // The shortcut is a fixed prefix string joined to the value stored in settings. A
                // change to the setting takes effect only when the menu is built again.
                CommandControl historyCommand = base.Owner.Controller.Builder.CreateCommand((vsCommandControlType)IntConstants.fl(4), StringTable.fh(30319), StringTable.fh(30324), StringTable.fh(30610), IntConstants.fl(0), string.Concat(StringTable.fh(30634), ActionLoggerSettings.GetDefault().OpenHistoryShortCut));
                historyCommand.AddButton(menu);
                historyCommand.SetClickHandler(new CommandControl.ClickHandler(this.OpenHistory));

                CommandControl currentWindowCommand = base.Owner.Controller.Builder.CreateCommand((vsCommandControlType)IntConstants.fl(4), StringTable.fh(30504), StringTable.fh(30530), StringTable.fh(30530), IntConstants.fl(0), string.Concat(StringTable.fh(30634), ActionLoggerSettings.GetDefault().CurrentWindowHistoryShortCut));
                currentWindowCommand.AddButton(menu);
                currentWindowCommand.SetClickHandler(new CommandControl.ClickHandler(this.ShowCurrentWindowHistory));

                CommandControl tabSessionsCommand = base.Owner.Controller.Builder.CreateCommand((vsCommandControlType)IntConstants.fl(4), StringTable.fh(30695), StringTable.fh(30714), StringTable.fh(30482), IntConstants.fl(0), string.Concat(StringTable.fh(30634), ActionLoggerSettings.GetDefault().TabSessionsWindowShortCut));
                tabSessionsCommand.AddButton(menu);
                tabSessionsCommand.SetClickHandler(new CommandControl.ClickHandler(this.OpenTabSessions));

                // The options command and this one are created with an empty shortcut string.
                CommandControl sessionCommand = base.Owner.Controller.Builder.CreateCommand((vsCommandControlType)IntConstants.fl(4), StringTable.fh(30558), StringTable.fh(30577), StringTable.fh(29825), IntConstants.fl(0), "");
                sessionCommand.AddButton(menu);
                sessionCommand.SetClickHandler(new CommandControl.ClickHandler(this.RunSessionCommand));
            }
        }
        catch (Exception ex)
        {
            args.Exception = ex;
            AspectMethodSet05.CreateHistoryMenuAspect.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    args.Exception = null;
                    break;
                case FlowBehavior.ThrowException:
                    throw args.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AspectMethodSet05.CreateHistoryMenuAspect.OnExit(args);
        }
    }

    private void AddToolbarCommand()
    {
        var args = new MethodExecutionArgs(null, Arguments.Empty);
        AspectMethodSet05.AddToolbarCommandAspect.OnEntry(args);
        try
        {
            // The click handler is bound to sessionManager, so that field must already be set when
            // this runs.
            CommandControl command = base.Owner.Controller.Builder.CreateCommandWithStyle((vsCommandControlType)IntConstants.fl(4), StringTable.fh(29878), StringTable.fh(29892), StringTable.fh(29919), IntConstants.fl(201), "", (vsCommandStyle)IntConstants.fl(18));
            command.SetClickHandler(new CommandControl.ClickHandler(sessionManager.ShowLastExecutions));
            command.AddButtonAt(base.Owner.Controller.ToolBar, IntConstants.fl(1), IntConstants.fl(1) != 0);
        }
        catch (Exception ex)
        {
            args.Exception = ex;
            AspectMethodSet05.AddToolbarCommandAspect.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    args.Exception = null;
                    break;
                case FlowBehavior.ThrowException:
                    throw args.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AspectMethodSet05.AddToolbarCommandAspect.OnExit(args);
        }
    }

    public override ApplicationSettingsBase Settings
    {
        get
        {
            ApplicationSettingsBase result = default(ApplicationSettingsBase);
            var args = new MethodExecutionArgs(null, Arguments.Empty);
            AspectMethodSet05.SettingsAspect.OnEntry(args);
            try
            {
                // If the aspect swallows an exception, the getter returns null and not the
                // settings object.
                result = ActionLoggerSettings.GetDefault();
            }
            catch (Exception ex)
            {
                args.Exception = ex;
                AspectMethodSet05.SettingsAspect.OnException(args);
                switch (args.FlowBehavior)
                {
                    case FlowBehavior.Continue:
                    case FlowBehavior.Return:
                        args.Exception = null;
                        break;
                    case FlowBehavior.ThrowException:
                        throw args.Exception;
                    default:
                        throw;
                }
            }
            finally
            {
                AspectMethodSet05.SettingsAspect.OnExit(args);
            }
            return result;
        }
    }

    private bool ShowOptions()
    {
        bool result = false;
        var args = new MethodExecutionArgs(null, Arguments.Empty);
        AspectMethodSet05.ShowOptionsAspect.OnEntry(args);
        try
        {
            // ShowDialog blocks until the dialog closes, and the using block then disposes it.
            using (OptionsDialog dialog = new OptionsDialog())
            {
                dialog.ShowDialog();
            }
            // Reached only after the dialog closes without an exception; a swallowed exception
            // leaves the initial false.
            result = IntConstants.fl(1) != 0;
        }
        catch (Exception ex)
        {
            args.Exception = ex;
            AspectMethodSet05.ShowOptionsAspect.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    args.Exception = null;
                    break;
                case FlowBehavior.ThrowException:
                    throw args.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AspectMethodSet05.ShowOptionsAspect.OnExit(args);
        }
        return result;
    }

    private bool OpenHistory()
    {
        bool result = false;
        var args = new MethodExecutionArgs(null, Arguments.Empty);
        AspectMethodSet05.OpenHistoryAspect.OnEntry(args);
        try
        {
            // The browser is shown modeless, owned by the main shell window, and uses LoadResults
            // to load results on request.
            HistoryBrowserForm browser = new HistoryBrowserForm(base.Owner, new Action<string>(sessionManager.LoadResults));
            browser.Show(ServiceLocator.MainShellWindow);
            result = IntConstants.fl(1) != 0;
        }
        catch (Exception ex)
        {
            args.Exception = ex;
            AspectMethodSet05.OpenHistoryAspect.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    args.Exception = null;
                    break;
                case FlowBehavior.ThrowException:
                    throw args.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AspectMethodSet05.OpenHistoryAspect.OnExit(args);
        }
        return result;
    }

    private bool OpenTabSessions()
    {
        bool result = false;
        var args = new MethodExecutionArgs(null, Arguments.Empty);
        AspectMethodSet05.OpenTabSessionsAspect.OnEntry(args);
        try
        {
            // Follows the same pattern as OpenHistory, but opens the tab-sessions form.
            MainForm form = new MainForm(base.Owner, new Action<string>(sessionManager.LoadResults));
            form.Show(ServiceLocator.MainShellWindow);
            result = IntConstants.fl(1) != 0;
        }
        catch (Exception ex)
        {
            args.Exception = ex;
            AspectMethodSet05.OpenTabSessionsAspect.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    args.Exception = null;
                    break;
                case FlowBehavior.ThrowException:
                    throw args.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AspectMethodSet05.OpenTabSessionsAspect.OnExit(args);
        }
        return result;
    }

    private bool ShowCurrentWindowHistory()
    {
        bool result = false;
        var args = new MethodExecutionArgs(null, Arguments.Empty);
        AspectMethodSet05.ShowCurrentWindowHistoryAspect.OnEntry(args);
        try
        {
            // Makes the current-window history pane visible; the pane's saved start-up visibility
            // is written separately by Initialize.
            historyPane.SetVisible(IntConstants.fl(1) != 0);
            result = IntConstants.fl(1) != 0;
        }
        catch (Exception ex)
        {
            args.Exception = ex;
            AspectMethodSet05.ShowCurrentWindowHistoryAspect.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    args.Exception = null;
                    break;
                case FlowBehavior.ThrowException:
                    throw args.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AspectMethodSet05.ShowCurrentWindowHistoryAspect.OnExit(args);
        }
        return result;
    }

    private bool RunSessionCommand()
    {
        bool result = false;
        var args = new MethodExecutionArgs(null, Arguments.Empty);
        AspectMethodSet05.RunSessionCommandAspect.OnEntry(args);
        try
        {
            // The message box appears only when ClearSavedResults reports success; otherwise the
            // command finishes silently.
            if (sessionManager.ClearSavedResults())
            {
                MessageBox.Show(StringTable.fh(29946), StringTable.fh(29712), (MessageBoxButtons)IntConstants.fl(0), (MessageBoxIcon)IntConstants.fl(35));
            }
            result = IntConstants.fl(1) != 0;
        }
        catch (Exception ex)
        {
            args.Exception = ex;
            AspectMethodSet05.RunSessionCommandAspect.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    args.Exception = null;
                    break;
                case FlowBehavior.ThrowException:
                    throw args.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AspectMethodSet05.RunSessionCommandAspect.OnExit(args);
        }
        return result;
    }

    private void OnBeforeExecute(string guid, int id, ref object customIn, ref object customOut, ref bool cancelDefault)
    {
        // The ref parameters are copied into the aspect arguments by value and nothing is copied
        // back. Changes the aspect makes there never reach the caller, and cancelDefault is left
        // as received, so the default command still runs.
        var arguments = new Arguments<string, int, object, object, bool>();
        arguments.Arg0 = guid;
        arguments.Arg1 = id;
        arguments.Arg2 = customIn;
        arguments.Arg3 = customOut;
        arguments.Arg4 = cancelDefault;
        var args = new MethodExecutionArgs(null, arguments);
        AspectMethodSet05.OnBeforeExecuteAspect.OnEntry(args);
        try
        {
            this.LogActiveQuery();
        }
        catch (Exception ex)
        {
            args.Exception = ex;
            AspectMethodSet05.OnBeforeExecuteAspect.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    args.Exception = null;
                    break;
                case FlowBehavior.ThrowException:
                    throw args.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AspectMethodSet05.OnBeforeExecuteAspect.OnExit(args);
        }
    }

    private void LogActiveQuery()
    {
        bool applyExclusion = false;
        UIConnectionGroupInfo connectionGroup = null;
        string connectionText = null;
        var args = new MethodExecutionArgs(null, Arguments.Empty);
        AspectMethodSet05.LogActiveQueryAspect.OnEntry(args);
        try
        {
            // Only a window of one particular type is logged; every early return below still runs
            // OnExit in the finally block.
            if ((int)base.Owner.Dte.ActiveWindow.Type != IntConstants.fl(16))
            {
                return;
            }
            // Capture is skipped unless file saving, database saving or the current-window history
            // is switched on.
            if (!ActionLoggerSettings.GetDefault().FileSaveEnabled && !ActionLoggerSettings.GetDefault().DbSaveEnabled && !ActionLoggerSettings.GetDefault().CurrentWindowHistoryEnabled)
            {
                return;
            }
            TextDocument document = ServiceLocator.GetWindowTextDocument(base.Owner.Dte.ActiveWindow);
            if (document == null)
            {
                return;
            }
            string caption = base.Owner.Dte.ActiveWindow.Caption;
            EditPoint startPoint = null;
            EditPoint endPoint = null;
            applyExclusion = (byte)IntConstants.fl(0) != 0;
            // With no selection the whole document is measured. The exclusion prefix applies only
            // to an explicit selection, and only when exclusions are enabled.
            if (document.Selection.IsEmpty)
            {
                startPoint = document.StartPoint.CreateEditPoint();
                endPoint = document.EndPoint.CreateEditPoint();
            }
            else
            {
                if (ActionLoggerSettings.GetDefault().EnableExclusions)
                {
                    applyExclusion = (byte)IntConstants.fl(1) != 0;
                }
                startPoint = document.Selection.TopPoint.CreateEditPoint();
                endPoint = document.Selection.BottomPoint.CreateEditPoint();
            }
            // Size guard: the character span times a constant factor is compared, as a decimal,
            // against MaxLOC times the square of another constant. Text over that limit is not
            // logged anywhere, including the pane.
            if (((endPoint.AbsoluteCharOffset - startPoint.AbsoluteCharOffset) * IntConstants.fl(4)) > ActionLoggerSettings.GetDefault().MaxLOC * new decimal(IntConstants.fl(202)) * new decimal(IntConstants.fl(202)))
            {
                return;
            }
            string queryText = string.Empty;
            if (document.Selection.Text == string.Empty)
            {
                // EnvDTE's GetLines treats the end line as exclusive, so the + 1 takes in the last
                // line.
                queryText = startPoint.GetLines(startPoint.Line, endPoint.Line + IntConstants.fl(1));
            }
            else
            {
                queryText = document.Selection.Text;
            }
            if (queryText == string.Empty)
            {
                return;
            }
            UIConnectionInfo connection = base.Owner.ScriptWindows.CurrentConnectionInfo;
            connectionGroup = base.Owner.ScriptWindows.ConnectionGroupInfo;
            // The fallback label stays in place when there is neither a current connection nor a
            // large enough connection group.
            connectionText = StringTable.fh(29735);
            if (connection != null)
            {
                string serverName = connection.ServerName;
                string separator = StringTable.fh(29739);
                // A missing database option becomes the same fallback string, so the label always
                // has both parts around the separator.
                string database = connection.AdvancedOptions[StringTable.fh(29737)];
                if (database == null)
                {
                    database = StringTable.fh(29735);
                }
                connectionText = string.Concat(serverName, separator, database);
            }
            else if (connectionGroup != null && connectionGroup.Count > IntConstants.fl(1))
            {
                string groupName = connectionGroup.Name;
                string separator = StringTable.fh(29739);
                string database = connectionGroup.First().AdvancedOptions[StringTable.fh(29737)];
                if (database == null)
                {
                    database = StringTable.fh(29735);
                }
                connectionText = string.Concat(groupName, separator, database);
            }
            // The entry is filled with the local time, the window caption with four marker strings
            // removed, the query text, the Windows account name, the machine name joined to the
            // connection label, and the active editor's colour.
            ActionLogEntry entry = default(ActionLogEntry);
            entry.a = DateTime.Now;
            entry.b = caption.Replace(StringTable.fh(29744), "").Replace(StringTable.fh(29760), "").Replace(StringTable.fh(29779), "").Replace(StringTable.fh(29790), "");
            entry.c = queryText;
            entry.d = WindowsIdentity.GetCurrent().Name;
            entry.e = string.Concat(Environment.MachineName, StringTable.fh(29796), connectionText);
            entry.f = WindowColorResolver.GetControlColor(base.Owner.ScriptWindows.ActiveEditorControl);
            // The pane gets the entry before the exclusion check, so an excluded query still shows
            // in the current-window history.
            historyPane.Attach(entry);
            if (applyExclusion)
            {
                string prefix = queryText.TrimStart(new char[IntConstants.fl(0)]);
                // Cutting to the shorter of the identifier and the trimmed query stops Substring
                // from throwing on short queries. Both sides are lowercased so the match ignores
                // case.
                prefix = prefix.Substring(IntConstants.fl(0), Math.Min(ActionLoggerSettings.GetDefault().ExclusionIdentifier.Length, prefix.Length)).ToLower();
                // When the prefix matches, the entry skips both loggers and the method returns.
                if (prefix != ActionLoggerSettings.GetDefault().ExclusionIdentifier.ToLower())
                {
                    logWriter.Log(entry);
                    sqlLogger.Enqueue(entry);
                }
                return;
            }
            logWriter.Log(entry);
            sqlLogger.Enqueue(entry);
        }
        catch (Exception ex)
        {
            args.Exception = ex;
            AspectMethodSet05.LogActiveQueryAspect.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    args.Exception = null;
                    break;
                case FlowBehavior.ThrowException:
                    throw args.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AspectMethodSet05.LogActiveQueryAspect.OnExit(args);
        }
    }
}
