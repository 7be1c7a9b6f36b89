/*
 * A StreamReader with byte order mark detection that silently skips characters IsAllowedChar
 * rejects. IsAllowedCategory tests a character code against one of two sets of values chosen by
 * the category string and throws ArgumentOutOfRangeException for any other string. IsAllowedChar
 * fixes the category. Read steps past rejected characters, and Peek consumes them until it reaches
 * an allowed one or the end. The overridden buffered Read, ReadBlock, ReadLine and ReadToEnd all
 * go through the filtered Read, so none of them returns a rejected character.
 */
using System;
using System.IO;

    public class ValidCharReader : System.IO.StreamReader
    {
        public ValidCharReader(Stream stream)
            : base(stream, detectEncodingFromByteOrderMarks: true)
        {
        }
        public ValidCharReader(string path)
            : base(path, detectEncodingFromByteOrderMarks: true)
        {
        }

        public static bool IsAllowedCategory(string category, int character)
        {
            if (category == StringConstants.fd(21765))
            {
                // True only when none of the listed exclusions hold, including everything at or
                // below the fh(21) value and above the fh(153) value.
                return !(character <= IntConstants.fh(21)
                    || character == IntConstants.fh(20)
                    || character == IntConstants.fh(33)
                    || (character >= IntConstants.fh(62) && character <= IntConstants.fh(148))
                    || (character >= IntConstants.fh(149) && character <= IntConstants.fh(150))
                    || (character >= IntConstants.fh(151) && character <= IntConstants.fh(152))
                    || character > IntConstants.fh(153));
            }

            if (category == StringConstants.fd(21761))
            {
                // An allow list; 10 and 13 are named explicitly so line feed and carriage return
                // pass in this category.
                return character == IntConstants.fh(35)
                    || character == 10
                    || character == 13
                    || (character >= IntConstants.fh(48) && character <= IntConstants.fh(154))
                    || (character >= IntConstants.fh(155) && character <= IntConstants.fh(156))
                    || (character >= IntConstants.fh(121) && character <= IntConstants.fh(153));
            }

            throw new ArgumentOutOfRangeException(StringConstants.fd(21773), string.Format(StringConstants.fd(21778), category));
        }

        public static bool IsAllowedChar(int character)
        {
            return ValidCharReader.IsAllowedCategory(StringConstants.fd(21808), character);
        }

        public override int Read()
        {
            int character;
            do
            {
                int next = base.Read();
                character = next;
                // End of stream is returned as -1 without being tested.
                if (next == -1)
                {
                    break;
                }
            } while (!ValidCharReader.IsAllowedChar(character));
            return character;
        }

        public override int Peek()
        {
            int character;
            // A rejected peeked character is read off and the loop peeks again. End of stream
            // yields -1 either way: if -1 counts as rejected, the following base.Read also returns
            // -1 and ends the loop.
            while (!ValidCharReader.IsAllowedChar(character = base.Peek()) && (character = base.Read()) != -1)
            {
            }

            return character;
        }

        public override int Read(char[] buffer, int index, int count)
        {
            if (buffer == null)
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

            if (buffer.Length - index < count)
            {
                throw new ArgumentException();
            }

            int read = 0;
            int character;
            // Fills one filtered character at a time until count is reached or the stream ends, so
            // a short result means end of stream and 0 means nothing was left.
            while (read < count && (character = this.Read()) != -1)
            {
                buffer[index + read++] = (char)character;
            }

            return read;
        }

        public override int ReadBlock(char[] buffer, int index, int count)
        {
            int total = 0;
            int read;
            // With count 10 and 7 characters left, the first Read returns 7, 7 is less than 10,
            // and the next Read returns 0, so the result is 7.
            while ((read = this.Read(buffer, index + total, count - total)) > 0 && (total += read) < count)
            {
            }

            return total;
        }

        /// <summary>
        /// CR, LF and CRLF each end a line and are left out of it. Input "a\n" yields "a" and then
        /// null, because an empty line at end of stream gives null.
        /// </summary>
        public override string ReadLine()
        {
            System.Text.StringBuilder line = new System.Text.StringBuilder();

            while (true)
            {
                int character = this.Read();

                if (character == -1)
                {
                    return (line.Length > 0) ? line.ToString() : null;
                }

                if (character == '\r' || character == '\n')
                {
                    // This Peek is filtered, so a rejected character between CR and LF is consumed
                    // and the LF still pairs with the CR.
                    if (character == '\r' && this.Peek() == '\n')
                    {
                        this.Read();
                    }

                    return line.ToString();
                }

                line.Append((char)character);
            }
        }

        public override string ReadToEnd()
        {
            var buffer = new char[IntConstants.fh(157)];
            var builder = new System.Text.StringBuilder(IntConstants.fh(157));

            int read;
            char[] chunk;

            // The loop ends only when Read returns 0, which happens once the stream is exhausted.
            while ((read = this.Read(chunk = buffer, 0, chunk.Length)) != 0)
            {
                builder.Append(chunk, 0, read);
            }

            return builder.ToString();
        }
    }
