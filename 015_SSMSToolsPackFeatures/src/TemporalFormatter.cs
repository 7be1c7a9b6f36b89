/*
 * Extends the frequency table with a type-dependent format string for DateTime, DateTimeOffset and
 * TimeSpan keys. The format string is chosen once in the constructor and is used by KeyToString.
 * ToDictionary exports the summary values with their keys rendered through that format.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using PostSharp.Aspects;
using System.Globalization;

public class TemporalFormatter<w> : FrequencyTable<w>
    where w : IComparable<w>
{
    public TemporalFormatter() 
        : base()
    {
        if (typeof(w) == typeof(DateTime))
            Second = StringTable.fh(56053);
        else if (typeof(w) == typeof(DateTimeOffset))
            Second = StringTable.fh(56041);
        else if (typeof(w) == typeof(TimeSpan))
            Second = StringTable.fh(56014);
        else
            Second = ""; 
    }

    /// <summary>
    /// This holds the format chosen by the constructor, and it stays empty for any other key type.
    /// </summary>
    string formatString = "";

    public new String Second
    {
        get
        {
            return formatString;
        }
        // The private setter lets only the constructor choose the format, so it stays fixed after
        // construction.
        private set
        {
            formatString = value;
        }
    }


    public override Dictionary<string, object> ToDictionary()
    {
        var values = new Dictionary<string, object>
        {
            { StringTable.fh(56121), base.First },
            { StringTable.fh(56099), base.Second },
            { StringTable.fh(56080), Difference },
            { StringTable.fh(56069), Third + Math.Sign(Difference) },
            { StringTable.fh(56074), KeyToString(Secondary) },
            { StringTable.fh(56182), KeyToString(Primary) }
        };

        return values;
    }

    public override string Describe()
    {
        return base.Describe() + j();
    }

    public override string KeyToString(w key)
    {
        // TimeSpan keys always fall back to the base rendering, even though the constructor sets a
        // format for TimeSpan.
        if(Second != "" && key is IFormattable && !(key is TimeSpan))
            return (key as IFormattable).ToString(Second, CultureInfo.InvariantCulture);
        else
            return base.KeyToString(key);
    }
}
