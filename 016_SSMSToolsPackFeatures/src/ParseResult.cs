/*
 * Stores a ScriptDom TSqlFragment, a ParseError and a list of DerivedTableInfo entries, each
 * reached through a get/set pair. Every accessor and the constructor run their one-line body
 * between OnEntry and OnExit calls on an object held in oq. OnException, through FlowBehavior,
 * decides whether a failure is swallowed or rethrown. The static constructor makes oq.a() run
 * before any of these calls.
 */
using System;
using System.Collections.Generic;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;

internal sealed class ParseResult
{
	private TSqlFragment fragment;

	private ParseError parseError;

	/// <summary>
	/// The constructor creates this list empty, so readers get a list rather than null. Only this
	/// class can replace it, but callers of GetDiagnostics receive the same list and can change its
	/// contents.
	/// </summary>
	private List<DerivedTableInfo> diagnostics;

	public TSqlFragment GetFragment()
	{
		// A new instance is built on each call. OnException may change its FlowBehavior or
		// Exception.
		MethodExecutionArgs obj = new MethodExecutionArgs(null, Arguments.Empty);
		oq.b.OnEntry(obj);
		try
		{
			return fragment;
		}
		catch (Exception exception)
		{
			obj.Exception = exception;
			oq.b.OnException(obj);
			// Continue and Return swallow the failure, so the getter returns null. ThrowException
			// throws whatever obj.Exception now holds, which OnException may have replaced. Any
			// other value rethrows the original exception with its stack trace.
			switch (obj.FlowBehavior)
			{
				case FlowBehavior.Continue:
				case FlowBehavior.Return:
					obj.Exception = null;
					return null;
				case FlowBehavior.ThrowException:
					throw obj.Exception;
				default:
					throw;
			}
		}
		finally
		{
			// Runs on every exit path, including after a swallowed or rethrown exception.
			oq.b.OnExit(obj);
		}
	}

	public void SetFragment(TSqlFragment value)
	{
		// The incoming value is passed as Arg0, so the handlers can read it.
		MethodExecutionArgs obj = new MethodExecutionArgs(null, new Arguments<TSqlFragment>
		{
			Arg0 = value
		});
		oq.d.OnEntry(obj);
		try
		{
			fragment = value;
		}
		catch (Exception exception)
		{
			obj.Exception = exception;
			oq.d.OnException(obj);
			switch (obj.FlowBehavior)
			{
				case FlowBehavior.Continue:
				case FlowBehavior.Return:
					obj.Exception = null;
					return;
				case FlowBehavior.ThrowException:
					throw obj.Exception;
				default:
					throw;
			}
		}
		finally
		{
			oq.d.OnExit(obj);
		}
	}

	public ParseError GetParseError()
	{
		MethodExecutionArgs obj = new MethodExecutionArgs(null, Arguments.Empty);
		oq.f.OnEntry(obj);
		try
		{
			return parseError;
		}
		catch (Exception exception)
		{
			obj.Exception = exception;
			oq.f.OnException(obj);
			switch (obj.FlowBehavior)
			{
				case FlowBehavior.Continue:
				case FlowBehavior.Return:
					obj.Exception = null;
					return null;
				case FlowBehavior.ThrowException:
					throw obj.Exception;
				default:
					throw;
			}
		}
		finally
		{
			oq.f.OnExit(obj);
		}
	}

	public void SetParseError(ParseError value)
	{
		MethodExecutionArgs obj = new MethodExecutionArgs(null, new Arguments<ParseError>
		{
			Arg0 = value
		});
		oq.h.OnEntry(obj);
		try
		{
			parseError = value;
		}
		catch (Exception exception)
		{
			obj.Exception = exception;
			oq.h.OnException(obj);
			switch (obj.FlowBehavior)
			{
				case FlowBehavior.Continue:
				case FlowBehavior.Return:
					obj.Exception = null;
					return;
				case FlowBehavior.ThrowException:
					throw obj.Exception;
				default:
					throw;
			}
		}
		finally
		{
			oq.h.OnExit(obj);
		}
	}

	public List<DerivedTableInfo> GetDiagnostics()
	{
		MethodExecutionArgs obj = new MethodExecutionArgs(null, Arguments.Empty);
		oq.j.OnEntry(obj);
		try
		{
			return diagnostics;
		}
		catch (Exception exception)
		{
			obj.Exception = exception;
			oq.j.OnException(obj);
			switch (obj.FlowBehavior)
			{
				case FlowBehavior.Continue:
				case FlowBehavior.Return:
					obj.Exception = null;
					return null;
				case FlowBehavior.ThrowException:
					throw obj.Exception;
				default:
					throw;
			}
		}
		finally
		{
			oq.j.OnExit(obj);
		}
	}

	private void SetDiagnostics(List<DerivedTableInfo> value)
	{
		MethodExecutionArgs obj = new MethodExecutionArgs(null, new Arguments<List<DerivedTableInfo>>
		{
			Arg0 = value
		});
		oq.l.OnEntry(obj);
		try
		{
			diagnostics = value;
		}
		catch (Exception exception)
		{
			obj.Exception = exception;
			oq.l.OnException(obj);
			switch (obj.FlowBehavior)
			{
				case FlowBehavior.Continue:
				case FlowBehavior.Return:
					obj.Exception = null;
					return;
				case FlowBehavior.ThrowException:
					throw obj.Exception;
				default:
					throw;
			}
		}
		finally
		{
			oq.l.OnExit(obj);
		}
	}

	public ParseResult()
	{
		// Set before any handler runs, so a new instance already holds an empty list.
		diagnostics = new List<DerivedTableInfo>();
		MethodExecutionArgs obj = new MethodExecutionArgs(null, Arguments.Empty);
		oq.n.OnEntry(obj);
		try
		{
		}
		catch (Exception exception)
		{
			obj.Exception = exception;
			oq.n.OnException(obj);
			switch (obj.FlowBehavior)
			{
				case FlowBehavior.Continue:
				case FlowBehavior.Return:
					obj.Exception = null;
					return;
				case FlowBehavior.ThrowException:
					throw obj.Exception;
				default:
					throw;
			}
		}
		finally
		{
			oq.n.OnExit(obj);
		}
	}

	[DebuggerAspectGeneratedCode]
	static ParseResult()
	{
		// C# runs this once, before the first instance or static member is used, so oq.a() comes
		// before every call above.
		oq.a();
	}
}
