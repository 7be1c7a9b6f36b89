/*
 * Rejects a null stream with an exception and otherwise returns the stream passed through
 * StreamWrapper.Wrap.
 */
using System;
using System.IO;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;
using PostSharp.Serialization;

internal sealed class StreamValidator
{
	internal static Stream ValidateStream(Stream stream)
	{
		if (stream == null)
		{
			throw new InvalidOperationException("sender");
		}
		return StreamWrapper.Wrap(stream);
	}
}
