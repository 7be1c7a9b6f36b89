/*
 * Turns one grid value into text, choosing the form by the value's exact runtime type and, for
 * strings and DateTime, also by the SQL type name. The quote flag decides whether strings, Guids,
 * dates, offsets and times are wrapped as literals; binary, numeric and bool output ignore it.
 * FormatValue is the overridable entry point and always asks for the quoted form.
 */
using Microsoft.SqlServer.Management.UI.Grid;
using PostSharp.Patterns.Diagnostics;
using System;
using System.Collections.Generic;
using System.Globalization;

[Log(AttributeExclude = false)]
internal class SqlValueFormatterBase : ExportBase
{
    /// <summary>
    /// Assigned by the derived copy commands from the selected results tab.
    /// </summary>
    protected IList<GridControl> GridControls;

    protected virtual string FormatValue(Type type, object value, bool trim, string sqlTypeName)
    {
        return FormatSqlLiteral(type, value, trim, sqlTypeName, true);
    }

    protected string FormatSqlLiteral(Type type, object value, bool trim, string sqlTypeName, bool quote)
    {
        // Types are matched by exact equality, so any type not listed here falls through to plain
        // ToString.
        if (type == typeof(string))
        {
            if (!quote)
            {
                return value.ToString();
            }

            // Three SQL type names select a different opening prefix; every other name uses the
            // plain one.
            bool isUnicode = false;
            if (sqlTypeName == StringTable.Get(53117) ||
                sqlTypeName == StringTable.Get(53092) ||
                sqlTypeName == StringTable.Get(53090))
            {
                isUnicode = true;
            }

            // The replacement runs before trimming and wrapping, so it rewrites only the value's
            // own characters and never the added delimiters.
            string text = value.ToString().Replace(StringTable.Get(53096), StringTable.Get(53098));
            if (trim)
            {
                text = string.Concat(isUnicode ? StringTable.Get(53079) : StringTable.Get(53096), text.Trim(),
                    StringTable.Get(53096));
            }
            else
            {
                text = string.Concat(isUnicode ? StringTable.Get(53079) : StringTable.Get(53096), text,
                    StringTable.Get(53096));
            }

            return text;
        }

        if (type == typeof(Guid))
        {
            if (!quote)
            {
                return value.ToString();
            }

            // The quoted form is upper-cased, while the unquoted form keeps Guid.ToString's
            // lowercase hex digits.
            return string.Concat(StringTable.Get(53096), value.ToString().ToUpper(), StringTable.Get(53096));
        }

        if (type == typeof(byte[]))
        {
            // Binary output always gets the prefix plus BitConverter's hex pairs, whatever the
            // quote flag says.
            return string.Concat(StringTable.Get(53072),
                BitConverter.ToString((byte[])value).Replace(StringTable.Get(53085), ""));
        }

        if (type == typeof(DateTime))
        {
            string format;
            // The format string is picked by SQL type name, with a fallback for every other name.
            if (sqlTypeName == StringTable.Get(53087))
            {
                format = StringTable.Get(53057);
            }
            else if (sqlTypeName == StringTable.Get(53157))
            {
                format = StringTable.Get(53152);
            }
            else
            {
                format = StringTable.Get(53141);
            }

            string dateText = ((DateTime)value).ToString(format, CultureInfo.InvariantCulture);
            if (!quote)
            {
                return dateText;
            }

            return string.Concat(StringTable.Get(53096), dateText, StringTable.Get(53096));
        }

        if (type == typeof(DateTimeOffset))
        {
            string offsetText = ((DateTimeOffset)value).ToString(StringTable.Get(53133), CultureInfo.InvariantCulture);
            if (!quote)
            {
                return offsetText;
            }

            return string.Concat(StringTable.Get(53096), offsetText, StringTable.Get(53096));
        }

        if (type == typeof(TimeSpan))
        {
            // Uses the default TimeSpan format, so 1 h 2 min 3 s gives 01:02:03.
            string timeText = ((TimeSpan)value).ToString();
            if (!quote)
            {
                return timeText;
            }

            return string.Concat(StringTable.Get(53096), timeText, StringTable.Get(53096));
        }

        if (type == typeof(float) || type == typeof(double))
        {
            // Invariant culture keeps a dot as the decimal separator, so 1.5 prints as 1.5 even
            // under a comma culture.
            return Convert.ToDouble(value).ToString(CultureInfo.InvariantCulture);
        }

        if (type == typeof(decimal))
        {
            return ((decimal)value).ToString(CultureInfo.InvariantCulture);
        }

        if (type == typeof(bool))
        {
            // Bool maps to one of two table strings and is never quoted.
            return (bool)value ? StringTable.Get(53231) : StringTable.Get(53229);
        }

        return value.ToString();
    }
}
