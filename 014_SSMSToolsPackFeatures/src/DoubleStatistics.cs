/*
 * Sorts a copy of the doubles, then one pass sums them, counts each distinct value and keeps a
 * running mean and squared-deviation total, from which the ends, median and population deviation
 * follow.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class DoubleStatistics
{
	public Interval ComputeStatistics(IList<double> values, long totalRows)
	{
		var o = new MetricSummary();
		o.Minimum = totalRows;

		if (values.Count == 0)
			return o;

		var sortedValues = values.OrderBy(x => x).ToList();
		o.Maximum = values.Count;

		// First pass to calculat mean and distinct values
		var n = 0;
		var mean = 0.0;
		var m2 = 0.0;

		for (var i = 0; i < values.Count; i++)
		{
			var x = sortedValues[i];

			o.First += x;

			if (!o.DistinctValues.ContainsKey(x))
				o.DistinctValues.Add(x, 0);
			o.DistinctValues[x]++;

			n += 1;
			var delta = x - mean;
			mean += delta / n;
			// Welford update: for 1 and 3, m2 ends at 2, so Third becomes sqrt(2/2) = 1.
			m2 += delta * (x - mean);
		}

		o.Step = o.DistinctValues.Count;

		// Second pass to median value
		var cnt = sortedValues.Count;
		var isEven = cnt % 2 == 0;

		o.MinValue = sortedValues[0];
		o.MaxValue = sortedValues[sortedValues.Count - 1];

		// Four values average indices 1 and 2; five values take index 2.
		o.Second = isEven ? (sortedValues[cnt/2 - 1] + sortedValues[cnt/2])/2 : sortedValues[(cnt+1)/2 - 1];

		o.Third = Math.Sqrt(m2 / n);
		return o;
	}

}
