/*
 * Fills in the column lists of existing DerivedTableInfo entries that name common table
 * expressions in a WITH clause. Visit walks each CTE and uses CteMatcher to find the first entry
 * in the caller's list whose name matches the CTE name. It clears that entry's star flag and
 * appends column names, taken either from the CTE's explicit column list or from the select list
 * of its first query specification. Entries are changed in place, so the caller sees the results
 * through the list it passed in.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class WithClauseVisitor : TokenRangeVisitor
{
    /// <summary>
    /// The caller's entries; this visitor updates existing items and never adds or removes entries.
    /// </summary>
    private List<DerivedTableInfo> columns;

    public List<DerivedTableInfo> GetColumns()
    {
        return this.columns;
    }

    private void SetColumns(List<DerivedTableInfo> value)
    {
        this.columns = value;
    }

    public WithClauseVisitor(List<DerivedTableInfo> list, int startLine, int startColumn) : base(startLine, startColumn)
    {
        this.SetColumns(list);
    }

    public override void Visit(WithCtesAndXmlNamespaces arg)
    {
        // With no entries to match there is nothing to fill, and the return also skips the base
        // traversal.
        if (this.GetColumns().Count == 0)
        {
            return;
        }

        using (IEnumerator<CommonTableExpression> cteEnumerator = arg.CommonTableExpressions.GetEnumerator())
        {
            while (cteEnumerator.MoveNext())
            {
                WithClauseVisitor.CteMatcher matcher = new WithClauseVisitor.CteMatcher();
                matcher.Cte = cteEnumerator.Current;

                // Only the first matching entry is updated; any other entry with the same name
                // keeps its current state.
                DerivedTableInfo info = Enumerable.FirstOrDefault<DerivedTableInfo>(this.GetColumns(), new Func<DerivedTableInfo, bool>(matcher.MatchesExpressionName));

                if (info == null)
                {
                    continue;
                }

                info.IsStarSource = false;

                // An explicit list, as in WITH c (a, b) AS (...), defines the names, so the select
                // list is not examined.
                if (matcher.Cte.Columns != null && matcher.Cte.Columns.Count > 0)
                {
                    foreach (Identifier column in matcher.Cte.Columns)
                    {
                        info.Columns.Add(this.WrapWithQuotes(column.Value, column.QuoteType));
                    }

                    continue;
                }

                if (matcher.Cte.QueryExpression != null)
                {
                    QuerySpecification specification = null;
                    QueryExpression expression = matcher.Cte.QueryExpression;

                    // Follows the left operand of UNION, EXCEPT or INTERSECT and unwraps
                    // parentheses, because a set operation takes its column names from its first
                    // query. For (SELECT x ...) UNION SELECT y ..., the columns come from SELECT
                    // x.
                    do
                    {
                        if (expression is QuerySpecification)
                        {
                            specification = expression as QuerySpecification;
                        }
                        else if (expression is BinaryQueryExpression)
                        {
                            expression = (expression as BinaryQueryExpression).FirstQueryExpression;
                        }
                        else if (expression is QueryParenthesisExpression)
                        {
                            expression = (expression as QueryParenthesisExpression).QueryExpression;
                        }
                        else
                        {
                            break;
                        }
                    }
                    while (specification == null);

                    if (expression != null)
                    {
                        foreach (SelectElement element in specification.SelectElements)
                        {
                            // A star is recorded literally as * and is not expanded.
                            if (element is SelectStarExpression)
                            {
                                info.Columns.Add("*");
                            }
                            else if (element is SelectScalarExpression)
                            {
                                SelectScalarExpression scalar = element as SelectScalarExpression;

                                if (scalar.ColumnName != null)
                                {
                                    if (scalar.ColumnName.Identifier != null)
                                    {
                                        Identifier alias = scalar.ColumnName.Identifier;
                                        info.Columns.Add(this.WrapWithQuotes(alias.Value, alias.QuoteType));
                                    }
                                    else if (scalar.ColumnName.ValueExpression is StringLiteral)
                                    {
                                        string text = TokenTextExtractor.ExtractText(scalar.ColumnName);

                                        // A quoted alias such as 'total' is stored through
                                        // WrapWithQuotes with square-bracket quoting, using the
                                        // literal's value; other literal forms keep their source
                                        // text.
                                        if (Enumerable.First<char>(text) == '\'' && Enumerable.Last<char>(text) == '\'')
                                        {
                                            info.Columns.Add(this.WrapWithQuotes(scalar.ColumnName.Value, QuoteType.SquareBracket));
                                        }
                                        else
                                        {
                                            info.Columns.Add(text);
                                        }
                                    }
                                    else
                                    {
                                        // Aliases that are neither identifiers nor string literals
                                        // are kept as source text in parentheses.
                                        info.Columns.Add("(" + TokenTextExtractor.ExtractText(scalar.ColumnName) + ")");
                                    }
                                }
                                else if (scalar.Expression is ColumnReferenceExpression)
                                {
                                    // An unaliased column reference is named by its last part, so
                                    // t.col yields col.
                                    Identifier lastIdentifier = Enumerable.LastOrDefault<Identifier>((scalar.Expression as ColumnReferenceExpression).MultiPartIdentifier.Identifiers);

                                    if (lastIdentifier != null)
                                    {
                                        info.Columns.Add(this.WrapWithQuotes(lastIdentifier.Value, lastIdentifier.QuoteType));
                                    }
                                }
                                else
                                {
                                    // Unaliased expressions have no name and are recorded as
                                    // parenthesized source text.
                                    info.Columns.Add("(" + TokenTextExtractor.ExtractText(scalar) + ")");
                                }
                            }
                            else
                            {
                                // Other select elements, such as variable assignments, are also
                                // stored as parenthesized text.
                                info.Columns.Add("(" + TokenTextExtractor.ExtractText(element) + ")");
                            }
                        }
                    }
                }
            }
        }

        base.Visit(arg);
    }

    /// <summary>
    /// Holds the current CTE so that its name can serve as the predicate for FirstOrDefault.
    /// </summary>
    private sealed class CteMatcher
    {
        public CommonTableExpression Cte;

        public CteMatcher()
        {
        }

        internal bool MatchesExpressionName(DerivedTableInfo info)
        {
            return info.Matches("", this.Cte.ExpressionName.Value);
        }
    }
}
