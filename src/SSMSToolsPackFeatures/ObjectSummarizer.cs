/*
 * Summarizes arbitrary objects by their ToString text, keeping the smallest and largest text under
 * the default string comparer, which orders by current culture, and counting how often each
 * distinct text occurs.
 */
using System.Collections.Generic;

public class ObjectSummarizer
{
    public SpanDescriptor SummarizeObjects(IList<object> xSeries, long reuseCount)
    {
        var result = new TextSummary();
        result.Upper = reuseCount;
        result.Primary = "";
        result.Secondary = "";

        // Empty input leaves Primary and Secondary as empty strings.
        if (xSeries.Count == 0)
        {
            return result;
        }
        result.Lower = xSeries.Count;
        // Seeding with the first item gives the min and max comparisons a real starting value.
        result.Primary = xSeries[0];
        result.Secondary = xSeries[0];

        var min = result.Primary.ToString();
        var max = result.Secondary.ToString();
        foreach (var value in xSeries)
        {
            var metric = value.ToString();

            var cmp = Comparer<string>.Default;
            if (cmp.Compare(metric, min) < 0) min = metric;
            if (cmp.Compare(metric, max) > 0) max = metric;

            // Count reuse cases of pattern
            if (result.Counts.ContainsKey(metric) == false)
            {
                result.Counts.Add(metric, 0L);
            }
            result.Counts[metric]++;

        }
        result.Primary = min;
        result.Secondary = max;
        // Offset holds the number of distinct texts, so "a", "b", "a" gives 2.
        result.Offset = result.Counts.Count;

        return result;
    }
}
