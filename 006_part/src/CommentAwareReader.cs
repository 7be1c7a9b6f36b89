/*
 * Reads a stream through a filter that keeps only characters accepted by IsWhitespace, which
 * checks membership in one of two named code point sets. Read and Peek discard rejected characters
 * from the underlying StreamReader. The block, line and whole-text readers all build on the
 * single-character Read, so they see only filtered characters. ReadLine splits on two terminator
 * codes and treats one followed by the other as a single break.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;


public class CommentAwareReader : StreamReader
{

 /// <summary>
 /// The true argument enables byte order mark detection for choosing the encoding.
 /// </summary>
 public CommentAwareReader(Stream stream) : base(stream, true)
 {
 }

 public CommentAwareReader(string path) : base(path, true)
 {
 }

 /// <summary>
 /// Any name other than the two known ones throws. The first set uses the same boundary lookups as
 /// the pass-through test in CharacterNormalizingReader.Next, without its extra exclusions, and
 /// adds an upper bound.
 /// </summary>
 public static bool IsCharInSet(string name, int codePoint)
 {
  bool flag = name == StringLookup.fd(36263);
  if (flag)
  {
   if (codePoint <= ConstantReader.fh(126))
   {
    return false;
   }
   if (codePoint == ConstantReader.fh(32) || codePoint == ConstantReader.fh(83))
   {
    return false;
   }
   if (codePoint >= ConstantReader.fh(62) && codePoint <= ConstantReader.fh(156))
   {
    return false;
   }
   if (codePoint >= ConstantReader.fh(157) && codePoint <= ConstantReader.fh(158))
   {
    return false;
   }
   if (codePoint >= ConstantReader.fh(8) && codePoint <= ConstantReader.fh(159))
   {
    return false;
   }
   return codePoint <= ConstantReader.fh(160);
  }
  bool flag2 = name == StringLookup.fd(36259);
  if (flag2)
  {
   // Accepted directly: three single code points and two ranges; beyond those, anything from a
   // lower bound up to the same upper bound the first set uses.
   bool flag3 = codePoint == ConstantReader.fh(63) || codePoint == ConstantReader.fh(47) || codePoint == ConstantReader.fh(9) || (codePoint >= ConstantReader.fh(46) && codePoint <= ConstantReader.fh(161));
   if (flag3)
   {
    return true;
   }
   bool flag4 = codePoint >= ConstantReader.fh(162) && codePoint <= ConstantReader.fh(163);
   if (flag4)
   {
    return true;
   }
   if (codePoint >= ConstantReader.fh(128))
   {
    return codePoint <= ConstantReader.fh(160);
   }
   return false;
  }
  throw new ArgumentOutOfRangeException(StringLookup.fd(36319), string.Format(StringLookup.fd(36304), name));
 }

 public static bool IsWhitespace(int codePoint)
 {
  return CommentAwareReader.IsCharInSet(StringLookup.fd(36338), codePoint);
 }

 public override int Read()
 {
  int num;
  do
  {
   // Rejected characters are skipped until one is accepted or the stream ends, so -1 always means
   // end of input and never a rejected character.
   num = base.Read();
   bool flag = num == -1;
   if (flag)
   {
    break;
   }
  }
  while (!CommentAwareReader.IsWhitespace(num));
  return num;
 }

 public override int Peek()
 {
  int num;
  while (true)
  {
   // An accepted character is returned without being consumed; a rejected one is read and
   // discarded before looking again.
   num = base.Peek();
   bool flag = CommentAwareReader.IsWhitespace(num);
   if (flag)
   {
    break;
   }
   num = base.Read();
   if (num == -1)
   {
    break;
   }
  }
  return num;
 }

 public override int Read(char[] buffer, int index, int count)
 {
  bool flag = buffer == null;
  if (flag)
  {
   throw new ArgumentNullException(StringLookup.fd(36334));
  }
  if (index < 0)
  {
   throw new ArgumentOutOfRangeException(StringLookup.fd(36327));
  }
  if (count < 0)
  {
   throw new ArgumentOutOfRangeException(StringLookup.fd(36125));
  }
  // These are the same argument checks as TextReader.Read, so the range from index to index plus
  // count must fit inside buffer.
  bool flag3 = buffer.Length - index < count;
  if (flag3)
  {
   throw new ArgumentException();
  }
  int read = 0;
  if (count == 0)
  {
   return read;
  }
  while (true)
  {
   // Goes through the filtered Read one character at a time, so fewer than count characters come
   // back only at end of input.
   int num = this.Read();
   bool flag2 = num == -1;
   if (flag2)
   {
    return read;
   }
   buffer[index + read] = (char)num;
   read++;
   if (read >= count)
   {
    return read;
   }
  }
 }

 public override int ReadBlock(char[] buffer, int index, int count)
 {
  int num = 0;
  int read;
  do
  {
   // Stops when a Read returns zero, meaning end of input, or when the requested count is filled.
   read = this.Read(buffer, index + num, count - num);
   num += read;
  }
  while (read > 0 && num < count);
  return num;
 }

 public override string ReadLine()
 {
  StringBuilder stringBuilder = new StringBuilder();

  while (true)
  {
   int num = this.Read();
   bool flag = num == ConstantReader.fh(47) || num == ConstantReader.fh(9);
   if (flag)
   {
    // The second terminator is consumed only when it directly follows the first, so that pair
    // counts as one line break.
    bool flag4 = num == ConstantReader.fh(9) && this.Peek() == ConstantReader.fh(47);
    if (flag4)
    {
     this.Read();
    }
    return stringBuilder.ToString();
   }
   bool flag2 = num == -1;
   if (flag2)
   {
    // At end of input, leftover text forms a last line; null comes back only when nothing is left,
    // while an empty line between breaks gives an empty string.
    bool flag3 = stringBuilder.Length > 0;
    if (flag3)
    {
     return stringBuilder.ToString();
    }
    return null;
   }
   stringBuilder.Append((char)num);
  }
 }

 public override string ReadToEnd()
 {
  char[] array = new char[ConstantReader.fh(164)];
  StringBuilder stringBuilder = new StringBuilder(ConstantReader.fh(164));
  int num;
  // Reads buffer-sized chunks until a zero count signals end of input.
  while ((num = this.Read(array, 0, array.Length)) != 0)
  {
   stringBuilder.Append(array, 0, num);
  }
  return stringBuilder.ToString();
 }
}
