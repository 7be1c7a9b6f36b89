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
        private readonly object[] values;

        public Arguments(params object[] values)
        {
            this.values = values ?? new object[0];
        }

        public object[] ToArray()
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
