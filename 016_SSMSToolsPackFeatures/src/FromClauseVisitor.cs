/*
 * Collects the table sources of the first FROM clause a traversal reaches. The work is handed to a
 * TableSourceCollector, which gets this visitor's start position and the variable sources passed
 * to the constructor. Its results are appended to the list returned by GetSources.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System.Collections.Generic;

internal sealed class FromClauseVisitor : TokenRangeVisitor
{
    private bool fromClauseVisited;
    private List<DerivedTableInfo> variableSources;
    private List<DerivedTableInfo> sources;

    public List<DerivedTableInfo> GetSources()
    {
        return this.sources;
    }

    private void SetSources(List<DerivedTableInfo> value)
    {
        this.sources = value;
    }

    public FromClauseVisitor(int startLine, int startColumn, List<DerivedTableInfo> list) : base(startLine, startColumn)
    {
        this.SetSources(new List<DerivedTableInfo>());
        this.variableSources = list;
    }

    public override void Visit(FromClause arg)
    {
        // A FROM clause reached after the first one adds nothing to the sources.
        if (this.fromClauseVisited)
        {
            return;
        }

        TableSourceCollector collector = new TableSourceCollector(this.StartLine, this.StartColumn);
        collector.SetVariableSources(this.variableSources);
        arg.Accept(collector);
        this.fromClauseVisited = true;
        this.GetSources().AddRange(collector.GetSources());
        base.Visit(arg);
    }
}
