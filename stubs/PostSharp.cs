// Stands in for PostSharp (not served). The add-in's code already has its aspects woven in, so
// only the attributes that stay on its members are needed here.
using System;

namespace PostSharp.Patterns.Diagnostics
{
    public sealed class LogAttribute : Attribute
    {
        public int AttributePriority { get; set; }
        public bool AttributeExclude { get; set; }
    }
}

// The aspect base and the arguments that PostSharp's woven code hands to an aspect's advices.
namespace PostSharp.Aspects
{
    public enum FlowBehavior
    {
        Default,
        Continue,
        RethrowException,
        Return,
        ThrowException,
        Yield
    }

    public class AspectInfo
    {
    }

    /// <summary>The woven method's arguments, in order.</summary>
    public class Arguments
    {
        public static readonly Arguments Empty = new Arguments();

        private readonly object[] values;

        public Arguments(params object[] values)
        {
            this.values = values ?? new object[0];
        }

        public virtual object[] ToArray()
        {
            return (object[])this.values.Clone();
        }
    }

    public class MethodExecutionArgs
    {
        public MethodExecutionArgs(object instance, Arguments arguments)
        {
            this.Instance = instance;
            this.Arguments = arguments;
        }

        public object Instance { get; private set; }

        public Arguments Arguments { get; private set; }

        public Exception Exception { get; set; }

        public FlowBehavior FlowBehavior { get; set; }
    }

    /// <summary>Woven code calls OnEntry before the method body, OnExit after it and OnException when it throws.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = true)]
    public abstract class OnMethodBoundaryAspect : Attribute
    {
        public virtual void CompileTimeInitialize(System.Reflection.MethodBase method, AspectInfo aspectInfo)
        {
        }

        public virtual void RuntimeInitialize(System.Reflection.MethodBase method)
        {
        }

        public virtual void OnEntry(MethodExecutionArgs args)
        {
        }

        public virtual void OnExit(MethodExecutionArgs args)
        {
        }

        public virtual void OnException(MethodExecutionArgs args)
        {
        }
    }
}

namespace PostSharp.Serialization
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public sealed class PSerializableAttribute : Attribute
    {
    }
}

// part 013: the typed argument lists that the woven code fills field by field.
namespace PostSharp.Aspects
{
    public class Arguments<T0> : Arguments
    {
        public T0 Arg0;

        public override object[] ToArray() => new object[] { Arg0 };
    }

    public class Arguments<T0, T1> : Arguments
    {
        public T0 Arg0;
        public T1 Arg1;

        public override object[] ToArray() => new object[] { Arg0, Arg1 };
    }

    public class Arguments<T0, T1, T2> : Arguments
    {
        public T0 Arg0;
        public T1 Arg1;
        public T2 Arg2;

        public override object[] ToArray() => new object[] { Arg0, Arg1, Arg2 };
    }

    public class Arguments<T0, T1, T2, T3> : Arguments
    {
        public T0 Arg0;
        public T1 Arg1;
        public T2 Arg2;
        public T3 Arg3;

        public override object[] ToArray() => new object[] { Arg0, Arg1, Arg2, Arg3 };
    }

    public class Arguments<T0, T1, T2, T3, T4> : Arguments
    {
        public T0 Arg0;
        public T1 Arg1;
        public T2 Arg2;
        public T3 Arg3;
        public T4 Arg4;

        public override object[] ToArray() => new object[] { Arg0, Arg1, Arg2, Arg3, Arg4 };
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

// part 012: the woven static constructors of RecordState and ProductItem carry this marker
namespace PostSharp.Aspects.Internals
{
    public sealed class DebuggerAspectGeneratedCodeAttribute : System.Attribute
    {
    }

    public class Arguments<T0> : PostSharp.Aspects.Arguments<T0>
    {
    }
}
