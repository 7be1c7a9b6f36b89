// Stands in for PostSharp (not served). The add-in's code already has its aspects woven in, so
// only the attributes that stay on its members are needed here.
using System;

namespace PostSharp.Patterns.Diagnostics
{
    public sealed class LogAttribute : Attribute
    {
    }
}

// part 012
namespace PostSharp.Aspects
{
    /// <summary>The base of the aspects that run around a method; PostSharp would weave them in.</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public abstract class OnMethodBoundaryAspect : Attribute
    {
    }
}
