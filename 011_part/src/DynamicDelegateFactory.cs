/*
 * Binds the stored dynamic method to a target object, returning a delegate of the stored type.
 */
using System;
using System.Reflection.Emit;
using PostSharp.Serialization;

internal sealed class DynamicDelegateFactory
{
	private DynamicMethod dynamicMethod;

	private Type delegateType;

	public Delegate CreateBoundDelegate(object target)
	{
		return dynamicMethod.CreateDelegate(delegateType, target);
	}
}
