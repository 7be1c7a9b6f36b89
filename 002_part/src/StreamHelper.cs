/*
 * Throws InvalidOperationException for a null stream; otherwise passes the stream to
 * StreamWrapper.gb and returns what that call gives back.
 */
using System;
using System.Diagnostics.CodeAnalysis;

internal sealed class StreamHelper
{
    internal static System.IO.Stream ValidateStream(System.IO.Stream stream)
    {
        if (stream == null)
        {
            throw new InvalidOperationException(ErrorText.f);
        }

        System.IO.Stream result = StreamWrapper.gb(stream);
        return result;
    }
}
