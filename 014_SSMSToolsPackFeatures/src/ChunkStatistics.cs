/*
 * Summarizes a list of byte arrays into a RangeSummary. Each visited chunk becomes a text key (a
 * prefix plus its hex bytes), which updates the smallest and largest keys and a per-key count.
 * Each length updates the Upper and Lower position/length pairs and a running total. After the
 * loop, Scale becomes an average-style value, Step the number of distinct keys, and Offset is
 * taken from the sorted lengths.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Проверяет бинарные данные
/// </summary>
public class ChunkStatistics
{
	/// <summary>
	/// An empty list returns early with only Minimum and the empty Smallest and Largest set.
	/// </summary>
	public Interval Analyze(IList<byte[]> chunks, long start)
	{
		RangeSummary summary = new RangeSummary();
		summary.Minimum = start;
		summary.Smallest = "";
		summary.Largest = "";
		if (chunks.Count == 0)
		{
			return summary;
		}
		summary.Maximum = chunks.Count;

		// The first key seeds both bounds, so the loop compares against a real key, never the
		// empty string.
		string first = ResourceStringLoader.GetString(54098) + BitConverter.ToString(chunks[ResourceLookup.GetIntAt(0)]).Replace(ResourceStringLoader.GetString(54111), "");
		summary.Smallest = first;
		summary.Largest = first;
		summary.Upper = new KeyValuePair<long, long>(-1L, ResourceLookup.GetLongAt(0));
		summary.Lower = new KeyValuePair<long, long>(-1L, -1L);

		for (int index = ResourceLookup.GetIntAt(0); index < chunks.Count; index += ResourceLookup.GetIntAt(1))
		{
			byte[] chunk = chunks[index];
			string key = ResourceStringLoader.GetString(54098) + BitConverter.ToString(chunk).Replace(ResourceStringLoader.GetString(54111), "");
			// The third string.Compare argument is ignoreCase, taken from a lookup value.
			if (string.Compare(key, summary.Smallest, ResourceLookup.GetIntAt(1) != 0) < ResourceLookup.GetIntAt(0))
			{
				summary.Smallest = key;
			}
			if (string.Compare(key, summary.Largest, ResourceLookup.GetIntAt(1) != 0) > ResourceLookup.GetIntAt(0))
			{
				summary.Largest = key;
			}
			// Adding the key first keeps the indexer below from throwing KeyNotFoundException.
			if (!summary.Occurrences.ContainsKey(key))
			{
				summary.Occurrences.Add(key, (long)ResourceLookup.GetIntAt(0));
			}
			summary.Occurrences[key] += ResourceLookup.GetIntAt(1);
			if (chunk.Length < summary.Upper.Value)
			{
				summary.Upper = new KeyValuePair<long, long>(index + ResourceLookup.GetIntAt(1), chunk.Length);
			}
			if (chunk.Length > summary.Lower.Value)
			{
				summary.Lower = new KeyValuePair<long, long>(index + ResourceLookup.GetIntAt(1), chunk.Length);
			}
			summary.Scale += chunk.Length;
		}
		// The divisor cannot be zero from the count, because empty input already returned.
		summary.Scale = summary.Scale / (chunks.Count * ResourceLookup.GetDoubleAt(7));
		summary.Step = summary.Occurrences.Count;

		// This sorts every chunk's length, whatever step the loop used.
		List<int> lengths = chunks.Select(chunk => chunk.Length).OrderBy(length => length).ToList();
		int count = lengths.Count;
		bool odd = count % ResourceLookup.GetIntAt(4) != 0;
		summary.Offset = odd
			? lengths[(count + ResourceLookup.GetIntAt(1)) / ResourceLookup.GetIntAt(4) - ResourceLookup.GetIntAt(1)]
			: (lengths[count / ResourceLookup.GetIntAt(4) - ResourceLookup.GetIntAt(1)] + lengths[count / ResourceLookup.GetIntAt(4)]) / ResourceLookup.GetDoubleAt(18);
		return summary;
	}
}
