using System;
using System.Linq;
using System.Text;
using System.IO;

public class CharFilterReader : StreamReader
{
  private int heldHigh = -1;
  private bool lowFollows;

  public CharFilterReader( Stream stream ) : base( stream, true )
  {
  }

  public CharFilterReader( string path ) : base( path, true )
  {
  }

  /// <summary>
  /// "insertBefore" excludes control characters including U+007F–U+009F except U+0085; "insertCell"
  /// follows the XML 1.0 Char production. Other names throw.
  /// </summary>
  public static bool IsXmlNameChar( string tagName, int character )
  {
    if( tagName == "insertBefore" )
    {
      return !( character <= 0x8
        || character == 0xB
        || character == 0xC
        || ( 0xE <= character && character <= 0x1F )
        || ( 0x7F <= character && character <= 0x84 )
        || ( 0x86 <= character && character <= 0x9F )
        || character > 0x10FFFF );
    }
    else if( tagName == "insertCell" )
    {
      switch( character )
      {
      case 0x9:
      case 0xA:
      case 0xD:
        return true;
      default:
        if( ( 0x20 <= character && character <= 0xD7FF ) || ( 0xE000 <= character && character <= 0xFFFD ) )
          return true;
        if( 0x10000 <= character && character <= 0x10FFFF )
          return true;
        return false;
      }
    }
    else
    {
      throw new ArgumentOutOfRangeException( "tagName", String.Format( "Unknown tag name was passed to constructor. Did you mistype it? '{0}'", tagName ) );
    }
  }

  public static bool IsXmlChar( int character )
  {
    return CharFilterReader.IsXmlNameChar( "insertCell", character );
  }

  /// <summary>
  /// Skips characters that are not valid XML; returns -1 at end of stream.
  /// </summary>
  public override int Read()
  {
    int ch;
    if( heldHigh != -1 )
    {
      ch = heldHigh;
      heldHigh = -1;
      lowFollows = true;
      return ch;
    }
    while( true )
    {
      int next = base.Read();
      ch = next;
      if( next == -1 )
      {
        break;
      }
      if( lowFollows )
      {
        lowFollows = false;
        return ch;
      }
      // Surrogate halves (U+D800–U+DFFF) are kept only as a high surrogate followed by a low one.
      if( char.IsHighSurrogate( (char)ch ) )
      {
        int low = base.Peek();
        if( low != -1 && char.IsLowSurrogate( (char)low ) )
        {
          lowFollows = true;
          return ch;
        }
        continue;
      }
      if( CharFilterReader.IsXmlChar( ch ) )
      {
        return ch;
      }
    }
    return ch;
  }

  /// <summary>
  /// Invalid characters at the head are consumed so the peeked character is what Read returns next.
  /// </summary>
  public override int Peek()
  {
    int ch;
    if( heldHigh != -1 )
      return heldHigh;
    if( lowFollows )
      return base.Peek();
    for( ; ; )
    {
      ch = base.Peek();
      if( ch != -1 && char.IsHighSurrogate( (char)ch ) )
      {
        base.Read();
        int low = base.Peek();
        if( low != -1 && char.IsLowSurrogate( (char)low ) )
        {
          heldHigh = ch;
          break;
        }
        continue;
      }
      // End of stream (-1) fails the test and is returned through the Read branch.
      if( CharFilterReader.IsXmlChar( ch ) )
        break;
      if( ( ch = base.Read() ) == -1 )
        break;
    }
    return ch;
  }

  public override int Read( char[] buffer, int index, int count )
  {
    if( buffer == null )
      throw new ArgumentNullException( "buffer" );
    if( index < 0 )
      throw new ArgumentOutOfRangeException( "index" );
    if( count < 0 )
      throw new ArgumentOutOfRangeException( "count" );
    if( buffer.Length - index < count )
      throw new ArgumentException();

    int i = 0;
    while( i < count )
    {
      int c = Read();
      if( c == -1 )
        break;

      buffer[ index + i ] = (char)c;
      i += 1;

      // Stops once count characters are stored; count 0 reads nothing.
      if( i >= count )
        break;
    }
    return i;
  }

  public override int ReadBlock( char[] buffer, int index, int count )
  {
    int i = 0;
    while( true )
    {
      // Loops until count is filled or Read returns 0 at end of stream.
      int cn = Read( buffer, index + i, count - i );
      if( cn <= 0 )
        return i;
      i += cn;

      if( i >= count )
        return i;
    }
  }

  public override string ReadLine()
  {
    StringBuilder sb = new StringBuilder();
    while( true )
    {
      int letter = Read();
      switch(letter)
      {
      // A final line without a terminator is still returned; null only when nothing was read.
      case -1:
        if( sb.Length > 0 )
          return sb.ToString();
        return null;
      case '\n':
        return sb.ToString();
      // A '\r' followed by '\n' ends the line as one break
      case '\r':
        // A '\r' followed by '\n' ends the line as one break
        if( this.Peek() == '\n' )
          this.Read();
        return sb.ToString();
      default:
        sb.Append( (char)letter );
        break;
      }
    }
  }

  public override string ReadToEnd()
  {
    int charsRead;
    char[] charBuf = new char[853];
    StringBuilder result = new StringBuilder( 853 );
    while( ( charsRead = Read( charBuf, 0, charBuf.Length ) ) != 0 )
    {
      result.Append( charBuf, 0, charsRead );
    }
    return result.ToString();
  }
}
