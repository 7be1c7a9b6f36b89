/*
 * Builds a frequency table from a sample of comparable values and returns it as a ValueTriple. The
 * result records the minimal length, the sample size, a running Primary and Secondary picked by
 * comparison, per-value counts and the number of distinct values. An empty sample returns after
 * only First is set.
 */
#pragma warning disable
using System;
using System.Collections.Generic;
using PostSharp.Aspects;

public class HistogramBuilder<w> where w : IComparable<w>
{
    /// <summary>
    /// Подобрать распределение значений непрерывных данных
    /// </summary>
    /// <param name="sample">Выборка значений непрерывных данных</param>
    /// <returns>Эмпирическое распределение</returns>
    public ValueTriple BuildHistogram(
        IList<w>
        sample,
        long minimalLength
    )
    {
        var result = new TemporalFormatter<w>
        {
            First = minimalLength
        };

        if (sample.Count == 0)
            return result;

        ((ValueTriple)result).Second = sample.Count;

        // Both extremes start from the same element, so later comparisons always have a value to
        // compare against.
        result.Primary = sample[ResourceTables.GetInt(0)];
        result.Secondary = sample[ResourceTables.GetInt(0)];
        int index;

        for (index = ResourceTables.GetInt(0); index < sample.Count; index += ResourceTables.GetInt(1))
        {
            var value = sample[index];

            if (Comparer<w>.Default.Compare(value, result.Primary) < ResourceTables.GetInt(0))
                result.Primary = value;

            if (Comparer<w>.Default.Compare(value, result.Secondary) > ResourceTables.GetInt(0))
                result.Secondary = value;

            // A key is added before it is incremented, so the indexer on the next line never hits
            // a missing key.
            if (!result.Counts.ContainsKey(value))
                result.Counts.Add(value, ResourceTables.GetInt(0));

            result.Counts[value] += ResourceTables.GetInt(1);
        }

        // This is the count of distinct keys, so the sample [5, 5, 7] gives Second = 3 and Third =
        // 2.
        result.Third = result.Counts.Count;

        return result;
    }
}
