/*
 * Computes bounds and tallies for arbitrary objects using their ToString text, so objects with
 * equal text share one Entries key. ObjectStatisticsDescriptor appends those entries to the base
 * description.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class ObjectStatisticsCalculator
{
    public RangeSummary ComputeStatistics(IList<object> values, long bucketsCount)
    {
        // An empty list returns with these empty-string bounds rather than null.
        var stats = new ObjectStatisticsDescriptor
        {
            Average = bucketsCount,
            First = "",
            Second = ""
        };
        if (values.Count <= 0) return stats;

        stats.Low = values.Count;
        stats.First = values[0];
        stats.Second = values[0];

        var min = stats.First.ToString();
        var max = stats.Second.ToString();

        for (var i=0;i< values.Count; i++)
        {
            var el = values[i].ToString();
            
            // Comparer<string>.Default orders strings by the current culture, so min and max
            // follow culture rules, not ordinal code points.
            if (Comparer<string>.Default.Compare(el, min) < 0)
            {
                min = el;
            }
            if (Comparer<string>.Default.Compare(el, max) > 0)
            {
                max = el;
            }

            if (!stats.Entries.ContainsKey(el))
            {
                stats.Entries.Add(el, 0);
            }
            stats.Entries[el] += 1;
        }

        // The bounds end as the text of the values, replacing the original objects set above.
        stats.First = min;
        stats.Second = max;
        stats.High = stats.Entries.Count;

        return stats;
    }

}

public class ObjectStatisticsDescriptor : TallyMap<object>
{
    public override string Describe()
    {
        return base.Describe() + DescribeEntries();
    }
}
