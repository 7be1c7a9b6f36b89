/*
 * Keeps SQL snippets as an XML string in SqlSnippetSettings.Default.SqlSnippets and mirrors them
 * into _SnippetItems, a dictionary keyed by upper-cased shortcut. _LoadSnippets rebuilds that
 * dictionary from the XML, and each editor-dialog method calls it again after a dialog that was
 * not aborted. SaveSnippets converts three parallel settings lists (shortcut, text, ignore-case)
 * into the XML form. ExportSettings fills those lists from the XML only while the base export
 * runs, and ImportSettings empties the XML so the imported lists are converted again. _SaveOldText
 * writes an entry's last-access ticks back into the XML and saves the settings.
 */
using Microsoft.VisualStudio.TextManager.Interop;
using SSMSToolsPackFeatures.SqlSnippet;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;

[ComVisible( false )]
public class SnippetManager : Quad
{
    /// <summary>
    /// In-memory copy of the stored snippets, keyed by the shortcut in upper case; a later entry
    /// whose key is already present gets its position appended instead.
    /// </summary>
    private Dictionary<string, CacheEntry> _SnippetItems;
    private ReplacementTextsProvider _ResourcePicker;

	static SnippetManager()
	{
		SSMSToolsPackFeatures.SqlSnippet.SqlSnippetSettings.Default.Context[ "SH_FEATURE_NAME" ] = "SqlSnippet";
	}

    /// <summary>
    /// Rebuilds _SnippetItems from scratch on every call. Each SqlSnippetEntry must have ShortCut,
    /// Text, IgnoreCase and Comment elements, and IgnoreCase must parse as a boolean, or this
    /// throws.
    /// </summary>
    private void _LoadSnippets()
    {
		int lSnippetIndex = 0;
        _SnippetItems = new Dictionary<string, CacheEntry>( );
        XDocument lXDocument = XDocument.Parse( SqlSnippetSettings.Default.SqlSnippets );
        foreach( XElement lXElement in lXDocument.Root.Elements( "SqlSnippetEntry" ) )
        {
            string lShortCut = lXElement.Element( "ShortCut" ).Value;
            string lText = lXElement.Element( "Text" ).Value;
			// An entry stored with empty text is shown with the default new-snippet text rather
			// than as blank.
			if( lText == "" )
				lText = SqlSnippetTexts.Default.NewSnippetText;
            bool lIgnoreCase = bool.Parse( lXElement.Element( "IgnoreCase" ).Value );
            string lComment = lXElement.Element( "Comment" ).Value;
            XElement lXUTCTicks = lXElement.Element( "UTCTicks" );
            DateTime? lLastAccessedTime = default( DateTime? );
            // UTCTicks is optional; when it is missing or not a valid long, the last-access time
            // stays null.
            if( ( lXUTCTicks != null ) )
            {
                long lUTCTicks = 0;
                if( long.TryParse( lXUTCTicks.Value, out lUTCTicks ) )
                {
                    lLastAccessedTime = new DateTime( lUTCTicks );
                }
            }
            
            string lKey = lShortCut.ToUpper();
            // Keeps duplicate shortcuts apart by appending the entry's index, e.g. "sel" at index
            // 0 and "SEL" at index 1 give the keys "SEL" and "SEL_1".
            if( _SnippetItems.ContainsKey( lKey ) )
            {
                _SnippetItems.Add( lKey + "_" + lSnippetIndex.ToString(), new CacheEntry( lShortCut, lText, lIgnoreCase, lComment, lLastAccessedTime ) );
            }
            else
            {
                _SnippetItems.Add( lKey, new CacheEntry( lShortCut, lText, lIgnoreCase, lComment, lLastAccessedTime ) );
            }                
            ++lSnippetIndex;
        }
    }

    /// <summary>
    /// Does nothing unless the item carries an expiry time; otherwise re-parses the stored XML so
    /// that only the UTCTicks of one entry changes before the whole string is saved back.
    /// </summary>
    private void _SaveOldText( CacheEntry inSqlSnippetItem )
    {
        if( inSqlSnippetItem == null )
            return;
        if( !inSqlSnippetItem.GetExpiry( ).HasValue )
            return;

        XDocument lXDocument = XDocument.Parse( SqlSnippetSettings.Default.SqlSnippets );
        // The match against GetKey() is an exact, case-sensitive string comparison, and only the
        // first matching entry is updated.
        IEnumerable<XElement> lXElements = lXDocument.Root.Elements( "SqlSnippetEntry" ).Where( x => x.Element( "ShortCut" ).Value == inSqlSnippetItem.GetKey( ) );
        if( ( ( lXElements == null ) || ( lXElements.FirstOrDefault( ) == null ) ) )
            return;

        // Entries written without UTCTicks get the element added; entries that have it are
        // overwritten in place.
        if( lXElements.FirstOrDefault( ).Element( "UTCTicks" ) != null )
        {
            lXElements.FirstOrDefault( ).Element( "UTCTicks" ).Value = inSqlSnippetItem.GetExpiry( ).Value.Ticks.ToString( );
        }
        else
        {
            lXElements.FirstOrDefault( ).Add( new XElement( "UTCTicks" ) { Value = inSqlSnippetItem.GetExpiry( ).Value.Ticks.ToString( ) } );
        }
        SqlSnippetSettings.Default.SqlSnippets = lXDocument.ToString( );
        SqlSnippetSettings.Default.Save( );
    }

	public override ApplicationSettingsBase Settings
	{
		get
		{
			return SqlSnippetSettings.Default;
		}
	}

    private bool _ProcessTextView( IVsTextView inTextView )
    {
        return Host.TextViewHandler.Process( inTextView );
    }

    private bool _ProcessTextViewSelection( IVsTextView inTextView )
    {
        return Host.TextViewHandler.ProcessSelection( inTextView );
    }

	/// <summary>
	/// Turns line breaks in snippet text into a break followed by inNewLine. With inNewLine "  ",
	/// the text "a-lfb" becomes "a", a newline, "  b".
	/// </summary>
	private String _Replace( String inText, String inNewLine )
	{
		//Remove all vbCr lf vbCrLf to just vbCrLf
		inNewLine = Regex.Replace( inNewLine, @"\r\n?|\n", System.Environment.NewLine );

		// Real line breaks, "-lf" and the two-character sequence backslash-r are all first turned
		// into the backslash-n marker, so every kind of break gets the same prefix in the final
		// step.
		inText = inText.Replace( Environment.NewLine, @"\n" );
		inText = inText.Replace( @"-lf", @"\n" );
		inText = inText.Replace( @"\r", @"\n" );
		// A backslash-n already typed literally in the text is expanded here as well.
		inText = inText.Replace( @"\n", Environment.NewLine + inNewLine );

		return inText;
	}

    /// <summary>
    /// Shows the editor for a new snippet and always returns true, whether or not the dialog was
    /// cancelled.
    /// </summary>
    private bool _NewSnippet( )
    {
        SnippetEditorDialog lSqlSnippetResourcePicker = new SnippetEditorDialog( Host, _ResourcePicker );
        try
        {
            if( lSqlSnippetResourcePicker.ShowDialog( ) != DialogResult.Abort )
            {
                // When the XML string is still empty, SaveSnippets builds it from the legacy lists
                // before the reload parses it; parsing an empty string would throw.
                if( SqlSnippetSettings.Default.SqlSnippets.Equals( String.Empty ) )
                    SaveSnippets( );
                _LoadSnippets( );
            }
        }
        finally
        {
            if( lSqlSnippetResourcePicker != null )
            {
                lSqlSnippetResourcePicker.Dispose( );
            }
        }
        return true;
    }

    /// <summary>
    /// Creates a snippet from the current selection; returns false when there is no active text
    /// document, the selection is blank or the dialog rejects the text.
    /// </summary>
    private bool _NewSnippetSelected( )
    {
        EnvDTE.TextDocument lTextDocument = Host.Dte.ActiveWindow.ActiveTextDocument( );

        if( ( lTextDocument == null ) || ( string.IsNullOrWhiteSpace( lTextDocument.Selection.Text ) ) )
            return false;

        SnippetEditorDialog lSqlSnippetResourcePicker = new SnippetEditorDialog( Host, _ResourcePicker );
        try
        {
            if( ! lSqlSnippetResourcePicker.VerifyAndSetSelectedText( lTextDocument.Selection.Text ) )
            {
                MessageBox.Show( SqlSnippetTexts.Default.SqlSnippetNothingSelected, SqlSnippetTexts.Default.WelcomeCaption, MessageBoxButtons.OK, MessageBoxIcon.Information );
                return false;
            }

            if( lSqlSnippetResourcePicker.ShowDialog( ) != DialogResult.Abort )
            {
                _LoadSnippets( );
            }
        }
        finally
        {
            if( lSqlSnippetResourcePicker != null )
            {
                lSqlSnippetResourcePicker.Dispose( );
            }
        }
        return true;
    }

    /// <summary>
    /// Creates a snippet from the selection, or from the whole document when nothing is selected.
    /// </summary>
    private bool _NewSnippetActive( )
    {
        EnvDTE.TextDocument lTextDocument = Host.Dte.ActiveWindow.ActiveTextDocument( );

        if( lTextDocument == null )
            return false;

        string lSelectedText = string.Empty;

        //Instead of marking a part we copy text from beginning, to end
        if( lTextDocument.Selection.Text == string.Empty )
        {
            // Only an exactly empty selection falls back to the whole document; a whitespace-only
            // selection is used as it is.
            EnvDTE.EditPoint lStartPos = lTextDocument.StartPoint.CreateEditPoint( );
            EnvDTE.EditPoint lEndPos = lTextDocument.EndPoint.CreateEditPoint( );
            // GetLines treats its end line as exclusive, so the +1 includes the last line of the
            // document.
            lSelectedText = lStartPos.GetLines( lStartPos.Line, lEndPos.Line + 1 );
        }
        else
        {
            lSelectedText = lTextDocument.Selection.Text;
        }

        if( lSelectedText == string.Empty )
            return false;

        SnippetEditorDialog lSqlSnippetResourcePicker = new SnippetEditorDialog( Host, _ResourcePicker );
        try
        {                
            lSqlSnippetResourcePicker.pSelectdText( SqlSnippetTexts.Default.SqlSnippetActiveDocument, lSelectedText );

            if( lSqlSnippetResourcePicker.ShowDialog( ) != DialogResult.Abort )
            {
                _LoadSnippets( );
            }
        }
        finally
        {
            if( lSqlSnippetResourcePicker != null )
            {
                lSqlSnippetResourcePicker.Dispose( );
            }
        }
        return true;
    }

    /// <summary>
    /// Returns early when the XML already exists and its root has a VERSION attribute; otherwise
    /// rebuilds the XML entirely from the three legacy lists.
    /// </summary>
    public void SaveSnippets( )
    {
        if( ( !SqlSnippetSettings.Default.SqlSnippets.Equals( String.Empty ) ) && 
            ( XDocument.Parse( SqlSnippetSettings.Default.SqlSnippets ).Root.Attribute( "VERSION" ) != null ) )
            return;

		int lSnippetCount = 0;
        StringBuilder lStringBuilder = new StringBuilder( );
        lStringBuilder.Append( @"<?xml version=""1.0"" encoding=""utf-8"" ?>" );
        // VERSION is set to the current UTC ticks, which marks the XML as converted for later
        // calls.
        lStringBuilder.AppendFormat( @"<SqlSnippets VERSION=""{0}"">", DateTime.UtcNow.Ticks );
        lSnippetCount = SqlSnippetSettings.Default.SqlSnippetShortCut.Count;
        for( int lRun = 0; lRun < lSnippetCount; ++lRun )
        {
            string lShortCut = SqlSnippetSettings.Default.SqlSnippetShortCut[ lRun ];
            string lText = string.Empty;
            // The lists may differ in length: a missing text becomes empty, which _LoadSnippets
            // later shows as the default new-snippet text.
            if( SqlSnippetSettings.Default.SqlSnippetText.Count > lRun )
                lText = SqlSnippetSettings.Default.SqlSnippetText[ lRun ];
            bool lIgnoreCase = true;
            // IgnoreCase defaults to true only when the list is too short; a value that fails to
            // parse sets it to false, because TryParse writes false on failure.
            if( SqlSnippetSettings.Default.SqlSnippetIgnoreCase.Count > lRun )
                bool.TryParse( SqlSnippetSettings.Default.SqlSnippetIgnoreCase[ lRun ], out lIgnoreCase );

            CacheEntry lSqlSnippetItem = new CacheEntry( lShortCut, lText, lIgnoreCase );
            lStringBuilder.Append( lSqlSnippetItem.Serialize( ) );
        }
        lStringBuilder.Append( @"</SqlSnippets>" );
        // The legacy lists are emptied once their content is in the XML, so the XML is the only
        // stored copy.
        SqlSnippetSettings.Default.SqlSnippetText.Clear( );
        SqlSnippetSettings.Default.SqlSnippetIgnoreCase.Clear( );
        SqlSnippetSettings.Default.SqlSnippetShortCut.Clear( );
        SqlSnippetSettings.Default.SqlSnippets = lStringBuilder.ToString( );
        SqlSnippetSettings.Default.Save( );
    }

    /// <summary>
    /// Emptying the XML before the base import makes the VERSION check in SaveSnippets fail, so the
    /// freshly imported lists are converted again.
    /// </summary>
    public override void ImportSettings( XmlDocument inXmlDoc )
    {
        SqlSnippetSettings.Default.SqlSnippets = string.Empty;
        base.ImportSettings( inXmlDoc );
        SaveSnippets( );
    }

    /// <summary>
    /// Exports through the legacy lists: they are filled from the XML just before the base export
    /// and emptied right after it.
    /// </summary>
    public override void ExportSettings( XmlTextWriter inXmlTextWriter )
    {
        SqlSnippetSettings.Default.SqlSnippetShortCut.Clear( );
        SqlSnippetSettings.Default.SqlSnippetText.Clear( );
        SqlSnippetSettings.Default.SqlSnippetIgnoreCase.Clear( );
        XDocument lXDocument = XDocument.Parse( SqlSnippetSettings.Default.SqlSnippets );
        foreach( XElement lXElement in lXDocument.Root.Elements( "SqlSnippetEntry" ) )
        {
            string lShortCut = lXElement.Element( "ShortCut" ).Value;
            string lText = lXElement.Element( "Text" ).Value;
            // Comment and UTCTicks are not copied, so an export carries only shortcut, text and
            // ignore-case; a non-boolean IgnoreCase makes bool.Parse throw.
            bool lIgnoreCase = bool.Parse( lXElement.Element( "IgnoreCase" ).Value );

            SqlSnippetSettings.Default.SqlSnippetShortCut.Add( lShortCut );
            SqlSnippetSettings.Default.SqlSnippetText.Add( lText );
            SqlSnippetSettings.Default.SqlSnippetIgnoreCase.Add( lIgnoreCase.ToString( ) );
        }

        base.ExportSettings( inXmlTextWriter );

        // Emptying the lists again keeps the XML as the only stored copy after the export.
        SqlSnippetSettings.Default.SqlSnippetShortCut.Clear( );
        SqlSnippetSettings.Default.SqlSnippetText.Clear( );
        SqlSnippetSettings.Default.SqlSnippetIgnoreCase.Clear( );
    }
}
