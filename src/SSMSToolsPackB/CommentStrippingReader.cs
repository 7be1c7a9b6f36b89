/*
 * A StreamReader whose reading methods pass on only the characters that IsCharInSet accepts for
 * the "Identifier" set and skip all others. Read filters one character at a time. Peek consumes
 * rejected characters until it can show an accepted one. The buffer, block, line and to-end reads
 * are all built on the filtered Read, so every path applies the same filter.
 */
using System;
using System.IO;

public class CommentStrippingReader : StreamReader {
    /// <summary>
    /// The second base argument turns on byte-order-mark encoding detection when FlagTable.fh(1) is
    /// non-zero.
    /// </summary>
    public CommentStrippingReader( Stream stream ) : base( stream, FlagTable.fh( 1) != 0) {}

    //
    // Overloaded constructor that calls StreamReader's constructor,
    // passing 'true' as second argument to enable
    // auto-detection of file encodings.
    //
    public CommentStrippingReader( string filename ) : base( filename, (1) != 0) {}

    public static bool
    IsCharInSet( string name, int ch )
    {
        // For "Name", a character is accepted only when it is above the first bound, no higher
        // than the last bound, and outside every listed value and range.
        if( name == "Name" )
            return !( ch <= FlagTable.fh(126)
                   || ch == FlagTable.fh(32)
                   || ch == FlagTable.fh(83)
                   || ( ch >= FlagTable.fh(62)  && ch <= FlagTable.fh(156) )
                   || ( ch >= FlagTable.fh(157) && ch <= FlagTable.fh(158) )
                   || ( ch >= FlagTable.fh(8)   && ch <= FlagTable.fh(159) )
                   || ch > FlagTable.fh(160) );

        // For "Identifier", carriage return, line feed, one more single value and three ranges are
        // accepted. Any other set name throws ArgumentOutOfRangeException.
        if( name == "Identifier" )
            return ch == FlagTable.fh(63) || ch == '\n' || ch == '\r'
                || ( ch >= FlagTable.fh(46)  && ch <= FlagTable.fh(161) )
                || ( ch >= FlagTable.fh(162) && ch <= FlagTable.fh(163) )
                || ( ch >= FlagTable.fh(128) && ch <= FlagTable.fh(160) );

        throw new ArgumentOutOfRangeException( "name", string.Format( "'{0}' is not a known character set.", name));
    }

    public static bool IsIgnoredChar( int ch ) { return IsCharInSet( "Identifier", ch); }

    /// <summary>
    /// Characters outside the Identifier set are read and discarded; -1 ends the loop at end of
    /// stream.
    /// </summary>
    public override int Read   () { 
        for( int ch; ; ) 
            if( (ch = base.Read()) == -1 || IsIgnoredChar( ch) ) 
                return ch; 
    }

    public override int Peek   () {
        for( ;; ) {
            // An accepted character is returned without being consumed; a rejected one is consumed
            // and the loop peeks again. At end of stream both branches yield -1.
            int ch = base.Peek();
            if( IsIgnoredChar( ch) || (ch = base.Read()) == -1 ) 
                return ch;
        }
    }

    public override int Read( char[] buffer, int index, int count ) {
        if( buffer == null )
            throw new ArgumentNullException( "buffer" );

        if(  index < 0                  )  throw new ArgumentOutOfRangeException(  "index");
        if( count < 0                   )  throw new ArgumentOutOfRangeException(  "count");
        if( (buffer.Length - index) < count  ) throw new ArgumentException();

        // Returns fewer than count characters only when the filtered Read reaches end of stream.
        for( int i=0; i<count; ) {
            int ch = this.Read();
            if( ch == -1 )
                return i;
            buffer[ index + i++ ] = (char)ch;
        }
        return count;
    }

    public override int ReadBlock( char[] buffer, int index, int count ) {
        int j, n = 0;
        // Repeats until a call returns 0 or count characters have been stored.
        do
            n += j = Read( buffer, index+n, count-n );
        while( j > 0 && n < count );
        return n;    
    }

    public override string ReadLine   () {
        var result = new System.Text.StringBuilder(1000);
        for( ;; ) {
            int ch;
            switch( ch = Read ()) {
            case -1: // EOF
                // As defined by ReadLine's API
                return (result.Length > 0? result.ToString() : null);

            // Carriage return and line feed pass the Identifier filter, so line ends survive, and
            // "\r\n" counts as one terminator via Peek. For "ab\r\ncd", calls return "ab", then
            // "cd", then null.
            case '\r':
                if( Peek() == '\n') 
                    Read();
                return result.ToString();

            case '\n':
                return result.ToString();

            default:
                result.Append( (char) ch);
                break;
            }
        }
    }

    public override string ReadToEnd   () { 
        char[] buffer = new char[1000];
        var result = new System.Text.StringBuilder(buffer.Length);
        // Stops when the filtered Read stores no characters, which happens only at end of stream.
        for( int n; (n=Read( buffer, 0, buffer.Length)) != 0 ; ) 
            result.Append( buffer, 0, n);
        return result.ToString();
    }
}
