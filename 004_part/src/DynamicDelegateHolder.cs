/*
 * Turns a stored dynamic method into a delegate of the stored type, bound to the given target.
 */
using System;
using System.Reflection.Emit;

internal sealed class DynamicDelegateHolder {
    private DynamicMethod dynamicMethod;
    private Type delegateType;
    public Delegate CreateDelegate(object target) { var o = this.dynamicMethod.CreateDelegate(delegateType, target); return o; }
}
