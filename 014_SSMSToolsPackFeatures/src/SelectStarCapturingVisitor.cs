using Microsoft.SqlServer.TransactSql.ScriptDom;

/// <summary>
/// Captures the statement, query specification and SELECT * expression found at a given position.
/// </summary>
internal sealed class SelectStarCapturingVisitor : NameCaptureVisitorBase
{
    /// <summary>
    /// Each field stays null until a node containing the position is visited, and none is ever
    /// reset, so reusing this visitor keeps matches from an earlier walk.
    /// </summary>
    private StatementWithCtesAndXmlNamespaces statement;
    private QuerySpecification querySpecification;
    private SelectStarExpression selectStar;

    public SelectStarCapturingVisitor(int line, int column) : base(line, column)
    {
    }

    /// <summary>
    /// The statement found at the position.
    /// </summary>
    public StatementWithCtesAndXmlNamespaces GetStatement()
    {
        return this.statement;
    }

    private void SetStatement(StatementWithCtesAndXmlNamespaces value)
    {
        this.statement = value;
    }

    /// <summary>
    /// The query specification found at the position.
    /// </summary>
    public QuerySpecification GetQuerySpecification()
    {
        return this.querySpecification;
    }

    private void SetQuerySpecification(QuerySpecification value)
    {
        this.querySpecification = value;
    }

    /// <summary>
    /// The SELECT * expression found at the position.
    /// </summary>
    public SelectStarExpression GetSelectStar()
    {
        return this.selectStar;
    }

    private void SetSelectStar(SelectStarExpression value)
    {
        this.selectStar = value;
    }

    /// <summary>
    /// The FROM clause of the captured query specification, or null.
    /// </summary>
    public FromClause GetFromClause()
    {
        // Null when no query specification encloses the position, for example when the caret sits
        // outside any SELECT.
        if (this.GetQuerySpecification() != null)
        {
            return this.GetQuerySpecification().FromClause;
        }
        return null;
    }

    public override void Visit(SelectStarExpression node)
    {
        if (this.ContainsPosition(node))
        {
            this.SetSelectStar(node);
        }
        // Calling the base keeps the visit chain of the parent visitor types running for this
        // node.
        base.Visit(node);
    }

    public override void Visit(StatementWithCtesAndXmlNamespaces node)
    {
        if (this.ContainsPosition(node))
        {
            this.SetStatement(node);
        }
        base.Visit(node);
    }

    /// <summary>
    /// An enclosing node is visited before its children, so a subquery containing the position
    /// overwrites its outer query and the innermost match wins.
    /// </summary>
    public override void Visit(QuerySpecification node)
    {
        if (this.ContainsPosition(node))
        {
            this.SetQuerySpecification(node);
        }
        base.Visit(node);
    }
}
