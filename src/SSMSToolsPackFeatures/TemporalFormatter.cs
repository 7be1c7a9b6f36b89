/*
 * Chooses a format string from T when constructed, uses it to print keys in invariant culture, and
 * exposes the summary values as a name-keyed dictionary.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

public class TemporalFormatter<T>: FrequencyTracker<T>
{
    public TemporalFormatter()
    {
        // The format is stored in a new Lower that hides the base member of the same name, and any
        // other type gets an empty format.
        if (typeof(T) == typeof(DateTime))
        {
            Lower = @"yyyy-MM-dd HH:mm:ss";
        }
        else if (typeof(T) == typeof(DateTimeOffset))
        {
            Lower = @"yyyy-MM-dd HH:mm:ss zzz";
        }
        else if (typeof(T) == typeof(TimeSpan))
        {
            Lower = @"c";
        }
        else
        {
            Lower = @"";
        }
    }

    public override Dictionary<string, object> ToDictionary()
    {
        // Min and Max read the base Upper and Lower, not the format string. CountWithSgn adds the
        // sign of Range to Offset, so Offset 2 and Range 5 give 3.
        return new Dictionary<string, object>
        {
            { "Min", base.Upper },
            { "Max", base.Lower },
            { "count", this.Range },
            { "CountWithSgn", this.Offset + Math.Sign(this.Range) },
            { "minStr", FormatKey(this.Secondary) },
            { "maxStr", FormatKey(this.Primary) }
        };
    }

    public override string Describe()
    {
        return base.Describe() + BuildReport();
    }

    public override string FormatKey(T value)
    {
        if (Lower != "")
        {
            // TimeSpan and values that are not IFormattable skip the format and fall back to base
            // formatting.
            if ((value is IFormattable) && !(value is TimeSpan))
            {
                return (value as IFormattable).ToString(Lower,CultureInfo.InvariantCulture);
            }
            else
            {
                return base.FormatKey(value);
            }
        }
        else
        {
            return base.FormatKey(value);
        }
    }

    public new string Lower { get; private set; }
}
