using System;
using System.Collections.Generic;
using System.Linq;

public class TextAnalyzer
{
    public Interval ComputeStatistics(IList<string> items, long items_alloc)
    {
        var results = new StatsReport();
        results.Minimum = items_alloc;
        results.Min = "";
        results.Max = "";

        // Nothing to gather if no items are given
        if (items.Count == 0)
        {
            return results;
        }

        results.Maximum = items.Count;

        results.Min = items[0];
        results.Max = items[0];
        results.FirstCounter = new KeyValuePair<long, long>(-1L, -1L);
        // The smallest-count pairs start at long.MaxValue and the largest at -1, so the first item
        // always sets all four. Keys hold 1-based positions.
        results.SecondCounter = new KeyValuePair<long, long>(-1L, long.MaxValue);
        results.ThirdCounter = new KeyValuePair<long, long>(-1L, -1L);
        results.FourthCounter = new KeyValuePair<long, long>(-1L, long.MaxValue);
        var word_counts = new List<int>();

        for (int i = 0; i < items.Count; ++i)
        {
            string item = items[i];

            // if this item is smaller then whats at min, then set
            if (string.Compare(item, results.Min, true) < 0)
            {
                results.Min = item;
            }

            // if this item is larger then whats at max, then set
            if (string.Compare(item, results.Max, true) > 0)
            {
                results.Max = item;
            }

            // unique strings and the number of items for each one
            if (!results.CodeCounts.ContainsKey(item))
            {
                results.CodeCounts.Add(item, 0L);
            }

            results.CodeCounts[item]++;

            // Store the min word length and the first index it was found at
            if (item.Length < results.FourthCounter.Value)
            {
                results.FourthCounter = new KeyValuePair<long, long>(i + 1, item.Length);
            }

            // Store the largest word length and the first index it was found at
            if (item.Length > results.ThirdCounter.Value)
            {
                results.ThirdCounter = new KeyValuePair<long, long>(i + 1, item.Length);
            }

            results.Weight += item.Length;

            // Word Details
            string[] item_words = item.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);

            if (item_words.Length < results.SecondCounter.Value)
            {
                results.SecondCounter = new KeyValuePair<long, long>(i + 1, item_words.Length);
            }

            if (item_words.Length > results.FirstCounter.Value)
            {
                results.FirstCounter = new KeyValuePair<long, long>(i + 1, item_words.Length);
            }

            word_counts.Add(item_words.Length);
            results.Scale += item_words.Length;
        }

        // Items is non-empty here, so the divisor is never zero.
        var divide_by = items.Count * 1.0;

        results.Weight = results.Weight / divide_by;
        results.Scale = results.Scale / divide_by;
        results.Step = results.CodeCounts.Count;

        IList<int> mylist = (from i in items select i.Length).OrderBy(s => s).ToList();
        int count = mylist.Count;
        bool has_remainder = count % 4 > 0;

        // Lower quartile of sorted lengths: with a remainder it takes index (count+1)/4-1, so 5
        // items give index 0; with none it averages two neighbours, so 8 items average indices 1
        // and 2. Math.Max keeps 1 to 2 items at index 0.
        results.Bias = has_remainder
            ? mylist[Math.Max(0, (count + 1) / 4 - 1)]
            : (mylist[count / 4 - 1] + mylist[count / 4]) / 2.0;

        mylist = word_counts.OrderBy(i => i).ToList();
        count = mylist.Count;
        has_remainder = count % 4 > 0;
        results.Offset = has_remainder
            ? mylist[Math.Max(0, (count + 1) / 4 - 1)]
            : (mylist[count / 4 - 1] + mylist[count / 4]) / 2.0;

        return results;
    }
}
