using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Microsoft.VisualStudio.TextManager.Interop;
using SSMSToolsPackFeatures.EdPlus;

/// <summary>
/// The check before a query runs, declared nowhere in the first commit: the EdPlus feature (013
/// EdPlusWorkspaceManager.InterceptCommand, 014's copy calls it AutoRenameChecker.Check) cancels the
/// run when <c>go.a()</c> (this class) says so. That feature is not built (it needs the shell's WPF tab types), so the
/// connector creates the guard, which binds the same handler to Query.Execute.
/// </summary>
internal sealed class RiskyStatementGuard
{
    private readonly AddInConnector connector;

    public RiskyStatementGuard(AddInConnector connector)
    {
        this.connector = connector;
        connector.CommandEvents.BindCommand("Query.Execute", this.InterceptCommand, null);
    }

    private void InterceptCommand(string guid, int id, ref object customIn, ref object customOut, ref bool cancelDefault)
    {
        if (!EdPlusSettings.GetInstance().Enabled) return;

        cancelDefault = this.ShouldCancelRun();
    }

    /// <summary>
    /// Lists the risky statements (016 DangerousStatementVisitor) of the text that runs, the
    /// selection or else the whole script, for the user to confirm; true (cancel the run) unless
    /// the user confirms with OK. Nothing risky, or a script that does not parse, runs as it is.
    /// </summary>
    internal bool ShouldCancelRun()
    {
        IVsTextView view = this.connector.ScriptWindows.ActiveTextView;
        if (view == null) return false;
        view.GetBuffer(out IVsTextLines buffer);
        view.GetSelection(out int startLine, out int startColumn, out int endLine, out int endColumn);
        if (startLine > endLine || startLine == endLine && startColumn > endColumn)
        {
            (startLine, startColumn, endLine, endColumn) = (endLine, endColumn, startLine, startColumn);
        }
        if (startLine == endLine && startColumn == endColumn)
        {
            buffer.GetLineCount(out int lineCount);
            buffer.GetLengthOfLine(lineCount - 1, out endColumn);
            (startLine, startColumn, endLine) = (0, 0, lineCount - 1);
        }
        buffer.GetLineText(startLine, startColumn, endLine, endColumn, out string text);
        IList<ParseError> errors;
        TSqlFragment fragment;
        using (StringReader reader = new StringReader(text ?? ""))
        {
            fragment = new TSql150Parser(true).Parse(reader, out errors);
        }
        if (errors.Count > 0) return false;
        DangerousStatementVisitor visitor = new DangerousStatementVisitor(startLine, startColumn);
        fragment.Accept(visitor);
        List<ListEntry> findings = visitor.GetOrderedFindings();
        if (findings.Count == 0) return false;
        using (SelectionForm form = new SelectionForm(findings, this.connector.ScriptWindows.ActiveEditorControl, "The script holds risky statements. Run it anyway?"))
        {
            return form.ShowDialog(ServiceLocator.MainShellWindow) != DialogResult.OK;
        }
    }
}
