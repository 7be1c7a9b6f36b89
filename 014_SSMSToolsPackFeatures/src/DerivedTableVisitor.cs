/*
 * Builds one OutputColumnSet describing the output columns of a single derived table, read from
 * the first query specification found while the visitor walks that table's query. For a set
 * operation such as UNION, only the left-hand branch supplies the columns. The row is stored in a
 * list that GetRows returns once the walk is done.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

internal sealed class DerivedTableVisitor : NameCaptureVisitorBase
{
	private QueryDerivedTable derivedTable;
	/// <summary>
	/// skipNext is set once the left branch of a binary query has been read, and it is never
	/// cleared, so every later QuerySpecification visit returns early; captured limits the visitor
	/// to one row.
	/// </summary>
	private bool skipNext;
	private bool captured;
	private List<OutputColumnSet> rows;

	public List<OutputColumnSet> GetRows()
	{
		return this.rows;
	}

	private void SetRows(List<OutputColumnSet> value)
	{
		this.rows = value;
	}

	public DerivedTableVisitor(QueryDerivedTable derivedTable, int line, int column) : base(line, column)
	{
		this.SetRows(new List<OutputColumnSet>());
		this.derivedTable = derivedTable;
		this.captured = false;
	}

	public override void Visit(BinaryQueryExpression node)
	{
		// The left branch is visited first. base.Visit then walks both branches, and every query
		// specification it reaches, including the left one again, is ignored because skipNext is
		// already set.
		if (node.FirstQueryExpression is QuerySpecification)
		{
			this.Visit(node.FirstQueryExpression as QuerySpecification);
			this.skipNext = true;
		}
		base.Visit(node);
	}

	public override void Visit(QuerySpecification node)
	{
		if (this.skipNext)
		{
			return;
		}

		if (this.captured)
		{
			return;
		}

		// For alias t, Alias becomes "t." and QuotedAlias becomes c's result followed by "."; with
		// no alias both stay empty, and IsDerived is cleared from the constructor's default of
		// true.
		OutputColumnSet row = new OutputColumnSet()
		{
			IsDerived = false,
			QuotedAlias = ((this.derivedTable.Alias == null) ? "" : (this.c(this.derivedTable.Alias.Value, this.derivedTable.Alias.QuoteType) + ".")),
			Alias = ((this.derivedTable.Alias == null) ? "" : (this.derivedTable.Alias.Value + ".")),
			Columns = this.derivedTable.Columns.Select(this.QuoteIdentifier).ToList<string>()
		};
		// The row is added before its select list is read; declared columns name the row, and the
		// select-list names are read only when there are none.
		this.GetRows().Add(row);
		using (IEnumerator<SelectElement> enumerator = node.SelectElements.GetEnumerator())
		{
			// With a declared list such as AS t(a, b), this loop never runs, so the row keeps only
			// a and b.
			while (this.derivedTable.Columns.Count == 0 && enumerator.MoveNext())
			{
				SelectElement selectElement = enumerator.Current;
				if (selectElement is SelectScalarExpression)
				{
					SelectScalarExpression selectScalarExpression = selectElement as SelectScalarExpression;
					if (selectScalarExpression.ColumnName != null)
					{
						// An identifier alias such as AS [x] keeps its own quote type.
						if (selectScalarExpression.ColumnName.Identifier != null)
						{
							Identifier identifier = selectScalarExpression.ColumnName.Identifier;
							row.Columns.Add(this.c(identifier.Value, identifier.QuoteType));
						}
						else if (selectScalarExpression.ColumnName.ValueExpression as StringLiteral != null)
						{
							string text = cy.a(selectScalarExpression.ColumnName);
							// A string-literal alias already wrapped in double quotes is passed to
							// c as a double-quoted name; any other form is added as the text cy.a
							// returns.
							if (text.First<char>() == '"' && text.Last<char>() == '"')
							{
								row.Columns.Add(this.c(selectScalarExpression.ColumnName.Value, QuoteType.DoubleQuote));
							}
							else
							{
								row.Columns.Add(text);
							}
						}
						else
						{
							row.Columns.Add("\"" + cy.a(selectScalarExpression.ColumnName) + "\"");
						}
					}
					else if (selectScalarExpression.Expression as ColumnReferenceExpression != null)
					{
						// An unaliased column reference contributes only its last part, so t.x
						// yields x.
						Identifier identifier2 = (selectScalarExpression.Expression as ColumnReferenceExpression).MultiPartIdentifier.Identifiers.Last<Identifier>();
						row.Columns.Add(this.c(identifier2.Value, identifier2.QuoteType));
					}
					else
					{
						// Unaliased expressions and any other select element are added as cy.a's
						// text wrapped in double quotes.
						row.Columns.Add("\"" + cy.a(selectElement) + "\"");
					}
				}
				else if (selectElement is SelectStarExpression)
				{
					row.Columns.Add("*");
				}
				else
				{
					row.Columns.Add("\"" + cy.a(selectElement) + "\"");
				}
			}
		}

		this.captured = true;
		base.Visit(node);
	}

	private string QuoteIdentifier(Identifier identifier)
	{
		return this.c(identifier.Value, identifier.QuoteType);
	}
}
