/*
 * Wraps another TextReader and hands out its characters one at a time after a per-character check,
 * with a queue holding what is ready to return. Read and Peek both call Fill to refill the queue
 * from the wrapped reader, so the check runs lazily as output is consumed. Characters that fail
 * the check are dropped or cause an exception, depending on the flag given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class CharNormalizingReader : 
TextReader {
	private readonly bool skipInvalid;
	private readonly TextReader reader;
	private readonly Queue<char> buffer = new Queue<char>();
	/// <summary>
	/// Each key is replaced by every character of its string, so one input character can turn into
	/// several output characters; Read then returns them one per call.
	/// </summary>
	private static readonly Dictionary<char, string> escapes = new Dictionary<char, string>{{(char)IntConstants.fi(169), EmbeddedResourceLoader.GetDataValue(14440)}, {(char)IntConstants.fi(88), EmbeddedResourceLoader.GetDataValue(14433)}, {(char)IntConstants.fi(124), EmbeddedResourceLoader.GetDataValue(14463)}, {(char)IntConstants.fi(170), EmbeddedResourceLoader.GetDataValue(14452)}, {(char)IntConstants.fi(171), EmbeddedResourceLoader.GetDataValue(14451)}};
	public static string NormalizeText(string text)
	{
		// With skipInvalid set to true, rejected characters are silently dropped instead of
		// throwing.
		using (var normalizer = new CharNormalizingReader(new StringReader(text), true)) {
			return normalizer.ReadToEnd();
		}
	}
	public CharNormalizingReader(TextReader reader, bool skipInvalid)
	{
		this.reader = reader;
		this.skipInvalid = skipInvalid;
	}
	public override int Peek()
	{
		this.Fill();
		if (buffer.Count != 0) {
			return buffer.Peek();
		}
		return -1;
	}
	public override int Read()
	{
		this.Fill();
		if (buffer.Count != 0) {
			return buffer.Dequeue();
		}
		return -1;
	}
	private void Fill()
	{
		// Loops until at least one character is queued or the input is exhausted. A replacement
		// string that yields nothing, or a dropped character, leaves the queue empty, so the loop
		// reads again.
		while (buffer.Count == 0 && reader.Peek() != -1) {
			var ch = (char)reader.Read();
			if (escapes.ContainsKey(ch)) {
				foreach (var c in escapes[ch]) {
					buffer.Enqueue(c);
				}
				continue;
			}
			bool rejected = ch <= IntConstants.fi(126)
				|| ch == IntConstants.fi(32) || ch == IntConstants.fi(83)
				|| ch >= IntConstants.fi(62) && ch <= IntConstants.fi(156)
				|| ch >= IntConstants.fi(157) && ch <= IntConstants.fi(158)
				|| ch >= IntConstants.fi(8) && ch <= IntConstants.fi(159)
				|| ch >= IntConstants.fi(165) && ch <= IntConstants.fi(166)
				|| ch == IntConstants.fi(167) || ch == IntConstants.fi(168);
			if (!rejected) {
				buffer.Enqueue(ch);
				continue;
			}
			// A rejected high surrogate is still kept when the next input character is a low
			// surrogate; the pair is queued together so it is never split.
			if (char.IsHighSurrogate(ch) && reader.Peek() != -1 && char.IsLowSurrogate((char)reader.Peek())) {
				buffer.Enqueue(ch);
				buffer.Enqueue((char)reader.Read());
				continue;
			}
			// A rejected character that is not part of a surrogate pair is thrown on, with its
			// numeric code, only when skipping is off; otherwise it is discarded.
			if (!skipInvalid) {
				throw new ArgumentException(string.Format(EmbeddedResourceLoader.GetDataValue(14343), (object)(int)ch));
			}
		}
	}
}
