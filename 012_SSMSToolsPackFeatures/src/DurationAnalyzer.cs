/*
 * Summarizes a list of durations in one pass: it stores the passed total and the list size, keeps
 * the shortest value in First and the longest in Second, and counts each distinct duration in
 * Entries.
 */
using System;
using System.Collections.Generic;

public class DurationAnalyzer
{
	public RangeSummary AnalyzeDurations(IList<TimeSpan> values, long totalCount)
	{
		DurationSummary result = new DurationSummary();
		result.Average = totalCount;
		if (values.Count == 0)
		{
			return result;
		}
		result.Low = values.Count;
		// Both bounds start from the first item so the comparisons always have a real value; an
		// empty list returns earlier with only Average set.
		result.First = values[0];
		result.Second = values[0];
		for (int index = 0; index < values.Count; index++)
		{
			TimeSpan timeSpan = values[index];
			if (TimeSpan.Compare(timeSpan, result.First) < 0)
			{
				result.First = timeSpan;
			}
			if (TimeSpan.Compare(timeSpan, result.Second) > 0)
			{
				result.Second = timeSpan;
			}
			if (!result.Entries.ContainsKey(timeSpan))
			{
				result.Entries.Add(timeSpan, 0L);
			}
			result.Entries[timeSpan] = result.Entries[timeSpan] + 1L;
		}
		return result;
	}
}
