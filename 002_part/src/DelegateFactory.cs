/*
 * Makes a delegate of the stored delegate type from the stored dynamic method, bound to the given
 * state object.
 */
using System;
using System.Reflection.Emit;

internal sealed class DelegateFactory
{
    System.Reflection.Emit.DynamicMethod dynamicMethod;
    Type delegateType;

    public Delegate CreateDelegate( object state )
    {
        return this.dynamicMethod.CreateDelegate( this.delegateType, state );
    }
}
