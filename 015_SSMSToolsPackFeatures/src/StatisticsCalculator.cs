/*
 * Summarises a list of numbers from a sorted copy: row and value counts, minimum, maximum, a tally
 * per distinct value, standard deviation and median. An empty list yields only the row count.
 */
using System.Collections.Generic;
using System;
using System.Linq;

public class StatisticsCalculator
{
	public ValueTriple ComputeNumeric(IList<double> data, long rows)
	{
		StatisticsReport ret = new StatisticsReport();
		StatisticsReport stats = ret;
		stats.First = rows;
		if (data.Count == 0)
		{
			return ret;
		}
		// Sorting puts the minimum and maximum at the two ends and lets the median be read by
		// index.
		var dataSorted = data.OrderBy(x => x).ToList<double>();
		int dataSize = dataSorted.Count;
		stats.Second = data.Count;
		((FrequencyTable<double>)stats).Primary = dataSorted[0];
		((FrequencyTable<double>)stats).Secondary = dataSorted[dataSize - 1];

		int i;
		double delta;
		double mean = 0;
		// Running mean and sum of squared deviations, updated one value at a time
		double mean2 = 0;
		int xPktCount = 0;
		double sdSum = 0;

		for (i = 0; i < dataSize; i++)
		{
			var val = dataSorted[i];
			stats.Primary += val;
			if (!((FrequencyTable<double>)stats).Counts.ContainsKey(val))
			{
				((FrequencyTable<double>)stats).Counts.Add(val, 0);
			}
			((FrequencyTable<double>)stats).Counts[val] = ((FrequencyTable<double>)stats).Counts[val] + 1;

			xPktCount++;
			delta = val - mean;
			mean += delta / xPktCount;
			mean2 = val - mean;
			sdSum += delta * mean2;
		}
		((ValueTriple)stats).Third = ((FrequencyTable<double>)stats).Counts.Count;
		// Dividing by the count gives the population deviation: for 2 and 4, sdSum ends at 2, so
		// the result is 1.
		stats.Third = Math.Sqrt(sdSum/xPktCount);

		// Get the median (50% value)
		int N = dataSorted.Count;
		bool xOdd = N % 2 > 0;
		// With N of 5, index 2 is taken; with N of 4, the values at indexes 1 and 2 are averaged.
		stats.Secondary = xOdd ? dataSorted[(N + 1) / 2 - 1] : (dataSorted[N / 2 - 1] + dataSorted[N / 2] ) / 2;
		return ret;
	}

	public StatisticsCalculator() { }
}
