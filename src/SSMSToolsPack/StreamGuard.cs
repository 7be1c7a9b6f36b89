/*
 * Checks that a stream is present before wrapping it through StreamFactory, and maps a few integer
 * codes to fixed negative results.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Resources;
using System.ComponentModel.Design;

internal sealed class StreamGuard
{
    internal static Stream RequireStream(Stream stream)
    {
        if (stream == null)
        {
            // A null stream throws here, so Wrap is never called with null.
            throw new InvalidOperationException(MessageTable.Lookup("", 61577));
        }
        Stream wrapped = StreamFactory.Wrap(stream);
        return wrapped;
    }
	internal static int SelectCode(int code)
	{
		// For example, 23 yields -17, and any unlisted code, including 0, yields -1.
		switch (code)
		{
			case 15:
				return -7;
			case 16:
				return -15;
			case 23:
				return -17;
			case 29:
				return -12;
			default:
				return -1;
		}
	}
}
