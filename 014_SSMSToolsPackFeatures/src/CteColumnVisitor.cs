/*
 * Fills caller-supplied column sets with the column names of matching common table expressions in
 * a WITH clause. For each CTE whose name matches a set, the set is marked as not derived. It then
 * receives the CTE's explicit column list or, failing that, one entry per element of the first
 * SELECT found under its query. The list is stored by reference, so the caller sees the filled
 * sets through GetCteColumns after the walk.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

internal sealed class CteColumnVisitor : NameCaptureVisitorBase
{
  /// <summary>
  /// Caller's list, changed in place; only CTEs whose names match one of its sets are processed.
  /// </summary>
  private List<OutputColumnSet> cteColumns;

  public List<OutputColumnSet> GetCteColumns() => cteColumns;

  private void SetCteColumns(List<OutputColumnSet> columns) => cteColumns = columns;

  public CteColumnVisitor(List<OutputColumnSet> columns, int line, int column)
    : base(line, column)
  {
    SetCteColumns(columns);
  }

  public override void Visit(WithCtesAndXmlNamespaces node)
  {
    // Returning here also skips base.Visit, so nothing under this node is traversed when there are
    // no sets.
    if (GetCteColumns().Count <= 0)
      return;
    foreach (CommonTableExpression cte in node.CommonTableExpressions)
    {
      // Only the first matching set is filled; later sets with the same name stay unchanged.
      OutputColumnSet columnSet = GetCteColumns().FirstOrDefault(set => set.MatchesColumn("", cte.ExpressionName.Value));
      if (columnSet != null)
      {
        columnSet.IsDerived = false;
        if (cte.Columns != null && cte.Columns.Count > 0)
        {
          using (IEnumerator<Identifier> enumerator = cte.Columns.GetEnumerator())
          {
            while (enumerator.MoveNext())
            {
              Identifier current = enumerator.Current;
              columnSet.Columns.Add(c(current.Value, current.QuoteType));
            }
            // An explicit column list wins, and this continue skips the query-based path for this
            // CTE.
            continue;
          }
        }
        if (cte.QueryExpression != null)
        {
          QuerySpecification querySpecification = null;
          QueryExpression queryExpression = cte.QueryExpression;
          // Descends through the left operand of set operations and through parentheses. For
          // (SELECT a ...) UNION SELECT b, the names come from the SELECT with a, which names the
          // result columns in T-SQL.
          while (querySpecification == null)
          {
            if (queryExpression is QuerySpecification)
              querySpecification = queryExpression as QuerySpecification;
            else if (queryExpression is BinaryQueryExpression)
              queryExpression = (queryExpression as BinaryQueryExpression).FirstQueryExpression;
            else if (queryExpression is QueryParenthesisExpression)
              queryExpression = (queryExpression as QueryParenthesisExpression).QueryExpression;
            else
              break;
          }
          if (queryExpression != null)
          {
            using (IEnumerator<SelectElement> enumerator = querySpecification.SelectElements.GetEnumerator())
            {
              while (enumerator.MoveNext())
              {
                SelectElement current = enumerator.Current;
                // Each element adds at most one entry, in select-list order.
                switch (current)
                {
                  case SelectStarExpression _:
                    columnSet.Columns.Add(ResourceStringLoader.GetString(95406));
                    break;
                  case SelectScalarExpression _:
                    SelectScalarExpression selectScalarExpression = current as SelectScalarExpression;
                    // An alias takes priority over the expression itself.
                    if (selectScalarExpression.ColumnName != null)
                    {
                      if (selectScalarExpression.ColumnName.Identifier != null)
                      {
                        Identifier identifier = selectScalarExpression.ColumnName.Identifier;
                        columnSet.Columns.Add(this.c(identifier.Value, identifier.QuoteType));
                        break;
                      }
                      if (selectScalarExpression.ColumnName.ValueExpression is StringLiteral)
                      {
                        string str = cy.a(selectScalarExpression.ColumnName);
                        // Alias text that begins and ends with the looked-up character is re-added
                        // as a square-bracket name; other literal text is kept as written.
                        if (str.First<char>() == ResourceLookup.GetIntAt(230) && str.Last<char>() == ResourceLookup.GetIntAt(230))
                          columnSet.Columns.Add(this.c(selectScalarExpression.ColumnName.Value, QuoteType.SquareBracket));
                        else
                          columnSet.Columns.Add(str);
                        break;
                      }
                      // Any other alias form is added as its text wrapped in two resource strings.
                      columnSet.Columns.Add(ResourceStringLoader.GetString(95400) + cy.a(selectScalarExpression.ColumnName) + ResourceStringLoader.GetString(96065));
                      break;
                    }
                    if (selectScalarExpression.Expression is ColumnReferenceExpression)
                    {
                      // An unaliased column reference uses only the last part of its name, so
                      // s.t.Col gives Col.
                      Identifier identifier = (selectScalarExpression.Expression as ColumnReferenceExpression).MultiPartIdentifier.Identifiers.LastOrDefault<Identifier>();
                      if (identifier != null)
                      {
                        columnSet.Columns.Add(this.c(identifier.Value, identifier.QuoteType));
                        break;
                      }
                      break;
                    }
                    // An unaliased computed expression is added as its text wrapped in resource
                    // strings, with a different suffix from the alias case.
                    columnSet.Columns.Add(ResourceStringLoader.GetString(95400) + cy.a(selectScalarExpression) + ResourceStringLoader.GetString(96077));
                    break;
                  default:
                    columnSet.Columns.Add(ResourceStringLoader.GetString(95400) + cy.a(current) + ResourceStringLoader.GetString(96077));
                    break;
                }
              }
            }
          }
        }
      }
    }
    // Continues the normal walk so that nodes under the WITH clause are still visited.
    base.Visit(node);
  }
}
