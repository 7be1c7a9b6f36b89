/*
 * Defines a database node type that adds nothing to ObjectNode except the IDatabaseNode marker and
 * PostSharp entry, exception and exit advice around its two constructors. The constructors' bodies
 * are empty, so only the advice from AdviceHost27 and the base constructor do any work.
 */
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;
using System;
internal sealed class TracedInitializer : ObjectNode, IDatabaseNode
{
    /// <summary>
    /// With an empty try body, OnException can never fire here; only OnEntry and OnExit run.
    /// </summary>
    public TracedInitializer()
    {
        MethodExecutionArgs executionArgs;
        Arguments arguments = Arguments.Empty;
        executionArgs=new MethodExecutionArgs((object) null, arguments);
        AdviceHost27.b.OnEntry(executionArgs);
        try
        {
        }
        catch (Exception exception)
        {
            executionArgs.Exception = exception;
            AdviceHost27.b.OnException(executionArgs);
            switch (executionArgs.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    executionArgs.Exception = null;
                    break;
                case FlowBehavior.ThrowException:
                    throw executionArgs.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AdviceHost27.b.OnExit(executionArgs);
        }
    }

    /// <summary>
    /// base(name) finishes before OnEntry, so a failure there is outside this advice.
    /// </summary>
    public TracedInitializer(string name) : base(name)
    {
        MethodExecutionArgs executionArgs;
        Arguments<string> arguments = new Arguments<string>();
        arguments.Arg0 = name;
        executionArgs=new MethodExecutionArgs((object) null, (Arguments) arguments);
        AdviceHost27.d.OnEntry(executionArgs);
        try
        {
        }
        catch (Exception exception)
        {
            executionArgs.Exception = exception;
            AdviceHost27.d.OnException(executionArgs);
            switch (executionArgs.FlowBehavior)
            {
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    executionArgs.Exception = null;
                    break;
                case FlowBehavior.ThrowException:
                    throw executionArgs.Exception;
                default:
                    throw;
            }
        }
        finally
        {
            AdviceHost27.d.OnExit(executionArgs);
        }
    }

    /// <summary>
    /// Guarantees AdviceHost27.Run() has been called before either constructor's advice is used.
    /// </summary>
    [DebuggerAspectGeneratedCode]
    static TracedInitializer()
    {
        AdviceHost27.Run();
    }
}
