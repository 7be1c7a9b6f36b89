/*
 * Creates an instance of the given type with Activator.CreateInstance only when a non-null token
 * is passed, and returns null otherwise.
 */
using PostSharp.Serialization;
using System;

public sealed class SecureActivator : IActivator
{
	public object CreateInstance(Type type, ActivatorSecurityToken token)
	{
		if (null != token)
		{
			return Activator.CreateInstance(type);
		}
		return null;
	}
}
