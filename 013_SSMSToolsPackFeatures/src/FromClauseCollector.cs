/*
 * Gathers the tables referenced by the first FROM clause that a visit reaches, using
 * PositionMatchVisitor's target line and column. The constructor starts an empty result list and
 * keeps the caller's table-variable list. Visit(FromClause) hands that list to a new
 * TableCollector, runs it over the clause, and appends what GetTables returns. Callers read the
 * outcome through GetResults once the tree has been accepted. Each method runs inside OnEntry,
 * OnException and OnExit calls on static aspect instances, as in the CTE collector.
 */
using System;
using System.Collections.Generic;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;

internal sealed class FromClauseCollector : PositionMatchVisitor
{
	/// <summary>
	/// Set once the first FromClause is collected; any FromClause visited afterwards adds nothing.
	/// </summary>
	private bool fromClauseVisited;

	/// <summary>
	/// Forwarded to each TableCollector through SetTableVariables; stored by reference and not read
	/// anywhere else in this class.
	/// </summary>
	private List<DerivedTableInfo> tableVariables;

	private List<DerivedTableInfo> results;

	public List<DerivedTableInfo> GetResults()
	{
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, Arguments.Empty);
		ResultsTracingAspect.b.OnEntry(methodExecutionArgs);
		List<DerivedTableInfo> result = null;
		try
		{
			result = this.results;
		}
		catch (Exception exception)
		{
			methodExecutionArgs.Exception = exception;
			ResultsTracingAspect.b.OnException(methodExecutionArgs);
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
			ResultsTracingAspect.b.OnExit(methodExecutionArgs);
		}
		return result;
	}

	private void SetResults(List<DerivedTableInfo> value)
	{
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, new Arguments<List<DerivedTableInfo>>
		{
			Arg0 = value
		});
		ResultsTracingAspect.d.OnEntry(methodExecutionArgs);
		try
		{
			this.results = value;
		}
		catch (Exception exception)
		{
			methodExecutionArgs.Exception = exception;
			ResultsTracingAspect.d.OnException(methodExecutionArgs);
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
			ResultsTracingAspect.d.OnExit(methodExecutionArgs);
		}
	}

	/// <summary>
	/// Unlike CteColumnCollector, this collector owns a new empty result list, so GetResults
	/// returns a list rather than null unless a swallowed exception skips the assignment.
	/// </summary>
	public FromClauseCollector(int line, int column, List<DerivedTableInfo> tableVariables) : base(line, column)
	{
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, new Arguments<int, int, List<DerivedTableInfo>>
		{
			Arg0 = line,
			Arg1 = column,
			Arg2 = tableVariables
		});
		ResultsTracingAspect.f.OnEntry(methodExecutionArgs);
		try
		{
			this.SetResults(new List<DerivedTableInfo>());
			this.tableVariables = tableVariables;
		}
		catch (Exception exception)
		{
			methodExecutionArgs.Exception = exception;
			ResultsTracingAspect.f.OnException(methodExecutionArgs);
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
			ResultsTracingAspect.f.OnExit(methodExecutionArgs);
		}
	}

	public override void Visit(FromClause fromClause)
	{
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, new Arguments<FromClause>
		{
			Arg0 = fromClause
		});
		ResultsTracingAspect.h.OnEntry(methodExecutionArgs);
		try
		{
			if (!this.fromClauseVisited)
			{
				// The nested collector gets the same target line and column and sees only this
				// clause's subtree through Accept.
				TableCollector tableCollector = new TableCollector(this.TargetLine, this.TargetColumn);
				tableCollector.SetTableVariables(this.tableVariables);
				fromClause.Accept(tableCollector);
				this.GetResults().AddRange(tableCollector.GetTables());
				// Set before base.Visit; a later FromClause, for example from a second SELECT,
				// skips both collection and base.Visit.
				this.fromClauseVisited = true;
				base.Visit(fromClause);
			}
		}
		catch (Exception exception)
		{
			methodExecutionArgs.Exception = exception;
			ResultsTracingAspect.h.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			// Continue or Return swallows the exception, leaving results without this clause's
			// tables if AddRange had not yet run.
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
			ResultsTracingAspect.h.OnExit(methodExecutionArgs);
		}
	}

	/// <summary>
	/// Calls ResultsTracingAspect.a() once, before the type is first used, as C# runs static
	/// constructors.
	/// </summary>
	static FromClauseCollector()
	{
		ResultsTracingAspect.a();
	}
}
