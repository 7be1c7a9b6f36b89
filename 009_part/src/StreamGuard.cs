/*
 * Throws InvalidOperationException for a null stream and otherwise returns whatever
 * StreamFactory.gb produces from it.
 */
using System;
using System.IO;

internal sealed class StreamGuard
{
	internal static Stream WrapStream(Stream stream)
	{
		if (stream == null)
		{
			throw new InvalidOperationException(MessageSource.di("", 61577));
		}
		return StreamFactory.gb(stream);
	}
}
