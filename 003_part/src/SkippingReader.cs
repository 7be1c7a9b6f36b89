/*
 * A StreamReader that filters characters: Read calls the base Read in a loop and discards every
 * character for which IsSkippable returns false. Peek looks ahead the same way, consuming rejected
 * characters from the base reader until it finds one to keep. The block, line and whole-text reads
 * are all built on this filtered Read, so they see the same filtered stream. IsAllowedFor tests a
 * character code against one of two rule sets, chosen by a string key.
 */
using System;
using System.IO;
using System.Text;

/// <summary>
/// A reader that skips every character which is not allowed in the target text.
/// </summary>
public class SkippingReader : StreamReader
{
    #region Constructors
    /// <summary>
    /// Passing true tells StreamReader to detect the encoding from a byte order mark.
    /// </summary>
    public SkippingReader(Stream stream)
        : base(stream, true)
    {
    }

    public SkippingReader(string path)
        : base(path, true)
    {
    }
    #endregion

    #region Helpers
    /// <summary>
    /// Returns true if the character is allowed in the given kind of text, otherwise false.
    /// </summary>
    public static bool IsAllowedFor(string cSharpCode, int asciCodeAsInt)
    {
        // This rule set accepts a code only if it is above one bound, is neither of two single
        // values, lies outside three ranges and is not above an upper limit.
        if (cSharpCode == StringTable.fe(34159))
        {
            if (asciCodeAsInt <= ConstantTable.fi(35))
            {
                return false;
            }
            if (asciCodeAsInt == ConstantTable.fi(33) || asciCodeAsInt == ConstantTable.fi(47))
            {
                return false;
            }
            if (asciCodeAsInt >= ConstantTable.fi(76) && asciCodeAsInt <= ConstantTable.fi(137))
            {
                return false;
            }
            if (asciCodeAsInt >= ConstantTable.fi(138) && asciCodeAsInt <= ConstantTable.fi(139))
            {
                return false;
            }
            if (asciCodeAsInt >= ConstantTable.fi(8) && asciCodeAsInt <= ConstantTable.fi(140))
            {
                return false;
            }
            return asciCodeAsInt <= ConstantTable.fi(141);
        }

        // This rule set accepts three single values, two ranges, and any code from a lower bound
        // up to the same upper limit as the other set.
        if (cSharpCode == StringTable.fe(34147))
        {
            if (asciCodeAsInt == ConstantTable.fi(49) || asciCodeAsInt == ConstantTable.fi(23) || asciCodeAsInt == ConstantTable.fi(9)
                || (asciCodeAsInt >= ConstantTable.fi(62) && asciCodeAsInt <= ConstantTable.fi(142)))
            {
                return true;
            }
            if (asciCodeAsInt >= ConstantTable.fi(143) && asciCodeAsInt <= ConstantTable.fi(144))
            {
                return true;
            }
            if (asciCodeAsInt >= ConstantTable.fi(110))
            {
                return asciCodeAsInt <= ConstantTable.fi(141);
            }
            return false;
        }

        // Any other key is rejected rather than treated as allowed.
        throw new ArgumentOutOfRangeException("cSharpCode", string.Format("Value: {0} not supported.", cSharpCode));
    }
    #endregion

    #region Methods
    public static bool IsSkippable(int c)
    {
        // Read and Peek keep a character when this returns true.
        return IsAllowedFor("CS", c);
    }
    #endregion

    #region TextReader overrides
    public override int Read()
    {
        int next;
        bool skip;
        do
        {
            var chr = base.Read();
            next = chr;
            // -1 ends the loop and is returned as the end-of-stream marker.
            if (chr == -1) // end of reader
            {
                break;
            }
            skip = !IsSkippable(next);
        } while (skip);

        return next;
    }

    public override int Peek()
    {
        while (true)
        {
            var next = base.Peek();
            // At the end, base.Peek returns -1; if the check rejects it, the following base.Read
            // also gives -1, and that is returned.
            if (IsSkippable(next))
            {
                return next;
            }
            // Consuming a rejected character here is harmless, because Read would skip it anyway.
            if ((next = base.Read()) == -1)
            {
                return next;
            }
        }
    }

    public override int Read(char[] buffer, int index, int count)
    {
        if (null == buffer)
        {
            throw new ArgumentNullException("buffer");
        }

        if (index < 0)
        {
            throw new ArgumentOutOfRangeException("index");
        }

        if (count < 0)
        {
            throw new ArgumentOutOfRangeException("count");
        }

        // These checks follow the usual TextReader argument rules before anything is read.
        if ((buffer.Length - index) < count)
        {
            throw new ArgumentException();
        }

        if (count == 0)
        {
            return 0;
        }

        int next;
        var read = 0;

        // Goes through the filtered Read one character at a time, so a count is cut short only at
        // the end of the stream: with count 4 and two accepted characters left, it returns 2, and
        // the next call returns 0.
        while ((next = Read()) != -1)
        {
            buffer[index + read] = (char)next;
            if (++read >= count)
            {
                break;
            }
        }

        return read;
    }

    public override int ReadBlock(char[] buffer, int index, int count)
    {
        var read = 0;
        int current;

        do
        {
            // Stops when a call returns 0, which means the end of the stream, or when the buffer
            // range is full.
            read += current = this.Read(buffer, index + read, count - read);
        } while (current > 0 && read < count);

        return read;
    }

    public override string ReadLine()
    {
        var result = new StringBuilder();

        int next;
        while ((next = Read()) != -1)
        {
            switch (next)
            {
                case 10:
                case 13:
                    // end of line ... see if a 10 follows and break
                    if (next == 13 && Peek() == 10)
                    {
                        Read();
                    }

                    // and break
                    return result.ToString();

                default:
                    result.Append((char)next);
                    break;
            }
        }

        // return null if the end of the text has been reached and no char appended
        return (result.Length > 0) ? result.ToString() : null;
    }

    public override string ReadToEnd()
    {
        var bufferSize = ConstantTable.fi(145);
        var buffer = new char[bufferSize];

        var result = new StringBuilder(bufferSize);
        int read;

        // The loop ends only when Read returns 0, which happens at the end of the stream, never on
        // a short read.
        while ((read = this.Read(buffer, 0, buffer.Length)) != 0)
        {
            result.Append(buffer, 0, read);
        }

        return result.ToString();
    }
    #endregion
}
