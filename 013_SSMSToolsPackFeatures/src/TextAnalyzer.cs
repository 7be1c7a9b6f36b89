/*
 * Builds summary statistics for a list of strings in one pass: case-insensitive lowest and highest
 * string, per-string occurrence counts and distinct total, shortest and longest string and fewest
 * and most whitespace-separated words with 1-based positions, plus summed lengths and word counts
 * turned into per-string averages. Lengths and word counts are then sorted to pick a
 * lower-quartile value of each.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class TextAnalyzer
{
    public Budget Analyze(IList<string> corpus, long id)
    {
        var ret = new GeometryState();
        ret.Total = id;
        ret.Primary = "";
        ret.Secondary = "";
        // Returning here keeps the later divisions by corpus.Count and the quartile indexing from
        // running on zero items.
        if (corpus.Count == 0)
        {
            return ret;
        }
        ret.Offset = corpus.Count;

        ret.Primary = corpus[0];
        ret.Secondary = corpus[0];
        // Pairs are (1-based position, value); the sentinels guarantee the first string replaces
        // each one, and strict comparisons keep the earliest position on ties.
        ret.Extent = new KeyValuePair<long, long>(-1L, long.MaxValue);
        ret.CenterPoint = new KeyValuePair<long, long>(-1L, -1L);
        ret.EndPoint = new KeyValuePair<long, long>(-1L, long.MaxValue);
        ret.StartPoint = new KeyValuePair<long, long>(-1L, -1L);
        var lettersPerWord = new List<int>();

        for (var index = 0; index < corpus.Count; index++)
        {
            var file = corpus[index];
            if (string.Compare(file, ret.Primary, true) < 0)
            {
                ret.Primary = file;
            }
            if (string.Compare(file, ret.Secondary, true) > 0)
            {
                ret.Secondary = file;
            }

            if(!ret.Counts.ContainsKey(file))
            {
                ret.Counts.Add(file, 0);
            }
            ret.Counts[file] += 1;

            if (file.Length < ret.Extent.Value)
            {
                ret.Extent = new KeyValuePair<long, long>(1 + index, file.Length);
            }

            if (file.Length > ret.CenterPoint.Value)
            {
                ret.CenterPoint = new KeyValuePair<long, long>(1 + index, file.Length);
            }
            ret.Scale += file.Length;

            // Word Count analysis by splitting string around whitespace, and finding the extremes
            var chunks = file.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);

            if (chunks.Length < ret.EndPoint.Value)
            {
                ret.EndPoint = new KeyValuePair<long, long>(1 + index, chunks.Length);
            }
            if (chunks.Length > ret.StartPoint.Value)
            {
                ret.StartPoint = new KeyValuePair<long, long>(1 + index, chunks.Length);
            }
            lettersPerWord.Add(chunks.Length);
            ret.Opacity += chunks.Length;
        }

        ret.Limit = ret.Counts.Count;

        ret.Scale /= corpus.Count;
        ret.Opacity /= corpus.Count;

        var sortedTerms = from u in corpus select u.Length;
        sortedTerms = sortedTerms.OrderBy(tt => tt);

        var s = sortedTerms.ToList();
        var mm = s.Count;
        // Example: 5 lengths gives 5 % 4 = 1, index max(6/4 - 1, 0) = 0; 8 lengths averages s[1]
        // and s[2].
        ret.Rotation = (mm % 4) > 0 ? s[Math.Max(((mm + 1) / 4) - 1, 0)] : (s[(mm / 4) - 1] + s[mm / 4]) / 2.0;

        // Despite its name, lettersPerWord holds each string's word count in corpus order.
        var sortedWords = from u in lettersPerWord select u;
        sortedWords = sortedWords.OrderBy(ww => ww);

        var sLetters = sortedWords.ToList();
        var mmLetters = sLetters.Count;
        ret.Tolerance = (mmLetters % 4) > 0 ? sLetters[Math.Max(((mmLetters + 1) / 4) - 1, 0)] : (sLetters[(mmLetters / 4) - 1] + sLetters[mmLetters / 4]) / 2.0;
        return ret;
    }
}
