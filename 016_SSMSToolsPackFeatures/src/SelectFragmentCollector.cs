/*
 * Walks a parsed T-SQL tree and records the statement, query specification and SELECT * expression
 * that start inside the token range passed to the base class. Each match overwrites the last, so
 * after the visit each getter returns the last in-range node visited, or null if none matched.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using PostSharp.Patterns.Diagnostics;

[Log]
internal sealed class SelectFragmentCollector : TokenRangeVisitor
{
	private StatementWithCtesAndXmlNamespaces _select;
	private QuerySpecification _query;
	private SelectStarExpression _sse;

	public SelectFragmentCollector(int start, int end) : base(start, end)
	{
	}

	public StatementWithCtesAndXmlNamespaces GetStatement() => _select;

	private void SetSelectStatement(StatementWithCtesAndXmlNamespaces ss) => _select = ss;

	public QuerySpecification GetQuerySpecification() => _query;

	private void SetQuerySpecification(QuerySpecification qs) => _query = qs;

	public SelectStarExpression GetSelectStar() => _sse;

	private void SetSelectStarExpression(SelectStarExpression sse) => _sse = sse;

	/// <summary>
	/// Null when no query specification matched.
	/// </summary>
	public FromClause GetFromClause() => GetQuerySpecification()?.FromClause;

	public override void Visit(SelectStarExpression node)
	{
		if(StartsWithinRange(node))
		{
			SetSelectStarExpression(node);
		}
		// Calling base keeps descending into child nodes, so a nested match can replace the stored
		// one.
		base.Visit(node);
	}

	public override void Visit(StatementWithCtesAndXmlNamespaces node)
	{
		if(StartsWithinRange(node))
		{
			SetSelectStatement(node);
		}
		base.Visit(node);
	}

	public override void Visit(QuerySpecification node)
	{
		if(StartsWithinRange(node))
		{
			SetQuerySpecification(node);
		}
		base.Visit(node);
	}
}
