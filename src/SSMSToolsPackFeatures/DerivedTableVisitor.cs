/*
 * Collects the output column names of one derived table, a subquery in FROM, into a single
 * DerivedTableInfo. The constructor takes the QueryDerivedTable and a line and column that it
 * passes to the FragmentRangeVisitor base. The QuerySpecification handler builds the one result,
 * and the BinaryQueryExpression handler makes the first branch of a UNION, EXCEPT or INTERSECT
 * supply the names. GetResults returns the list that holds the entry.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System.Collections.Generic;
using System.Linq;

internal sealed class DerivedTableVisitor : FragmentRangeVisitor
{
	public List<DerivedTableInfo> GetResults()
	{
		return this.results;
	}

	private void SetResults(List<DerivedTableInfo> value)
	{
		this.results = value;
	}

	public DerivedTableVisitor(QueryDerivedTable derivedTable, int line, int column) : base(line, column)
	{
		this.SetResults(new List<DerivedTableInfo>());
		this.derivedTable = derivedTable;
		this.columnsCollected = false;
	}

	/// <summary>
	/// In a set operation the column names come from the first query, so that branch is visited
	/// here directly, and firstBranchVisited then blocks every later QuerySpecification visit.
	/// </summary>
	public override void Visit(BinaryQueryExpression node)
	{
		if (node.FirstQueryExpression is QuerySpecification)
		{
			this.Visit(node.FirstQueryExpression as QuerySpecification);
			this.firstBranchVisited = true;
		}
		base.Visit(node);
	}

	public override void Visit(QuerySpecification node)
	{
		// At most one result is built per visitor, and either flag makes any later visit return at
		// once, such as one for a nested subquery or another branch.
		if (this.firstBranchVisited || this.columnsCollected)
		{
			return;
		}
		DerivedTableInfo table = new DerivedTableInfo();
		table.isWildcard = false;
		if (this.derivedTable.Alias == null)
		{
			table.quotedAlias = "";
			table.alias = "";
		}
		else
		{
			// The trailing dot lets the alias go straight in front of a column name, while with no
			// alias both forms stay empty.
			table.quotedAlias = this.WrapWithQuotes(this.derivedTable.Alias.Value, this.derivedTable.Alias.QuoteType) + ".";
			table.alias = this.derivedTable.Alias.Value + ".";
		}
		// An explicit column list after the alias names the columns; the select elements are only
		// read when there is no such list.
		table.columns = (from x in this.derivedTable.Columns
			select this.WrapWithQuotes(x)).ToList<string>();
		// The entry is added before its columns are filled, and the loop below adds to that same
		// list object, so the stored entry sees them.
		this.GetResults().Add(table);
		using (IEnumerator<SelectElement> enumerator = node.SelectElements.GetEnumerator())
		{
			while (this.derivedTable.Columns.Count == 0 && enumerator.MoveNext())
			{
				SelectElement selectElement = enumerator.Current;
				// A star element stays as *, and any other element that is not a scalar expression
				// keeps its source text inside brackets with spaces around it.
				if (!(selectElement is SelectScalarExpression))
				{
					if (selectElement is SelectStarExpression)
					{
						table.columns.Add("*");
					}
					else
					{
						table.columns.Add(" [" + FragmentTextExtractor.GetFragmentText(selectElement) + "] ");
					}
				}
				else
				{
					SelectScalarExpression selectScalarExpression = selectElement as SelectScalarExpression;
					if (selectScalarExpression.ColumnName != null)
					{
						if (selectScalarExpression.ColumnName.Identifier != null)
						{
							Identifier identifier = selectScalarExpression.ColumnName.Identifier;
							table.columns.Add(this.WrapWithQuotes(identifier.Value, identifier.QuoteType));
						}
						else if (selectScalarExpression.ColumnName.ValueExpression is StringLiteral)
						{
							string text = FragmentTextExtractor.GetFragmentText(selectScalarExpression.ColumnName);
							// A quoted literal alias such as AS 'Total' loses its quotes and is
							// bracketed by its Value, while any other literal text is kept as
							// written.
							if (text.Last<char>() == '\'' && text.First<char>() == '\'')
							{
								table.columns.Add(this.WrapWithQuotes(selectScalarExpression.ColumnName.Value, QuoteType.SquareBracket));
							}
							else
							{
								table.columns.Add(text);
							}
						}
						else
						{
							table.columns.Add(" [" + FragmentTextExtractor.GetFragmentText(selectScalarExpression.ColumnName) + "] ");
						}
					}
					else if (selectScalarExpression.Expression is ColumnReferenceExpression)
					{
						// Without an alias the column takes the last part of its identifier, so
						// t.Col1 yields Col1.
						Identifier identifier2 = (selectScalarExpression.Expression as ColumnReferenceExpression).MultiPartIdentifier.Identifiers.Last<Identifier>();
						table.columns.Add(this.WrapWithQuotes(identifier2.Value, identifier2.QuoteType));
					}
					else
					{
						// An expression with neither an alias nor a column reference keeps its
						// source text in brackets.
						table.columns.Add(" [" + FragmentTextExtractor.GetFragmentText(selectElement) + "] ");
					}
				}
			}
		}
		// This is set even when an explicit column list skipped the loop, so later specifications
		// are ignored.
		this.columnsCollected = true;
		base.Visit(node);
	}

	private string WrapWithQuotes(Identifier identifier)
	{
		return this.WrapWithQuotes(identifier.Value, identifier.QuoteType);
	}

	private QueryDerivedTable derivedTable;

	private bool firstBranchVisited;

	private bool columnsCollected;

	private List<DerivedTableInfo> results;
}
