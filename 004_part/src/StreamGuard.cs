/*
 * Throws InvalidOperationException on a null stream; otherwise returns what StreamWrapper.gd makes
 * of it.
 */
using System;
using System.IO;

internal sealed class StreamGuard {
	internal static Stream WrapStream(Stream stream) {
		if (stream == null) {
			throw new InvalidOperationException(MessageProvider.dh("", 61577));
		}
		var wrappedStream = StreamWrapper.gd(stream);
		return wrappedStream;
	}
}
