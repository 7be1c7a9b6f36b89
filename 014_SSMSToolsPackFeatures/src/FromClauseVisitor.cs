/*
 * Gathers the table sources of the first FROM clause reached in a walk into a list that
 * GetFromColumns returns. The work is delegated to a TableSourceCollector that is seeded with the
 * scoped sources given at construction.
 */
using System.Collections.Generic;
using Microsoft.SqlServer.TransactSql.ScriptDom;

internal sealed class FromClauseVisitor : NameCaptureVisitorBase
{
  private bool fromClauseVisited;
  private List<OutputColumnSet> scopedSources;
  private List<OutputColumnSet> fromColumns;

  public List<OutputColumnSet> GetFromColumns() => fromColumns;

  private void SetFromColumns(List<OutputColumnSet> columns) => fromColumns = columns;

  public FromClauseVisitor(int line, int column, List<OutputColumnSet> scopedSources)
    : base(line, column)
  {
    SetFromColumns(new List<OutputColumnSet>());
    this.scopedSources = scopedSources;
  }

  public override void Visit(FromClause node)
  {
    // Any later FROM clause, such as one in a nested query, is ignored.
    if (fromClauseVisited)
      return;
    TableSourceCollector collector = new TableSourceCollector(axt, axu);
    fromClauseVisited = true;
    collector.SetScopedSources(scopedSources);
    node.Accept(collector);
    GetFromColumns().AddRange(collector.GetSources());
    base.Visit(node);
  }
}
