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
