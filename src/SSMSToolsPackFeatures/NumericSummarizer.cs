/*
 * Summarizes doubles in one pass over a sorted copy, collecting the sum, a count for each distinct
 * value, and a running mean and squared-deviation total, then reads the median, minimum and
 * maximum by position.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class NumericSummarizer
{
    public SpanDescriptor SummarizeDoubles(IList<double> xSeries, long reuseCount)
    {
        var result = new MeasurementRecord();
        result.Upper = reuseCount;

        // An empty list returns with only the reuse count set.
        if (xSeries.Count == 0)
        {
            return result;
        }
        result.Lower = xSeries.Count;

        var n = 0;
        var m2 = 0.0;
        var last = 0.0;
        // Sorting makes the median and extreme lookups simple index reads.
        var sortedSeries = xSeries.OrderBy(a => a).ToList();
        var counts = ((FrequencyTracker<double>)result).Counts;

        foreach (var metric in sortedSeries)
        {
            result.Primary += metric;

            // Count reuse cases of pattern
            if (counts.ContainsKey(metric) == false)
            {
                counts.Add(metric, 0L);
            }
            counts[metric]++;

            // Running variance, see Knuth, TAOCP, vol 2, 3rd edition, page 232
            n++;
            var delta = metric - last;
            last += delta / n;
            // For 1 then 3, m2 stays 0 after the first value and then gains 2*(3-2)=2.
            m2 += delta * (metric - last);
        }

        var count = sortedSeries.Count;
        var isEven = count % 2 == 0;
        // Four values average indices 1 and 2, and three values take index 1.
        result.Secondary = isEven ? (sortedSeries[count / 2 - 1] + sortedSeries[count / 2]) / 2.0 : sortedSeries[(count + 1) / 2 - 1];
        ((FrequencyTracker<double>)result).Primary = sortedSeries[0];
        ((FrequencyTracker<double>)result).Secondary = sortedSeries[sortedSeries.Count - 1];
        ((SpanDescriptor)result).Offset = counts.Count;
        // This is the population standard deviation: for 1 and 3 it is sqrt(2/2)=1.
        result.Offset = Math.Sqrt(m2 / n);


        return result;
    }
}
