/*
 * Summarizes a string column in one pass: case-insensitive lowest and highest values, a count per
 * value, the shortest and longest entries with their 1-based positions, and the mean length. A
 * sorted pass then gives the median length. Casts to RangeSummary and TallyMap<string> reach
 * like-named members that hold different values.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/* statistical approximation of the column */
public class TextAnalyzer {

    public RangeSummary Analyze(IList<string> column, long len) {

        RangeCache summary = new RangeCache();
        summary.Average = len;
        summary.First = "";
        ((TallyMap<string>)summary).Second = "";
        // An empty column returns only len and the two empty bounds.
        if (column.Count == 0) {
            return summary;
        }

        summary.Low = column.Count;
        summary.First = column[0];
        ((TallyMap<string>)summary).Second = column[0];
        // The shortest starts at long.MaxValue and the longest at -1, so the first entry replaces
        // both.
        summary.Entries = new KeyValuePair<long, long>(-1, long.MaxValue);
        summary.Second = new KeyValuePair<long, long>(-1, -1);
        int i;
        for (i = 0; i < column.Count; i++) {
            string value = column[i];
            if (String.Compare(value, summary.First, true) < 0) {
                summary.First = value;
            }
            if (String.Compare(value, ((TallyMap<string>)summary).Second, true) > 0) {
                ((TallyMap<string>)summary).Second = value;
            }
            if (!((TallyMap<string>)summary).Entries.ContainsKey(value)) {
                ((TallyMap<string>)summary).Entries.Add(value, 0);
            }
            ++((TallyMap<string>)summary).Entries[value];
            // Strict comparisons keep the earliest entry on ties.
            if (value.Length < summary.Entries.Value) {
                summary.Entries = new KeyValuePair<long, long>(i + 1, value.Length);
            }
            if (value.Length > summary.Second.Value) {
                summary.Second = new KeyValuePair<long, long>(i + 1, value.Length);
            }
            summary.High += value.Length;
        }
        summary.High /= (column.Count * 1.0);
        ((RangeSummary)summary).High = ((TallyMap<string>)summary).Entries.Count;

        IList<int> values = column.Select(s => s.Length).OrderBy(n => n).ToList();
        i = values.Count;
        bool odd = i % 2 > 0;
        // Lengths 2,3,5,7 give (3+5)/2.0 = 4; lengths 1,4,9 give index 1, so 4.
        summary.Offset = odd ? values[(i + 1) / 2 - 1] : (values[i / 2 - 1] + values[i / 2]) / 2.0;

        return summary;

    }
}
