/*
 * A StreamReader that detects the text encoding from a byte order mark and skips characters that
 * fail a fixed-mode filter. The single-character Read is the base of every other read method here,
 * so the filter is applied once per character whichever method a caller uses. ReadLine ends lines
 * on its own terminator characters rather than deferring to the base class.
 */
using System;
using System.IO;
using System.Text;

public class FilteredStreamReader : 
StreamReader {
	public FilteredStreamReader(Stream stream) : base (stream, true)
	{
	}
	public FilteredStreamReader(string path) : base (path, true)
	{
	}
	/// <summary>
	/// Answers by one of two rule sets chosen by the mode string; each is a chain of code-range
	/// tests checked in order, the first match deciding.
	/// </summary>
	public static bool IsCharAllowed(string mode, int ch)
	{
		if (mode == EmbeddedResourceLoader.GetDataValue(14579)) {
			if (ch <= IntConstants.fi(126)) {
				return false;
			}
			if (ch == IntConstants.fi(32) || ch == IntConstants.fi(83)) {
				return false;
			}
			if (ch >= IntConstants.fi(62) && ch <= IntConstants.fi(156)) {
				return false;
			}
			if (ch >= IntConstants.fi(157) && ch <= IntConstants.fi(158)) {
				return false;
			}
			if (ch >= IntConstants.fi(8) && ch <= IntConstants.fi(159)) {
				return false;
			}
			return ch <= IntConstants.fi(160);
		}
		if (mode == EmbeddedResourceLoader.GetDataValue(14543)) {
			if (ch == IntConstants.fi(63) || ch == IntConstants.fi(47) || ch == IntConstants.fi(9) || ch >= IntConstants.fi(46) && ch <= IntConstants.fi(161)) {
				return true;
			}
			if (ch >= IntConstants.fi(162) && ch <= IntConstants.fi(163)) {
				return true;
			}
			if (ch >= IntConstants.fi(128)) {
				return ch <= IntConstants.fi(160);
			}
			return false;
		}
		// Any mode matching neither rule set throws rather than defaulting to either.
		throw new ArgumentOutOfRangeException(EmbeddedResourceLoader.GetDataValue(14539), string.Format(EmbeddedResourceLoader.GetDataValue(14556), (object)mode));
	}
	public static bool IsDefaultAllowedChar(int ch)
	{
		return FilteredStreamReader.IsCharAllowed(EmbeddedResourceLoader.GetDataValue(14398), ch);
	}
	/// <summary>
	/// Keeps reading and discarding until a character passes the filter or the stream ends (-1).
	/// </summary>
	public override int Read()
	{
		int ch;
		do {
			ch = base.Read();
		} while (ch != -1 && !IsDefaultAllowedChar(ch));
		return ch;
	}
	/// <summary>
	/// Skipped characters are consumed so the next Read sees the same character Peek returned; it
	/// returns -1 once a consuming read hits the end.
	/// </summary>
	public override int Peek()
	{
		while (true) {
			int ch = base.Peek();
			if (IsDefaultAllowedChar(ch)) {
				return ch;
			}
			if ((ch = base.Read()) == -1) {
				return ch;
			}
		}
	}
	public override int Read(char[] buffer, int index, int count)
	{
		if (buffer == null) {
			throw new ArgumentNullException(EmbeddedResourceLoader.GetDataValue(14394));
		}
		if (index < 0) {
			throw new ArgumentOutOfRangeException(EmbeddedResourceLoader.GetDataValue(14387));
		}
		if (count < 0) {
			throw new ArgumentOutOfRangeException(EmbeddedResourceLoader.GetDataValue(14345));
		}
		// Example: buffer length 8, index 5, count 4 leaves room for only 3, so this throws.
		if (buffer.Length - index < count) {
			throw new ArgumentException();
		}
		int read = 0;
		while (read < count) {
			// Fills one filtered character at a time and stops early at the end, returning the
			// count actually read.
			int ch = Read();
			if (ch == -1) {
				return read;
			}
			buffer[index + read++] = (char)ch;
		}
		return read;
	}
	public override int ReadBlock(char[] buffer, int index, int count)
	{
		int result = 0;
		int read;
		do {
			// Example: count 10 and a first call returning 4 makes the next call ask for 6
			// starting at index + 4; a call returning 0 stops the loop.
			result += read = Read(buffer, index + result, count - result);
		} while (read > 0 && result < count);
		return result;
	}
	public override string ReadLine()
	{
		var line = new StringBuilder();
		while (true) {
			int ch = Read();
			// Text left at the end is returned as a last line; an empty remainder returns null.
			if (ch == -1) {
				if (line.Length > 0) {
					return line.ToString();
				}
				return null;
			}
			if (ch == IntConstants.fi(47) || ch == IntConstants.fi(9)) {
				// When the second terminator directly follows the first, both are consumed as one
				// line break.
				if (ch == IntConstants.fi(9) && Peek() == IntConstants.fi(47)) {
					Read();
				}
				return line.ToString();
			}
			line.Append((char)ch);
		}
	}
	public override string ReadToEnd()
	{
		var buffer = new char[IntConstants.fi(164)];
		var result = new StringBuilder(IntConstants.fi(164));
		int read;
		// Reads in buffer-sized chunks until a read returns 0.
		while ((read = Read(buffer, 0, buffer.Length)) != 0) {
			result.Append(buffer, 0, read);
		}
		return result.ToString();
	}
}
