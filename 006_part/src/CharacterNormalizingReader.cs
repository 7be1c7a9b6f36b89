/*
 * Wraps a TextReader and filters it one character at a time. Characters found in a static
 * replacement table are expanded into their replacement strings, characters passing a range test
 * and well-formed surrogate pairs pass through unchanged, and anything else is dropped or
 * rejected. Read and Peek both call Next, which refills a private queue from the wrapped reader
 * only when the queue is empty, so one expansion is fully served before more input is consumed.
 * NormalizeText runs a whole string through this filter in drop mode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;


public class CharacterNormalizingReader : TextReader
{

 private readonly bool skipInvalidCodePoints;

 private readonly TextReader stream;

 private static readonly Dictionary<char, string> escapeTable;

 /// <summary>
 /// Holds normalized characters waiting to be returned; while it is empty, Next must pull more
 /// input from the wrapped reader.
 /// </summary>
 private readonly Queue<char> queue = new Queue<char>();

 public static string NormalizeText(string s)
 {
  // Passing true makes rejected characters vanish instead of throwing, so the result can be
  // shorter than the input.
  CharacterNormalizingReader sqlStreamReader = new CharacterNormalizingReader(new StringReader(s), true);
  string result;
  try
  {
   result = sqlStreamReader.ReadToEnd();
  }
  finally
  {
   bool flag = sqlStreamReader != null;
   if (flag)
   {
    sqlStreamReader.Dispose();
   }
  }
  return result;
 }

 public CharacterNormalizingReader(TextReader reader, bool skipInvalidCodePoints)
 {
  this.stream = reader;
  this.skipInvalidCodePoints = skipInvalidCodePoints;
 }

 public override int Peek()
 {
  // Filling the queue first lets Peek report the next normalized character without removing it; -1
  // means the wrapped reader is exhausted and nothing is queued.
  this.Next();
  bool flag = this.queue.Count == 0;
  int result;
  if (flag)
  {
   result = -1;
  }
  else
  {
   result = (int)this.queue.Peek();
  }
  return result;
 }

 public override int Read()
 {
  this.Next();
  bool flag = this.queue.Count == 0;
  int result;
  if (flag)
  {
   result = -1;
  }
  else
  {
   result = (int)this.queue.Dequeue();
  }
  return result;
 }

 private void Next()
 {
  // Loops until at least one character is queued, so a run of dropped characters is skipped within
  // a single call; checking Peek first keeps -1 from being cast into a character.
  while (this.queue.Count == 0 && this.stream.Peek() != -1)
  {
   ushort num = (ushort)this.stream.Read();
   char c = (char)num;

   bool flag = CharacterNormalizingReader.escapeTable.ContainsKey(c);
   if (flag)
   {
    // The table lookup runs before every other test, so a table entry wins even when the character
    // would otherwise pass or be rejected.
    string text = CharacterNormalizingReader.escapeTable[c];
    for (int i = 0; i < text.Length; i++)
    {
     this.queue.Enqueue(text[i]);
    }
    continue;
   }

   bool flag2 = c > ConstantReader.fh(126);
   if (flag2)
   {
    int[] singles = new int[ConstantReader.fh(5)];
    singles[0] = ConstantReader.fh(32);
    singles[1] = ConstantReader.fh(83);
    // Above the threshold, a character is kept unless it is one of the listed values or falls in
    // an excluded range; those fall through to the surrogate test.
    bool flag3 = !singles.Contains((int)c);
    if (flag3)
    {
     int[] excluded = new int[ConstantReader.fh(5)];
     excluded[0] = ConstantReader.fh(167);
     excluded[1] = ConstantReader.fh(168);
     bool flag4 = (c >= ConstantReader.fh(62) && c <= ConstantReader.fh(156))
      || (c >= ConstantReader.fh(157) && c <= ConstantReader.fh(158))
      || (c >= ConstantReader.fh(8) && c <= ConstantReader.fh(159))
      || (c >= ConstantReader.fh(165) && c <= ConstantReader.fh(166))
      || excluded.Contains((int)c);
     if (!flag4)
     {
      this.queue.Enqueue(c);
      continue;
     }
    }
   }

   // A high surrogate is kept only together with the low surrogate that directly follows it; a
   // lone surrogate falls through to rejection.
   bool flag5 = char.IsHighSurrogate(c) && this.stream.Peek() != -1 && char.IsLowSurrogate((char)this.stream.Peek());
   if (flag5)
   {
    this.queue.Enqueue(c);
    this.queue.Enqueue((char)this.stream.Read());
    continue;
   }
   // Characters reaching this point are discarded silently in skip mode; otherwise the first one
   // aborts reading, with its numeric code in the message.
   if (!this.skipInvalidCodePoints)
   {
    throw new ArgumentException(string.Format(StringLookup.fd(36123), (int)c));
   }
  }
 }

 static CharacterNormalizingReader()
 {
  Dictionary<char, string> dictionary = new Dictionary<char, string>();
  dictionary[(char)ConstantReader.fh(169)] = StringLookup.fd(36156);
  dictionary[(char)ConstantReader.fh(88)] = StringLookup.fd(36149);
  dictionary[(char)ConstantReader.fh(124)] = StringLookup.fd(36147);
  dictionary[(char)ConstantReader.fh(170)] = StringLookup.fd(36136);
  dictionary[(char)ConstantReader.fh(171)] = StringLookup.fd(36135);
  CharacterNormalizingReader.escapeTable = dictionary;
 }
}
