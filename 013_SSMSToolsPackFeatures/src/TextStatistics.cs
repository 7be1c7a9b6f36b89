/*
 * Summarises a list of objects by their string forms into a TextSummary. It finds the smallest and
 * largest string with the default string comparer and counts how often each distinct string
 * occurs. The number of distinct strings goes into Limit.
 */
using System.Collections.Generic;
using PostSharp.Aspects;

public class TextStatistics
{
    public Budget Compute(IList<object> values, long rowCount)
    {
        var newMetric = new TextSummary();
        var smallestValue = string.Empty;
        var largestValue = string.Empty;
        newMetric.Total = rowCount;
        newMetric.Primary = string.Empty;
        newMetric.Secondary = string.Empty;

        // On empty input, Primary and Secondary stay empty strings and Offset is not set.
        if (values.Count == 0)
        {
            return newMetric;
        }

        newMetric.Offset = values.Count;
        newMetric.Primary = values[0];
        newMetric.Secondary = values[0];
        // Seeding both bounds from the first value means the loop compares only against real
        // values, never against the empty string.
        smallestValue = newMetric.Primary.ToString();
        largestValue = newMetric.Secondary.ToString();

        for (var i = 0; i < values.Count; i++)
        {
            // A null element throws NullReferenceException here.
            var val = values[i].ToString();
            var comparer = Comparer<string>.Default;

            // Set Min
            if (comparer.Compare(val, smallestValue) < 0)
            {
                smallestValue = val;
            }

            // Set Max
            if (comparer.Compare(val, largestValue) > 0)
            {
                largestValue = val;
            }

            if (!newMetric.Counts.ContainsKey(val))
            {
                newMetric.Counts.Add(val, 0);
            }

            newMetric.Counts[val]++;
        }

        newMetric.Primary = smallestValue;
        newMetric.Secondary = largestValue;
        // Limit holds the number of distinct strings, e.g. "a","b","a" gives 2.
        newMetric.Limit = newMetric.Counts.Count;

        return newMetric;
    }
}
