// 016's FrameTitleWriter is 015's WindowFrameTitles (the parse at the caret is below)
global using FrameTitleWriter = WindowFrameTitles;
using System.Collections.Generic;
using System.IO;
using EnvDTE80;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Microsoft.VisualStudio.Text;
using SSMSToolsPackFeatures.EdPlus;

/// <summary>
/// The runner's other half, not in the first commit. Its two commands are registered by the EdPlus
/// feature (013 EdPlusWorkspaceManager.AddCommands), which is not built (it needs the shell's WPF
/// tab types); as with find in Object Explorer, the connector creates the runner, which registers
/// the same two commands on the Tools menu.
/// </summary>
internal sealed partial class StatementRunner
{
    public StatementRunner(AddInConnector connector)
    {
        EditorHost.Connector = connector;
        CommandBinder command = connector.MenuHelper.CommandManager.AddCommand(vsCommandControlType.vsCommandControlTypeButton, "Run statement at cursor", "Run statement", "Run statement", 0, connector.CommandEvents.KeyBindingShortCutPrefix + EdPlusSettings.GetInstance().RunStatementAtCursorShortcut, vsCommandStyle.vsCommandStyleText);
        command.SetExecuteHandler(new CommandBinder.ClickHandler(this.RunStatementAtCursor));
        command.AddButtonAt(connector.MenuHelper.ToolsMenu, connector.MenuHelper.ToolsMenu.Controls.Count + 1, true);
        command = connector.MenuHelper.CommandManager.AddCommand(vsCommandControlType.vsCommandControlTypeButton, "Run statement up to cursor", "Run up to cursor", "Run up to cursor", 0, connector.CommandEvents.KeyBindingShortCutPrefix + EdPlusSettings.GetInstance().RunStatementUpToCursorShortcut, vsCommandStyle.vsCommandStyleText);
        command.SetExecuteHandler(new CommandBinder.ClickHandler(this.RunStatementUpToCursor));
        command.AddButtonAt(connector.MenuHelper.ToolsMenu, connector.MenuHelper.ToolsMenu.Controls.Count + 1, false);
    }
}

/// <summary>
/// 016's way to the active query editor, declared nowhere: the connector's script windows (the
/// active text view, <c>ActiveTextView</c>, and its WPF editor view, <c>GetWpfTextView</c>) and the query run (<c>e</c>).
/// </summary>
internal static class EditorHost
{
    internal static AddInConnector Connector;

    public static ActiveEditor ActiveEditorAccess
    {
        get { return new ActiveEditor(Connector.ScriptWindows); }
    }

    public static AddInConnector QueryExecutor
    {
        get { return Connector; }
    }
}

internal static partial class WindowFrameTitles
{
    /// <summary>
    /// 016's parse at the caret (<c>FrameTitleWriter.ParseSnapshot</c>): the snapshot's text from start over
    /// length is parsed; the state holds the statement at the line and column (0-based), or the
    /// first parse error, and the table variables the script declares.
    /// </summary>
    internal static ScriptParseState ParseSnapshot(ITextSnapshot snapshot, int start, int length, int line, int column)
    {
        ScriptParseState state = new ScriptParseState();
        TSqlFragment fragment;
        IList<ParseError> errors;
        using (StringReader reader = new StringReader(snapshot.GetText(start, length)))
        {
            fragment = new TSql150Parser(true).Parse(reader, out errors);
        }
        if (errors.Count > 0)
        {
            state.SetParseError(errors[0]);
            return state;
        }
        VariableCollector statements = new VariableCollector(line, column);
        fragment.Accept(statements);
        state.SetFragment(statements.GetCurrentStatement());
        state.GetItems().AddRange(statements.GetVariables());
        return state;
    }
}

/// <summary>The active query editor, under the names the runner reaches it by (the script windows' own
/// short names are taken by the tab tools).</summary>
internal sealed class ActiveEditor
{
    private readonly ScriptWindowManager windows;

    public ActiveEditor(ScriptWindowManager windows)
    {
        this.windows = windows;
    }

    public Microsoft.VisualStudio.TextManager.Interop.IVsTextView ActiveTextView
    {
        get { return this.windows.ActiveTextView; }
    }

    public Microsoft.VisualStudio.Text.Editor.IWpfTextView GetWpfTextView(Microsoft.VisualStudio.TextManager.Interop.IVsTextView view)
    {
        return this.windows.GetWpfTextView2(view);
    }
}
