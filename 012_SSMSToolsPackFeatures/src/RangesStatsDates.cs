/*
 * Scans the dates once, keeping the earliest in First and the latest in Second and counting each
 * date in Entries; High becomes the number of distinct dates. DateStatisticsDescriptor appends the
 * tallied entries to the base description and formats each key with a pattern from StringTable.
 */
using System;
using System.Collections.Generic;

public class DateStatisticsCalculator
{
    public RangeSummary ComputeStatistics(IList<DateTime> values, long bucketsCount)
    {
        var stats = new DateStatisticsDescriptor
        {
            Average = bucketsCount
        };

        if (values.Count <= 0) return stats;

        stats.Low = values.Count;
        // Both bounds start at the first element, so the loop needs no sentinel dates.
        stats.First = values[0];
        stats.Second = values[0];

        for (var i = 0; i < values.Count; i++)
        {
            var el = values[i];
            
            if (DateTime.Compare(el, stats.First) < 0)
            {
                stats.First = el;
            }
            if (DateTime.Compare(el, stats.Second) > 0)
            {
                stats.Second = el;
            }

            if (!stats.Entries.ContainsKey(el))
            {
                stats.Entries.Add(el, 0);
            }
            stats.Entries[el] += 1;
        }

        stats.High = stats.Entries.Count;

        return stats;
    }
}

public class DateStatisticsDescriptor : TallyMap<DateTime>
{
    public override string Describe()
    {
        return base.Describe() + DescribeEntries();
    }

    protected override string FormatKey(DateTime key)
    {
        return key.ToString(StringTable.Get(39763));
    }
}
