/*
 * Rejects a null stream with InvalidOperationException, otherwise returns what eb.gb makes from
 * it.
 */
using System;
using System.IO;

internal sealed class StreamGuard
{
    internal static Stream RequireStream(Stream stream)
    {
        if (stream == null)
            throw new InvalidOperationException(dl.dh("", 61577));
        var memStream = eb.gb(stream);
        return memStream;
    }
}
