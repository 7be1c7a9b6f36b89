using System;
using PostSharp.Serialization;

/// <summary>
/// Factory of object instances. 
/// </summary>
public sealed class SecureActivator : IActivator
{
    /// <summary>
    /// Creates a new instance.
    /// </summary>
    /// <param name="parentType">Type to be instantiated.</param>
    /// <param name="token">A security token that proves we are entitled to create new instances.</param>
    public object CreateInstance(Type parentType, ActivatorSecurityToken token)
    {
        if (token == null)
            return null;
        else
            return Activator.CreateInstance(parentType);
    }
}
