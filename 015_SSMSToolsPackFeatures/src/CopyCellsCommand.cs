/*
 * Builds SQL literal text from the cell values of the focused results grid and puts it on the
 * clipboard. Execute first checks the insert-statement setting and stores the requested mode in
 * savedIndex. It then refreshes the results window, collects its grids into GridControls and picks
 * the one with focus. _GetRowsInTsql turns that grid into text, and _PutTextOnClipboard chooses
 * the output path from savedIndex. FormatValue, an override of the base formatter, maps single
 * values to literal text by their .NET type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using Microsoft.SqlServer.Management.UI.Grid;
using System.Linq;
using System.Windows.Forms.VisualStyles;

internal sealed partial class CopyCellsCommand : SqlValueFormatterBase
{
    public override void Execute(int baseInsertStatementEnum)
    {
        SSMSToolsPackFeatures.InsertStatements.InsertStatementsSettings settings = SSMSToolsPackFeatures.InsertStatements.InsertStatementsSettings.Current();

        // A disabled feature returns before any state is touched, so savedIndex and GridControls
        // keep whatever values they had before.
        if (!settings.Enabled)
        {
            MessageBox.Show("\"Insert Statement\" feature is disabled in Settings. Enable to be able to use it.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        // savedIndex must be set before _PutTextOnClipboard runs, because that method reads it to
        // choose how the text is delivered.
        savedIndex = baseInsertStatementEnum;
        PackageHost.ResultsWindow.Refresh();
        // GridControls is kept on the instance rather than in a local, so other members can read
        // the same grid list.
        GridControls = PackageHost.ResultsWindow.CurrentEditor.ResultsControl.Grids;

        IList<GridControl> possibleGrids = GridControls;

        GridControl grid;

        // If no grid has keyboard focus, FirstOrDefault gives null, and nothing is copied or
        // shown.
        grid = possibleGrids.Where(g => g.Focused).FirstOrDefault();

        if (grid == null)
            return;

        string rowsInTsql = this._GetRowsInTsql(grid);
        this._PutTextOnClipboard(rowsInTsql);
    }

    /// <summary>
    /// Escapes text for a quoted literal. A single quote is doubled, so "O'Neil" becomes "O''Neil".
    /// Known control characters are kept as they are, and any other control character becomes
    /// \x and its hex code, so char 27 gives "\x1B". The result is never null for a non-null input.
    /// </summary>
    private string _PrepareInsertStatement(string str)
    {
        string s;
        System.Text.StringBuilder stringBuilder = new StringBuilder();

        foreach (char c in str)
        {

            switch (c)
            {
                // Doubling the quote means only the closing quote added by the caller ends the
                // literal.
                case '\'':
                    stringBuilder.Append("''");
                    break;
                // These listed control characters pass through raw, so a line break in a cell
                // stays a real line break inside the literal.
                case '\n':
                    stringBuilder.Append('\n');
                    break;
                case '\r':
                    stringBuilder.Append('\r');
                    break;
                case '\b':
                    stringBuilder.Append('\b');
                    break;
                case '\0':
                    stringBuilder.Append('\0');
                    break;
                case '\a':
                    stringBuilder.Append('\a');
                    break;
                case '\f':
                    stringBuilder.Append('\f');
                    break;
                case '\v':
                    stringBuilder.Append('\v');
                    break;
                default:
                    // The hex code is not padded, so char 1 becomes "\x1" and char 31 becomes
                    // "\x1F".
                    if (char.IsControl(c))
                    {
                        stringBuilder.AppendFormat(@"\x{0:X}", (int)c);
                        break;
                    }
                    else
                    {
                        stringBuilder.Append(c);
                        break;
                    }
            }
        }

        s = stringBuilder.ToString();

        return s;
    }

    private void _PutTextOnClipboard(string str)
    {
        // Mode 8 hands the text to the base clipboard routine. Statement output is switched off
        // for the copy and turned back on in finally, even if the copy throws.
        if (savedIndex == 8)
        {
            try
            {
                PackageHost.QueryWindow.setShowStatementOutpt(false, false);
                base.PutTextOnClipboard(str);
            }
            finally
            {
                PackageHost.QueryWindow.setShowStatementOutpt(true, false);
            }
        }
        else if (savedIndex == 7)
        {
            // Mode 7 writes Unicode text straight to the clipboard and confirms with a message
            // box. Any other savedIndex value copies nothing.
            Clipboard.SetText(str, TextDataFormat.UnicodeText);
            MessageBox.Show("Code copied to clipboard!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }


    /// <summary>
    /// Maps a cell value to literal text. Strings, guids, dates and times are quoted, while binary,
    /// numbers and booleans are not. Types not listed fall back to quoted, escaped ToString text. A
    /// null someObject throws on every branch except the integer one's boxing path.
    /// </summary>
    protected override string FormatValue(Type type, object someObject, bool isNotUnicode, string nativeDataType)
    {
        string returnString = null;

        if (type == typeof(string))
        {
            // The text is escaped first and then wrapped, so embedded quotes are already doubled
            // when the outer quotes are added.
            returnString = "'" + this._PrepareInsertStatement(someObject.ToString()) + "'";
        }
        else if (type == typeof(Guid))
        {
            // ToUpper gives the guid's hex digits in upper case inside the quotes.
            returnString = "'" + someObject.ToString().ToUpper() + "'";
        }
        else if (type == typeof(byte[]))
        {
            // Binary is written as an unquoted hex literal.
            returnString = "0x" + BitConverter.ToString((byte[])someObject).Replace("-", "");
        }
        else if (type == typeof(DateTime))
        {
            string sqlFormat = "";

            // nativeDataType sets the precision: "date" drops the time part, "datetime2" keeps
            // seven fraction digits, and any other value keeps three.
            if (nativeDataType == "date")
            {
                sqlFormat = "yyyy-MM-dd";
            }
            else if (nativeDataType == "datetime2")
            {
                sqlFormat = "yyyy-MM-dd HH:mm:ss.fffffff";
            }
            else
            {
                sqlFormat = "yyyy-MM-dd HH:mm:ss.fff";
            }

            DateTime dt = (DateTime)someObject;
            // The invariant culture keeps the dash and colon separators and the Gregorian calendar
            // whatever the user's regional settings are.
            string dateString = dt.ToString(sqlFormat, System.Globalization.CultureInfo.InvariantCulture);
            returnString = "'" + dateString + "'";
        }
        else if (type == typeof(DateTimeOffset))
        {
            DateTimeOffset dt = (DateTimeOffset)someObject;
            // The zzz specifier appends the offset with sign, hours and minutes, for example
            // +02:00.
            string dateString = dt.ToString(@"yyyy-MM-dd HH:mm:ss.fff zzz", System.Globalization.CultureInfo.InvariantCulture);
            returnString = "'" + dateString + "'";
        }
        else if (type == typeof(TimeSpan))
        {
            TimeSpan ts = (TimeSpan)someObject;
            // TimeSpan's default format gives "01:30:00" for ninety minutes and puts days in
            // front, as in "1.01:30:00".
            string timeString = ts.ToString();
            returnString = "'" + timeString + "'";
        }
        else if (type == typeof(float) || type == typeof(double))
        {
            // A float is widened to double first. The invariant culture then always writes '.' as
            // the decimal point, so 1.5 gives 1.5.
            Double floatDouble = System.Convert.ToDouble(someObject);
            returnString = floatDouble.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        else if (type == typeof(decimal))
        {
            decimal numericDecimal = (decimal)someObject;
            returnString = numericDecimal.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
        else if (type == typeof(bool))
        {
            // The value is unboxed here, so only a real bool reaches either branch.
            if ((bool)someObject == false)
            {
                // Booleans come out as the bit values 0 and 1.
                returnString = "0";
            }
            else
            {
                returnString = "1";
            }
        }
        else if (
            type == typeof(Int16) ||
            type == typeof(Int32) ||
            type == typeof(Int64) ||
            type == typeof(UInt16) ||
            type == typeof(UInt32) ||
            type == typeof(UInt64))
        {
            // Integer types are written unquoted with their plain digits and a leading minus sign
            // when negative.
            returnString = someObject.ToString();
        }
        else
        {
            // Any unlisted type is quoted and escaped the same way as a string.
            returnString = "'" + this._PrepareInsertStatement(someObject.ToString()) + "'";
        }

        return returnString;
    }
}
