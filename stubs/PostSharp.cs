// Stands in for PostSharp (not served). The add-in's code already has its aspects woven in, so
// only the attributes that stay on its members are needed here.
using System;

namespace PostSharp.Patterns.Diagnostics
{
    public sealed class LogAttribute : Attribute
    {
    }
}

// part 012: the types that the woven code of the features names
namespace PostSharp.Aspects
{
    public enum FlowBehavior
    {
        Default,
        Continue,
        RethrowException,
        Return,
        ThrowException,
    }

    public class Arguments
    {
        public static readonly Arguments Empty = new Arguments();
    }

    public class Arguments<T0> : Arguments { public T0 Arg0; }
    public class Arguments<T0, T1> : Arguments { public T0 Arg0; public T1 Arg1; }
    public class Arguments<T0, T1, T2> : Arguments { public T0 Arg0; public T1 Arg1; public T2 Arg2; }
    public class Arguments<T0, T1, T2, T3> : Arguments { public T0 Arg0; public T1 Arg1; public T2 Arg2; public T3 Arg3; }
    public class Arguments<T0, T1, T2, T3, T4> : Arguments { public T0 Arg0; public T1 Arg1; public T2 Arg2; public T3 Arg3; public T4 Arg4; }

    public class MethodExecutionArgs
    {
        public MethodExecutionArgs(object instance, Arguments arguments)
        {
            this.Instance = instance;
            this.Arguments = arguments;
        }

        public object Instance { get; }
        public Arguments Arguments { get; }
        public Exception Exception { get; set; }
        public FlowBehavior FlowBehavior { get; set; }
        public object ReturnValue { get; set; }
    }

    /// <summary>An aspect run around a method: the woven code calls these at its entry, on an exception and at its exit.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public abstract class OnMethodBoundaryAspect : Attribute
    {
        public virtual void OnEntry(MethodExecutionArgs args) { }
        public virtual void OnException(MethodExecutionArgs args) { }
        public virtual void OnExit(MethodExecutionArgs args) { }
        public virtual void OnSuccess(MethodExecutionArgs args) { }
    }
}

namespace PostSharp.Aspects.Internals
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class DebuggerAspectGeneratedCodeAttribute : Attribute { }
}

namespace PostSharp.Extensibility
{
    [Flags]
    public enum MulticastAttributes
    {
        Default = 0,
    }
}
