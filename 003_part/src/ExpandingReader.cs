/*
 * Wraps another TextReader and hands out its characters through a queue, changing some of them on
 * the way. FillPending reads from the inner reader until the queue holds at least one character or
 * the input ends, and both Read and Peek call it before answering. Each input character is
 * replaced by a string from a static table, passed through by a range test, passed through
 * together with a following low surrogate, or else dropped or rejected with an exception,
 * depending on the skipInvalid flag. ExpandAll wraps a string, skips invalid characters and reads
 * it to the end.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// A reader that expands special characters into their replacement text, passes allowed characters
/// and surrogate pairs through, and skips or rejects all other characters.
/// </summary>
public class ExpandingReader : System.IO.TextReader
{
    #region Fields
    private readonly bool _skipInvalid;
    private readonly TextReader _reader;

    /// <summary>
    /// Shared by all instances; each key is one input character and its value is queued in its
    /// place, one char at a time.
    /// </summary>
    private static readonly Dictionary<char, string> _replacements = new Dictionary<char, string>
        {
            { (char)ConstantTable.fi(150), StringTable.fe(34180) },
            { (char)ConstantTable.fi(106), StringTable.fe(34301) },
            { (char)ConstantTable.fi(107), StringTable.fe(34291) },
            { (char)ConstantTable.fi(42), StringTable.fe(34280) },
            { (char)ConstantTable.fi(151), StringTable.fe(34287) },
        };

    /// <summary>
    /// Holds output not yet returned; Peek leaves characters here, so the next Read returns the
    /// same one.
    /// </summary>
    private readonly Queue<char> _pending = new Queue<char>();
    #endregion

    #region Constructors
    public ExpandingReader(TextReader reader, bool skipInvalid)
        : base()
    {
        _reader = reader;
        _skipInvalid = skipInvalid;
    }
    #endregion

    #region Helpers
    /// <summary>
    /// Quick method to create an instance and read it to the end in one call; invalid characters are skipped.
    /// </summary>
    public static string ExpandAll(string content)
    {
        using (var reader = new ExpandingReader(new StringReader(content), true))
        {
            return reader.ReadToEnd();
        }
    }
    #endregion

    #region Methods
    private void FillPending()
    {
        // Stops as soon as anything is queued, so it reads only as much input as one answer needs;
        // a dropped character, or a replacement with no chars, makes the loop read on.
        while (_pending.Count == 0 && _reader.Peek() != -1)
        {
            var chr = (char)_reader.Read();

            if (_replacements.ContainsKey(chr))
            {
                foreach (var replacement in _replacements[chr])
                {
                    _pending.Enqueue(replacement);
                }
                continue;
            }

            // These checks mirror the first rule set in SkippingReader.IsAllowedFor, without its
            // upper limit but with two more excluded values.
            var isPlain = chr > ConstantTable.fi(35)
                && chr != ConstantTable.fi(33)
                && chr != ConstantTable.fi(47)
                && !(chr >= ConstantTable.fi(76) && chr <= ConstantTable.fi(137))
                && !(chr >= ConstantTable.fi(138) && chr <= ConstantTable.fi(139))
                && !(chr >= ConstantTable.fi(8) && chr <= ConstantTable.fi(140))
                && !(chr >= ConstantTable.fi(146) && chr <= ConstantTable.fi(147))
                && chr != ConstantTable.fi(148)
                && chr != ConstantTable.fi(149);

            if (isPlain)
            {
                _pending.Enqueue(chr);
                continue;
            }

            // A high surrogate is kept only when the next unread char is a low surrogate, and both
            // are queued together so that neither half goes out alone; a lone surrogate falls
            // through to the invalid case.
            if (char.IsHighSurrogate(chr) && _reader.Peek() != -1 && char.IsLowSurrogate((char)_reader.Peek()))
            {
                _pending.Enqueue(chr);
                _pending.Enqueue((char)_reader.Read());
                continue;
            }

            // With skipInvalid set, the character is dropped silently and the loop reads the next
            // one.
            if (!_skipInvalid)
            {
                throw new ArgumentException(string.Format(StringTable.fe(34203), (int)chr));
            }
        }
    }
    #endregion

    #region TextReader overrides
    public override int Read()
    {
        FillPending();
        // Empty only when the inner reader is exhausted, because FillPending keeps reading until
        // something is queued.
        if (_pending.Count == 0)
        {
            return -1;
        }
        return _pending.Dequeue();
    }

    public override int Peek()
    {
        FillPending();
        if (_pending.Count == 0)
        {
            return -1;
        }
        return _pending.Peek();
    }
    #endregion
}
