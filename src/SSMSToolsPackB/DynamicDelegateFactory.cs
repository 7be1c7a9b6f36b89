/*
 * Binds the held DynamicMethod to a target, producing a delegate of the held delegate type.
 */
using System;
using System.Reflection.Emit;

internal sealed class DynamicDelegateFactory
{
	private DynamicMethod dynamicMethod;
	private Type delegateType;

	public Delegate CreateDelegate(object target)
	{
		return dynamicMethod.CreateDelegate(delegateType, target);
	}
}
