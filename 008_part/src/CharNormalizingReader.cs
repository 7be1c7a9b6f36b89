using System;
using System.Collections.Generic;
using System.IO;

public class CharNormalizingReader : TextReader
{
  /// <summary>
  /// Holds output characters for one input character, since a replacement may expand to several.
  /// </summary>
  private readonly Queue<Char> queue = new Queue<Char>();
  private readonly TextReader reader;
  private readonly bool skipInvalid;
  private static readonly Dictionary<Char, String> replacements;

  static CharNormalizingReader()
  {
    replacements = new Dictionary<Char, String>()
    {
      { (char)IntDecoder.fi( 168 ), StringVault.LookupString( 15872 ) },
      { (char)IntDecoder.fi( 88 ), StringVault.LookupString( 15883 ) },
      { (char)IntDecoder.fi( 124 ), StringVault.LookupString( 15885 ) },
      { (char)IntDecoder.fi( 169 ), StringVault.LookupString( 15924 ) },
      { (char)IntDecoder.fi( 170 ), StringVault.LookupString( 15929 ) }
    };
  }

  public static String FilterString( string text )
  {
    // Invalid characters are skipped rather than thrown on.
    using( CharNormalizingReader normalizer = new CharNormalizingReader( new StringReader( text ), true ) )
      return normalizer.ReadToEnd();
  }


  public CharNormalizingReader( TextReader source, bool skipInvalid )
  {
    this.reader = source;
    this.skipInvalid = skipInvalid;
  }

  public override int Peek()
  {
    if( this.queue.Count == 0 )
      this.FillQueue();
    if( queue.Count == 0 )
      return -1;
    return queue.Peek();
  }

  public override int Read()
  {
    if( this.queue.Count == 0 )
      this.FillQueue();
    if( queue.Count == 0 )
      return -1;
    return queue.Dequeue();
  }

  private void FillQueue()
  {
    // Reads until at least one character is queued; skipped characters produce nothing, so several
    // may be consumed.
    while( this.reader.Peek() != -1 && queue.Count == 0 )
    {
      ushort code = (ushort)this.reader.Read();
      char ch = (char)code;
      // Replacements are checked before validity, so a mapped character is replaced even if it
      // would be allowed.
      if( replacements.ContainsKey(ch) )
      {
        String replacement = replacements[ch];
        foreach( char item in replacement )
        {
          this.queue.Enqueue( item );
        }
      }
      else if( !( ch <= 0x8
        || ch == 0xB
        || ch == 0xC
        || ( 0xE <= ch && ch <= 0x1F )
        || ( 0x7F <= ch && ch <= 0x84 )
        || ( 0x86 <= ch && ch <= 0x9F )
        || ( 0xD800 <= ch && ch <= 0xDFFF )
        || ch == 0xFFFE
        || ch == 0xFFFF ) )
      {
        this.queue.Enqueue( ch );
      }
      else if( char.IsHighSurrogate( ch ) && this.reader.Peek() != -1 &&
        char.IsLowSurrogate( (char)this.reader.Peek() ) )
      {
        this.queue.Enqueue( ch );
        this.queue.Enqueue( (char)this.reader.Read() );
      }
      else if( !this.skipInvalid )
      {
        // Reached only when skipInvalid is false; e.g. U+0001 gives "Invalid character: U+01".
        throw new ArgumentException( String.Format( "Invalid character: U+{0:X2}", (int)ch ) );
      }
    }
  }
}
