/*
 * Holds one script's parse result, its last parse error and a list of pending DerivedTableInfo
 * items that callers fill through the shared list reference.
 */
using System.Collections.Generic;

using Microsoft.SqlServer.TransactSql.ScriptDom;

using SqlPackageBase;
using SqlPackageBase.Aspects;

[SsmsToolsPackException]
internal sealed class ScriptParseState
{
    // Fields
    private TSqlFragment m_Sql;
    /// <summary>
    /// Holds a single error, so each SetParseError call replaces the previous one.
    /// </summary>
    private ParseError m_Error;
    private List<DerivedTableInfo> m_PendingItems;

    public ScriptParseState()
    {
        // Created here so GetPendingItems never returns null.
        m_PendingItems = new List<DerivedTableInfo>();
    }

    public TSqlFragment GetParsedFragment()
    {
        return m_Sql;
    }

    public void SetParsedFragment(TSqlFragment fragment)
    {
        m_Sql = fragment;
    }

    public ParseError GetParseError()
    {
        return m_Error;
    }

    public void SetParseError(ParseError error)
    {
        m_Error = error;
    }

    public List<DerivedTableInfo> GetPendingItems()
    {
        return m_PendingItems;
    }
}
