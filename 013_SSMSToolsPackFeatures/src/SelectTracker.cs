/*
 * Walks a T-SQL syntax tree and records the statement, query specification and SELECT * expression
 * that the base class's ContainsTarget check accepts for the offsets given to the constructor. Run
 * the visitor over a parsed fragment first, then read the results through the getters. Each getter
 * returns null when no node of its type matched.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;

internal sealed class SelectTracker : PositionMatchVisitor
{
    private StatementWithCtesAndXmlNamespaces statement;
    private QuerySpecification querySpecification;
    private SelectStarExpression selectStar;
    public SelectTracker(int startOffset, int endOffset)
        : base(startOffset, endOffset)
    {
    }

    public StatementWithCtesAndXmlNamespaces GetStatement()
    {
        StatementWithCtesAndXmlNamespaces result;

        result = this.statement;

        return result;
    }

    private void SetStatement(StatementWithCtesAndXmlNamespaces value)
    {
        this.statement = value;
    }

    public QuerySpecification GetQuerySpecification()
    {
        QuerySpecification result;

        result = this.querySpecification;

        return result;
    }

    private void SetQuerySpecification(QuerySpecification value)
    {
        this.querySpecification = value;
    }

    public SelectStarExpression GetSelectStar()
    {
        SelectStarExpression result;

        result = this.selectStar;

        return result;
    }

    private void SetSelectStar(SelectStarExpression value)
    {
        this.selectStar = value;
    }

    /// <summary>
    /// Gives the FROM clause of the matched query specification, or null when none matched, so
    /// callers need only one null check.
    /// </summary>
    public FromClause GetFromClause()
    {
        FromClause result;

        if (this.GetQuerySpecification() != null)
        {
            result = this.GetQuerySpecification().FromClause;
        }
        else
        {
            result = null;
        }

        return result;
    }

    /// <summary>
    /// Each match overwrites the stored node, so when matching nodes are nested, the one visited
    /// last is kept; the three Visit overrides follow this same pattern.
    /// </summary>
    public override void Visit(SelectStarExpression node)
    {
        if (this.ContainsTarget(node))
        {
            this.SetSelectStar(node);
        }

        base.Visit(node);
    }

    public override void Visit(StatementWithCtesAndXmlNamespaces node)
    {
        if (this.ContainsTarget(node))
        {
            this.SetStatement(node);
        }

        base.Visit(node);
    }

    public override void Visit(QuerySpecification node)
    {
        if (this.ContainsTarget(node))
        {
            this.SetQuerySpecification(node);
        }

        base.Visit(node);
    }
}
