/*
 * Collects the tables referenced by the first FROM clause it visits, delegating the work to a
 * TableReferenceCollector. That collector is given the same start position and the known tables.
 */
using System.Collections.Generic;
using Microsoft.SqlServer.TransactSql.ScriptDom;

#pragma warning disable 1591

internal sealed class FromClauseColumnCollector : FragmentRangeVisitor
{
    /// <summary>
    /// Set after the first FROM clause is handled, so later or nested FROM clauses are ignored.
    /// </summary>
    private bool fromClauseVisited;
    private List<DerivedTableInfo> knownTables;
    private List<DerivedTableInfo> items;

    public FromClauseColumnCollector(int startLine, int startColumn, List<DerivedTableInfo> knownTables)
        : base(startLine, startColumn)
    {
        // Starts with its own empty list, unlike the CTE collector, which fills a list supplied by
        // its caller.
        this.SetItems(new List<DerivedTableInfo>());
        this.knownTables = knownTables;
    }

    public override void Visit(FromClause node)
    {
        if (this.fromClauseVisited)
            return;

        TableReferenceCollector collector = new TableReferenceCollector(startLine, startColumn);
        collector.SetPendingTables(this.knownTables);
        node.Accept(collector);
        // Results are appended before the flag is set and before the node's children are visited.
        this.GetItems().AddRange(collector.CollectTables());
        this.fromClauseVisited = true;
        base.Visit(node);
    }

    public List<DerivedTableInfo> GetItems()
    {
        return this.items;
    }

    private void SetItems(List<DerivedTableInfo> value)
    {
        this.items = value;
    }
}
