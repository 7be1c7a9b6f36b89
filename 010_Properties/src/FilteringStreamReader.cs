/*
 * Reads text like StreamReader, but drops characters that fail a code-point test, so every read
 * path sees only allowed characters: single character, peek, buffer, block, line and whole text.
 * The single-character Read is the core filter. The buffer, block and whole-text reads are built
 * on it, and ReadLine combines it with Peek. Encoding is detected from a byte order mark when one
 * is present.
 */
using System;
using System.IO;
using System.Text;

public class FilteringStreamReader : StreamReader
{
    public FilteringStreamReader(Stream stream) : base(stream, detectEncodingFromByteOrderMarks: true)
    {
    }
    public FilteringStreamReader(string path) : base(path, detectEncodingFromByteOrderMarks: true)
    {
    }

    /// <summary>
    /// Tests c against one of two named ranges; any other set name throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    public static bool IsAllowedCharInSet(string set, int c)
    {
        // The first set rejects everything up to 8 (negatives included), 11, 12, 14–0x1F,
        // 0x7F–0x84 and 0x86–0x9F. It accepts the rest up to 0x10FFFF, so tab, LF, CR, 0x85 and
        // surrogates pass.
        if (set == StringTable.fd(10159))
        {
            if (c <= 8 || c == 11 || c == 12)
                return false;
            if (c >= 14 && c <= 0x1F)
                return false;
            if (c >= 0x7F && c <= 0x84)
                return false;
            if (c >= 0x86 && c <= 0x9F)
                return false;

            return c <= 0x10FFFF;
        }

        // The second set accepts only 9, 10, 13, 0x20–0xD7FF, 0xE000–0xFFFD and 0x10000–0x10FFFF,
        // so surrogates, 0xFFFE and 0xFFFF fail here.
        if (set == StringTable.fd(10195))
        {
            if (c == 9 || c == 10 || c == 13 || (c >= 0x20 && c <= 0xD7FF))
                return true;
            if (c >= 0xE000 && c <= 0xFFFD)
                return true;
            if (c >= 0x10000)
                return c <= 0x10FFFF;

            return false;
        }

        throw new ArgumentOutOfRangeException(StringTable.fd(10199), string.Format(StringTable.fd(10176), set));
    }

    public static bool IsAllowedChar(int c)
    {
        return IsAllowedCharInSet(StringTable.fd(10210), c);
    }

    public override int Read()
    {
        int c;
        // Skips disallowed characters and returns -1 only when the underlying stream ends.
        while ((c = base.Read()) != -1)
        {
            if (IsAllowedChar(c))
                return c;
        }

        return c;
    }

    public override int Peek()
    {
        int c;
        // Disallowed characters ahead of the next allowed one are consumed here, so they are gone
        // even if Read is never called; the allowed character itself stays unread.
        while ((c = base.Peek()) != -1)
        {
            if (IsAllowedChar(c) || (c = base.Read()) == -1)
                break;
        }

        return c;
    }

    public override int Read(char[] buffer, int index, int count)
    {
        if (buffer == null)
            throw new ArgumentNullException("buffer");
        if (index < 0)
            throw new ArgumentOutOfRangeException("index");
        if (count < 0)
            throw new ArgumentOutOfRangeException("count");
        if (buffer.Length - index < count)
            throw new ArgumentException();
        int num = 0;
        if (count == 0)
            return num;
        // Fills one filtered character at a time, so a return of 0 with count above 0 means end of
        // stream. Example: count 3 over "a", code 1, "bc" skips code 1 and yields "abc" with a
        // return of 3.
        while (true)
        {
            int num2 = Read();
            if (num2 == -1)
                return num;
            buffer[index + num] = (char)num2;
            num++;
            if (num >= count)
                return num;
        }
    }

    public override int ReadBlock(char[] buffer, int index, int count)
    {
        int num = 0;
        int num2;
        do
        {
            // Repeats until count is reached or a read returns 0. Because Read already fills to
            // the end, a short first read is followed by exactly one read that returns 0.
            num += (num2 = Read(buffer, index + num, count - num));
        } while (num2 > 0 && num < count);

        return num;
    }

    public override string ReadLine()
    {
        StringBuilder stringBuilder = new StringBuilder();
        while (true)
        {
            int num = Read();
            // A line ends at LF, CR or CR LF. The Peek after CR also discards disallowed
            // characters, so CR, code 1, LF still counts as a single break. At end of stream, the
            // pending text is returned, or null if there is none.
            switch (num)
            {
                case 10:
                    return stringBuilder.ToString();
                case 13:
                    if (Peek() == 10)
                        Read();

                    return stringBuilder.ToString();
                case -1:
                    if (stringBuilder.Length <= 0)
                        return null;

                    return stringBuilder.ToString();
                default:
                    stringBuilder.Append((char)num);
                    break;
            }
        }
    }

    public override string ReadToEnd()
    {
        // Reads in 150-character chunks until a filtered read returns 0.
        char[] array = new char[150];
        StringBuilder stringBuilder = new StringBuilder(150);
        int num;
        while ((num = Read(array, 0, array.Length)) != 0)
        {
            stringBuilder.Append(array, 0, num);
        }

        return stringBuilder.ToString();
    }
}
