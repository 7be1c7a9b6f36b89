/// <summary>
/// Holds a name, a code and a price in private fields behind get and set methods, each of which
/// reports its call to a matching aspect object on AspectMethodSet36. Every method follows one
/// pattern. It builds a MethodExecutionArgs, calls OnEntry and does its single field read or write.
/// It passes any exception to OnException, which swallows or rethrows it through the returned
/// FlowBehavior, and it calls OnExit in a finally block. The static constructor calls Initialize on
/// AspectMethodSet36 before any instance exists. The setters are internal while the getters are
/// public.
/// </summary>
internal sealed class ProductItem {
	private string name;

	private string code;

	private double price;

	/// <summary>
	/// The constructor body is empty, so a new item starts with name and code null and price 0.0,
	/// and only the entry, exception and exit hooks run.
	/// </summary>
	internal ProductItem()
	{
		// The instance slot is null, so the aspect handlers get no reference to the item being
		// built.
		PostSharp.Aspects.MethodExecutionArgs methodExecutionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, PostSharp.Aspects.Arguments.Empty);
		AspectMethodSet36.ConstructorAspect.OnEntry(methodExecutionArgs);
		try
		{
		}
		catch (System.Exception ex)
		{
			methodExecutionArgs.Exception = ex;
			AspectMethodSet36.ConstructorAspect.OnException(methodExecutionArgs);
			// FlowBehavior picks the outcome. Continue or Return clear the stored exception and
			// let construction finish. ThrowException throws whatever exception object OnException
			// left in the args. Any other value rethrows the caught exception with its stack trace
			// intact.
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
			// Runs on every path, including a rethrow, so each OnEntry call is matched by an
			// OnExit call.
			AspectMethodSet36.ConstructorAspect.OnExit(methodExecutionArgs);
		}
	}

	public string GetName()
	{
		// Stays null if the read fails and OnException swallows the failure, so the caller then
		// gets null; a ReturnValue set on the args is never read here.
		string result = default(string);
		PostSharp.Aspects.MethodExecutionArgs methodExecutionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, PostSharp.Aspects.Arguments.Empty);
		AspectMethodSet36.GetNameAspect.OnEntry(methodExecutionArgs);
		try
		{
			result = name;
		}
		catch (System.Exception ex)
		{
			methodExecutionArgs.Exception = ex;
			AspectMethodSet36.GetNameAspect.OnException(methodExecutionArgs);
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
			AspectMethodSet36.GetNameAspect.OnExit(methodExecutionArgs);
		}
		return result;
	}

	internal void SetName(string value)
	{
		// Arg0 shows the new value to the handlers, but the assignment below uses the parameter
		// itself, so changing Arg0 in OnEntry does not alter what is stored.
		PostSharp.Aspects.MethodExecutionArgs methodExecutionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, new PostSharp.Aspects.Internals.Arguments<string>
		{
			Arg0 = value
		});
		AspectMethodSet36.SetNameAspect.OnEntry(methodExecutionArgs);
		try
		{
			name = value;
		}
		catch (System.Exception ex)
		{
			methodExecutionArgs.Exception = ex;
			AspectMethodSet36.SetNameAspect.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case PostSharp.Aspects.FlowBehavior.Continue:
			// If the write failed and the failure is swallowed here, the field keeps its previous
			// value and the caller sees no error.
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
			AspectMethodSet36.SetNameAspect.OnExit(methodExecutionArgs);
		}
	}

	public string GetCode()
	{
		string result = default(string);
		PostSharp.Aspects.MethodExecutionArgs methodExecutionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, PostSharp.Aspects.Arguments.Empty);
		AspectMethodSet36.GetCodeAspect.OnEntry(methodExecutionArgs);
		try
		{
			result = code;
		}
		catch (System.Exception ex)
		{
			methodExecutionArgs.Exception = ex;
			AspectMethodSet36.GetCodeAspect.OnException(methodExecutionArgs);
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
			AspectMethodSet36.GetCodeAspect.OnExit(methodExecutionArgs);
		}
		return result;
	}

	internal void SetCode(string value)
	{
		PostSharp.Aspects.MethodExecutionArgs methodExecutionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, new PostSharp.Aspects.Internals.Arguments<string>
		{
			Arg0 = value
		});
		AspectMethodSet36.SetCodeAspect.OnEntry(methodExecutionArgs);
		try
		{
			code = value;
		}
		catch (System.Exception ex)
		{
			methodExecutionArgs.Exception = ex;
			AspectMethodSet36.SetCodeAspect.OnException(methodExecutionArgs);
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
			AspectMethodSet36.SetCodeAspect.OnExit(methodExecutionArgs);
		}
	}

	public double GetPrice()
	{
		// A failed read that OnException swallows makes this method return 0.0.
		double result = default(double);
		PostSharp.Aspects.MethodExecutionArgs methodExecutionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, PostSharp.Aspects.Arguments.Empty);
		AspectMethodSet36.GetPriceAspect.OnEntry(methodExecutionArgs);
		try
		{
			result = price;
		}
		catch (System.Exception ex)
		{
			methodExecutionArgs.Exception = ex;
			AspectMethodSet36.GetPriceAspect.OnException(methodExecutionArgs);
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
			AspectMethodSet36.GetPriceAspect.OnExit(methodExecutionArgs);
		}
		return result;
	}

	internal void SetPrice(double value)
	{
		// No range or sign check is made, so any double, including NaN or a negative, is stored as
		// given.
		PostSharp.Aspects.MethodExecutionArgs methodExecutionArgs = new PostSharp.Aspects.MethodExecutionArgs(null, new PostSharp.Aspects.Internals.Arguments<double>
		{
			Arg0 = value
		});
		AspectMethodSet36.SetPriceAspect.OnEntry(methodExecutionArgs);
		try
		{
			price = value;
		}
		catch (System.Exception ex)
		{
			methodExecutionArgs.Exception = ex;
			AspectMethodSet36.SetPriceAspect.OnException(methodExecutionArgs);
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
			AspectMethodSet36.SetPriceAspect.OnExit(methodExecutionArgs);
		}
	}

	[PostSharp.Aspects.Internals.DebuggerAspectGeneratedCodeAttribute]
	static ProductItem()
	{
		// A static constructor runs once, before the first instance is created, so
		// AspectMethodSet36 is initialized before the instance constructor's OnEntry call.
		AspectMethodSet36.Initialize();
	}
}
