/*
 * Reformats T-SQL in the active editor document, either the whole text or the current selection.
 * It also keeps the lookup data that formatting depends on: token-type values resolved by enum
 * name, and keywords grouped by their upper-cased first letter. FormatActiveDocument reads its
 * options from the shared text-format settings. It runs the text through f and writes the result
 * back inside one undo context, or reports parse errors without touching the buffer.
 * RefreshKeywords rebuilds the keyword index under a progress dialog. LoadTokenTypes must run
 * before QualifyToken so that the source and target token fields are set.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.SqlServer.TransactSql.ScriptDom;

[ComVisible(false)]
public partial class SqlKeywordFormatter : Quadruple
{
	/// <summary>
	/// Maps each TSqlTokenType member name to its integer value and is filled by LoadTokenTypes. It
	/// must already exist before that call.
	/// </summary>
	private Dictionary<string, int> tokenTypesByName;

	private TSqlTokenType firstExtraTokenType;

	private TSqlTokenType secondExtraTokenType;

	private TSqlTokenType thirdExtraTokenType;

	private TSqlTokenType fourthExtraTokenType;

	/// <summary>
	/// Source and target fields pair up by position: QualifyToken swaps each source token type for
	/// its matching target.
	/// </summary>
	private TSqlTokenType firstSourceTokenType;

	private TSqlTokenType firstTargetTokenType;

	private TSqlTokenType secondSourceTokenType;

	private TSqlTokenType secondTargetTokenType;

	private TSqlTokenType thirdSourceTokenType;

	private TSqlTokenType thirdTargetTokenType;

	/// <summary>
	/// Holds upper-cased keywords keyed by their upper-cased first character and is rebuilt whole
	/// by BuildKeywordIndex.
	/// </summary>
	private Dictionary<char, List<string>> keywordsByInitial;

	static SqlKeywordFormatter()
	{
		// Runs once, before first use of this type, and stores one entry in the settings context.
		SSMSToolsPackFeatures.TextFormat.TextFormatSettings.a().Context[StringTable.fh(15492)] = StringTable.fh(15502);
	}

	/// <summary>
	/// Each lookup throws KeyNotFoundException if the enum has no member with that name. Enum
	/// aliases sharing a value all store the single name Enum.GetName returns.
	/// </summary>
	private void LoadTokenTypes()
	{
		Type tokenEnumType = typeof(TSqlTokenType);
		Array values = Enum.GetValues(tokenEnumType);
		for (int index = 0; index < values.Length; index++)
		{
			int value = (int)values.GetValue(index);
			string name = Enum.GetName(tokenEnumType, value);
			tokenTypesByName[name] = value;
		}
		firstExtraTokenType = (TSqlTokenType)tokenTypesByName[StringTable.fh(15578)];
		secondExtraTokenType = (TSqlTokenType)tokenTypesByName[StringTable.fh(15670)];
		thirdExtraTokenType = (TSqlTokenType)tokenTypesByName[StringTable.fh(15735)];
		thirdTargetTokenType = (TSqlTokenType)tokenTypesByName[StringTable.fh(15629)];
		fourthExtraTokenType = (TSqlTokenType)tokenTypesByName[StringTable.fh(15675)];
		firstSourceTokenType = (TSqlTokenType)tokenTypesByName[StringTable.fh(15564)];
		firstTargetTokenType = (TSqlTokenType)tokenTypesByName[StringTable.fh(15633)];
		secondSourceTokenType = (TSqlTokenType)tokenTypesByName[StringTable.fh(15658)];
		secondTargetTokenType = (TSqlTokenType)tokenTypesByName[StringTable.fh(15621)];
		thirdSourceTokenType = (TSqlTokenType)tokenTypesByName[StringTable.fh(15563)];
	}

	public override ApplicationSettingsBase Settings
	{
		get
		{
			return SSMSToolsPackFeatures.TextFormat.TextFormatSettings.a();
		}
	}

	/// <summary>
	/// The index is rebuilt in any case; the refresh call only runs when the dialog ends with OK.
	/// The method always reports true.
	/// </summary>
	private bool RefreshKeywords()
	{
		using (ProgressDialog dialog = new ProgressDialog(BuildKeywordIndex))
		{
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				bool isActive = WindowColoringHelpers.IsFormattingActive();
				base.b.ac.e(isActive, !isActive);
			}
		}
		return true;
	}

	/// <summary>
	/// Returns false without editing when formatting is disabled, no format option is on, no
	/// document is open, or the user declines a prompt or hits parse errors.
	/// </summary>
	private bool FormatActiveDocument()
	{
		var settings = SSMSToolsPackFeatures.TextFormat.TextFormatSettings.a();
		if (!settings.Enabled
			|| (!settings.FormatDatabaseObjects && !settings.FormatKeywords && !settings.AddSemicolonsToStatements)
			|| base.b.q.ActiveDocument == null)
		{
			return false;
		}

		TextDocument document = Twosome.GetFirst(base.b.q.ActiveWindow);
		if (document == null)
		{
			return false;
		}

		string text = "";
		int line = 0;
		int column = 0;
		EditPoint startPoint = null;
		EditPoint endPoint = null;
		IList<ParseError> errors = null;
		string errorText = null;

		// An empty selection means the whole document is formatted; otherwise the range runs from
		// the anchor to the caret.
		if (document.Selection.Text.Length == 0)
		{
			startPoint = document.StartPoint.CreateEditPoint();
			endPoint = document.EndPoint.CreateEditPoint();
		}
		else
		{
			startPoint = document.Selection.AnchorPoint.CreateEditPoint();
			endPoint = document.Selection.ActivePoint.CreateEditPoint();
		}

		// Math.Abs covers selections made backwards, where the caret line sits above the anchor
		// line.
		if (settings.ShowLongDurationWarning && Math.Abs(endPoint.Line - startPoint.Line) > ResourceTables.GetInt(104))
		{
			string warning = string.Concat(new string[]
			{
				StringTable.fh(15869),
				Environment.NewLine,
				StringTable.fh(15817),
				Environment.NewLine,
				StringTable.fh(15918)
			});
			if (MessageBox.Show(warning, StringTable.fh(15888), MessageBoxButtons.YesNo, (MessageBoxIcon)ResourceTables.GetInt(43)) != DialogResult.Yes)
			{
				return false;
			}
		}

		text = startPoint.GetText(endPoint);
		// The caret position is taken before the edit so it can be restored afterwards. After
		// reformatting it may land on different text.
		line = document.Selection.ActivePoint.Line;
		column = document.Selection.ActivePoint.LineCharOffset;
		errorText = "";
		errors = null;
		text = f(text, out errors);

		// The text is formatted, but on any error nothing is written back. Answering Yes moves the
		// caret to the first error.
		if (errors.Count > 0)
		{
			foreach (ParseError error in errors)
			{
				errorText = string.Concat(new string[]
				{
					errorText,
					StringTable.fh(15989),
					error.Line.ToString(),
					StringTable.fh(15986),
					error.Column.ToString(),
					StringTable.fh(15975),
					error.Message,
					Environment.NewLine
				});
			}
			string message = string.Concat(new string[]
			{
				StringTable.fh(15953),
				Environment.NewLine,
				errorText,
				Environment.NewLine,
				StringTable.fh(16055)
			});
			if (MessageBox.Show(message, StringTable.fh(15888), MessageBoxButtons.YesNo, (MessageBoxIcon)ResourceTables.GetInt(30)) == DialogResult.Yes)
			{
				document.Selection.MoveToLineAndOffset(errors[0].Line, errors[0].Column, false);
			}
			return false;
		}

		// Any open undo context is closed first, so the replacement becomes one undo step of its
		// own.
		if (base.b.q.UndoContext.IsOpen)
		{
			base.b.q.UndoContext.Close();
		}
		base.b.q.UndoContext.Open(StringTable.fh(16040), false);

		startPoint.ReplaceText(endPoint, text, (int)vsEPReplaceTextOptions.vsEPReplaceTextAutoformat);
		document.Selection.MoveToLineAndOffset(line, column, false);

		if (base.b.q.UndoContext.IsOpen)
		{
			base.b.q.UndoContext.Close();
		}
		return true;
	}

	/// <summary>
	/// Walks the statement tree depth-first, adding each parent before its children. Only public
	/// properties typed as TSqlStatement, a subclass of it, or StatementList are followed. For
	/// example, a block holding two statements yields the block, then each child in order.
	/// </summary>
	private void CollectStatements(TSqlStatement statement, List<TSqlStatement> statements)
	{
		if (statement == null)
		{
			return;
		}
		statements.Add(statement);
		PropertyInfo[] properties = statement.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public);
		for (int index = 0; index < properties.Length; index++)
		{
			PropertyInfo property = properties[index];
			if (property.PropertyType != typeof(TSqlStatement)
				&& !property.PropertyType.IsSubclassOf(typeof(TSqlStatement))
				&& property.PropertyType != typeof(StatementList))
			{
				continue;
			}
			object value = property.GetValue(statement, null);
			if (value == null)
			{
				continue;
			}
			if (property.PropertyType == typeof(StatementList))
			{
				foreach (TSqlStatement child in (value as StatementList).Statements)
				{
					CollectStatements(child, statements);
				}
				continue;
			}
			CollectStatements(value as TSqlStatement, statements);
		}
	}

	/// <summary>
	/// Leaves the token unchanged unless FullyQualifyKeywords is set. A replacement keeps the
	/// original offset, line and column but carries the target type and new text.
	/// </summary>
	private TSqlParserToken QualifyToken(TSqlParserToken token)
	{
		if (!SSMSToolsPackFeatures.TextFormat.TextFormatSettings.a().FullyQualifyKeywords)
		{
			return token;
		}
		if (token.TokenType == firstSourceTokenType)
		{
			return new TSqlParserToken(firstTargetTokenType, token.Offset, StringTable.fh(16112), token.Line, token.Column);
		}
		if (token.TokenType == secondSourceTokenType)
		{
			return new TSqlParserToken(secondTargetTokenType, token.Offset, StringTable.fh(16100), token.Line, token.Column);
		}
		if (token.TokenType == thirdSourceTokenType)
		{
			return new TSqlParserToken(thirdTargetTokenType, token.Offset, StringTable.fh(16108), token.Line, token.Column);
		}
		return token;
	}

	/// <summary>
	/// Every keyword must be non-empty, because its first character is read. Duplicates are stored
	/// twice.
	/// </summary>
	internal void BuildKeywordIndex()
	{
		keywordsByInitial = new Dictionary<char, List<string>>(SSMSToolsPackFeatures.TextFormat.TextFormatSettings.a().ActiveKeyWords.Count);
		foreach (string keyword in SSMSToolsPackFeatures.TextFormat.TextFormatSettings.a().ActiveKeyWords)
		{
			char initial = char.ToUpper(keyword[0]);
			if (!keywordsByInitial.ContainsKey(initial))
			{
				keywordsByInitial.Add(initial, new List<string>());
			}
			keywordsByInitial[initial].Add(keyword.ToUpper());
		}
		// Adds an empty list for each character code in the resource range and for one extra
		// character, so lookups by those initials find a list even when no keyword starts with
		// them.
		for (int code = ResourceTables.GetInt(69); code <= ResourceTables.GetInt(89); code++)
		{
			char initial = (char)code;
			if (!keywordsByInitial.ContainsKey(initial))
			{
				keywordsByInitial.Add(initial, new List<string>());
			}
		}
		char extraInitial = (char)ResourceTables.GetInt(86);
		if (!keywordsByInitial.ContainsKey(extraInitial))
		{
			keywordsByInitial.Add(extraInitial, new List<string>());
		}
	}
}
