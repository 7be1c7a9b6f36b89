using EnvDTE;

public partial class SqlHistoryFeature
{
    /// <summary>
    /// The connector creates the feature at its start: the history's commands go on the add-in's
    /// menu and toolbar, and each run of a query (the host's Query.Execute) is logged before it
    /// executes.
    /// </summary>
    public SqlHistoryFeature(AddInConnector owner) : base(owner)
    {
        this.sessionManager = new SessionManager(owner);
        this.logWriter = new ActionLogWriter();
        this.sqlLogger = new QueuedSqlLogger();
        this.CreateHistoryMenu();
        this.AddToolbarCommand();
        this.historyPane = new VisibilityHistoryPane(owner);
        owner.CommandEvents.BindCommand("Query.Execute", this.OnBeforeExecute, null);
    }

    /// <summary>The background work of OnBackgroundWork; its body is in no part, and nothing starts that work.</summary>
    private void DoBackgroundWork()
    {
    }
}

/// <summary>
/// The history's session commands (declared in no part; 013 names it the manual loader): a text
/// chosen in the history windows comes back here and opens in a new query window. The other
/// commands' bodies (the toolbar's last executions, clearing, the save at shutdown) are in no part.
/// </summary>
internal sealed class SessionManager
{
    private readonly AddInConnector connector;

    public SessionManager(AddInConnector connector)
    {
        this.connector = connector;
    }

    /// <summary>Opens the chosen text in a new query window on the active window's connection.</summary>
    public void LoadResults(string text)
    {
        this.connector.ScriptWindows.OpenScriptWindow(text, this.connector.ScriptWindows.CurrentConnectionInfo);
    }

    /// <summary>The toolbar's command: it reports that it ran nothing.</summary>
    public bool ShowLastExecutions()
    {
        return false;
    }

    /// <summary>The session command: true would show its message; nothing is cleared.</summary>
    public bool ClearSavedResults()
    {
        return false;
    }

    /// <summary>At shutdown.</summary>
    public void SaveAtShutdown()
    {
    }
}

/// <summary>The aspects woven into SqlHistoryFeature's methods; PostSharp is not served, so they run as written.</summary>
internal static class AspectMethodSet05
{
    internal static readonly LoggingStandardAspect EscapeSpecialCharactersAspect = new LoggingStandardAspect(), InitializeAspect = EscapeSpecialCharactersAspect, OnBackgroundWorkAspect = EscapeSpecialCharactersAspect, CreateHistoryMenuAspect = EscapeSpecialCharactersAspect, AddToolbarCommandAspect = EscapeSpecialCharactersAspect, SettingsAspect = EscapeSpecialCharactersAspect, ShowOptionsAspect = EscapeSpecialCharactersAspect, OpenHistoryAspect = EscapeSpecialCharactersAspect, OpenTabSessionsAspect = EscapeSpecialCharactersAspect, ShowCurrentWindowHistoryAspect = EscapeSpecialCharactersAspect, RunSessionCommandAspect = EscapeSpecialCharactersAspect, OnBeforeExecuteAspect = EscapeSpecialCharactersAspect, LogActiveQueryAspect = EscapeSpecialCharactersAspect;
}
