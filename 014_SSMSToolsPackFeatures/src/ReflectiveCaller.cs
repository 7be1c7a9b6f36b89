using System;
using System.Diagnostics;
using System.Reflection;

/// <summary>
/// Holds a target object and the name of one of its methods; InvokeTarget calls that method to get
/// a delegate and then runs the delegate.
/// </summary>
internal sealed class ReflectiveCaller : InvokerBase
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly long ticks;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool shouldSkip;

    private readonly object target;

    private readonly string memberName;

    public long Ticks
    {
        [DebuggerNonUserCode]
        [DebuggerStepThrough]
        [DebuggerHidden]
        get
        {
            return ticks;
        }
    }

    public bool IsBusy
    {
        [DebuggerNonUserCode, DebuggerStepThrough, DebuggerHidden]
        get
        {
            bool busy = false;
            return busy;
        }
    }

    /// <summary>
    /// Settable after construction, so the flag given to the constructor can change later.
    /// </summary>
    public bool ShouldSkip
    {
        [DebuggerNonUserCode]
        [DebuggerStepThrough]
        [DebuggerHidden]
        get
        {
            return shouldSkip;
        }

        [DebuggerStepThrough, DebuggerHidden, DebuggerNonUserCode]
        set
        {
            shouldSkip = value;
        }
    }

    public ReflectiveCaller(string memberName, object target, bool shouldSkip)
    {
        this.target = target;
        this.memberName = memberName;
        ShouldSkip = shouldSkip;
    }

    /// <summary>
    /// Two-step call: the method named memberName on target gets argument as its only parameter and
    /// must return a Delegate, which is then invoked with arguments; its return value is passed
    /// back.
    /// </summary>
    public object InvokeTarget(object argument, object[] arguments)
    {
        // If the member returns something that is not a Delegate, this cast throws
        // InvalidCastException.
        Delegate callback = (Delegate)target.GetType().InvokeMember(memberName, BindingFlags.InvokeMethod, null, target, new object[] { argument });
        // DynamicInvoke matches arguments to the delegate's parameters at run time, so a wrong
        // count or type throws here.
        object result = callback.DynamicInvoke(arguments);
        return result;
    }
}
