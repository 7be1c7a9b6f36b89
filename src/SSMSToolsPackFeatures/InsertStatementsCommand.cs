/*
 * Turns the focused results-grid row into text and sends it either to a query editor or to the
 * clipboard, writing each cell value as a SQL literal. RunCommand checks the feature switch,
 * stores the destination in a field, refreshes the tab locator and picks the first focused grid.
 * ProcessContent then reads that field to decide where the text goes. FormatValue overrides the
 * base class hook and chooses a literal form from the value's .NET type, calling EncodeBadChars
 * for text so that embedded single quotes are doubled.
 */
using PostSharp.Aspects;
using SSMSToolsPackFeatures.InsertStatements;
using SSMSToolsPackFeatures.Logging;
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;

[LogMethodCalls]
internal sealed partial class InsertStatementsCommand : GridCommandBase
{
    /// <summary>
    /// arg selects the destination. Values other than the two Global copy constants still run the
    /// grid lookup, but ProcessContent then does nothing with the text.
    /// </summary>
    public override void RunCommand(int arg)
    {
        // When the shared settings switch is off, the user gets a notice and neither the grids nor
        // the clipboard are touched.
        if (InsertStatementsSettings.GetInstance().Enabled == false)
        {
            MessageBox.Show("Results to Editor feature is disabled.", "SSMST Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        // Stored before ProcessContent runs, because that method reads this field rather than
        // taking the destination as a parameter.
        this.destination = arg;
        // Refresh comes first so that SelectedTab reflects the tab that is active now, not when
        // the locator last looked.
        ExplorerContext.TabLocator.Refresh();
        grids = ExplorerContext.TabLocator.SelectedTab.Results.Grids;
        // Only the first focused grid is used. If no grid is focused, the command ends silently
        // without a message.
        var focuesdGrid = grids.Where(e => e.Focused).FirstOrDefault();
        if (focuesdGrid != null)
        {
            var content = base.RowCells(focuesdGrid);
            this.ProcessContent(content);
        }
    }

    /// <summary>
    /// Return a new string with bad characters encoded.
    /// </summary>
    private string EncodeBadChars(string value)
    {
        StringBuilder sb = new StringBuilder();

        // Walks the string one char at a time. Of the listed cases, only the single quote changes:
        // it is doubled, so O'Brien becomes O''Brien and stays inside a T-SQL string literal.
        // Backslash, backspace, form feed, newline, carriage return and tab are appended
        // unchanged.
        for (int iPos = 0; iPos < value.Length; iPos++)
        {
            switch (value[iPos])
            {
                case '\\':
                    sb.Append('\\');
                    break;
                case '\'':
                    sb.Append("''");
                    break;
                case '\b':
                    sb.Append('\b');
                    break;
                case '\f':
                    sb.Append('\f');
                    break;
                case '\n':
                    sb.Append('\n');
                    break;
                case '\r':
                    sb.Append('\r');
                    break;
                case '\t':
                    sb.Append('\t');
                    break;
                default:
                    // Any other control character is written as \x followed by its decimal code,
                    // so char 1 becomes \x1 and char 31 becomes \x31. Everything else is copied as
                    // is.
                    if (char.IsControl(value[iPos]))
                    {
                        sb.AppendFormat(@"\x{0:D}", (int)value[iPos]);
                    }
                    else
                    {
                        sb.Append(value[iPos]);
                    }
                    break;
            }
        }

        string encodedString = sb.ToString();
        return encodedString;
    }

    private void ProcessContent(string text)
    {
        // The destination is compared against two constants in turn. A destination matching
        // neither leaves the text unused.
        if (destination == Global.CopyRowToEditor)
        {
            this.PasteToEditor(text);
        }
        else if (destination == Global.CopyRowToClipboard)
        {
            // UnicodeText keeps non-ASCII characters from the grid intact on the clipboard.
            Clipboard.SetText(text, System.Windows.Forms.TextDataFormat.UnicodeText);
            MessageBox.Show("Selected row copied to clipboard!", "SSMS Tools Pack", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    /// <summary>
    /// Every branch except numbers, binary data and booleans wraps the value in single quotes; data is assumed
    /// non-null, since ToString or a cast would throw on null.
    /// </summary>
    protected override string FormatValue(Type dataType, object data, bool unicodeOption, string timeFormat)
    {
        string temp;

        // Types are tested in a fixed order and the first match wins. Anything unmatched falls
        // through to the quoted, encoded form in the last branch.
        if (dataType == typeof(string))
        {
            temp = "'" + EncodeBadChars(data.ToString()) + "'";
        }
        else
        {
            if (dataType == typeof(Guid))
            {
                // Guid text is upper-cased, so the hex digits a–f appear as capitals inside the
                // quotes.
                temp = "'" + data.ToString().ToUpper() + "'";
            }
            else
            {
                if (dataType == typeof(byte[]))
                {
                    // Binary data is written as a hex literal, so 0x01 0x02 0x03 becomes 0x010203.
                    temp = "0x" + BitConverter.ToString((byte[])data).Replace("-", "");
                }
                else
                {
                    if (dataType == typeof(DateTime))
                    {
                        string format = "";
                        // timeFormat picks the precision. "24i" keeps all seven fractional digits
                        // and "24" keeps milliseconds on a 24-hour clock. Any other value,
                        // including null, uses a 12-hour clock with AM/PM, so 13:05 becomes
                        // 01:05:00.000 PM.
                        if (timeFormat == "24i")
                        {
                            format = "yyyy-MM-dd HH:mm:ss.fffffff";
                        }
                        else
                        {
                            if (timeFormat == "24")
                            {
                                format = "yyyy-MM-dd HH:mm:ss.fff";
                            }
                            else
                            {
                                format = "yyyy-MM-dd hh:mm:ss.fff tt";
                            }
                        }

                        var dt = (DateTime)data;
                        // InvariantCulture fixes the separators and the AM/PM designator, so the
                        // output does not vary with the user's locale.
                        var dtString = dt.ToString(format, CultureInfo.InvariantCulture);
                        temp = "'" + dtString + "'";
                    }
                    else
                    {
                        if (dataType == typeof(DateTimeOffset))
                        {
                            var timeOffset = (DateTimeOffset)data;
                            // zzz appends the offset with its sign, hours and minutes, such as
                            // +02:00.
                            var timeOffsetString = timeOffset.ToString("yyyy-MM-dd HH:mm:ss.fffffff zzz", CultureInfo.InvariantCulture);
                            temp = "'" + timeOffsetString + "'";
                        }
                        else
                        {
                            if (dataType == typeof(TimeSpan))
                            {
                                var tsData = (TimeSpan)data;
                                // TimeSpan's default format is hh:mm:ss, with a day prefix and a
                                // fraction only when present, so 1 hour 2 minutes 3 seconds gives
                                // '01:02:03'.
                                var tsString = tsData.ToString();
                                temp = "'" + tsString + "'";
                            }
                            else
                            {
                                if (dataType == typeof(float) ||
                                    dataType == typeof(double))
                                {
                                    // float and double are both widened to double and written with
                                    // a dot as the decimal separator, whatever the locale.
                                    var v = Convert.ToDouble(data);
                                    temp = v.ToString(CultureInfo.InvariantCulture);
                                }
                                else
                                {
                                    if (dataType == typeof(decimal))
                                    {
                                        var v = (decimal)data;
                                        temp = v.ToString(CultureInfo.InvariantCulture);
                                    }
                                    else
                                    {
                                        if (dataType == typeof(bool))
                                        {
                                            if ((bool)data == false)
                                            {
                                                // Gives the bit values 0 and 1 rather
                                                // than .NET's True and False.
                                                temp = "0";
                                            }
                                            else
                                            {
                                                temp = "1";
                                            }
                                        }
                                        else if (dataType == typeof(System.Int16) ||
                                                 dataType == typeof(System.Int32) ||
                                                 dataType == typeof(System.Int64) ||
                                                 dataType == typeof(System.UInt16) ||
                                                 dataType == typeof(System.UInt32) ||
                                                 dataType == typeof(System.UInt64))
                                        {
                                            // Integers are written bare, without quotes. byte and
                                            // sbyte are not in this list, so they end up quoted by
                                            // the final branch.
                                            temp = data.ToString();
                                        }
                                        else
                                        {
                                            temp = "'" + EncodeBadChars(data.ToString()) + "'";
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        return temp;
    }
}
