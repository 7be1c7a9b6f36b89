/*
 * Builds a statistics report for a list of strings in one pass: case-insensitive smallest and
 * largest entries, occurrence counts per entry, the shortest and longest entry by length and by
 * whitespace-separated word count, and totals that become averages after the loop. A
 * first-quartile value for lengths and for word counts is then taken from sorted copies.
 */
using PostSharp.Patterns.Model;
using System;
using System.Collections.Generic;
using System.Linq;

public class TextAnalyzer
{

	public ValueTriple Analyze(IList<string> values, long backupSize)
	{
		var result = new StatisticsReport2();
		result.First = backupSize;
		result.Primary = "";
		result.Secondary = "";
		// An empty list returns here, which also stops the values[0] reads and the divisions below
		// from failing.
		if (values.Count == 0) return result;
		result.Second = values.Count;

		var spacesPerLine = new List<int>();

		// Each range pairs a 1-based position with a length or word count; the first entry always
		// replaces the -1 and long.MaxValue starts, and strict comparisons keep the earliest entry
		// on ties.
		result.TertiaryRange = new KeyValuePair<long, long>(-1, -1);
		result.LatestRange = new KeyValuePair<long, long>(-1, long.MaxValue);
		result.PrimaryRange = new KeyValuePair<long, long>(-1, -1);
		result.SecondaryRange = new KeyValuePair<long, long>(-1, long.MaxValue);
		result.Primary = values[0];
		result.Secondary = values[0];

		for (int i = 0; i < values.Count; i++)
		{
			string thisEntry = values[i];

			// collect min and max
			if (String.Compare(thisEntry, result.Primary, true) < 0)
				result.Primary = thisEntry;
			if (String.Compare(thisEntry, result.Secondary, true) > 0)
				result.Secondary = thisEntry;

			if ((result.Counts.ContainsKey(thisEntry) == false))
				result.Counts.Add(thisEntry, 0);
			result.Counts[thisEntry]++;

			// collect shortest and longest word
			if (thisEntry.Length < result.LatestRange.Value)
				result.LatestRange = new KeyValuePair<long, long>(i + 1, thisEntry.Length);
			if (thisEntry.Length > result.TertiaryRange.Value)
				result.TertiaryRange = new KeyValuePair<long, long>(i + 1, thisEntry.Length);
			result.Average += thisEntry.Length;

			// collect space counts
			string[] parts = thisEntry.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			// Splitting with null separators breaks on any whitespace and drops empty pieces, so
			// "a  b" counts 2 and a blank entry counts 0.
			if (parts.Length < result.SecondaryRange.Value)
				result.SecondaryRange = new KeyValuePair<long, long>(i + 1, parts.Length);
			if (parts.Length > result.PrimaryRange.Value)
				result.PrimaryRange = new KeyValuePair<long, long>(i + 1, parts.Length);

			spacesPerLine.Add(parts.Length);
			result.Minimum += parts.Length;
		}

		var everything = values.Count * 1.0; // get the average across everything
		result.Minimum = result.Minimum / everything;
		result.Third = result.Counts.Count;
		result.Average = result.Average / everything;

		var parts2 = values.Select(a => a.Length).OrderBy(a => a).ToList();
		var LenParts = parts2.Count;
		bool NoRemainder = LenParts % 4 != 0;
		// With 5 sorted lengths the index is (6/4)-1 = 0; with 8 lengths it averages indices 1 and
		// 2.
		result.Deviation = NoRemainder ? parts2[Math.Max(((LenParts + 1) / 4) - 1, 0)] : (parts2[(LenParts / 4) - 1] + parts2[LenParts / 4]) / 2.0;

		var spacesPerLineSorted = spacesPerLine.OrderBy(a => a).ToList();
		LenParts = spacesPerLineSorted.Count;
		NoRemainder = LenParts % 4 != 0;
		result.Maximum = NoRemainder ? spacesPerLineSorted[Math.Max(((LenParts + 1) / 4) - 1, 0)] : (spacesPerLineSorted[(LenParts / 4) - 1] + spacesPerLineSorted[LenParts / 4]) / 2.0;

		return result;
	}

}
