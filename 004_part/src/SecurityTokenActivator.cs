/*
 * Builds the requested type with Activator.CreateInstance, or returns null instead when the
 * security token is null.
 */
using System;
using PostSharp.Serialization;

public sealed class SecurityTokenActivator : IActivator
{
	/// <inheritdoc />
	public object CreateInstance(Type instanceType, ActivatorSecurityToken securityToken)
	{
		if (securityToken == null)
		{
			return null;
		}
		return Activator.CreateInstance(instanceType);
	}
}
