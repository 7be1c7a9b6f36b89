/*
 * Summarizes a list of strings in one pass: case-insensitive alphabetical first and last,
 * per-string occurrence counts, and the shortest and longest length and whitespace token count
 * with their 1-based positions, followed by the mean and median of both length and token count.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class WordAnalyzer
{
    public SpanDescriptor AnalyzeWords(IList<string> words, long count)
    {
        var settings = new LayoutSettings();
        settings.Upper = count;
        settings.Primary = "";
        settings.Secondary = "";

        // An empty list returns with only Upper and the empty Primary and Secondary set, which
        // keeps the divisions and median indexing below from running on zero items.
        if (words.Count == 0)
            return settings;

        settings.Lower = words.Count;

        var wordCounts = new List<int>();
        settings.Primary = words[0];
        settings.Secondary = words[0];
        // Minimum trackers start at long.MaxValue and maximum trackers at -1, so the first word
        // always replaces all four.
        settings.ExtraRange = new KeyValuePair<long, long>(-1L, long.MaxValue);
        settings.HighRange = new KeyValuePair<long, long>(-1L, -1L);
        settings.MidRange = new KeyValuePair<long, long>(-1L, long.MaxValue);
        settings.LowRange = new KeyValuePair<long, long>(-1L, -1L);

        for (int i = 0; i < words.Count; i++)
        {
            string word = words[i];

            if (string.Compare(word, settings.Primary, true) < 0)
                settings.Primary = word;
            if (string.Compare(word, settings.Secondary, true) > 0)
                settings.Secondary = word;

            if (!settings.Counts.ContainsKey(word))
                settings.Counts.Add(word, 0L);
            settings.Counts[word] = settings.Counts[word] + 1;

            // Strict comparisons keep the earliest word on ties, and the stored key i + 1 is a
            // 1-based position.
            if (word.Length < settings.ExtraRange.Value)
                settings.ExtraRange = new KeyValuePair<long, long>(i + 1, word.Length);
            if (word.Length > settings.HighRange.Value)
                settings.HighRange = new KeyValuePair<long, long>(i + 1, word.Length);
            settings.Width += word.Length;

            // A null separator array splits on whitespace, so "a  b" gives 2 parts and an
            // all-space string gives 0.
            string[] parts = word.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < settings.MidRange.Value)
                settings.MidRange = new KeyValuePair<long, long>(i + 1, parts.Length);
            if (parts.Length > settings.LowRange.Value)
                settings.LowRange = new KeyValuePair<long, long>(i + 1, parts.Length);
            wordCounts.Add(parts.Length);
            settings.Scale += parts.Length;
        }

        double divisor = words.Count * 1.0;
        settings.Offset = settings.Counts.Count;
        settings.Width = settings.Width / divisor;
        settings.Scale = settings.Scale / divisor;

        var sorted = words.Select(w => w.Length).OrderBy(x => x).ToList();
        int n = sorted.Count;
        // Median of sorted lengths: 3,5,8 takes index 1, giving 5, while 3,5,8,10 averages indices
        // 1 and 2, giving 6.5.
        settings.Height = n % 2 != 0
            ? sorted[(n + 1) / 2 - 1]
            : (sorted[n / 2 - 1] + sorted[n / 2]) / 2.0;

        sorted = wordCounts.OrderBy(x => x).ToList();
        n = sorted.Count;
        settings.Offset2 = n % 2 != 0
            ? sorted[(n + 1) / 2 - 1]
            : (sorted[n / 2 - 1] + sorted[n / 2]) / 2.0;

        return settings;
    }
}
