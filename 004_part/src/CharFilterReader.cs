/*
 * Reads text through StreamReader and drops each character that IsFilteredChar rejects, so every
 * read method yields only allowed characters. All bulk methods go through the single-character
 * Read, which skips rejected characters and lets a high surrogate through only when a low
 * surrogate follows it. Characters already taken from the base reader wait in pending and
 * pendingLow, and Read returns those first, so Peek can look ahead without losing them.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

public class CharFilterReader : StreamReader
{
	/// <summary>
	/// Minus one marks an empty slot; pending is filled by Peek, and pendingLow holds the low half
	/// of a surrogate pair.
	/// </summary>
	private int pending = -1, pendingLow = -1;

	public CharFilterReader(Stream input) : base(input, true)
	{
	}
	public CharFilterReader(string input) : base(input, true)
	{
	}
	/// <summary>
	/// Under "UTF-16", the listed control ranges are rejected and anything up to 0x10FFFF passes;
	/// under "_Invalid", only tab, line feed, carriage return and the listed ranges pass. So 0x0B
	/// fails under both, and any other name throws.
	/// </summary>
	public static bool IsCharAllowed(string input, int value)
	{
		if (input == "UTF-16")
			switch (value)
			{
				case 0x000b:
				case 0x000c:
					return false;

				default:
					if (value <= 0x0008)
						return false;
					else if (value >= 0x000e && value <= 0x001f || value >= 0x007f && value <= 0x0084 || value >= 0x0086 && value <= 0x009f)
						return false;
					else
						return value <= 0x10ffff;
			}
		else if (input == "_Invalid")
			switch (value)
			{
				case 0x0009:
				case 0x000a:
				case 0x000d:
					return true;

				default:
					return value >= 0x0020 && value <= 0xd7ff || value >= 0xe000 && value <= 0xfffd || value >= 0x10000 && value <= 0x10ffff;
			}
		else
			throw new ArgumentOutOfRangeException("type", string.Format(CultureInfo.CurrentCulture, Res.unsupported_encoding, input));
	}
	public static bool IsFilteredChar(int value)
	{
		return IsCharAllowed("_Invalid", value);
	}
	public override int Read()
	{
		int input;
		if ((input = pending) != -1)
		{
			pending = -1;
			return input;
		}
		if ((input = pendingLow) != -1)
		{
			pendingLow = -1;
			return input;
		}
		while (true)
		{
			if ((input = base.Read()) == -1 || IsFilteredChar(input))
				return input;
			else if (char.IsHighSurrogate((char)input) && char.IsLowSurrogate((char)base.Peek()))
			{
				// A surrogate pair is kept whole; its low half comes back from the next call.
				pendingLow = base.Read();
				return input;
			}
			else
				continue;
		}
	}
	public override int Peek()
	{
		int input;
		if (pending != -1)
			return pending;
		if (pendingLow != -1)
			return pendingLow;
		// Rejected characters are consumed here for good; a high surrogate is handed to Read, so
		// the character after it lands in the slots in order.
		for (; (input = base.Peek()) != -1 && !IsFilteredChar(input); base.Read())
			if (char.IsHighSurrogate((char)input))
				return pending = Read();

		return input;
	}
	public override int Read(char[] buffer, int index, int count)
	{
		if (buffer == null)
			throw new ArgumentNullException("buffer");
		if (index < 0)
			throw new ArgumentOutOfRangeException("index");
		if (count < 0)
			throw new ArgumentOutOfRangeException("count");
		else if (buffer.Length - index < count)
			throw new ArgumentException();

		int value;

		// Stops early at end of input and returns how many characters were stored.
		for (int read = 0; read < count; read++)
			if ((value = Read()) == -1)
				return read;
			else
				buffer[index + read] = (char)value;

		return count;
	}
	public override int ReadBlock(char[] buffer, int index, int count)
	{
		int total = 0, value;

		do
			total += value = Read(buffer, index + total, count - total);
		while (value > 0 && total < count);

		return total;
	}
	public override string ReadLine()
	{
		StringBuilder input = new StringBuilder();

		while (true)
		{
			int value = Read();

			switch (value)
			{
				case -1:
					if (input.Length > 0)
						return input.ToString();
					else
						return null;
				case '\n':
				case '\r':
					// A carriage return followed by a line feed counts as a single line end.
					if (value == '\r' && Peek() == '\n')
						Read();

					return input.ToString();
			}

			input.Append((char)value);
		}
	}
	public override string ReadToEnd()
	{
		char[] buffer = new char[4096];
		int index;

		StringBuilder input = new StringBuilder(buffer.Length);

		while ((index = Read(buffer, 0, buffer.Length)) != 0)
			input.Append(buffer, 0, index);

		return input.ToString();
	}
}
