/*
 * Summarizes strings: case-insensitive alphabetical first and last, a count per distinct string,
 * the shortest and longest length and word count with their 1-based positions, then averages and
 * medians of lengths and word counts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class WordAnalyzer
{
	public RangeSummary AnalyzeWords(IList<string> values, long totalCount)
	{
		TextDistribution result = new TextDistribution();
		result.Average = totalCount;
		result.First = "";
		result.Second = "";
		if (values.Count == 0)
		{
			return result;
		}
		result.Low = values.Count;

		result.First = values[0];
		result.Second = values[0];
		List<int> wordCounts = new List<int>();
		// Each pair is a 1-based position and a value; minimum trackers start at long.MaxValue and
		// maximum trackers at -1, so the first string replaces all four.
		result.j = new KeyValuePair<long, long>(-1L, long.MaxValue);
		result.l = new KeyValuePair<long, long>(-1L, long.MaxValue);
		result.k = new KeyValuePair<long, long>(-1L, -1L);
		result.i = new KeyValuePair<long, long>(-1L, -1L);

		for (int index = 0; index < values.Count; index++)
		{
			string text = values[index];
			if (string.Compare(text, result.First, true) < 0)
			{
				result.First = text;
			}
			if (string.Compare(text, result.Second, true) > 0)
			{
				result.Second = text;
			}
			if (!result.Entries.ContainsKey(text))
			{
				result.Entries.Add(text, 0L);
			}
			result.Entries[text] = result.Entries[text] + 1L;

			// Strict comparisons keep the earliest position on ties: lengths 3, 5, 5 leave k at
			// (2, 5).
			if ((long)text.Length < result.l.Value)
			{
				result.l = new KeyValuePair<long, long>((long)(index + 1), (long)text.Length);
			}
			if ((long)text.Length > result.k.Value)
			{
				result.k = new KeyValuePair<long, long>((long)(index + 1), (long)text.Length);
			}
			result.m += text.Length;

			// A null separator splits on whitespace, and dropping empty entries makes a blank
			// string count as zero words.
			string[] words = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if ((long)words.Length < result.j.Value)
			{
				result.j = new KeyValuePair<long, long>((long)(index + 1), (long)words.Length);
			}
			if ((long)words.Length > result.i.Value)
			{
				result.i = new KeyValuePair<long, long>((long)(index + 1), (long)words.Length);
			}
			wordCounts.Add(words.Length);
			result.o += words.Length;
		}

		double count = (double)values.Count;
		result.High = result.Entries.Count;
		// m and o held running totals and become per-string averages here.
		result.m = result.m / count;
		result.o = result.o / count;

		List<int> sortedLengths = values.Select(v => v.Length).OrderBy(x => x).ToList();
		int lengthCount = sortedLengths.Count;
		// Odd count takes the middle element; even count averages the two middle ones: lengths 2,
		// 4, 7, 9 give (4 + 7) / 2.0 = 5.5.
		result.n = (lengthCount % 2 > 0)
			? sortedLengths[(lengthCount + 1) / 2 - 1]
			: (sortedLengths[lengthCount / 2 - 1] + sortedLengths[lengthCount / 2]) / 2.0;

		List<int> sortedWordCounts = wordCounts.OrderBy(x => x).ToList();
		int wordCountCount = sortedWordCounts.Count;
		result.p = (wordCountCount % 2 > 0)
			? sortedWordCounts[(wordCountCount + 1) / 2 - 1]
			: (sortedWordCounts[wordCountCount / 2 - 1] + sortedWordCounts[wordCountCount / 2]) / 2.0;

		return result;
	}
}
