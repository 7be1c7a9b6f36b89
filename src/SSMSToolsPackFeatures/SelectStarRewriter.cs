/*
 * Walks a T-SQL syntax tree and records the statement, query specification and SELECT * expression
 * that satisfy ContainsPosition for the line and column given to the constructor. Each Visit
 * override stores its match and then calls the base, so the walk goes on into child nodes. A later
 * match replaces an earlier one, so a nested node visited after its parent wins. Callers run the
 * visitor over a fragment first, then read the results through the getters, which stay null when
 * nothing matched.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;

internal sealed class SelectStarRewriter : FragmentRangeVisitor
{
    private StatementWithCtesAndXmlNamespaces _currentStatement;

    private QuerySpecification _currentQuery;

    private SelectStarExpression _selectStar;

    public SelectStarRewriter(int line, int column)
        : base(line, column)
    {
    }

    public StatementWithCtesAndXmlNamespaces GetStatement()
    {
        return _currentStatement;
    }

    private void SetCurrentStatement(StatementWithCtesAndXmlNamespaces current)
    {
        _currentStatement = current;
    }

    public QuerySpecification GetQuerySpecification()
    {
        return _currentQuery;
    }

    private void SetCurrentQuery(QuerySpecification current)
    {
        _currentQuery = current;
    }

    public SelectStarExpression GetSelectStar()
    {
        return _selectStar;
    }

    private void SetSelectStar(SelectStarExpression found)
    {
        _selectStar = found;
    }

    /// <summary>
    /// Returns null rather than throwing when no query specification contained the position.
    /// </summary>
    public FromClause GetFromClause()
    {
        if (GetQuerySpecification() == null)
        {
            return null;
        }
        return GetQuerySpecification().FromClause;
    }

    public override void Visit(SelectStarExpression node)
    {
        if (ContainsPosition(node))
        {
            SetSelectStar(node);
        }
        base.Visit(node);
    }

    public override void Visit(StatementWithCtesAndXmlNamespaces node)
    {
        if (ContainsPosition(node))
        {
            SetCurrentStatement(node);
        }
        base.Visit(node);
    }

    public override void Visit(QuerySpecification node)
    {
        if (ContainsPosition(node))
        {
            SetCurrentQuery(node);
        }
        base.Visit(node);
    }
}
