/*
 * Holds one T-SQL parse result: a ScriptDom fragment, a ParseError and a list of DerivedTableInfo
 * items, each read and written through plain accessors.
 */
using System.Collections.Generic;
using Microsoft.SqlServer.TransactSql.ScriptDom;

internal sealed class ScriptParseState
{
    private TSqlFragment fragment;

    private ParseError parseError;

    private List<DerivedTableInfo> items;

    public TSqlFragment GetFragment()
    {
        return fragment;
    }

    public void SetFragment(TSqlFragment value)
    {
        fragment = value;
    }

    public ParseError GetParseError()
    {
        return parseError;
    }

    public void SetParseError(ParseError value)
    {
        parseError = value;
    }

    /// <summary>
    /// Returns the list created in the constructor itself, so callers add items to it directly;
    /// with no setter, it is never null.
    /// </summary>
    public List<DerivedTableInfo> GetItems()
    {
        return items;
    }

    public ScriptParseState()
    {
        items = new List<DerivedTableInfo>();
    }
}
