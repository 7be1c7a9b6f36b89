/*
 * Two helpers: one wraps a stream for Deflate decompression on read, the other binds a dynamic
 * method to a target object as a delegate.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection.Emit;

internal sealed class StreamWrapper
{
    internal static Stream WrapStream(Stream orig)
    {
        if (orig is null)
            throw new InvalidOperationException();

        // Disposing the returned stream also disposes orig.
        return new DeflateStream(orig, CompressionMode.Decompress);
    }
}
internal sealed class DelegateFactory
{
    private DynamicMethod dynamicMethod;
    private Type delegateType;
    public Delegate CreateBoundDelegate(object remoteInstance)
    {
        Delegate methodDelegate = dynamicMethod.CreateDelegate(delegateType, remoteInstance);
        return methodDelegate;
    }
}
