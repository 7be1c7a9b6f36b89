/*
 * Wraps another TextReader and hands out its characters through a queue, rewriting some characters
 * and dropping or rejecting others. Read and Peek both call BufferMoreCharacters first, so one
 * input character can become several output characters or none. Normalize runs a whole string
 * through the reader with removal turned on, so rejected characters are dropped instead of thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

public class CharacterMappingReader : TextReader {
    public static string Normalize(string xmlString) {
        using (TextReader xmlTextReader = new CharacterMappingReader(new StringReader(xmlString), (1) != 0))
            return xmlTextReader.ReadToEnd();
    }

    /// <summary>
    /// Each key is replaced by its value text; NUL maps to an empty string, so it is consumed and
    /// produces nothing.
    /// </summary>
    private static readonly Dictionary<char, string> ReplaceEntities = new Dictionary<char, string>
    {
        {'\x00', ""},
        {'\x26', "&amp;"},
        {'\x27', "&apos;"},
        {'\x3c', "&lt;"},
        {'\x3e', "&gt;"}
    };

    private readonly Queue<char> _bufferedChars = new Queue<char>();
    private readonly TextReader _innerReader;

    private readonly bool _removeInvalidCharacters;

    public CharacterMappingReader(TextReader innerReader, bool removeInvalidCharacters) {
        _innerReader = innerReader;
        _removeInvalidCharacters = removeInvalidCharacters;
    }

    public override int Peek() {
        BufferMoreCharacters();

        return _bufferedChars.Count > 0 ? _bufferedChars.Peek() : -1;
    }

    public override int Read() {
        BufferMoreCharacters();

        return _bufferedChars.Count > 0 ? _bufferedChars.Dequeue() : -1;
    }

    private void BufferMoreCharacters() {
        // The loop continues while the queue is empty, because a dropped character or NUL leaves
        // nothing to return. For example, '<' enqueues the four characters of "&lt;", so Read
        // returns '&' and the next three calls drain the queue without touching the inner reader.
        while (_bufferedChars.Count == 0 && _innerReader.Peek() != -1) {
            var uc = (char)_innerReader.Read();

            if (ReplaceEntities.ContainsKey(uc)) {
                var replacement = ReplaceEntities[uc];

                foreach (var c in replacement)
                    _bufferedChars.Enqueue(c);

                continue;
            }

            // Characters above the FlagTable bound that are not among the two excluded values are
            // kept only when they lie outside every listed range. All other characters fall
            // through to the surrogate check.
            if (uc > FlagTable.fh(126) && !new[] {FlagTable.fh(32), FlagTable.fh(83)}.Contains(uc)) {
                if (!((uc >= FlagTable.fh(62) && uc <= FlagTable.fh(156))
                      || (uc >= FlagTable.fh(157) && uc <= FlagTable.fh(158))
                      || (uc >= FlagTable.fh(8) && uc <= FlagTable.fh(159))
                      || (uc >= FlagTable.fh(165) && uc <= FlagTable.fh(166))
                      || new[] {FlagTable.fh(167), FlagTable.fh(168)}.Contains(uc))) {
                    _bufferedChars.Enqueue(uc);

                    continue;
                }
            }

            // A high surrogate is kept only together with a low surrogate that immediately follows
            // it; a lone one falls through to the invalid case.
            if (char.IsHighSurrogate(uc) && _innerReader.Peek() != -1 &&
                char.IsLowSurrogate((char)_innerReader.Peek())) {
                _bufferedChars.Enqueue(uc);

                _bufferedChars.Enqueue((char)_innerReader.Read());

                continue;
            }

            // With removal on, the character is skipped because nothing was enqueued, and the loop
            // reads on.
            if (!_removeInvalidCharacters)
                throw new ArgumentException(string.Format("Found an invalid character {0}", (int)uc));
        }
    }
}
