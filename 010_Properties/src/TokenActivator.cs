using System;
using PostSharp.Serialization;

/// <summary>Creates instances only for callers that present a security token</summary>
public sealed class TokenActivator : IActivator
{
    public object CreateInstance(Type type, ActivatorSecurityToken token)
    {
        if (token == null)
            return null;
        return Activator.CreateInstance(type);
    }
}
