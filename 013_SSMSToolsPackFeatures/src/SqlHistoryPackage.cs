/*
 * Captures the SQL text run in the active editor window and passes it, with connection, user,
 * host, caption and time, to a per-window history, a file queue and a database store, depending on
 * the logger settings. It also adds menu commands and a toolbar button whose handlers open search,
 * session and settings forms, reload the current window's history or clear saved history.
 * OnQueryExecuted drives LogExecutedQuery, and the saver and loader fields are shared by it, the
 * command handlers and First.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.VisualStudio.CommandBars;
using SSMSToolsPackFeatures.SqlHistory;
using SSMSToolsShared;
#endregion Using Directives

/// <summary>
/// Feature that saves executed queries (including metadata) to an screen output, database or file depending on settings
/// </summary>
[ComVisible(false)]
public partial class SqlHistoryPackage : Quad
{
    LogFlusher m_fileSaver;
    DatabaseHistoryStore m_dbSaver;
    WindowHistoryTracker m_actionLoggerPreviousTabLoader;
    WindowManager m_actionLoggerManualLoader;
    /// <summary>
    /// Maps a window handle to the time of the last query logged from that window; a later run in
    /// the same window overwrites the earlier time.
    /// </summary>
    Dictionary<int, DateTime> m_HandlesToExecutedDatesMap = new Dictionary<int, DateTime>();

    static SqlHistoryPackage()
    {
        // Runs once, before first use of the type, so the settings context carries the package
        // prefix before any instance reads it.
        ActionLoggerSettings.GetInstance().Context["PackagePrefix"] = ConstantStrings.PackagePrefix;
    }

    /// <summary>
    /// Needs a non-null input, since Length is read at once.
    /// </summary>
    public static string EscapeText(string chars)
    {
        var res = chars;

        // Walks backwards so that insertions only shift characters already visited. For "a'b", the
        // quote at index 1 becomes ACTION_LOGGER_SQL_FILE_ID + "'" + ACTION_LOGGER_SQL_ID, and "a"
        // and "b" are untouched.
        for (var i = res.Length - 1; i >= 0; i--)
        {
            var character = res[i];
            if (character == '\'' || character == '’' || character == ']' || character == '[')
            {
                // The suffix is inserted first, at i + 1, so that the prefix insert at i doesn't
                // move the position it needs.
                res = res.Insert(i + 1, ACTION_LOGGER_SQL_ID);
                res = res.Insert(i, ACTION_LOGGER_SQL_FILE_ID);
            }
            if (character == '”')
            {
                // The right double quote gets only a prefix, unlike the four characters above,
                // which are wrapped on both sides.
                res = res.Insert(i, ACTION_LOGGER_SQL_ID);
            }
        }

        return res;
    }

    /// <summary>
    /// Stops the file saver, then loads the database store and both loaders, and saves the settings
    /// last.
    /// </summary>
    public override void First()
    {
        m_fileSaver.Stop();
        m_dbSaver.Load();
        m_actionLoggerPreviousTabLoader.Load();
        m_actionLoggerManualLoader.Load();
        ActionLoggerSettings.GetInstance().Save();
    }

    public override ApplicationSettingsBase Settings
    {
        get { return ActionLoggerSettings.GetInstance(); }
    }

    void QueryExecutionStatusOnExecutionCompleted(object sender, DoWorkEventArgs e)
    {
        OnQueryExecutionStatus();
    }

    private void AddSaveMenuItems()
    {
        // With no menu bar there is nowhere to attach the commands, so none are created.
        if (null == Host.Commands.MenuBar)
            return;

        var commandBar = Host.Commands.Factory.FindPopup(Host.Commands.MenuBar, ConstantStrings.DTE_Connection_ToolbarControl).CommandBar;

        // Shortcuts are built as "Ctrl+" plus the key stored in settings, so a changed setting
        // only shows up the next time the commands are added.
        var activateActionLoggerSessions = Host.Commands.Factory.AddCommand(vsCommandControlType.vsCommandControlTypeButton,
            "SSMSToolsActionLoggerSessions", "SSMSTools Executed Queries", "Executed Queries",
            0, "Ctrl+" + ActionLoggerSettings.GetInstance().TabSessionsWindowShortCut);
        activateActionLoggerSessions.AddTo(commandBar);
        activateActionLoggerSessions.AddClickHandler(new Doublet.ClickHandler(ShowActionLoggerSessionsWindow));

        var showSettings = Host.Commands.Factory.AddCommand(vsCommandControlType.vsCommandControlTypeButton,
           "SSMSToolsManualExecutedQueries", "SSMSTools Load Executed Queries", "Load Executed Queries",
           ArrayDataAccess.GetIntElement(39), "");
        showSettings.AddTo(commandBar);
        showSettings.AddClickHandler(new Doublet.ClickHandler(ShowActionLoggerHistoryWindow));

        var showActionLoggerHistory = Host.Commands.Factory.AddCommand(vsCommandControlType.vsCommandControlTypeButton,
            "SSMSToolsActionLoggerHistory", "Open Execution History", "Open History",
            0, "Ctrl+" + ActionLoggerSettings.GetInstance().OpenHistoryShortCut);
        showActionLoggerHistory.AddTo(commandBar);
        showActionLoggerHistory.AddClickHandler(new Doublet.ClickHandler(ManuallyLoadExecutedQueries));

        var showCurrentExecutionHistory = Host.Commands.Factory.AddCommand(vsCommandControlType.vsCommandControlTypeButton,
            "SSMSToolsCurrentExecutionHistory", "Open Current Window History", "Open Current Window History",
            0, "Ctrl+" + ActionLoggerSettings.GetInstance().CurrentWindowHistoryShortCut);
        showCurrentExecutionHistory.AddTo(commandBar);
        showCurrentExecutionHistory.AddClickHandler(new Doublet.ClickHandler(ActivateLast100Queries));

        var clearExecutionHistory = Host.Commands.Factory.AddCommand(vsCommandControlType.vsCommandControlTypeButton,
            "SSMSToolsClearExecutionHistory", "SSMSTools Clear Execution History", "Clear History",
            0, "");
        clearExecutionHistory.AddTo(commandBar);
        clearExecutionHistory.AddClickHandler(new Doublet.ClickHandler(ClearExecutionHistory));
    }

    /// <summary>
    /// The button calls the manual loader directly, so m_actionLoggerManualLoader must already be
    /// set when this runs.
    /// </summary>
    void AddExecutionToolbarButton()
    {
        var showLastLoadedExecutions = Host.Commands.Factory.AddStyledCommand(vsCommandControlType.vsCommandControlTypeButton,
            "SSMSToolsActionLoggerLastTabExecutions", ConstantStrings.Captions_Results_ExecutedQueryTitle, ConstantStrings.Captions_Results_ExecutedQueryTitle,
            ArrayDataAccess.GetIntElement(231), "", vsCommandStyle.vsCommandStylePictAndText);

        showLastLoadedExecutions.AddClickHandler(new Doublet.ClickHandler(m_actionLoggerManualLoader.ShowLastExecutions));
        showLastLoadedExecutions.AddToToolbar(Host.Commands.Toolbar, 1, true);
    }

    /// <summary>
    /// Every command handler here returns true whatever the user does in the form or dialog.
    /// </summary>
    bool ShowActionLoggerHistoryWindow()
    {
        using (var settingsDialog = new SettingsDialog())
        {
            settingsDialog.ShowDialog();
        }

        return true;
    }

    bool ManuallyLoadExecutedQueries()
    {
        // The form is shown modelessly under the owner window and is handed the manual loader's
        // LoadResults as its callback.
        var x = new SearchForm(Host, new Action<string>(m_actionLoggerManualLoader.LoadResults));

        x.Show(Brace.OwnerWindow);

        return true;
    }

    bool ShowActionLoggerSessionsWindow()
    {
        var x = new MainForm(Host, new Action<string>(m_actionLoggerManualLoader.LoadResults));

        x.Show(Brace.OwnerWindow);

        return true;
    }

    bool ActivateLast100Queries()
    {
        m_actionLoggerPreviousTabLoader.ReloadPreviousSessionQueryResults(true);
        return true;
    }

    bool ClearExecutionHistory()
    {
        // Saved results are cleared only when the user answers Yes. No leaves everything as it
        // was.
        if (MessageBox.Show("Are you sure you want to delete the persisted history from the files ?", ConstantStrings.Title_SSMSTools, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
        {
            m_actionLoggerManualLoader.ClearSavedResults();
        }

        return true;
    }

    /// <summary>
    /// The execution details passed in are ignored; logging reads the editor state directly.
    /// </summary>
    void OnQueryExecuted(string path, int resultsCount, ref object results, ref object tabText, ref bool utcConversionRequired)
    {
        LogExecutedQuery();
    }

    void LogExecutedQuery()
    {
        var activeWindow = Host.Dte.ActiveWindow;

        // Only document windows are logged. Tool windows return at once.
        if (activeWindow.Type != vsWindowType.vsWindowTypeDocument)
        {
            return;
        }

        // When file saving, database saving and per-window history are all off there is nothing to
        // record.
        if (!ActionLoggerSettings.GetInstance().FileSaveEnabled && !ActionLoggerSettings.GetInstance().DbSaveEnabled && !ActionLoggerSettings.GetInstance().CurrentWindowHistoryEnabled)
        {
            return;
        }

        var textDocument = Brace.GetTextDocument(activeWindow);

        if (textDocument == null)
        {
            return;
        }

        var caption = activeWindow.Caption;
        var checkExclusion = false;
        EditPoint startPoint;
        EditPoint endPoint;

        // With no selection the whole document is taken and exclusions are never checked, because
        // the exclusion prefix applies only to selected text.
        if (textDocument.Selection.IsEmpty)
        {
            startPoint = textDocument.StartPoint.CreateEditPoint();
            endPoint = textDocument.EndPoint.CreateEditPoint();
        }
        else
        {
            if (ActionLoggerSettings.GetInstance().EnableExclusions)
            {
                checkExclusion = true;
            }

            startPoint = textDocument.Selection.TopPoint.CreateEditPoint();
            endPoint = textDocument.Selection.BottomPoint.CreateEditPoint();
        }

        // The character span is doubled to estimate bytes at two per character and compared with
        // MaxLOC megabytes. With MaxLOC = 1 the limit is 1,048,576, so anything over 524,288
        // characters is skipped.
        if ((decimal)((endPoint.AbsoluteCharOffset - startPoint.AbsoluteCharOffset) * 2) > ActionLoggerSettings.GetInstance().MaxLOC * 1024m * 1024m)
        {
            return;
        }

        // Get the selected text. If the selection is empty, 
        // use the text in the document window.
        string retrievedSql;

        if (textDocument.Selection.Text == string.Empty)
        {
            // GetLines ends before its second argument, so endPoint.Line + 1 keeps the last line.
            retrievedSql = startPoint.GetLines(startPoint.Line, endPoint.Line + 1);
        }
        else
        {
            retrievedSql = textDocument.Selection.Text;
        }

        if (retrievedSql == string.Empty)
        {
            return;
        }

        var connectionInfo = Host.Connections.CurrentConnection;
        var connectionName = ConstantStrings.DefaultNoDatabase;
        var uISelectedItems = Host.Connections.SelectedGroup;

        // The current connection wins. Otherwise a selected group of more than one server supplies
        // the group name and the first member's database. Failing both, the default no-database
        // text is kept.
        if (connectionInfo != null)
        {
            connectionName = connectionInfo.ServerName + ConstantStrings.DataSeparator +
                             (UIConnectionInfoUtil.GetDatabaseName(connectionInfo) ?? ConstantStrings.DefaultNoDatabase);
        }
        else if (uISelectedItems != null && uISelectedItems.Count > 1)
        {
            connectionName = uISelectedItems.Name + ConstantStrings.DataSeparator +
                             (UIConnectionInfoUtil.GetDatabaseName(uISelectedItems.First()) ?? ConstantStrings.DefaultNoDatabase);
        }

        // The caption has the saved and unsaved file endings stripped, so one query window gives
        // the same caption before and after saving.
        var entry = new HistoryEntry
        {
            Caption = caption.Replace(ConstantStrings.UnsavedCaptionFileEnding, "").Replace(ConstantStrings.UnsavedCaptionFileEndingWithAsterisk, "").Replace(ConstantStrings.SavedCaptionFileEndingWithAsterisk, "").Replace(ConstantStrings.CaptionFileEnding, ""),
            ConnectionColor = WindowColorHelper.FindControlColor(Host.Connections.EditorControl),
            DateTimeExecuted = DateTime.Now,
            Username = WindowsIdentity.GetCurrent().Name,
            Hostname = Environment.MachineName + ConstantStrings.CaptionSeparator + connectionName,
            SQLString = retrievedSql,
            Windowhandlestr = activeWindow.HWnd
        };

        // The per-window history is filled before the exclusion check, so excluded queries still
        // appear there but never reach the file or database stores.
        if (ActionLoggerSettings.GetInstance().CurrentWindowHistoryEnabled)
        {
            m_actionLoggerPreviousTabLoader.Add(entry);
        }

        if (checkExclusion)
        {
            // TrimStart with an empty char array strips leading whitespace. The first
            // ExclusionIdentifier.Length characters are then compared without regard to case: with
            // an identifier of "--x", the text "  --X select" matches and is not persisted.
            var lineEntry = retrievedSql.TrimStart(new char[] { });
            lineEntry = lineEntry.Substring(0, Math.Min(ActionLoggerSettings.GetInstance().ExclusionIdentifier.Length, lineEntry.Length)).ToLower();
            if (lineEntry == ActionLoggerSettings.GetInstance().ExclusionIdentifier.ToLower())
            {
                return;
            }
        }

        // The time is recorded only for queries that go on to the file and database savers.
        m_HandlesToExecutedDatesMap[activeWindow.HWnd] = entry.DateTimeExecuted;
        m_fileSaver.Enqueue(entry);
        m_dbSaver.Add(entry);
    }
}
