/*
 * Decides how Transact-SQL editor commands are handled for expanding a SELECT star into column
 * names. The expand-star check reads the text just before the caret, parses the whole buffer, and
 * walks the syntax tree with visitors to find the star, its statement, its FROM clause and the
 * columns that clause supplies, before handing them to doExpandStar. Parse failures and table
 * information are shown in CountdownForm windows owned by the main window. The formatting check
 * closes those windows. The helpers decide whether to use table aliases and bracket-quote
 * identifiers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SSMSToolsPackFeatures.EdPlus;

internal sealed partial class EditorCommandHandler
{
	bool GetFormattingCodeShouldBeAccepted(Microsoft.VisualStudio.VSConstants.VSStd2KCmdID nCmdID, IVsTextView pvaIn, IntPtr pvaOut)
	{
		try
		{
			//close all EdPlus warning windows
			foreach (CountdownForm form in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f is CountdownForm).ToList())
			{
				form.Close();
			}
		}
		catch (Exception ex) { }

		return false;
	}
	bool GetExpandStarCodeShouldBeAccepted(Microsoft.VisualStudio.VSConstants.VSStd2KCmdID nCmdID, IVsTextView pvaIn, IntPtr pvaOut)
	{
		// EnableExpandStar 0 turns the feature off, 1 allows only TAB, 2 allows only RETURN, and
		// any other value allows either key.
		if (!(EdPlusSettings.Instance.Enabled && EdPlusSettings.Instance.EnableExpandStar != 0
			&& (EdPlusSettings.Instance.EnableExpandStar != 1 || nCmdID == VSConstants.VSStd2KCmdID.TAB)
			&& (EdPlusSettings.Instance.EnableExpandStar != 2 || nCmdID == VSConstants.VSStd2KCmdID.RETURN)))
		{
			return false;
		}

		int iLine;
		int iColumn;

		pvaIn.GetCaretPos(out iLine, out iColumn);

		string strLine = null;
		IVsTextLines vtlLines;

		pvaIn.GetBuffer(out vtlLines);

		if (iColumn <= 1)
		{
			// At column 0 or 1 only one character before the caret is read; for column 0 the start
			// index is -1, and expansion continues only when that character is a star.
			vtlLines.GetLineText(iLine, iColumn - 1, iLine, iColumn, out strLine);

			if (strLine != "*")
			{
				return false;
			}
		}
		else
		{
			// Reads the two characters before the caret; after typing "SELECT *", the caret is at
			// column 8, the text read is " *", and index 1 is the star.
			vtlLines.GetLineText(iLine, iColumn - 2, iLine, iColumn, out strLine);
			if (strLine == null || strLine == " ," || strLine[1] != '*')
			{
				return false;
			}
		}
		int lineCount;
		int length;
		object editStart;
		object editEnd;

		// The edit points cover the whole buffer, from the start of the first line to the end of
		// the last line. The parser gets a one-based caret position, while the visitors below get
		// the zero-based one.
		vtlLines.GetLineCount(out lineCount);
		vtlLines.GetLengthOfLine(lineCount - 1, out length);

		vtlLines.CreateEditPoint(0, 0, out editStart);
		vtlLines.CreateEditPoint(lineCount - 1, length, out editEnd);
		ParseResult script = EdPlusTabExtension.ParseAndBindScript(editStart as EditPoint, editEnd as EditPoint, iLine + 1, iColumn + 1);

		// A null fragment means the script did not parse. The message includes the error's line
		// and column when an error object exists, and the method returns false as it does when
		// expansion does not apply.
		if (script.GetFragment() == null)
		{
			string strMessage = "";
			ParseError error = script.GetError();

			if (error == null)
			{
				strMessage = "Statement is not valid and could not be parsed:" + Environment.NewLine;
			}
			else
			{
				strMessage = $"Statement is not valid and could not be parsed:{Environment.NewLine}{Environment.NewLine}Parsing error:{Environment.NewLine}{error.Message}{Environment.NewLine}Line: {error.Line.ToString()}{Environment.NewLine}Column: {error.Column.ToString()}{Environment.NewLine}{Environment.NewLine}";
			}

			CountdownForm form = new CountdownForm(392, true);
			form.SetTitleText(strMessage);
			form.Show(Dyad.MainWindow);   // Prevents the window from coming up behind VS when VS looses/gains focus
			return false;
		}

		SelectStarCapturingVisitor query = new SelectStarCapturingVisitor(iLine, iColumn);
		script.GetFragment().Accept(query);

		// Both the star and its enclosing statement are needed; either being null means the caret
		// is not on a star inside a statement.
		if (query.GetSelectStar() == null || query.GetStatement() == null)
		{
			// Not in the right place and therefore nothing more to do.
			return false;
		}

		FromClause fromClause = query.GetFromClause();

		if (fromClause == null)
		{
			return false;
		}

		var fromVisitor = new FromClauseVisitor(iLine, iColumn, script.GetStatements());
		fromClause.Accept(fromVisitor);

		// The CTE visitor is built from the FROM visitor's columns and walks the whole statement,
		// so it must run after the FROM clause has been visited.
		var cteVisitor = new CteColumnVisitor(fromVisitor.GetFromColumns(), iLine, iColumn);
		query.GetStatement().Accept(cteVisitor);

		return doExpandStar(pvaIn, vtlLines, query.GetSelectStar(), fromVisitor.GetFromColumns());
	}
	bool IncludeTableAliasForCurrentQuery(int tableCount)
	{
		// Zero or negative counts give false, one table follows the setting, and two or more
		// always use aliases.
		if (tableCount == 0)
		{
			return false;
		}
		else if (tableCount == 1)
		{
			if (EdPlusSettings.Instance.IncludeTableAliasForSingleTable)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		else if (tableCount > 1)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	void displayStarTypeInfoWindow(List<OutputColumnSet> columnsInfo, string schemaName, string tableName)
	{
		if (columnsInfo.Count == 0)
		{
			return;
		}

		string display = "Table: " + Environment.NewLine + Environment.NewLine;

		int i = 1;

		foreach (OutputColumnSet column in columnsInfo)
		{
			display += i.ToString() + ". ";

			// An empty Source or FullName falls back to the schema or table name passed in.
			// DataType and Definition are appended with no separator, so schema "dbo", column "Id"
			// and type "int" give "1. dbo, Id, , int".
			if (column.Source != "")
			{
				display += column.Source + ", ";
			}
			else
			{
				display += schemaName + ", ";
			}

			if (column.FullName != "")
			{
				display += column.FullName + ", ";
			}
			else
			{
				display += tableName + ", ";
			}

			if (column.Catalog != "")
			{
				display += column.Catalog + ", ";
			}
			else
			{
				display += ", ";
			}

			if (column.DataType != "")
			{
				display += column.DataType;
			}

			if (column.Definition != "")
			{
				display += column.Definition;
			}

			display += Environment.NewLine;

			i++;
		}

		display += Environment.NewLine + "Put together statement:" + Environment.NewLine + "SELECT" + Environment.NewLine + "FROM";

		CountdownForm form = new CountdownForm(586);

		form.SetTitleText(display);

		form.Show(Dyad.MainWindow); // Prevents the window from coming up behind VS when VS looses/gains focus
	}
	string QuoteIdentifier(string name)
	{
		if (name == "")
		{
			return name;
		}

		char first = name.First();
		bool validStart = char.IsLetter(first) || first == '_' || first == '@';
		bool validChars = name.All(c => char.IsLetterOrDigit(c) || c == '@' || c == '_' || c == '#' || c == '$');

		// A name is bracketed if it starts with anything other than a letter, '_' or '@', or if it
		// contains a character outside letters, digits, '@', '_', '#' and '$'; "Order Date"
		// becomes "[Order Date]".
		if (!(validStart && validChars))
		{
			return "[" + name + "]";
		}

		return name;
	}
}
