using Microsoft.SqlServer.TransactSql.ScriptDom;
using System.Collections.Generic;
using System.Linq;

internal sealed class DerivedTableVisitor : FragmentRangeVisitor
{
	public List<DerivedTableInfo> GetResults()
	{
		return this.results;
	}

	private void SetResults(List<DerivedTableInfo> a)
	{
		this.results = a;
	}

	public DerivedTableVisitor(QueryDerivedTable a, int b, int c) : base(b, c)
	{
		this.SetResults(new List<DerivedTableInfo>());
		this.derivedTable = a;
		this.columnsCollected = false;
	}

	public override void Visit(BinaryQueryExpression a)
	{
		// The first branch is read before the base walk so that the later branches of UNION,
		// EXCEPT or INTERSECT never count as the column source.
		if (a.FirstQueryExpression is QuerySpecification)
		{
			this.Visit(a.FirstQueryExpression as QuerySpecification);
			this.firstBranchVisited = true;
		}
		base.Visit(a);
	}

	public override void Visit(QuerySpecification a)
	{
		// Only the first SELECT of the subquery supplies columns, so any later QuerySpecification
		// in a combined query or nested below is ignored once a column list exists.
		if (this.firstBranchVisited || this.columnsCollected)
		{
			return;
		}
		DerivedTableInfo db = new DerivedTableInfo();
		db.isWildcard = false;
		if (this.derivedTable.Alias == null)
		{
			db.quotedAlias = "";
			db.alias = "";
		}
		else
		{
			// The trailing dot lets the alias be put straight in front of a column name; with no
			// alias both prefixes stay empty.
			db.quotedAlias = this.WrapWithQuotes(this.derivedTable.Alias.Value, this.derivedTable.Alias.QuoteType) + ".";
			db.alias = this.derivedTable.Alias.Value + ".";
		}
		// An explicit column list after the alias names the columns; the select elements are only
		// read when there is no such list.
		db.columns = (from x in this.derivedTable.Columns
			select this.WrapWithQuotes(x)).ToList<string>();
		this.GetResults().Add(db);
		using (IEnumerator<SelectElement> enumerator = a.SelectElements.GetEnumerator())
		{
			while (this.derivedTable.Columns.Count == 0 && enumerator.MoveNext())
			{
				SelectElement selectElement = enumerator.Current;
				if (!(selectElement is SelectScalarExpression))
				{
					if (selectElement is SelectStarExpression)
					{
						db.columns.Add("*");
					}
					else
					{
						// Elements with no usable name are kept as their source text wrapped in
						// brackets and padded with spaces.
						db.columns.Add(" [" + FragmentTextExtractor.GetFragmentText(selectElement) + "] ");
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
							db.columns.Add(this.WrapWithQuotes(identifier.Value, identifier.QuoteType));
						}
						else if (selectScalarExpression.ColumnName.ValueExpression is StringLiteral)
						{
							string a2 = FragmentTextExtractor.GetFragmentText(selectScalarExpression.ColumnName);
							// Only a literal written in single quotes is re-quoted from its bare
							// value with brackets; any other form is kept as typed.
							if (a2.Last<char>() == '\'' && a2.First<char>() == '\'')
							{
								db.columns.Add(this.WrapWithQuotes(selectScalarExpression.ColumnName.Value, QuoteType.SquareBracket));
							}
							else
							{
								db.columns.Add(a2);
							}
						}
						else
						{
							db.columns.Add(" [" + FragmentTextExtractor.GetFragmentText(selectScalarExpression.ColumnName) + "] ");
						}
					}
					else if (selectScalarExpression.Expression is ColumnReferenceExpression)
					{
						// For a column reference without an alias, the last part names the result
						// column, so t.dbo.Col gives Col.
						Identifier identifier2 = (selectScalarExpression.Expression as ColumnReferenceExpression).MultiPartIdentifier.Identifiers.Last<Identifier>();
						db.columns.Add(this.WrapWithQuotes(identifier2.Value, identifier2.QuoteType));
					}
					else
					{
						db.columns.Add(" [" + FragmentTextExtractor.GetFragmentText(selectElement) + "] ");
					}
				}
			}
		}
		this.columnsCollected = true;
		base.Visit(a);
	}

	private string WrapWithQuotes(Identifier a)
	{
		return this.WrapWithQuotes(a.Value, a.QuoteType);
	}

	private QueryDerivedTable derivedTable;

	private bool firstBranchVisited;

	private bool columnsCollected;

	private List<DerivedTableInfo> results;
}
