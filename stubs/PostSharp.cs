// Stands in for PostSharp (not served). The add-in's code already has its aspects woven in, so
// only the attributes that stay on its members are needed here.
using System;

namespace PostSharp.Patterns.Diagnostics
{
    public sealed class LogAttribute : Attribute
    {
    }
}

// part 013: the types that PostSharp's woven code names (the aspect holders call these around each
// method body).
namespace PostSharp.Aspects
{
    public enum FlowBehavior
    {
        Default,
        Continue,
        RethrowException,
        Return,
        ThrowException,
        Yield,
    }

    public class Arguments
    {
        public static readonly Arguments Empty = new Arguments();
    }

    public class Arguments<T0, T1> : Arguments
    {
        public T0 Arg0;
        public T1 Arg1;
    }

    public class Arguments<T0, T1, T2> : Arguments
    {
        public T0 Arg0;
        public T1 Arg1;
        public T2 Arg2;
    }

    public class Arguments<T0, T1, T2, T3> : Arguments
    {
        public T0 Arg0;
        public T1 Arg1;
        public T2 Arg2;
        public T3 Arg3;
    }

    public class Arguments<T0, T1, T2, T3, T4> : Arguments
    {
        public T0 Arg0;
        public T1 Arg1;
        public T2 Arg2;
        public T3 Arg3;
        public T4 Arg4;
    }

    public class MethodExecutionArgs
    {
        public MethodExecutionArgs(object instance, Arguments arguments)
        {
            Instance = instance;
            Arguments = arguments;
        }

        public object Instance { get; }
        public Arguments Arguments { get; }
        public Exception Exception { get; set; }
        public FlowBehavior FlowBehavior { get; set; }
    }

    /// <summary>An aspect around a method: its hooks do nothing unless a subclass overrides them.</summary>
    public abstract class OnMethodBoundaryAspect : Attribute
    {
        public virtual void OnEntry(MethodExecutionArgs args) { }
        public virtual void OnExit(MethodExecutionArgs args) { }
        public virtual void OnException(MethodExecutionArgs args) { }
    }
}

// part 013: the woven files import this namespace but name none of its types; one of its types
// stands here so that the namespace exists.
namespace PostSharp.Aspects.Internals
{
    public abstract class MethodBinding
    {
    }
}
