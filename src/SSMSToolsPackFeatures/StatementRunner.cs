/*
 * Runs T-SQL from the active editor view. Text that is already selected is sent straight to
 * QueryExecutor.ExecuteQuery with _connection. Otherwise the whole buffer is parsed to find the
 * statement fragment at the caret, a span built from that fragment is selected, and then the query
 * is executed. RunStatementAtCursor selects the whole fragment through its last token, while
 * RunStatementUpToCursor selects from the fragment start to the caret. Both return false,
 * sometimes after a message box, when settings disable them, the caret line is blank or no
 * fragment is found.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using SSMSToolsPackFeatures.EdPlus;
using System;
using System.Windows.Forms;

internal sealed partial class StatementRunner
{
	/// <summary>
	/// Passed unchanged to every ExecuteQuery call in this class.
	/// </summary>
	private string _connection;

	/// <summary>
	/// RunStatementAtCursor returns true when statement is selected and false when script failed to parse
	/// </summary>
	internal bool RunStatementAtCursor()
	{
		// The type pattern also rejects a null view, so the code below always has a usable
		// IWpfTextView.
		if (!EdPlusSettings.Default().Enabled || !(EditorHost.ActiveEditorAccess.GetWpfTextView(EditorHost.ActiveEditorAccess.ActiveTextView) is IWpfTextView window))
		{
			return false;
		}

		if (!window.Selection.IsEmpty)
		{
			// An existing selection is executed as it is, without any parsing.
			return EditorHost.QueryExecutor.ExecuteQuery(_connection);
		}

		var textSnapshot = window.TextSnapshot;
		Microsoft.VisualStudio.Text.SnapshotPoint position;
		int virtualSpaces;
		Microsoft.VisualStudio.Text.Editor.CaretPosition currentCaretPosition;
		ITextSnapshotLine lineWithCaret;

		currentCaretPosition = window.Caret.Position;
		position = currentCaretPosition.BufferPosition;
		lineWithCaret = textSnapshot.GetLineFromPosition(position.Position);

		// when empty query return immediately
		if (string.IsNullOrWhiteSpace(lineWithCaret.GetText()))
		{
			MessageBox.Show("No statement found", "SqlServerTools", MessageBoxButtons.OK, MessageBoxIcon.Information);
			return false;
		}

		Microsoft.VisualStudio.Text.SnapshotPoint lineStartPosition;

		// This is the caret's column within its line: a caret at buffer offset 105 on a line
		// starting at 100 gives 5.
		virtualSpaces = position.Position - lineWithCaret.Start.Position;
		var lineNumber = lineWithCaret.LineNumber;
		// The full snapshot is parsed so that a statement spanning lines above or below the caret
		// can still be found from its line and column.
		var sqlScriptResults = FrameTitleWriter.ParseSnapshot(textSnapshot, 0, textSnapshot.Length, lineNumber, virtualSpaces);
		var fragmentFound = sqlScriptResults.GetFragment();

		if (fragmentFound == null)
		{
			var message = "";
			// A missing parse error means the script parsed but no fragment covered the caret, so
			// the message carries no error details.
			if (sqlScriptResults.GetParseError() == null)
			{
				message = "Not able to find nearby Statements/GO/Procedures. SqlServerTools might be confused." +
				          " Please try moving the cursor up to the beginning of your code.";
			}
			else
			{
				message = $"Not able to find nearby Statements/GO/Procedures due to parsing error. SqlServerTools might be confused." +
				          $" Please try moving the cursor up to the beginning of your code. {Environment.NewLine}Error message: {sqlScriptResults.GetParseError().Message}, Line Number: {sqlScriptResults.GetParseError().Line}, Column Index: {sqlScriptResults.GetParseError().Column}" +
				          $"{Environment.NewLine}";
			}

			MessageBox.Show(message, "SqlServerTools", MessageBoxButtons.OK, MessageBoxIcon.Information);
			return false;
		}

		// The fragment's zero-based start line is mapped to a buffer offset, and its start column
		// is then added to get the absolute start.
		lineStartPosition = textSnapshot.GetLineFromLineNumber(UiExtensions.GetZeroBasedStartLine(fragmentFound)).Start;

		int startPosition = lineStartPosition.Position + UiExtensions.GetZeroBasedStartColumn(fragmentFound);

		var parsedToken = fragmentFound.ScriptTokenStream[fragmentFound.LastTokenIndex];

		lineStartPosition = textSnapshot.GetLineFromLineNumber(UiExtensions.GetZeroBasedLine(parsedToken)).Start;

		// The end lies just past the fragment's last token: if that token's line starts at 200,
		// its column is 14 and its text is "t1", stop is 216.
		var stop =
		lineStartPosition.Position
		+ (UiExtensions.GetZeroBasedColumn(parsedToken) + parsedToken.Text.Length);

		// select whole statement at once
		var span = new SnapshotSpan(textSnapshot, startPosition, stop - startPosition);
		// Passing false makes the selection non-reversed, so it runs from start to stop.
		window.Selection.Select(span, false);

		// The caret is placed at the end of the selected statement before execution.
		window.Caret.MoveTo(new SnapshotPoint(textSnapshot, stop));

		var result = EditorHost.QueryExecutor.ExecuteQuery(_connection);

		// Avoid crippling effect on intellisense
		if (!EdPlusSettings.Default().RunStatementAtCursorSelectQuery)
		{
			// restore Caret to location where intellisense can work
			window.Caret.MoveTo(position);
		}

		return result;
	}

	/// <summary>
	/// RunStatementUpToCursor returns true when statement is selected and false when script failed to parse
	/// </summary>
	internal bool RunStatementUpToCursor()
	{
		// Beyond the general switch, this command also needs the only-up-to-cursor setting.
		if (!EdPlusSettings.Default().RunStatementAtCursorOnlyUpToCursor || !EdPlusSettings.Default().Enabled || !(EditorHost.ActiveEditorAccess.GetWpfTextView(EditorHost.ActiveEditorAccess.ActiveTextView) is IWpfTextView window))
		{
			return false;
		}

		// With an existing selection the parsing block is skipped and the selection is executed
		// directly.
		if (window.Selection.IsEmpty)
		{
			var textSnapshot = window.TextSnapshot;
			Microsoft.VisualStudio.Text.SnapshotPoint position;
			int virtualSpaces;
			ITextSnapshotLine lineWithCaret;
			Microsoft.VisualStudio.Text.Editor.CaretPosition currentCaretPosition;

			currentCaretPosition = window.Caret.Position;
			position = currentCaretPosition.BufferPosition;
			lineWithCaret = textSnapshot.GetLineFromPosition(position.Position);

			// when empty query return immediately
			if (string.IsNullOrWhiteSpace(lineWithCaret.GetText()))
			{
				MessageBox.Show("No statement found", "SqlServerTools", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}

			Microsoft.VisualStudio.Text.SnapshotPoint lineStartPosition;

			virtualSpaces = position.Position - lineWithCaret.Start.Position;
			var lineNumber = lineWithCaret.LineNumber;
			var sqlScriptResults = FrameTitleWriter.ParseSnapshot(textSnapshot, 0, textSnapshot.Length, lineNumber, virtualSpaces);
			var fragmentFound = sqlScriptResults.GetFragment();

			if (fragmentFound == null)
			{
				var message = "";
				if (sqlScriptResults.GetParseError() == null)
				{
					message = "Not able to find nearby Statements/GO/Procedures. SqlServerTools might be confused." +
					          " Please try moving the cursor up to the beginning of your code.";
				}
				else
				{
					message = $"Not able to find nearby Statements/GO/Procedures due to parsing error. SqlServerTools might be confused." +
					          $" Please try moving the cursor up to the beginning of your code. {Environment.NewLine}Error message: {sqlScriptResults.GetParseError().Message}, Line Number: {sqlScriptResults.GetParseError().Line}, Column Index: {sqlScriptResults.GetParseError().Column}" +
					          $"{Environment.NewLine}";
				}
				MessageBox.Show(message, "SqlServerTools", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}

			lineStartPosition = textSnapshot.GetLineFromLineNumber(UiExtensions.GetZeroBasedStartLine(fragmentFound)).Start;
			int start;
			int stop;

			start = lineStartPosition.Position + UiExtensions.GetZeroBasedStartColumn(fragmentFound);
			// The end is the caret itself, so any part of the statement after the caret is left
			// out.
			stop = position.Position;

			// The fragment can begin after the caret. For example, a start of 120 with the caret
			// at 110 would give a negative length, so the command reports that no statement was
			// found instead.
			if (stop < start)
			{
				MessageBox.Show("No statement found", "SqlServerTools", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}

			// select whole statement at once
			var span = new SnapshotSpan(textSnapshot, start, stop - start);
			window.Selection.Select(span, false);
		}
		return EditorHost.QueryExecutor.ExecuteQuery(_connection);
	}
}
