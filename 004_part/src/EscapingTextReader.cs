/*
 * Wraps a TextReader and rewrites its characters through a queue. Characters found in the static
 * map become their replacement strings, and characters outside the listed control, surrogate and
 * noncharacter ranges pass through unchanged. A high surrogate is kept together with a following
 * low surrogate. Any other character is dropped when m_spaces is true and throws otherwise;
 * EscapeText passes true.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;


public class EscapingTextReader : TextReader
{
	private readonly bool m_spaces;
	private readonly TextReader m_reader;

	static readonly Dictionary<char, string> dictionary;

	public static string EscapeText(string sql)
	{
		using (EscapingTextReader v_reader = new EscapingTextReader(new StringReader(sql), true))
			return v_reader.ReadToEnd();
	}

	private readonly Queue<char> buff = new Queue<char>();

	public EscapingTextReader(TextReader reader, bool spaces)
	{
		m_reader = reader;
		m_spaces = spaces;
	}

	public override int Peek()
	{
		FillBuffer();

		return buff.Count == 0 ? -1 : buff.Peek();
	}

	public override int Read()
	{
		FillBuffer();

		return buff.Count == 0 ? -1 : buff.Dequeue();
	}

	/// <summary>
	/// Loops until the queue holds something or the source ends, because a dropped character leaves
	/// the queue empty; the map is checked before the range test.
	/// </summary>
	private void FillBuffer()
	{
		while (buff.Count == 0 && m_reader.Peek() != -1)
		{
			char each = (char)m_reader.Read();

			if (dictionary.ContainsKey(each))
				foreach (char to in dictionary[each])
					buff.Enqueue(to);
			else if (each > 0x08 && !new[] { 0x0b, 0x0c }.Contains((int)each)
				&& !(each >= 0x0e && each <= 0x1f)
				&& !(each >= 0x7f && each <= 0x84)
				&& !(each >= 0x86 && each <= 0x9f)
				&& !(each >= 0xd800 && each <= 0xdfff)
				&& !new[] { 0xfffe, 0xffff }.Contains((int)each))
				buff.Enqueue(each);
			else if (char.IsHighSurrogate(each) && m_reader.Peek() != -1 && char.IsLowSurrogate((char)m_reader.Peek()))
			{
				buff.Enqueue(each);
				buff.Enqueue((char)m_reader.Read());
			}
			else if (!m_spaces)
				throw new ArgumentException(string.Format("base_invalid_space_character{0}", (int)each));
		}
	}

	static EscapingTextReader()
	{
		dictionary = new Dictionary<char, string> { { '-', "–" }, { '|', "¦" }, { '\x0107', "ß" }, { '*', "™" }, { '¯', "µ" } };
	}
}
