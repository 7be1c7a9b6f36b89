/*
 * Builds a frequency summary of a list by scanning it once, keeping the smallest and largest items
 * by the default comparer and a count per distinct value. The resulting FrequencyTable chooses a
 * format string by element type when constructed, uses it to render those keys, and reports the
 * summary as a dictionary of named values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

public class FrequencyTable<T> : KeyCounter<T>
{
    private string format;

    public FrequencyTable()
    {
        // TimeSpan also receives a string here, but FormatKey ignores it for TimeSpan; an empty
        // string makes FormatKey fall back to base formatting.
        if (typeof(T) == typeof(DateTime))
            this.Offset = StringTable.GetString(47928);
        else if (typeof(T) == typeof(DateTimeOffset))
            this.Offset = StringTable.GetString(47900);
        else if (typeof(T) == typeof(TimeSpan))
            this.Offset = StringTable.GetString(47869);
        else
            this.Offset = "";
    }

    public override Dictionary<string, object> AsDictionary()
    {
        return new Dictionary<string, object> {
            { StringTable.GetString(47820), base.Total },
            { StringTable.GetString(47814), base.Offset },
            { StringTable.GetString(47831), this.Balance },
            { StringTable.GetString(47784), this.Limit + Math.Sign(this.Balance) },
            { StringTable.GetString(47801), FormatKey(this.Secondary) },
            { StringTable.GetString(47797), FormatKey(base.Primary) }
        };
    }

    public override string Describe()
    {
        return base.Describe() + this.ReportPart();
    }

    public override string FormatKey(T a)
    {
        if (this.Offset != "")
        {
            if (a is IFormattable && !(a is TimeSpan))
                return (a as IFormattable).ToString(this.Offset
                    , CultureInfo.InvariantCulture);
        }
        return base.FormatKey(a);
    }

    /// <summary>
    /// Hides the inherited Offset, so base.Offset in AsDictionary reads a different value.
    /// </summary>
    public new string Offset
    {
        get { return this.format; }
        private set { this.format = value; }
    }
}

public class FrequencyAnalyzer<T>
{
    public Budget Analyze(IList<T> data, long sign)
    {
        FrequencyTable<T> result = new FrequencyTable<T>();
        result.Total = sign;
        // An empty list returns a table with only Total set, leaving Primary and Secondary at
        // their defaults.
        if (data.Count == 0)
            return result;
        ((Budget)result).Offset = data.Count;
        result.Primary = data[0];
        result.Secondary = data[0];

        for (int i = 0; i < data.Count; i++)
        {
            T item = data[i];
            if (Comparer<T>.Default.Compare(item, result.Primary) < 0)
                result.Primary = item;
            if (Comparer<T>.Default.Compare(item, result.Secondary) > 0)
                result.Secondary = item;
            if (!result.Counts.ContainsKey(item))
                result.Counts.Add(item, 0);
            result.Counts[item]++;
        }
        // For [3, 1, 3]: Primary 1, Secondary 3, Counts {3: 2, 1: 1}, Limit 2.
        result.Limit = result.Counts.Count;

        return result;
    }
}
