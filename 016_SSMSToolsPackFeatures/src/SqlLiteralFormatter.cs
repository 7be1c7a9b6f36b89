/*
 * Converts a .NET cell value into the text of a SQL literal. The form is chosen by the value's
 * runtime type and, for DateTime, by a lowercase SQL type name. Strings, and any type that no
 * branch matches, go through SQLEscapeString and are wrapped in single quotes. ProcWithOutput
 * sends finished script text one of two ways, depending on OutputTargetSettings: to
 * base.WriteOutput with editor events switched off, or to the Windows clipboard followed by a
 * notice box.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using LinqToVS.Settings;

internal sealed class SqlLiteralFormatter : TextCopyBase
{
    #region Methods

    /// <summary>
    /// Escapes quotes by doubling them and writes control characters without a named case as
    /// backslash sequences; other characters pass through unchanged.
    /// </summary>
    private string SQLEscapeString(string str)
    {
        string escapedString;
        StringBuilder sb = new StringBuilder();
        foreach (char c in str)
        {
            switch (c)
            {
                // Each character is examined on its own, so every quote is doubled: O'Brien
                // becomes O''Brien.
                case '\'':
                    sb.Append(@"''");
                    break;
                // These named cases append the same character they match, so backspace, form feed,
                // CR, LF, tab and backslash are copied unchanged; only the default branch writes
                // escape text.
                case (char)0x0008:
                    sb.Append('\b');
                    break;
                case (char)0x000c:
                    sb.Append('\f');
                    break;
                case (char)0x000d:
                    sb.Append('\r');
                    break;
                case (char)0x000a:
                    sb.Append('\n');
                    break;
                case '\t':
                    sb.Append('\t');
                    break;
                case '\\':
                    sb.Append('\\');
                    break;
                default:
                    if (char.IsControl(c))
                    {
                        // The escape uses two lowercase hex digits, so char 0x01 becomes \x01 and
                        // char 0x1F becomes \x1f.
                        sb.AppendFormat(@"\x{0:x2}", (int)c);
                    }
                    else
                    {
                        sb.Append(c);
                    }
                    break;
            }
        }

        escapedString = sb.ToString();

        return escapedString;
    }

    /// <summary>
    /// With ClipboardTargeted, the text goes to base.WriteOutput, and the finally block turns
    /// editor events back on even if the write throws. With FileTargeted, the text is placed on the
    /// clipboard instead. With any other setting, nothing is output.
    /// </summary>
    private void ProcWithOutput(string clipboardContent)
    {
        if (OutputTargetSettings == eOutputTargetSettings.ClipboardTargeted)
        {
            try
            {
                EditorAccessor.Events.SetEnabled(false, false);
                base.WriteOutput(clipboardContent);
            }
            finally
            {
                EditorAccessor.Events.SetEnabled(true, false);
            }
        }
        else if (OutputTargetSettings == eOutputTargetSettings.FileTargeted)
        {
            Clipboard.SetText(clipboardContent, TextDataFormat.UnicodeText);

            _ = MessageBox.Show(
                "Insert Statements has copied the statements to the clipboard.",
                "Insert Statements Copied to Clipboard", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    protected override string FormatValue(Type propertyType, object genericValue,
        bool trimValues, string strType)
    {
        string formattedValue;
        // The type checks run in order, and each match returns at once, so the order of these
        // blocks decides which literal form a value gets.
        if (propertyType == typeof(string))
        {
            formattedValue = "'" + SQLEscapeString(genericValue.ToString()) + "'";
            return formattedValue;
        }

        if (propertyType == typeof(Guid))
        {
            formattedValue = "'" + genericValue.ToString().ToUpper() + "'";
            return formattedValue;
        }

        // For example, the bytes 0A FF give "0A-FF" from BitConverter; removing the dashes yields
        // 0x0AFF.
        if (propertyType == typeof(byte[]))
        {
            // Binary data is written as a hex literal.
            formattedValue = "0x" + BitConverter.ToString((byte[])genericValue).Replace("-", "");
            return formattedValue;
        }

        if (propertyType == typeof(DateTime))
        {
            string format = "";

            // A strType of "date" keeps only the date, "time" keeps the time with milliseconds,
            // and any other name, including null, gives both. The colons and dot are escaped so
            // they are written literally.
            if (strType == "date")
            {
                format = "yyyy-MM-dd";
            }
            else if (strType == "time")
            {
                format = @"HH\:mm\:ss\.fff";
            }
            else
            {
                format = @"yyyy-MM-dd HH\:mm\:ss\.fff";
            }

            DateTime dateValue = (DateTime)genericValue;
            string timeValue = dateValue.ToString(format, CultureInfo.InvariantCulture);

            formattedValue = "'" + timeValue + "'";
            return formattedValue;
        }

        if (propertyType == typeof(DateTimeOffset))
        {
            DateTimeOffset timeValue = (DateTimeOffset)genericValue;
            // This writes five fractional digits and the zzz offset, such as +02:00; the invariant
            // culture keeps the separators fixed.
            string valueString = timeValue.ToString(@"yyyy-MM-dd HH\:mm\:ss.fffff zzz", CultureInfo.InvariantCulture);

            formattedValue = "'" + valueString + "'";
            return formattedValue;
        }

        if (propertyType == typeof(TimeSpan))
        {
            TimeSpan timeValue = (TimeSpan)genericValue;
            // TimeSpan.ToString uses the constant form [-][d.]hh:mm:ss[.fffffff], which is then
            // quoted.
            string timeString = timeValue.ToString();

            formattedValue = "'" + timeString + "'";
            return formattedValue;
        }

        // float and double skip this whole block and are formatted at the end of the method.
        if (propertyType != typeof(float) && propertyType != typeof(double))
        {
            if (propertyType == typeof(decimal))
            {
                decimal decimalValue = (decimal)genericValue;
                // The invariant culture keeps '.' as the decimal separator whatever the machine
                // locale.
                formattedValue = decimalValue.ToString(CultureInfo.InvariantCulture);
                return formattedValue;
            }

            if (propertyType == typeof(bool))
            {
                if ((bool)genericValue)
                {
                    // A bool becomes the bit literal 1 or 0.
                    formattedValue = "1";
                    return formattedValue;
                }

                formattedValue = "0";
                return formattedValue;
            }

            // Any type that is not one of these six integer types is quoted and escaped like a
            // string; the listed integer types are written bare using ToString.
            if ((propertyType != typeof(short)) && (propertyType != typeof(int)) && (propertyType != typeof(long)) && (propertyType != typeof(ushort)) && (propertyType != typeof(uint)) && (propertyType != typeof(ulong)))
            {
                formattedValue = "'" + SQLEscapeString(genericValue.ToString()) + "'";
                return formattedValue;
            }

            formattedValue = genericValue.ToString();
            return formattedValue;
        }

        // The value is widened to double and written with the invariant culture, so 1.5f becomes
        // 1.5 on every locale.
        double doubleValue = Convert.ToDouble(genericValue);
        formattedValue = doubleValue.ToString(CultureInfo.InvariantCulture);
        return formattedValue;
    }

    #endregion
}
