/*
 * CacheEntry holds a cache key, a path and a capacity, plus a SpanDescriptor whose Upper value
 * becomes Version, and derives a Label and a Metadata dictionary from them. Every accessor and the
 * instance constructor run the same boundary sequence: build a MethodExecutionArgs, call OnEntry
 * on an ExecutionAspects field, run the body, call OnException and branch on FlowBehavior if the
 * body throws, and call OnExit in a finally block. Each member uses its own ExecutionAspects
 * field. All setters are private and the constructor is the only writer of span, so in the shown
 * code an entry's values are fixed once construction finishes.
 */
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

public class CacheEntry
{
	public int Capacity
	{
		get
		{
			// A getter has no parameters, so the args carry Arguments.Empty. OnExit sits in the
			// finally block, so it runs after a normal read, after a rethrow and after an early
			// fallback return alike.
			MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, Arguments.Empty);
			ExecutionAspects.d.OnEntry(methodExecutionArgs);
			int result;
			try
			{
				result = this.capacity;
			}
			catch (Exception exception)
			{
				methodExecutionArgs.Exception = exception;
				ExecutionAspects.d.OnException(methodExecutionArgs);
				// The handler chooses the outcome by setting FlowBehavior. Default and
				// RethrowException use a bare throw, which keeps the original stack trace.
				// Continue and Return swallow the error. ThrowException throws whatever the
				// handler left in Exception, which may be a replacement object.
				switch (methodExecutionArgs.FlowBehavior)
				{
				case FlowBehavior.Default:
				case FlowBehavior.RethrowException:
					throw;
				case FlowBehavior.Continue:
				case FlowBehavior.Return:
					methodExecutionArgs.Exception = null;
					// The fallback result when a handler swallows the error is the type's default,
					// so callers cannot tell it from a real capacity of 0.
					return 0;
				case FlowBehavior.ThrowException:
					throw methodExecutionArgs.Exception;
				default:
					throw;
				}
			}
			finally
			{
				ExecutionAspects.d.OnExit(methodExecutionArgs);
			}
			return result;
		}
		private set
		{
			// The incoming value is wrapped in Arguments<int> so the OnEntry and OnException
			// handlers can see it.
			MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, new Arguments<int>
			{
				Arg0 = value
			});
			ExecutionAspects.f.OnEntry(methodExecutionArgs);
			try
			{
				this.capacity = value;
			}
			catch (Exception exception)
			{
				methodExecutionArgs.Exception = exception;
				ExecutionAspects.f.OnException(methodExecutionArgs);
				// Unlike the getters, this switch has no default label, so any other FlowBehavior
				// falls through to the throw after the switch and behaves like a rethrow.
				switch (methodExecutionArgs.FlowBehavior)
				{
				case FlowBehavior.Default:
				case FlowBehavior.RethrowException:
					throw;
				case FlowBehavior.Continue:
				case FlowBehavior.Return:
					methodExecutionArgs.Exception = null;
					return;
				case FlowBehavior.ThrowException:
					throw methodExecutionArgs.Exception;
				}
				throw;
			}
			finally
			{
				ExecutionAspects.f.OnExit(methodExecutionArgs);
			}
		}
	}

	public string Key
	{
		get
		{
			MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, Arguments.Empty);
			ExecutionAspects.h.OnEntry(methodExecutionArgs);
			string result;
			try
			{
				result = this.key;
			}
			catch (Exception exception)
			{
				methodExecutionArgs.Exception = exception;
				ExecutionAspects.h.OnException(methodExecutionArgs);
				switch (methodExecutionArgs.FlowBehavior)
				{
				case FlowBehavior.Default:
				case FlowBehavior.RethrowException:
					throw;
				case FlowBehavior.Continue:
				case FlowBehavior.Return:
					methodExecutionArgs.Exception = null;
					// When the handler swallows the error, callers get null here. They must not
					// assume Key is non-null even though the constructor sets it.
					return null;
				case FlowBehavior.ThrowException:
					throw methodExecutionArgs.Exception;
				default:
					throw;
				}
			}
			finally
			{
				ExecutionAspects.h.OnExit(methodExecutionArgs);
			}
			return result;
		}
		private set
		{
			MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, new Arguments<string>
			{
				Arg0 = value
			});
			ExecutionAspects.j.OnEntry(methodExecutionArgs);
			try
			{
				this.key = value;
			}
			catch (Exception exception)
			{
				methodExecutionArgs.Exception = exception;
				ExecutionAspects.j.OnException(methodExecutionArgs);
				switch (methodExecutionArgs.FlowBehavior)
				{
				case FlowBehavior.Default:
				case FlowBehavior.RethrowException:
					throw;
				case FlowBehavior.Continue:
				case FlowBehavior.Return:
					methodExecutionArgs.Exception = null;
					return;
				case FlowBehavior.ThrowException:
					throw methodExecutionArgs.Exception;
				}
				throw;
			}
			finally
			{
				ExecutionAspects.j.OnExit(methodExecutionArgs);
			}
		}
	}

	public string Label
	{
		get
		{
			MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, Arguments.Empty);
			ExecutionAspects.l.OnEntry(methodExecutionArgs);
			string result;
			try
			{
				result = this.label;
			}
			catch (Exception exception)
			{
				methodExecutionArgs.Exception = exception;
				ExecutionAspects.l.OnException(methodExecutionArgs);
				switch (methodExecutionArgs.FlowBehavior)
				{
				case FlowBehavior.Default:
				case FlowBehavior.RethrowException:
					throw;
				case FlowBehavior.Continue:
				case FlowBehavior.Return:
					methodExecutionArgs.Exception = null;
					return null;
				case FlowBehavior.ThrowException:
					throw methodExecutionArgs.Exception;
				default:
					throw;
				}
			}
			finally
			{
				ExecutionAspects.l.OnExit(methodExecutionArgs);
			}
			return result;
		}
		private set
		{
			MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, new Arguments<string>
			{
				Arg0 = value
			});
			ExecutionAspects.n.OnEntry(methodExecutionArgs);
			try
			{
				this.label = value;
			}
			catch (Exception exception)
			{
				methodExecutionArgs.Exception = exception;
				ExecutionAspects.n.OnException(methodExecutionArgs);
				switch (methodExecutionArgs.FlowBehavior)
				{
				case FlowBehavior.Default:
				case FlowBehavior.RethrowException:
					throw;
				case FlowBehavior.Continue:
				case FlowBehavior.Return:
					methodExecutionArgs.Exception = null;
					return;
				case FlowBehavior.ThrowException:
					throw methodExecutionArgs.Exception;
				}
				throw;
			}
			finally
			{
				ExecutionAspects.n.OnExit(methodExecutionArgs);
			}
		}
	}

	public string Path
	{
		get
		{
			MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, Arguments.Empty);
			ExecutionAspects.p.OnEntry(methodExecutionArgs);
			string result;
			try
			{
				result = this.path;
			}
			catch (Exception exception)
			{
				methodExecutionArgs.Exception = exception;
				ExecutionAspects.p.OnException(methodExecutionArgs);
				switch (methodExecutionArgs.FlowBehavior)
				{
				case FlowBehavior.Default:
				case FlowBehavior.RethrowException:
					throw;
				case FlowBehavior.Continue:
				case FlowBehavior.Return:
					methodExecutionArgs.Exception = null;
					return null;
				case FlowBehavior.ThrowException:
					throw methodExecutionArgs.Exception;
				default:
					throw;
				}
			}
			finally
			{
				ExecutionAspects.p.OnExit(methodExecutionArgs);
			}
			return result;
		}
		private set
		{
			MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, new Arguments<string>
			{
				Arg0 = value
			});
			ExecutionAspects.r.OnEntry(methodExecutionArgs);
			try
			{
				this.path = value;
			}
			catch (Exception exception)
			{
				methodExecutionArgs.Exception = exception;
				ExecutionAspects.r.OnException(methodExecutionArgs);
				switch (methodExecutionArgs.FlowBehavior)
				{
				case FlowBehavior.Default:
				case FlowBehavior.RethrowException:
					throw;
				case FlowBehavior.Continue:
				case FlowBehavior.Return:
					methodExecutionArgs.Exception = null;
					return;
				case FlowBehavior.ThrowException:
					throw methodExecutionArgs.Exception;
				}
				throw;
			}
			finally
			{
				ExecutionAspects.r.OnExit(methodExecutionArgs);
			}
		}
	}

	/// <summary>
	/// Version has no backing field; every read goes through to span.Upper. If the constructor was
	/// given a null span, the read throws NullReferenceException, which the handler then routes
	/// through the FlowBehavior switch.
	/// </summary>
	public long Version
	{
		get
		{
			MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, Arguments.Empty);
			ExecutionAspects.t.OnEntry(methodExecutionArgs);
			long result;
			try
			{
				result = this.span.Upper;
			}
			catch (Exception exception)
			{
				methodExecutionArgs.Exception = exception;
				ExecutionAspects.t.OnException(methodExecutionArgs);
				switch (methodExecutionArgs.FlowBehavior)
				{
				case FlowBehavior.Default:
				case FlowBehavior.RethrowException:
					throw;
				case FlowBehavior.Continue:
				case FlowBehavior.Return:
					methodExecutionArgs.Exception = null;
					return 0L;
				case FlowBehavior.ThrowException:
					throw methodExecutionArgs.Exception;
				default:
					throw;
				}
			}
			finally
			{
				ExecutionAspects.t.OnExit(methodExecutionArgs);
			}
			return result;
		}
	}

	public Dictionary<string, object> Metadata
	{
		get
		{
			MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, Arguments.Empty);
			ExecutionAspects.v.OnEntry(methodExecutionArgs);
			Dictionary<string, object> result;
			try
			{
				// Each read builds a new dictionary, so changes a caller makes to the result never
				// reach this entry.
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				// The "attach" entry is added first. If span.ToDictionary() also yields "attach",
				// or yields any key twice, Add throws ArgumentException and the whole read goes to
				// OnException.
				dictionary.Add("attach", this.Path);
				foreach (KeyValuePair<string, object> keyValuePair in this.span.ToDictionary())
				{
					dictionary.Add(keyValuePair.Key, keyValuePair.Value);
				}
				result = dictionary;
			}
			catch (Exception exception)
			{
				methodExecutionArgs.Exception = exception;
				ExecutionAspects.v.OnException(methodExecutionArgs);
				switch (methodExecutionArgs.FlowBehavior)
				{
				case FlowBehavior.Default:
				case FlowBehavior.RethrowException:
					throw;
				case FlowBehavior.Continue:
				case FlowBehavior.Return:
					methodExecutionArgs.Exception = null;
					return null;
				case FlowBehavior.ThrowException:
					throw methodExecutionArgs.Exception;
				default:
					throw;
				}
			}
			finally
			{
				ExecutionAspects.v.OnExit(methodExecutionArgs);
			}
			return result;
		}
	}

	static CacheEntry()
	{
		// The static constructor runs ExecutionAspects.a() once per type, before the first
		// CacheEntry is created or any of its static members is used.
		ExecutionAspects.a();
	}

	/// <summary>
	/// The constructor performs no validation, so null key, null path, a null span or a negative
	/// capacity are all stored as given. A null span only fails later, when Version or Metadata is
	/// read.
	/// </summary>
	public CacheEntry(string key, string path, int capacity, SpanDescriptor span)
	{
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, new Arguments<string, string, int, SpanDescriptor>
		{
			Arg0 = key,
			Arg1 = path,
			Arg2 = capacity,
			Arg3 = span
		});
		ExecutionAspects.b.OnEntry(methodExecutionArgs);
		try
		{
			this.Key = key;
			// Label is computed once here from the raw arguments and is not recomputed later. For
			// example, key "orders", capacity 50 and path "data/orders.bin" give
			// "[orders].[50]:data/orders.bin". A null key or path formats as an empty string, so a
			// null key gives "[].[50]:data/orders.bin".
			this.Label = string.Format("[{0}].[{1}]:{2}", new object[]
			{
				key,
				capacity,
				path
			});
			// Capacity is assigned after Label and goes through its own private setter, so its
			// aspect fires separately from the constructor's own aspect.
			this.Capacity = capacity;
			this.Path = path;
			// span is assigned directly rather than through a property, so no aspect call wraps
			// this step.
			this.span = span;
		}
		catch (Exception exception)
		{
			// If a handler answers with Continue or Return, the constructor returns normally. The
			// object then keeps only the assignments made before the failure; for example, Key may
			// be set while span is still null.
			methodExecutionArgs.Exception = exception;
			ExecutionAspects.b.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Default:
			case FlowBehavior.RethrowException:
				throw;
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				return;
			case FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			}
			throw;
		}
		finally
		{
			ExecutionAspects.b.OnExit(methodExecutionArgs);
		}
	}

	/// <summary>
	/// These backing fields are written only through the private setters and the constructor.
	/// </summary>
	private int capacity;

	private string key;

	private string label;

	private string path;

	/// <summary>
	/// span supplies both Version (via Upper) and the extra Metadata entries (via ToDictionary).
	/// </summary>
	private SpanDescriptor span;
}
