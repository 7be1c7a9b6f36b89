/*
 * Wraps a TextReader and passes on only the code units a fixed filter accepts, replacing a few
 * code units with ASCII punctuation and keeping valid surrogate pairs. FillQueue pulls from the
 * inner reader into a small queue, and Peek and Read serve from that queue. Rejected units are
 * dropped or raise ArgumentException, depending on omitBadCharacters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public class XmlEscapeReader : TextReader
{
    private readonly bool omitBadCharacters;

    private readonly Queue<char> innerStringQueue = new Queue<char>();

    private readonly TextReader innerReader;

    /// <summary>
    /// Replacements are checked before the filter, so these codes, all of which the filter would
    /// otherwise reject, come out as a double quote, hyphen or apostrophe.
    /// </summary>
    private static readonly Dictionary<char, string> Remap;

    static XmlEscapeReader()
    {
        Dictionary<char, string> dictionary = new Dictionary<char, string>();
        dictionary[(char)132] = "\"";
        dictionary[(char)147] = "\"";
        dictionary[(char)148] = "\"";
        dictionary[(char)150] = "-";
        dictionary[(char)145] = "'";
        dictionary[(char)146] = "'";
        Remap = dictionary;
    }

    public static string ReadAllText(string input)
    {
        using (XmlEscapeReader reader = new XmlEscapeReader(new StringReader(input), omitBadCharacters: true))
        {
            return reader.ReadToEnd();
        }
    }

    public XmlEscapeReader(TextReader reader, bool omitBadCharacters)
    {
        innerReader = reader;
        this.omitBadCharacters = omitBadCharacters;
    }

    public override int Peek()
    {
        FillQueue();
        if (innerStringQueue.Count == 0)
            return -1;

        return innerStringQueue.Peek();
    }

    public override int Read()
    {
        FillQueue();
        if (innerStringQueue.Count == 0)
            return -1;

        return innerStringQueue.Dequeue();
    }

    private void FillQueue()
    {
        // Stops as soon as the queue holds something, so Peek reads no further ahead than one
        // character or one surrogate pair.
        while (innerStringQueue.Count == 0 && innerReader.Peek() != -1)
        {
            int c = (ushort)innerReader.Read();
            if (Remap.ContainsKey((char)c))
            {
                string text = Remap[(char)c];
                for (int i = 0; i < text.Length; i++)
                {
                    char item = text[i];
                    innerStringQueue.Enqueue(item);
                }
            }
            else if (c > 8 && !new int[2] { 11, 12 }.Contains(c) && (c < 14 || c > 0x1F) && (c < 0x7F || c > 0x84) && (c < 0x86 || c > 0x9F) && (c < 0xD800 || c > 0xDFFF) && !new int[2] { 0xFFFE, 0xFFFF }.Contains(c))
            {
                innerStringQueue.Enqueue((char)c);
            }
            else if (char.IsHighSurrogate((char)c) && innerReader.Peek() != -1 && char.IsLowSurrogate((char)innerReader.Peek()))
            {
                innerStringQueue.Enqueue((char)c);
                innerStringQueue.Enqueue((char)innerReader.Read());
            }
            else
            {
                if (!omitBadCharacters)
                    throw new ArgumentException($"Bad character from input stream with character code {c}.");
            }
        }
    }
}
