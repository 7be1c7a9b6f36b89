/*
 * Fills in column names for derived tables that are defined as common table expressions, walking a
 * T-SQL syntax tree through the PositionMatchVisitor base. The constructor keeps the caller's list
 * of DerivedTableInfo entries. Visit(WithCtesAndXmlNamespaces) finds, for each CTE, the first
 * entry whose Matches accepts the CTE name, then appends that CTE's column names to the entry.
 * Columns come from the explicit column list when there is one, otherwise from the select list of
 * the CTE's first query specification. Every method body runs inside OnEntry, OnException and
 * OnExit calls on static aspect instances, and their FlowBehavior decides whether a caught
 * exception is rethrown or swallowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;

internal sealed class CteColumnCollector : PositionMatchVisitor
{
	/// <summary>
	/// Holds the same list object handed to the constructor, so the entries that Visit updates are
	/// the caller's own objects.
	/// </summary>
	private List<DerivedTableInfo> results;

	/// <summary>
	/// Returns the stored list; if the exception handler picks Continue or Return, null is returned
	/// instead of rethrowing.
	/// </summary>
	public List<DerivedTableInfo> GetResults()
	{
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, Arguments.Empty);
		CteTracingAspect.b.OnEntry(methodExecutionArgs);
		List<DerivedTableInfo> result = null;
		try
		{
			result = this.results;
		}
		catch (Exception exception)
		{
			methodExecutionArgs.Exception = exception;
			CteTracingAspect.b.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			case FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			default:
				throw;
			}
		}
		finally
		{
			CteTracingAspect.b.OnExit(methodExecutionArgs);
		}
		return result;
	}

	private void SetResults(List<DerivedTableInfo> value)
	{
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, new Arguments<List<DerivedTableInfo>>
		{
			Arg0 = value
		});
		CteTracingAspect.d.OnEntry(methodExecutionArgs);
		try
		{
			this.results = value;
		}
		catch (Exception exception)
		{
			methodExecutionArgs.Exception = exception;
			CteTracingAspect.d.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				return;
			case FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			default:
				throw;
			}
		}
		finally
		{
			CteTracingAspect.d.OnExit(methodExecutionArgs);
		}
	}

	/// <summary>
	/// line and column go to PositionMatchVisitor; the tables list is stored by reference through
	/// SetResults, not copied.
	/// </summary>
	public CteColumnCollector(List<DerivedTableInfo> tables, int line, int column) : base(line, column)
	{
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, new Arguments<List<DerivedTableInfo>, int, int>
		{
			Arg0 = tables,
			Arg1 = line,
			Arg2 = column
		});
		CteTracingAspect.f.OnEntry(methodExecutionArgs);
		try
		{
			this.SetResults(tables);
		}
		catch (Exception exception)
		{
			methodExecutionArgs.Exception = exception;
			CteTracingAspect.f.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				return;
			case FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			default:
				throw;
			}
		}
		finally
		{
			CteTracingAspect.f.OnExit(methodExecutionArgs);
		}
	}

	public override void Visit(WithCtesAndXmlNamespaces withClause)
	{
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, new Arguments<WithCtesAndXmlNamespaces>
		{
			Arg0 = withClause
		});
		CteTracingAspect.h.OnEntry(methodExecutionArgs);
		try
		{
			// An empty list means there is nothing to match, so neither the CTEs nor base.Visit
			// are processed.
			if (this.GetResults().Count != 0)
			{
				using (IEnumerator<CommonTableExpression> enumerator = withClause.CommonTableExpressions.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						CommonTableExpression cte = enumerator.Current;
						// Matches receives an empty first argument and the CTE name; only the
						// first accepting entry is filled, and a CTE with no match is skipped.
						DerivedTableInfo table = System.Linq.Enumerable.FirstOrDefault<DerivedTableInfo>(this.GetResults(), candidate => candidate.Matches("", cte.ExpressionName.Value));
						if (table != null)
						{
							// The entry is marked unresolved before any column is appended, even
							// when the CTE yields no columns.
							table.IsResolved = false;
							// An explicit list such as WITH c(a, [b]) takes precedence: each
							// identifier goes through AddQuotes with its quote type, and continue
							// skips the select-list path.
							if (cte.Columns != null && cte.Columns.Count > 0)
							{
								using (IEnumerator<Identifier> enumerator2 = cte.Columns.GetEnumerator())
								{
									while (enumerator2.MoveNext())
									{
										Identifier identifier = enumerator2.Current;
										table.Columns.Add(this.AddQuotes(identifier.Value, identifier.QuoteType));
									}
									continue;
								}
							}
							if (cte.QueryExpression != null)
							{
								QuerySpecification querySpecification = null;
								QueryExpression queryExpression = cte.QueryExpression;
								// Descends to the first QuerySpecification: a
								// BinaryQueryExpression (UNION and the like) follows its first
								// side and parentheses are unwrapped, so (SELECT a FROM t) UNION
								// SELECT b FROM u yields column a. Any other expression type ends
								// the loop with no specification.
								while (querySpecification == null)
								{
									if (queryExpression is QuerySpecification)
									{
										querySpecification = (queryExpression as QuerySpecification);
										break;
									}
									if (queryExpression is BinaryQueryExpression)
									{
										queryExpression = (queryExpression as BinaryQueryExpression).FirstQueryExpression;
									}
									else
									{
										if (!(queryExpression is QueryParenthesisExpression))
										{
											break;
										}
										queryExpression = (queryExpression as QueryParenthesisExpression).QueryExpression;
									}
								}
								if (queryExpression != null)
								{
									using (IEnumerator<SelectElement> enumerator3 = querySpecification.SelectElements.GetEnumerator())
									{
										while (enumerator3.MoveNext())
										{
											SelectElement selectElement = enumerator3.Current;
											// A star is kept as the literal "*" and is not
											// expanded.
											if (selectElement is SelectStarExpression)
											{
												table.Columns.Add("*");
											}
											else if (selectElement is SelectScalarExpression)
											{
												SelectScalarExpression selectScalarExpression = selectElement as SelectScalarExpression;
												// An alias takes priority over the expression it
												// names.
												if (selectScalarExpression.ColumnName != null)
												{
													if (selectScalarExpression.ColumnName.Identifier != null)
													{
														Identifier identifier2 = selectScalarExpression.ColumnName.Identifier;
														table.Columns.Add(this.AddQuotes(identifier2.Value, identifier2.QuoteType));
													}
													else if (selectScalarExpression.ColumnName.ValueExpression is StringLiteral)
													{
														// A string-literal alias such as AS 'x' is read from
														// its source text; text wrapped in double quotes is
														// rebuilt with square-bracket quoting from the alias
														// value, while other text is added unchanged.
														string text = FragmentTextExtractor.GetFragmentText(selectScalarExpression.ColumnName);
														if (System.Linq.Enumerable.First<char>(text) == '"' && System.Linq.Enumerable.Last<char>(text) == '"')
														{
															table.Columns.Add(this.AddQuotes(selectScalarExpression.ColumnName.Value, QuoteType.SquareBracket));
														}
														else
														{
															table.Columns.Add(text);
														}
													}
													else
													{
														// Any other alias form is wrapped in square brackets
														// around its fragment text.
														table.Columns.Add("[" + FragmentTextExtractor.GetFragmentText(selectScalarExpression.ColumnName) + "]");
													}
												}
												else if (selectScalarExpression.Expression is ColumnReferenceExpression)
												{
													// Without an alias, a column reference such as t.x
													// contributes only its last part, x; a reference
													// with no identifiers adds nothing.
													Identifier identifier3 = System.Linq.Enumerable.LastOrDefault<Identifier>((selectScalarExpression.Expression as ColumnReferenceExpression).MultiPartIdentifier.Identifiers);
													if (identifier3 != null)
													{
														table.Columns.Add(this.AddQuotes(identifier3.Value, identifier3.QuoteType));
													}
												}
												else
												{
													// An unaliased expression that is not a column
													// reference is named by its fragment text in square
													// brackets.
													table.Columns.Add("[" + FragmentTextExtractor.GetFragmentText(selectScalarExpression) + "]");
												}
											}
											else
											{
												// Select elements other than star or scalar
												// expressions are bracketed the same way.
												table.Columns.Add("[" + FragmentTextExtractor.GetFragmentText(selectElement) + "]");
											}
										}
									}
								}
							}
						}
					}
				}
				// The base visit runs after every CTE in the clause has been processed, and only
				// when the list is non-empty.
				base.Visit(withClause);
			}
		}
		catch (Exception exception)
		{
			methodExecutionArgs.Exception = exception;
			CteTracingAspect.h.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				return;
			case FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			default:
				throw;
			}
		}
		finally
		{
			CteTracingAspect.h.OnExit(methodExecutionArgs);
		}
	}

	/// <summary>
	/// Calls CteTracingAspect.a() once, before the type is first used, as C# runs static
	/// constructors.
	/// </summary>
	static CteColumnCollector()
	{
		CteTracingAspect.a();
	}
}
