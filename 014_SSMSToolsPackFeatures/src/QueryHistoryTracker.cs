/*
 * Captures the text of the active query document just before a command runs and passes it to a
 * history saver and a queued writer, tagged with server, database, user and window; it also feeds
 * a per-window history view. OnBeforeCommandExecute is the entry point, and CaptureQuery applies
 * the settings gates, a size limit and an optional exclusion prefix before anything is stored. The
 * four helper objects and the lastActiveTimes map are state shared across calls. Every setting is
 * read from the one ActionLoggerSettings.a() instance that Settings also exposes.
 */
using EnvDTE;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using SSMSToolsPackFeatures.SqlHistory;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;

[ComVisible(false)]
public partial class QueryHistoryTracker : Quad
{
    /// <summary>
    /// Runs once before the type is first used, so the plugin name is in the settings context
    /// before any instance reads or saves settings.
    /// </summary>
    static QueryHistoryTracker()
    {
        ActionLoggerSettings.a().Context["PluginName"] = "Action Logger";
    }

    /// <summary>
    /// The saver is stopped and the writer deactivated before visibility and settings are
    /// persisted, so the settings save comes last.
    /// </summary>
    public override void First()
    {
        actionLogSaver.Stop();
        actionLogWriter.Deactivate();
        tabContentSaver.StartMonitoring();
        startupVisibility.SaveStartupVisibility();
        ActionLoggerSettings.a().Save();
    }

    /// <summary>
    /// Ignores its arguments and delegates to RunBackgroundWork.
    /// </summary>
    void OnDoWork(object sender, DoWorkEventArgs e)
    {
        RunBackgroundWork();
    }

    public override ApplicationSettingsBase Settings
    {
        get
        {
            return ActionLoggerSettings.a();
        }
    }

    /// <summary>
    /// The dialog is modal and is disposed by the using block once it closes; the result is true
    /// however the dialog was closed.
    /// </summary>
    private bool ShowOptions()
    {
        using (var form = new OptionsForm()) form.ShowDialog();

        return true;
    }

    private bool ShowHistory()
    {
        // Non-modal, with Dyad.e as owner; the tab content saver's k method is handed to the form
        // as a string callback.
        var dialog = new HistoryForm(base.b, new Action<string>(tabContentSaver.k));
        dialog.Show(Dyad.e);
        return true;
    }

    private bool ShowCloseOnKeyForm()
    {
        var dialog = new CloseOnKeyForm(base.b, new Action<string>(tabContentSaver.k));
        dialog.Show(Dyad.e);
        return true;
    }

    private bool ShowToolWindow()
    {
        startupVisibility.SetToolWindowVisible(true);
        return true;
    }

    /// <summary>
    /// The warning appears only when tabContentSaver.e() returns true; either way the result is
    /// true.
    /// </summary>
    private bool WarnAboutDatabaseContext()
    {
        if (tabContentSaver.e())
        {
            MessageBox.Show("Sql History has no current database context, choose an existing database and query it.", "Create Sql History", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        return true;
    }

    private ActionLogSaver actionLogSaver = new ActionLogSaver();
    private ActionLogWriter actionLogWriter = new ActionLogWriter();
    private StartupVisibilityController startupVisibility = new StartupVisibilityController();
    private TabContentSaver tabContentSaver = new TabContentSaver();

    /// <summary>
    /// Maps a window handle to the timestamp of the last entry recorded from that window; it is
    /// updated only when an entry goes to the saver and writer.
    /// </summary>
    private Dictionary<int, DateTime> lastActiveTimes = new Dictionary<int, DateTime>();

    /// <summary>
    /// Walks backwards, so each insertion lands after the part still to be scanned and never shifts
    /// an unvisited index. Each quote, backtick or bracket c becomes "`c`]`", and each double quote
    /// is doubled: "a]b" gives "a`]`]`b", and a"b gives a""b.
    /// </summary>
    public static string WrapSpecialCharacters(string text)
    {
        for (var i = text.Length - 1; i >= 0; i--)
        {
            char curChar = text[i];
            if (curChar == '\'' || curChar == '`' || curChar == ']' || curChar == '[')
            {
                // The suffix goes in first at i + 1 and the prefix second at i, so the first
                // insert does not move position i.
                text = text.Insert(i + 1, "`]`");
                text = text.Insert(i, "`");
            }
            if (curChar == '"')
            {
                text = text.Insert(i, "\"");
            }
        }
        return text;
    }

    /// <summary>
    /// Ignores every argument and leaves cancelDefault unchanged, so the command still runs after
    /// the capture.
    /// </summary>
    private void OnBeforeCommandExecute(string guid, int id, ref object customIn, ref object customOut, ref bool cancelDefault)
    {
        CaptureQuery();
    }

    private void CaptureQuery()
    {
        EnvDTE.Window window = base.b.q.ActiveWindow;
        // Only document windows count, and only when file, database or current-window history is
        // enabled; otherwise nothing happens.
        if (window.Type == EnvDTE.vsWindowType.vsWindowTypeDocument)
        {
            if ((ActionLoggerSettings.a().FileSaveEnabled)
                || (ActionLoggerSettings.a().DbSaveEnabled)
                || (ActionLoggerSettings.a().CurrentWindowHistoryEnabled))
            {
                EditPoint startPoint, endPoint;

                EnvDTE.TextDocument textDocument = Dyad.a(window);
                if (textDocument != null)
                {
                    string caption = window.Caption;
                    string text;

                    bool skip = false;
                    // With no selection the whole document is taken and exclusions never apply; a
                    // selection sets skip when exclusions are enabled, so the prefix test runs
                    // later.
                    if (textDocument.Selection.IsEmpty)
                    {
                        startPoint = textDocument.StartPoint.CreateEditPoint();
                        endPoint = textDocument.EndPoint.CreateEditPoint();
                    }
                    else // capture just the selected text if there is any;
                    {
                        if (ActionLoggerSettings.a().EnableExclusions)
                        {
                            skip = true;
                        }

                        startPoint = textDocument.Selection.TopPoint.CreateEditPoint();
                        endPoint = textDocument.Selection.BottomPoint.CreateEditPoint();
                    }

                    // Gives up when the range is over MaxLOC * 25 characters: with MaxLOC 1000,
                    // 25000 characters pass, while 25001 return, since 100000 < 100004.
                    if ((ActionLoggerSettings.a().MaxLOC * 100) < ((endPoint.AbsoluteCharOffset - startPoint.AbsoluteCharOffset) * 4))
                    {
                        return;
                    }

                    // Test is selection happened to be equal to zero-length. If it is the case
                    // we can get selection by using GetLines function of the EditPoint class.

                    if (textDocument.Selection.Text == string.Empty)
                    {
                        // GetLines treats its end line as exclusive, so adding 1 keeps the last
                        // line of the range.
                        text = startPoint.GetLines(startPoint.Line, endPoint.Line + 1);
                    }
                    else
                    {
                        text = textDocument.Selection.Text;
                    }

                    // Empty text, such as a blank document, is never logged.
                    if (text == string.Empty)
                    {
                        return;
                    }

                    // A single connection gives server and database. Failing that, a connection
                    // group is used only when it has more than one member, with the group name and
                    // the first member's database. With neither, "unknown" stays.
                    var uscs = base.b.z.f;
                    string connection = "unknown";

                    if (uscs != null)
                    {
                        var ucs = UIConnectionInfoUtil.GetDatabaseName(uscs);
                        if (ucs == null)
                        {
                            ucs = "unknown";
                        }

                        connection = uscs.ServerName + @" (" + ucs;
                    }
                    else
                    {
                        UIConnectionGroupInfo ucgs = base.b.z.g;
                        if (ucgs != null && ucgs.Count > 1)
                        {
                            string ucs = UIConnectionInfoUtil.GetDatabaseName(ucgs.First());
                            if (ucs == null)
                            {
                                ucs = "unknown";
                            }

                            connection = ucgs.Name + @" (" + ucs;
                        }
                    }

                    // UserName combines machine name and connection, Author is the Windows
                    // account, and the caption loses its mode suffixes.
                    ActionLogEntry item = new ActionLogEntry
                    {
                        UserName = Environment.MachineName + '\\' + connection,
                        Caption = caption.Replace(" [Design]", "").Replace(" [ReadOnly]", "").Replace(" [Run]", "").Replace(" [Debugging]", ""),
                        TimeStamp = DateTime.Now,
                        Text = text,
                        Author = WindowsIdentity.GetCurrent().Name,
                        Sid = ColorResolver.c(base.b.z.j),
                        WindowHandle = window.HWnd
                    };

                    // This runs before the exclusion test, so excluded selections still appear in
                    // the current-window history.
                    if (ActionLoggerSettings.a().CurrentWindowHistoryEnabled)
                    {
                        startupVisibility.LogEntry(item);
                    }

                    if (skip)
                    {
                        string temp = text.TrimStart();
                        // Compares the trimmed start of the text with the identifier, ignoring
                        // case: with identifier "--nolog", a selection "  --NOLOG select 1"
                        // reaches neither the saver nor the writer.
                        temp = temp.Substring(0, Math.Min(ActionLoggerSettings.a().ExclusionIdentifier.Length, temp.Length)).ToLower();
                        if (temp != ActionLoggerSettings.a().ExclusionIdentifier.ToLower())
                        {
                            lastActiveTimes[window.HWnd] = item.TimeStamp;

                            actionLogSaver.Record(item);
                            actionLogWriter.Enqueue(item);
                        }
                    }
                    else
                    {
                        // The window's last time is updated, and the same entry then goes to both
                        // the saver and the writer queue.
                        lastActiveTimes[window.HWnd] = item.TimeStamp;

                        actionLogSaver.Record(item);
                        actionLogWriter.Enqueue(item);
                    }
                }
            }
        }
    }
}
