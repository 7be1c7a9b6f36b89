/*
 * Creates an instance through the parameterless constructor only when a security token is given;
 * otherwise returns null.
 */
using System;
using PostSharp.Serialization;

public sealed class SecureActivator : IActivator
{
    public object CreateInstance(Type type, ActivatorSecurityToken activatorSecurityToken)
    {
        if (activatorSecurityToken != null)
        {
            return Activator.CreateInstance(type);
        }

        return default(object);
    }
}
