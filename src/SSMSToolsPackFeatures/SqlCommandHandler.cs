/*
 * Provides editor command handlers for a SQL query window: one closes every open CountdownForm,
 * and another expands a `*` at the caret into column names. Expansion parses the whole buffer,
 * walks the tree with SelectStarRewriter to find the star and its statement, gathers columns from
 * the FROM clause and then from CTEs into one item list, and passes that list to DoExpandStar.
 * Smaller helpers decide whether to use table aliases, show a numbered list of tables in a message
 * form, and bracket-quote names.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;
using SSMSToolsPackFeatures.EdPlus;

internal sealed partial class SqlCommandHandler
{
	/// <summary>
	/// Any exception is swallowed, and the result is always false.
	/// </summary>
	private bool CloseCountdownForms(VSConstants.VSStd2KCmdID commandId, IVsTextView textView, IntPtr input)
	{
		try
		{
			// ToList takes a snapshot first, because closing a form removes it from
			// Application.OpenForms, and changing that collection while enumerating it would
			// throw.
			IEnumerator<Form> enumerator = (from form in Application.OpenForms.Cast<Form>()
			where form is CountdownForm
			select form).ToList().GetEnumerator();
			try
			{
				for (;;)
				{
					if (!enumerator.MoveNext())
					{
						break;
					}
					enumerator.Current.Close();
				}
			}
			finally
			{
				if (enumerator != null)
				{
					enumerator.Dispose();
				}
			}
		}
		catch
		{
		}
		return false;
	}

	private bool ExpandSelectStar(VSConstants.VSStd2KCmdID commandId, IVsTextView textView, IntPtr input)
	{
		string text = null;
		int line;
		// EnableExpandStar 0 turns expansion off, 1 allows it only on Tab, and 2 only on Return;
		// any other value lets every command through.
		if (!EdPlusSettings.Default().Enabled || 0 == EdPlusSettings.Default().EnableExpandStar || ((EdPlusSettings.Default().EnableExpandStar == 1 && commandId != VSConstants.VSStd2KCmdID.TAB) || (EdPlusSettings.Default().EnableExpandStar == 2 && commandId != VSConstants.VSStd2KCmdID.RETURN)))
		{
			return false;
		}
		textView.GetCaretPos(out line, out int column);
		IVsTextLines buffer;
		textView.GetBuffer(out buffer);
		if (column > 1)
		{
			text = null;
			buffer.GetLineText(line, column - 2, line, column, out text);
			if (text == null || text == "/*" || text[1] != '*')
			{
				return false;
			}
		}
		else
		{
			// Near the start of the line, only the single character before the caret is checked.
			buffer.GetLineText(line, column - 1, line, column, out text);
			if (text != "*")
			{
				return false;
			}
		}
		buffer.GetLineCount(out int lineCount);
		object startPoint = null;
		object endPoint = null;
		buffer.GetLengthOfLine(lineCount - 1, out int lastLineLength);
		// The two edit points span the whole buffer, from (0,0) to the end of the last line; the
		// caret is passed to the parser 1-based.
		buffer.CreateEditPoint(0, 0, out startPoint);
		buffer.CreateEditPoint(lineCount - 1, lastLineLength, out endPoint);
		ScriptParseState parseState = WindowFrameTitles.ParseScript(startPoint as EditPoint, endPoint as EditPoint, line + 1, column + 1);
		// With no fragment, a parse error is reported with its position; otherwise the message
		// asks the user to reopen the window.
		if (parseState.GetFragment() == null)
		{
			string message = "";
			if (parseState.GetParseError() != null)
			{
				message = string.Concat(new string[]
				{
					"Query you attempted to expand cannot be parsed:",
					Environment.NewLine,
					Environment.NewLine,
					parseState.GetParseError().Message,
					" (at line #",
					parseState.GetParseError().Line.ToString(),
					", col #",
					parseState.GetParseError().Column.ToString(),
					")",
					Environment.NewLine
				});
			}
			else
			{
				message = "Please close and reopen query window to use this shortcut." + Environment.NewLine;
			}
			CountdownForm countdownForm = new CountdownForm(500, true);
			countdownForm.SetMessage(message);
			countdownForm.Show(ServiceLocator.MainShellWindow);
			return false;
		}
		SelectStarRewriter rewriter = new SelectStarRewriter(line, column);
		parseState.GetFragment().Accept(rewriter);
		// Nothing is expanded unless the rewriter found both a star at the caret and its enclosing
		// statement.
		if (rewriter.GetSelectStar() == null || rewriter.GetStatement() == null)
		{
			return false;
		}
		FromClause fromClause = rewriter.GetFromClause();
		if (fromClause == null)
		{
			return false;
		}
		// The FROM collector starts from the items held by the parse state, and the CTE pass then
		// runs on the items the FROM pass produced.
		FromClauseColumnCollector fromCollector = new FromClauseColumnCollector(line, column, parseState.GetItems());
		fromClause.Accept(fromCollector);
		CteColumnCollector cteCollector = new CteColumnCollector(fromCollector.GetItems(), line, column);
		rewriter.GetStatement().Accept(cteCollector);
		return this.DoExpandStar(textView, buffer, rewriter.GetSelectStar(), fromCollector.GetItems());
	}

	private bool UseTableAlias(int tableCount)
	{
		// One table uses aliases only if the setting allows it; more than one always does; zero or
		// a negative count never does.
		if (tableCount == 0)
		{
			return false;
		}
		if (tableCount != 1)
		{
			return tableCount > 1;
		}
		return EdPlusSettings.Default().IncludeTableAliasForSingleTable;
	}

	private void ShowTableAliases(List<DerivedTableInfo> tables, string fallbackServer, string fallbackDatabase)
	{
		// An empty list shows no form.
		if (tables.Count != 0)
		{
			string text = string.Concat(new string[]
			{
				"Local Variables",
				Environment.NewLine,
				Environment.NewLine
			});
			int num = 1;
			using (List<DerivedTableInfo>.Enumerator enumerator = tables.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					DerivedTableInfo table = enumerator.Current;
					// Each line reads "n. server<TAB>database<TAB>schema<TAB>" followed by the
					// name and the variable name, with fallbacks for an empty server or database
					// and "NULL" for an empty schema, e.g. "1. srv<TAB>db<TAB>NULL<TAB>T".
					text = text + num.ToString() + ". ";
					if (table.quotedServer != "")
					{
						text = text + table.quotedServer + "\t";
					}
					else
					{
						text = text + fallbackServer + "\t";
					}
					if (table.quotedDatabase != "")
					{
						text = text + table.quotedDatabase + "\t";
					}
					else
					{
						text = text + fallbackDatabase + "\t";
					}
					if (table.quotedSchema != "")
					{
						text = text + table.quotedSchema + "\t";
					}
					else
					{
						text += "NULL\t";
					}
					if (table.quotedName != "")
					{
						text += table.quotedName;
					}
					if (table.variableName != "")
					{
						text += table.variableName;
					}
					text += Environment.NewLine;
					num++;
				}
			}
			text = string.Concat(new string[]
			{
				text,
				Environment.NewLine,
				"Read the documentation to learn how to set Tab Aliases used by Intellisense or refer to",
				Environment.NewLine,
				"https://docs.example/SSMSToolsPack/wiki",
				Environment.NewLine,
				"to access complete instructions."
			});
			CountdownForm countdownForm = new CountdownForm(0);
			countdownForm.SetMessage(text);
			countdownForm.Show(ServiceLocator.MainShellWindow);
		}
	}

	/// <summary>
	/// A name stays unquoted only if it starts with a letter, '@' or '#' and every character is a
	/// letter, a digit, '@', '#', '_' or '$'; so "Order Details" becomes "[Order Details]" and "_x"
	/// becomes "[_x]".
	/// </summary>
	private string QuoteName(string name)
	{
		if (name == "")
		{
			return name;
		}
		char c = name.First<char>();
		if ((char.IsLetter(c) || c == '@' || c == '#') && name.All(delegate(char ch)
		{
			if (char.IsLetterOrDigit(ch))
			{
				return true;
			}
			if (ch != '@' && ch != '#' && ch != '_')
			{
				return ch == '$';
			}
			return true;
		}))
		{
			return name;
		}
		return "[" + name + "]";
	}
}
