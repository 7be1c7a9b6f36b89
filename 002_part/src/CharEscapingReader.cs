/*
 * Wraps another TextReader and rewrites its characters into a queue that Peek and Read serve from.
 * A character in the replacement table becomes its replacement string, and a character passing the
 * range checks is copied. A high surrogate followed by a low surrogate is copied as a pair. Any
 * other character is dropped or raises ArgumentException, depending on skipInvalid. Peek and Read
 * both refill the queue only when it is empty, so Peek never consumes output. Normalize runs a
 * whole string through with skipping on.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

public class CharEscapingReader : System.IO.TextReader
{
        private readonly bool skipInvalid;
        /// <summary>
        /// Output not yet returned; one source character can add several entries through a
        /// replacement, or two through a surrogate pair.
        /// </summary>
        private readonly Queue<char> pending = new Queue<char>();
        private readonly TextReader source;
        private static readonly Dictionary<char, string> replacements;

        /// <summary>
        /// Invalid characters are dropped rather than thrown, because skipInvalid is true.
        /// </summary>
        public static string Normalize(string text)
        {
            using (var reader = new CharEscapingReader(new StringReader(text), true))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// source is not checked, so a null one fails with NullReferenceException on the first Peek
        /// or Read.
        /// </summary>
        public CharEscapingReader(TextReader source, bool skipInvalid)
        {
            this.source = source;
            this.skipInvalid = skipInvalid;
        }

        public override int Peek()
        {
            this.FillQueue();

            if (pending.Count == 0)
                return -1;

            return pending.Peek();
        }

        public override int Read()
        {
            this.FillQueue();

            if (pending.Count == 0)
                return -1;

            return pending.Dequeue();
        }

        private void FillQueue()
        {
            // Keeps reading while nothing is queued, so a dropped character or an empty
            // replacement string moves straight on to the next source character.
            while (pending.Count == 0 && this.source.Peek() != -1)
            {
                char character = (char)this.source.Read();
                // The table lookup comes first, so a key character is replaced even where the
                // range checks below would pass it.
                if (replacements.ContainsKey(character))
                {
                    string replacement = replacements[character];
                    for (int i = 0; i < replacement.Length; i++)
                    {
                        char next = replacement[i];
                        pending.Enqueue(next);
                    }

                    continue;
                }

                // A character is copied unchanged only if it is above the IntConstants.fh(21)
                // value and outside every reserved value and range tested here; otherwise it falls
                // through to the surrogate test.
                if (character > IntConstants.fh(21))
                {
                    int[] reserved = { IntConstants.fh(20), IntConstants.fh(33) };
                    if (!reserved.Contains((int)character)
                        && !(character >= IntConstants.fh(62) && character <= IntConstants.fh(148))
                        && !(character >= IntConstants.fh(149) && character <= IntConstants.fh(150))
                        && !(character >= IntConstants.fh(151) && character <= IntConstants.fh(152))
                        && !(character >= IntConstants.fh(158) && character <= IntConstants.fh(159)))
                    {
                        int[] excluded = { IntConstants.fh(160), IntConstants.fh(161) };
                        if (!excluded.Contains((int)character))
                        {
                            pending.Enqueue(character);
                            continue;
                        }
                    }
                }

                // Kept only as a high surrogate whose next source character is a low surrogate, so
                // a lone low surrogate or a high surrogate at end of input is invalid.
                if (!char.IsHighSurrogate(character) || this.source.Peek() == -1 || !char.IsLowSurrogate((char)this.source.Peek()))
                {
                    if (!skipInvalid)
                        throw new ArgumentException(string.Format("Illegal character: U+{0:x4}", (int)character));

                    continue;
                }

                // Both halves are queued together so Read returns them consecutively.
                pending.Enqueue(character);
                pending.Enqueue((char)this.source.Read());
            }
        }

        static CharEscapingReader()
        {
            replacements = new Dictionary<char, string>()
                {
                    {(char) IntConstants.fh(162), StringConstants.fd(21870)},
                    {(char) IntConstants.fh(86), StringConstants.fd(21879)},
                    {(char) IntConstants.fh(118), StringConstants.fd(21873)},
                    {(char) IntConstants.fh(28), StringConstants.fd(21882)},
                    {(char) IntConstants.fh(163), StringConstants.fd(21893)}
                };
        }
}
