/// <summary>
/// Stores a string-to-string dictionary, a long and a string in private fields, exposed through
/// public get and set methods that each report to a matching aspect on AspectMethodSet35. Every
/// accessor creates a MethodExecutionArgs carrying no instance and, for setters, the new value. It
/// then calls OnEntry and performs one field access. It passes any exception to OnException and
/// swallows or rethrows it according to FlowBehavior before OnExit runs in a finally block. The
/// static constructor calls Initialize on AspectMethodSet35 ahead of any instance member, and
/// nothing in the class checks or changes the stored values.
/// </summary>
internal sealed class RecordState {
	private System.Collections.Generic.Dictionary<string, string> metadata;

	private long timestamp;

	private string title;

	public System.Collections.Generic.Dictionary<string, string> GetMetadata()
	{
		// The stored reference itself is returned, not a copy, so edits made through the result
		// change this record's dictionary; null comes back when nothing was set or a failed read
		// is swallowed.
		System.Collections.Generic.Dictionary<string, string> result = default(System.Collections.Generic.Dictionary<string, string>);
		PostSharp.Aspects.MethodExecutionArgs methodExecutionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, PostSharp.Aspects.Arguments.Empty);
		AspectMethodSet35.GetMetadataAspect.OnEntry(methodExecutionArgs);
		try
		{
			result = metadata;
		}
		catch (System.Exception ex)
		{
			methodExecutionArgs.Exception = ex;
			AspectMethodSet35.GetMetadataAspect.OnException(methodExecutionArgs);
			// Continue and Return both discard the exception and fall through to return result.
			// ThrowException throws the exception object now held in the args, which OnException
			// may have replaced. An unlisted behaviour rethrows the original with its stack trace
			// kept.
			switch (methodExecutionArgs.FlowBehavior)
			{
			case PostSharp.Aspects.FlowBehavior.Continue:
			case PostSharp.Aspects.FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			case PostSharp.Aspects.FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			default:
				throw;
			}
		}
		finally
		{
			// Always runs, even when the exception is rethrown.
			AspectMethodSet35.GetMetadataAspect.OnExit(methodExecutionArgs);
		}
		return result;
	}

	public void SetMetadata(System.Collections.Generic.Dictionary<string, string> value)
	{
		// The dictionary is passed by reference, so after the call the caller and this record
		// share one instance; null is accepted and stored as is.
		PostSharp.Aspects.MethodExecutionArgs methodExecutionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, new PostSharp.Aspects.Internals.Arguments<System.Collections.Generic.Dictionary<string, string>>
		{
			Arg0 = value
		});
		AspectMethodSet35.SetMetadataAspect.OnEntry(methodExecutionArgs);
		try
		{
			this.metadata = value;
		}
		catch (System.Exception ex)
		{
			methodExecutionArgs.Exception = ex;
			AspectMethodSet35.SetMetadataAspect.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case PostSharp.Aspects.FlowBehavior.Continue:
			case PostSharp.Aspects.FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			case PostSharp.Aspects.FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			default:
				throw;
			}
		}
		finally
		{
			AspectMethodSet35.SetMetadataAspect.OnExit(methodExecutionArgs);
		}
	}

	public long GetTimestamp()
	{
		// Left at 0 if the read fails and OnException chooses to continue; any ReturnValue placed
		// on the args is ignored.
		long result = default(long);
		PostSharp.Aspects.MethodExecutionArgs methodExecutionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, PostSharp.Aspects.Arguments.Empty);
		AspectMethodSet35.GetTimestampAspect.OnEntry(methodExecutionArgs);
		try
		{
			result = timestamp;
		}
		catch (System.Exception ex)
		{
			methodExecutionArgs.Exception = ex;
			AspectMethodSet35.GetTimestampAspect.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case PostSharp.Aspects.FlowBehavior.Continue:
			case PostSharp.Aspects.FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			case PostSharp.Aspects.FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			default:
				throw;
			}
		}
		finally
		{
			AspectMethodSet35.GetTimestampAspect.OnExit(methodExecutionArgs);
		}
		return result;
	}

	public void SetTimestamp(long value)
	{
		// Arg0 only informs the handlers, and the field takes the parameter value, so a handler
		// changing Arg0 does not affect the stored timestamp. Any long, negative or zero included,
		// is kept unchecked.
		PostSharp.Aspects.MethodExecutionArgs methodExecutionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, new PostSharp.Aspects.Internals.Arguments<long>
		{
			Arg0 = value
		});
		AspectMethodSet35.SetTimestampAspect.OnEntry(methodExecutionArgs);
		try
		{
			this.timestamp = value;
		}
		catch (System.Exception ex)
		{
			methodExecutionArgs.Exception = ex;
			AspectMethodSet35.SetTimestampAspect.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case PostSharp.Aspects.FlowBehavior.Continue:
			case PostSharp.Aspects.FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			case PostSharp.Aspects.FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			default:
				throw;
			}
		}
		finally
		{
			AspectMethodSet35.SetTimestampAspect.OnExit(methodExecutionArgs);
		}
	}

	public string GetTitle()
	{
		// Null both when no title was set and when a read failure is swallowed.
		string result = default(string);
		PostSharp.Aspects.MethodExecutionArgs methodExecutionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, PostSharp.Aspects.Arguments.Empty);
		AspectMethodSet35.GetTitleAspect.OnEntry(methodExecutionArgs);
		try
		{
			result = title;
		}
		catch (System.Exception ex)
		{
			methodExecutionArgs.Exception = ex;
			AspectMethodSet35.GetTitleAspect.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case PostSharp.Aspects.FlowBehavior.Continue:
			case PostSharp.Aspects.FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			case PostSharp.Aspects.FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			default:
				throw;
			}
		}
		finally
		{
			AspectMethodSet35.GetTitleAspect.OnExit(methodExecutionArgs);
		}
		return result;
	}

	public void SetTitle(string value)
	{
		PostSharp.Aspects.MethodExecutionArgs methodExecutionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, new PostSharp.Aspects.Internals.Arguments<string>
		{
			Arg0 = value
		});
		AspectMethodSet35.SetTitleAspect.OnEntry(methodExecutionArgs);
		try
		{
			// If this write throws and the outcome is Continue or Return, the old title remains.
			title = value;
		}
		catch (System.Exception ex)
		{
			methodExecutionArgs.Exception = ex;
			AspectMethodSet35.SetTitleAspect.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case PostSharp.Aspects.FlowBehavior.Continue:
			case PostSharp.Aspects.FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			case PostSharp.Aspects.FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			default:
				throw;
			}
		}
		finally
		{
			AspectMethodSet35.SetTitleAspect.OnExit(methodExecutionArgs);
		}
	}

	/// <summary>
	/// Nothing is assigned here, so a new record starts with a null dictionary, timestamp 0 and a
	/// null title, and GetMetadata returns null until SetMetadata is called.
	/// </summary>
	public RecordState()
	{
		// The instance slot is null, so the aspect handlers cannot reach the record under
		// construction.
		PostSharp.Aspects.MethodExecutionArgs methodExecutionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, PostSharp.Aspects.Arguments.Empty);
		AspectMethodSet35.ConstructorAspect.OnEntry(methodExecutionArgs);
		try
		{
		}
		catch (System.Exception ex)
		{
			methodExecutionArgs.Exception = ex;
			AspectMethodSet35.ConstructorAspect.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case PostSharp.Aspects.FlowBehavior.Continue:
			case PostSharp.Aspects.FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			case PostSharp.Aspects.FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			default:
				throw;
			}
		}
		finally
		{
			AspectMethodSet35.ConstructorAspect.OnExit(methodExecutionArgs);
		}
	}

	[PostSharp.Aspects.Internals.DebuggerAspectGeneratedCodeAttribute]
	static RecordState()
	{
		// Runs once, before the first RecordState is created, so AspectMethodSet35 is initialized
		// before the instance constructor's OnEntry call.
		AspectMethodSet35.Initialize();
	}
}
