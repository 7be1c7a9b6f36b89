/*
 * Turns the focused result grid into text and sends it to one of two outputs, chosen by the copy
 * mode in bei. SetCopyMode checks an options flag, stores the mode, refreshes bet with the grid
 * controls from beh and picks the first focused one. It then passes the text that a builds from
 * that grid to DeliverText. FormatValue writes a cell value as literal text by its exact runtime
 * type, and Escape swaps chosen characters in quoted text for replacement strings.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.Grid;

internal sealed partial class FocusedGridCopier : GridCopierBase
{
    /// <summary>
    /// When the option is disabled, the method returns before bei is set, so the earlier mode stays
    /// in place.
    /// </summary>
    public override void SetCopyMode(int copyMode)
    {
        if (!SSMSToolsPackFeatures.InsertStatements.InsertStatementsSettings.GetInstance().Enabled)
        {
            MessageBox.Show("Generation of Insert Statements is disabled in the Options.",
                "SSMS Tools Pack", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        bei = copyMode;

        beh.ad.a();
        // bet is replaced on every call, so the focused grid is looked up in the current list
        // only.
        bet = beh.ad.c.e.c;

        // Only the first focused grid is used; if none has focus, nothing is copied but bei keeps
        // the new mode.
        GridControl gridControl = bet.Where(n => n.Focused).FirstOrDefault();

        if (gridControl == null)
            return; // most likely no focused control

        string text = this.a(gridControl);
        DeliverText(text);
    }

    /// <summary>
    /// Each character is measured against a base value: offsets 0, 1, 2, 4 and 5 get their own
    /// replacement, while offset 3 and negative offsets fall to the default branch.
    /// </summary>
    private string Escape(string value)
    {
        var escaped = new StringBuilder();
        foreach (char c in value)
        {
            switch (c - ResourceLookup.GetIntAt(33))
            {
                case 0:
                    escaped.Append(ResourceStringLoader.GetString(49854));
                    break;
                case 1:
                    escaped.Append(ResourceStringLoader.GetString(52546));
                    break;
                case 2:
                    escaped.Append(ResourceStringLoader.GetString(52548));
                    break;
                case 4:
                    escaped.Append(ResourceStringLoader.GetString(49851));
                    break;
                case 5:
                    escaped.Append(ResourceStringLoader.GetString(52545));
                    break;
                default:
                    // Two specific characters are tested before the control-character check, so
                    // they keep their own replacements even if they are control characters.
                    if (c == ResourceLookup.GetIntAt(281))
                    {
                        escaped.Append(ResourceStringLoader.GetString(49840));
                    }
                    else if (c == ResourceLookup.GetIntAt(96))
                    {
                        escaped.Append(ResourceStringLoader.GetString(49853));
                    }
                    else if (char.IsControl(c))
                    {
                        // The format string receives the numeric code, so a character with code 7
                        // is passed as the integer 7.
                        escaped.AppendFormat(ResourceStringLoader.GetString(52559), (int)c);
                    }
                    else
                    {
                        escaped.Append(c);
                    }
                    break;
            }
        }

        return escaped.ToString();
    }

    /// <summary>
    /// Any bei value other than the two modes tested here produces no output.
    /// </summary>
    private void DeliverText(string text)
    {
        if (bei == ResourceLookup.GetIntAt(8))
        {
            try
            {
                // The finally block calls e(true, false) again even if base.a throws.
                beh.ac.e(false, false);
                base.a(text);
            }
            finally
            {
                beh.ac.e(true, false);
            }
        }
        else if (bei == ResourceLookup.GetIntAt(7))
        {
            Clipboard.SetText(text, TextDataFormat.UnicodeText);
            MessageBox.Show(ResourceStringLoader.GetString(52566), ResourceStringLoader.GetString(52486),
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    /// <summary>
    /// Types are matched exactly, so byte, sbyte and char are not in the integer list and reach the
    /// final quoted, escaped branch.
    /// </summary>
    protected override string FormatValue(Type t, object v, bool quote, string format)
    {
        string stringValue = null;
        if (t == typeof (string))
        {
            stringValue = "\'" + Escape(v.ToString()) + "\'";
        }
        else if (t == typeof (Guid))
        {
            // Guid text is upper-cased and quoted but not escaped.
            stringValue = "\'" + v.ToString().ToUpper() + "\'";
        }
        else if (t == typeof (byte[]))
        {
            // Binary values are written as an unquoted hex literal.
            stringValue = "0x" + BitConverter.ToString((byte[])v).Replace("-", "");
        }
        else if (t == typeof (DateTime))
        {
            // The format argument picks one of three date patterns; any other value, null
            // included, takes the last one. The invariant culture keeps the output the same across
            // machine cultures.
            var dateFormat = "";
            if (format == ResourceStringLoader.GetString(52510))
            {
                dateFormat = ResourceStringLoader.GetString(52512);
            }
            else if (format == ResourceStringLoader.GetString(52676))
            {
                dateFormat = ResourceStringLoader.GetString(52675);
            }
            else
            {
                dateFormat = ResourceStringLoader.GetString(52692);
            }

            var dtv = (DateTime) v;
            var vvv = dtv.ToString(dateFormat, System.Globalization.CultureInfo.InvariantCulture);

            stringValue = "\'" + vvv + "\'";
        }
        else if (t == typeof (DateTimeOffset))
        {
            var dtv = (DateTimeOffset) v;
            var vvv = dtv.ToString(ResourceStringLoader.GetString(52716), System.Globalization.CultureInfo.InvariantCulture);

            stringValue = "\'" + vvv + "\'";
        }
        else if (t == typeof(TimeSpan))
        {
            var dtv = (TimeSpan)v;
            // The default TimeSpan form is used, so 90 minutes becomes '01:30:00'.
            var vvv = dtv.ToString();

            stringValue = "\'" + vvv + "\'";
        }
        else if (t == typeof (float) || t == typeof (double))
        {
            var dv = Convert.ToDouble(v);
            // The invariant culture keeps '.' as the separator, so 1.5 stays "1.5" under any
            // culture.
            stringValue = dv.ToString("G", System.Globalization.CultureInfo.InvariantCulture);
        }
        else if (t == typeof (decimal))
        {
            var dv = (decimal) v;
            // "G" keeps the decimal's scale, so 1.50m is written as 1.50.
            stringValue = dv.ToString("G", System.Globalization.CultureInfo.InvariantCulture);
        }
        else if (t == typeof (bool))
        {
            if ((bool) v)
            {
                // Produces 1/0, unquoted.
                stringValue = "1";
            }
            else
            {
                stringValue = "0";
            }
        }
        else if (t == typeof (short) 
            || t == typeof (int)
            || t == typeof (long)
            || t == typeof (ushort)
            || t == typeof (uint)
            || t == typeof (ulong))
        {
            // Integers are written unquoted.
            stringValue = v.ToString();
        }
        else
        {
            // Any other type is quoted and escaped like a string.
            stringValue = "\'" + Escape(v.ToString()) + "\'";
        }

        return stringValue;
    }
}
