/*
 * Creates an instance of the type with its parameterless constructor, but returns null when no
 * security token is passed.
 */
using System;
using PostSharp.Serialization;

public sealed class SecureActivator : IActivator
{

    public object CreateInstance(Type type, ActivatorSecurityToken securityToken)
    {
        if (securityToken == null)
        {
            return null;
        }
        return Activator.CreateInstance(type);
    }


}
