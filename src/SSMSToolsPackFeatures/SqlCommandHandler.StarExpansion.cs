using System.Collections.Generic;
using System.Linq;
using EnvDTE;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.TextManager.Interop;

internal sealed partial class SqlCommandHandler
{
	/// <summary>
	/// The connector creates the handler at its start; it takes Tab and Enter in every query editor
	/// (the editors' command filters hand these keys to the dispatcher's handlers). The key first
	/// closes the warnings a former expansion left open.
	/// </summary>
	public SqlCommandHandler()
	{
		VSConstants.VSStd2KCmdID[] keys = { VSConstants.VSStd2KCmdID.TAB, VSConstants.VSStd2KCmdID.RETURN };
		CommandDispatcher.AddHandlers(keys, this.CloseCountdownForms);
		CommandDispatcher.AddHandlers(keys, this.ExpandSelectStar);
	}

	/// <summary>
	/// Replaces the star with the columns of the tables it stands for; a qualified star (t.*) takes
	/// only the table with that alias. The columns take their table's alias when the query has more
	/// than one table (or one, if the settings ask for it). Tables whose columns the script does not list (their columns
	/// are the database's) leave the star as it is, and the key goes on to the editor.
	/// </summary>
	private bool DoExpandStar(IVsTextView textView, IVsTextLines buffer, SelectStarExpression selectStar, List<DerivedTableInfo> tables)
	{
		bool useAlias = this.UseTableAlias(tables.Count);
		if (selectStar.Qualifier != null)
		{
			string qualifier = string.Join(".", selectStar.Qualifier.Identifiers.Select(identifier => identifier.Value)) + ".";
			tables = tables.Where(table => table.alias == qualifier).ToList();
		}
		if (tables.Count == 0 || tables.Any(table => table.columns.Count == 0))
		{
			return false;
		}
		string columns = string.Join(", ", tables.SelectMany(table => table.columns.Select(column => (useAlias ? table.quotedAlias : "") + column.Trim())));
		TSqlParserToken lastToken = selectStar.ScriptTokenStream[selectStar.LastTokenIndex];
		buffer.CreateEditPoint(selectStar.StartLine - 1, selectStar.StartColumn - 1, out object start);
		buffer.CreateEditPoint(lastToken.Line - 1, lastToken.Column - 1 + lastToken.Text.Length, out object end);
		((EditPoint)start).ReplaceText(end, columns, 0);
		return true;
	}
}

internal static partial class WindowFrameTitles
{
	/// <summary>
	/// Parses the script between the two points; line and column (1-based) are the caret's. The
	/// state holds the script, or the first parse error, and the table variables the script
	/// declares, whose columns it lists.
	/// </summary>
	internal static ScriptParseState ParseScript(EditPoint start, EditPoint end, int line, int column)
	{
		ScriptParseState state = new ScriptParseState();
		if (start == null || end == null)
		{
			return state;
		}
		TSqlFragment fragment;
		IList<ParseError> errors;
		using (System.IO.StringReader reader = new System.IO.StringReader(start.GetText(end)))
		{
			fragment = new TSql150Parser(true).Parse(reader, out errors);
		}
		if (errors.Count > 0)
		{
			state.SetParseError(errors[0]);
			return state;
		}
		state.SetFragment(fragment);
		VariableCollector variables = new VariableCollector(line - 1, column - 1);
		fragment.Accept(variables);
		state.GetItems().AddRange(variables.GetVariables());
		return state;
	}
}
