/*
 * Scans a list once into a TemporalFormatter, keeping the smallest and largest items, a tally per
 * distinct value, and the item and distinct counts.
 */
using System.Collections.Generic;

public class SummaryBuilder<T>
{
    public SpanDescriptor Summarize(IList<T> coll,long maxDistinctCountPerActionBucket)
    {
        TemporalFormatter<T> result = new TemporalFormatter<T>();
        result.Upper = maxDistinctCountPerActionBucket;

        // An empty list returns a result with only Upper set.
        if (coll.Count == 0)
            return result;

        ((SpanDescriptor)result).Lower = coll.Count;
        result.Secondary = coll[0];
        result.Primary = coll[0];

        for (int i = 0; i < coll.Count; ++i)
        {
            T value = coll[i];

            // Comparer<T>.Default needs T to be comparable, and the strict comparison keeps the
            // earlier of equal items.
            if (Comparer<T>.Default.Compare(value, result.Primary) < 0)
                result.Primary = value;

            if (Comparer<T>.Default.Compare(value, result.Secondary) > 0)
                result.Secondary = value;

            if (!result.Counts.ContainsKey(value))
                result.Counts.Add(value, 0);

            result.Counts[value]++;
        }

        // For {3,1,3} this gives Primary 1, Secondary 3 and Counts {3:2,1:1}, so Offset is 2 and
        // Lower is 3.
        result.Offset = result.Counts.Count;

        return result;
    }
}
