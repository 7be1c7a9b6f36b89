/*
 * Holds the result of one T-SQL parse: a parsed fragment, a parse error and a list of output
 * column sets, which starts empty so callers can add to it without creating one.
 */
using System.Collections.Generic;
using Microsoft.SqlServer.TransactSql.ScriptDom;

internal sealed class ParseResult
{
  private TSqlFragment _fragment;
  private ParseError _error;
  private List<OutputColumnSet> _statements;

  public ParseResult()
  {
    _statements = new List<OutputColumnSet>();
  }

  public TSqlFragment GetFragment()
  {
    return _fragment;
  }

  public void SetFragment(TSqlFragment fragment)
  {
    _fragment = fragment;
  }

  public ParseError GetError()
  {
    return _error;
  }

  public void SetError(ParseError error)
  {
    _error = error;
  }

  /// <summary>
  /// Returns the stored list itself, not a copy, so whatever a caller adds to it becomes part of
  /// this result.
  /// </summary>
  public List<OutputColumnSet> GetStatements()
  {
    return _statements;
  }

  private void SetStatements(List<OutputColumnSet> statements)
  {
    _statements = statements;
  }
}
