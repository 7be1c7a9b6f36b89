/*
 * Extends a string-keyed KeyCounter with two measures and two count pairs, where Secondary, Counts
 * and Limit hide base members of the same name, so base and local values exist side by side.
 * Describe turns the base text and these values into lines of text, and AsDictionary lists them as
 * named values. All labels and formats come from StringTable by number.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Count statistics with two measures and two count pairs.
/// </summary>
public class StatsReport : KeyCounter<string>
{
    /// <summary>
    /// Second count pair.
    /// </summary>
    public new KeyValuePair<long, long> Secondary { get; set; }

    /// <summary>
    /// First count pair.
    /// </summary>
    public new KeyValuePair<long, long> Counts { get; set; }

    /// <summary>
    /// First measure.
    /// </summary>
    public new double Limit { get; set; }

    /// <summary>
    /// Second measure.
    /// </summary>
    public double Offset2 { get; set; }

    /// <summary>
    /// Text description of the statistics.
    /// </summary>
    public override string Describe()
    {
        // Output order is the base text, then one line per added value, then DescribeDetails; each
        // pair prints Key before Value.
        return string.Concat(new string[]
        {
            base.Describe(),
            string.Format(StringTable.GetString(47325), Limit),
            Environment.NewLine,
            string.Format(StringTable.GetString(47273), Offset2),
            Environment.NewLine,
            string.Format(StringTable.GetString(47290), Counts.Key, Counts.Value),
            Environment.NewLine,
            string.Format(StringTable.GetString(47262), Secondary.Key, Secondary.Value),
            Environment.NewLine,
            DescribeDetails()
        });
    }

    /// <summary>
    /// Statistics as named values.
    /// </summary>
    public override Dictionary<string, object> AsDictionary()
    {
        // These entries read the base members, including the hidden Limit and Secondary. The
        // fourth adds Balance's sign to base Limit: Limit 10 with Balance -3 gives 9, and with
        // Balance 0 gives 10.
        Dictionary<string, object> values = new Dictionary<string, object>
        {
            { StringTable.GetString(47202), base.Total },
            { StringTable.GetString(47220), base.Offset },
            { StringTable.GetString(47173), base.Balance },
            { StringTable.GetString(47198), base.Limit + Math.Sign(base.Balance) },
            { StringTable.GetString(47151), base.Secondary },
            { StringTable.GetString(47147), base.Primary }
        };

        // Here the format receives Value first, then Key, the reverse of Describe.
        values.Add(StringTable.GetString(47143), string.Format(StringTable.GetString(47160), Secondary.Value, Secondary.Key));
        values.Add(StringTable.GetString(47118), string.Format(StringTable.GetString(47160), Counts.Value, Counts.Key));
        // Add throws if a looked-up label equals an earlier key.
        values.Add(StringTable.GetString(47107), GridOperationsCommandHost.FormatDecimal(Limit));
        values.Add(StringTable.GetString(47120), GridOperationsCommandHost.FormatDecimal(Offset2));

        return values;
    }
}
