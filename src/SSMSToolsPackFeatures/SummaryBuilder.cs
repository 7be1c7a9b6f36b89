using System.Collections.Generic;

public class SummaryBuilder<T>
{
    public SpanDescriptor Summarize(IList<T> coll,long maxDistinctCountPerActionBucket)
    {
        TemporalFormatter<T> p = new TemporalFormatter<T>();
        p.Upper = maxDistinctCountPerActionBucket;

        // An empty list returns the profiler with only Upper set: no extremes, counts or distinct
        // total.
        if (coll.Count == 0)
            return p;

        ((SpanDescriptor)p).Lower = coll.Count;
        // Seeding both extremes with the first element avoids a sentinel. Primary ends as the
        // smallest value and Secondary as the largest, by Comparer<T>.Default.
        p.Secondary = coll[0];
        p.Primary = coll[0];

        for (int i = 0; i < coll.Count; ++i)
        {
            T v = coll[i];

            if (Comparer<T>.Default.Compare(v, p.Primary) < 0)
                p.Primary = v;

            if (Comparer<T>.Default.Compare(v, p.Secondary) > 0)
                p.Secondary = v;

            if (!p.Counts.ContainsKey(v))
                p.Counts.Add(v, 0);

            p.Counts[v]++;
        }

        // Offset holds the number of distinct values, for example 3 for {a, a, b, c}.
        p.Offset = p.Counts.Count;

        return p;
    }
}
