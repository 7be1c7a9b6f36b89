/*
 * Fills in the column names of tracked derived tables from the common table expressions of a WITH
 * clause, working on DerivedTableInfo objects that the caller already holds. For each CTE that
 * matches a tracked item, it takes the explicit column list if there is one. Otherwise it reads
 * the select list of the first query in the CTE body. Columns are appended to the item's own list,
 * so the caller sees the results through the same objects it passed in.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

#pragma warning disable 1591

internal sealed class CteColumnCollector : FragmentRangeVisitor
{
    /// <summary>
    /// The caller's list, not a copy; every change made here lands on the caller's items.
    /// </summary>
    private List<DerivedTableInfo> items;

    public CteColumnCollector(List<DerivedTableInfo> items, int startLine, int startColumn)
        : base(startLine, startColumn)
    {
        this.SetItems(items);
    }

    public override void Visit(WithCtesAndXmlNamespaces node)
    {
        // With nothing tracked, return at once, which also skips visiting the child nodes.
        if (this.GetItems().Count == 0)
            return;

        foreach (CommonTableExpression cte in node.CommonTableExpressions)
        {
            // Only CTEs whose name matches a tracked item are resolved; any other CTE is ignored.
            DerivedTableInfo item = this.GetItems().FirstOrDefault(x => x.Matches("", cte.ExpressionName.Value));
            if (item == null)
                continue;

            // The wildcard flag is cleared as soon as a matching definition is found, even if no
            // columns are then added.
            item.isWildcard = false;
            // An explicit column list wins over the query, so WITH c(a, b) AS (SELECT x, y FROM t)
            // yields a and b.
            if (cte.Columns != null && cte.Columns.Count > 0)
            {
                foreach (Identifier column in cte.Columns)
                    item.columns.Add(this.WrapWithQuotes(column.Value, column.QuoteType));
                continue;
            }

            if (cte.QueryExpression != null)
            {
                QuerySpecification specification = null;
                QueryExpression expression = cte.QueryExpression;
                // Walks down the left branch of UNIONs and parentheses until a plain SELECT is
                // reached, because a set operation takes its column names from its first query:
                // (SELECT a FROM t) UNION SELECT b FROM u yields a.
                while (specification == null)
                {
                    if (expression is QuerySpecification)
                        specification = expression as QuerySpecification;
                    else if (expression is BinaryQueryExpression)
                        expression = (expression as BinaryQueryExpression).FirstQueryExpression;
                    else if (expression is QueryParenthesisExpression)
                        expression = (expression as QueryParenthesisExpression).QueryExpression;
                    else
                        break;
                }

                if (expression != null)
                {
                    foreach (SelectElement element in specification.SelectElements)
                    {
                        if (element is SelectStarExpression)
                        {
                            // A star is not expanded; a fixed entry from the string table stands
                            // in for it.
                            item.columns.Add(StringTable.fh(97791));
                            continue;
                        }

                        if (element is SelectScalarExpression)
                        {
                            SelectScalarExpression scalar = element as SelectScalarExpression;
                            if (scalar.ColumnName != null)
                            {
                                // An identifier alias, as in SELECT x AS [Total], is kept with its
                                // original quoting.
                                if (scalar.ColumnName.Identifier != null)
                                {
                                    Identifier columnName = scalar.ColumnName.Identifier;
                                    item.columns.Add(this.WrapWithQuotes(columnName.Value, columnName.QuoteType));
                                    continue;
                                }

                                if (scalar.ColumnName.ValueExpression is StringLiteral)
                                {
                                    string text = FragmentTextExtractor.GetFragmentText(scalar.ColumnName);
                                    // The literal's text is tested at both ends against a
                                    // resource-table value; when both ends match, its value is
                                    // re-wrapped in square brackets, otherwise the raw text is
                                    // kept.
                                    if (text.First() == ResourceTables.GetInt(230) && text.Last() == ResourceTables.GetInt(230))
                                        item.columns.Add(this.WrapWithQuotes(scalar.ColumnName.Value, QuoteType.SquareBracket));
                                    else
                                        item.columns.Add(text);
                                    continue;
                                }

                                // Any other alias form is stored as its source text between two
                                // fixed string-table pieces.
                                item.columns.Add(StringTable.fh(97785) + FragmentTextExtractor.GetFragmentText(scalar.ColumnName) + StringTable.fh(97750));
                                continue;
                            }

                            if (scalar.Expression is ColumnReferenceExpression)
                            {
                                // An unaliased column takes the last part of its name, so SELECT
                                // t.col yields col; if there are no parts, nothing is added.
                                Identifier columnName = (scalar.Expression as ColumnReferenceExpression).MultiPartIdentifier.Identifiers.LastOrDefault();
                                if (columnName != null)
                                    item.columns.Add(this.WrapWithQuotes(columnName.Value, columnName.QuoteType));
                                continue;
                            }

                            // An unnamed expression is stored as its full text between fixed
                            // string-table pieces.
                            item.columns.Add(StringTable.fh(97785) + FragmentTextExtractor.GetFragmentText(scalar) + StringTable.fh(97746));
                            continue;
                        }

                        // Other select elements are stored the same way.
                        item.columns.Add(StringTable.fh(97785) + FragmentTextExtractor.GetFragmentText(element) + StringTable.fh(97746));
                    }
                }
            }
        }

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
