/*
 * Rejects a null stream with InvalidOperationException, otherwise returns the result of
 * StreamWrapper.ga.
 */
using System.IO;
using System;

internal sealed class StreamUtil
{
    internal static Stream Wrap(Stream dataStream)
    {
        if (dataStream == null)
            throw new InvalidOperationException(ValueCodes.dg("", 61577));
        var z = StreamWrapper.ga(dataStream);
        return z;
    }
}
