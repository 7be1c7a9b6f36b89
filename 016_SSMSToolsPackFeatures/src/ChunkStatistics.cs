/*
 * Builds summary statistics over a list of byte chunks and returns them in one RangeReport. Each
 * chunk is rendered as a "0x" hex string, and that string is used to track the smallest and
 * largest value and a per-value tally. The same pass records the shortest and longest chunk and
 * totals the bytes. A final step derives a quartile-style size from the sorted chunk lengths.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class ChunkStatistics {
    public SpanDescriptor Summarize(IList<byte[]> buffer, long position) {
        var hash = "";
        var state = new RangeReport();
        // An empty list returns the report with no fields set, so the indexing below always has at
        // least one chunk.
        if (buffer.Count == 0)
            return state;

        state.Upper = position;
        state.Lower = buffer.Count;

        hash = "0x" + BitConverter.ToString(buffer[0]).Replace("-", "");
        ((FrequencyTracker<string>)state).Primary = hash;
        ((FrequencyTracker<string>)state).Secondary = hash;
        // Pairs hold a 1-based chunk index and its length. The MaxValue seed lets the first chunk
        // always replace it.
        state.Secondary = new KeyValuePair<long, long>(-1L, -1L);
        state.Counts = new KeyValuePair<long, long>(-1L, long.MaxValue);

        for (var i = 0; i < buffer.Count; i++) {
            hash = "0x" + BitConverter.ToString(buffer[i]).Replace("-", "");
            if (string.Compare(hash, ((FrequencyTracker<string>)state).Primary, true) < 0)
                ((FrequencyTracker<string>)state).Primary = hash;

            if (string.Compare(hash, ((FrequencyTracker<string>)state).Secondary, true) > 0)
                ((FrequencyTracker<string>)state).Secondary = hash;

            if (!((FrequencyTracker<string>)state).Counts.ContainsKey(hash))
                ((FrequencyTracker<string>)state).Counts.Add(hash, 0);

            ((FrequencyTracker<string>)state).Counts[hash]++;

            if (buffer[i].Length < state.Counts.Value)
                state.Counts = new KeyValuePair<long, long>(i + 1, buffer[i].Length);

            if (buffer[i].Length > state.Secondary.Value)
                state.Secondary = new KeyValuePair<long, long>(i + 1, buffer[i].Length);

            state.Offset += buffer[i].Length;
        }

        // Sum of bytes divided by eight times the chunk count, e.g. 2 chunks totalling 32 bytes
        // gives 2.
        state.Offset = state.Offset / (buffer.Count * 8);
        ((SpanDescriptor)state).Offset = ((FrequencyTracker<string>)state).Counts.Count;

        var bufferByteSizes = buffer.Select(a => a.Length).OrderBy(a => a).ToList();
        var c = bufferByteSizes.Count;
        var even = c % 4 <= 0;
        // With 8 sorted sizes 1..8 this averages indices 1 and 2 to get 2.5. With 5 sizes it takes
        // index 0, and Math.Max keeps a single chunk at index 0.
        state.Tolerance = !even ? bufferByteSizes[Math.Max(0, (c + 1) / 4 - 1)] : (bufferByteSizes[c / 4 - 1] + bufferByteSizes[c / 4]) / 2.0;

        return state;
    }
}
