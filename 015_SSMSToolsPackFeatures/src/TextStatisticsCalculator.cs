/*
 * Summarises a list of values as text. Each item's ToString result feeds a running minimum and
 * maximum and a tally of occurrences, and the number of distinct strings goes into Third.
 */
using System;
using System.Collections.Generic;

public class TextStatisticsCalculator
{
	public ValueTriple ComputeText(IList<object> data, long rows)
	{
		TextSummary ret = new TextSummary();
		TextSummary stats = ret;
		stats.Primary = "";
		stats.Secondary = "";
		stats.First = rows;
		if (data.Count == 0)
		{
			return ret;
		}
		stats.Second = data.Count;
		string sMin = data[0].ToString();
		string sMax = data[0].ToString();
		// Ordering follows the default string comparer. Starting from the first item means a
		// single item is both the minimum and the maximum.
		Comparer<string> comparer = Comparer<string>.Default;
		for (int i = 0; i < data.Count; i++)
		{
			String str = data[i].ToString();
			if (comparer.Compare(str, sMin) < 0)
			{
				sMin = str;
			}
			if (comparer.Compare(str, sMax) > 0)
			{
				sMax = str;
			}
			if (!stats.Counts.ContainsKey(str))
			{
				stats.Counts.Add(str, 0);
			}
			stats.Counts[str] = stats.Counts[str] + 1;
		}

		stats.Primary = sMin;
		stats.Secondary = sMax;
		stats.Third = stats.Counts.Count;
		return stats;
	}

	public TextStatisticsCalculator()
	{
	}
}
