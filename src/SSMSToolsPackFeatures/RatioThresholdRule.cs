using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Query Analysis Item Class
/// </summary>
internal sealed class RatioThresholdRule : Resolver
{
    /// <summary>
    /// Performs Given test to determine if Query Analysis Item is Found
    /// </summary>
    /// <param name="myQaiContext">RecordState class</param>
    /// <returns>List of Query Analysis Itens found</returns>
    public IList<ProductItem> Resolve(RecordState myQaiContext)
    {
        List<ProductItem> results = new List<ProductItem>();
        if (!myQaiContext.GetMetadata().ContainsKey("NonParallelReason"))
        {
            return results;
        }

        // Only plans already marked "Parallel" are examined; any other value, including case
        // variants, yields no finding.
        if (myQaiContext.GetMetadata()["NonParallelReason"] != "Parallel")
        {
            return results;
        }

        // All three values must be present, otherwise the ratio cannot be formed and nothing is
        // reported.
        if (!myQaiContext.GetMetadata().ContainsKey(StringTable.fh(16293))
            || !myQaiContext.GetMetadata().ContainsKey(StringTable.fh(16306))
            || !myQaiContext.GetMetadata().ContainsKey(StringTable.fh(16317)))
        {
            return results;
        }

        // Parsing uses the invariant culture, so a point is the decimal separator regardless of the
        // user's locale and a malformed value throws.
        double numerator = Convert.ToDouble(myQaiContext.GetMetadata()[StringTable.fh(16293)], CultureInfo.InvariantCulture);
        double firstFactor = Convert.ToDouble(myQaiContext.GetMetadata()[StringTable.fh(16306)], CultureInfo.InvariantCulture);
        double secondFactor = Convert.ToDouble(myQaiContext.GetMetadata()[StringTable.fh(16317)], CultureInfo.InvariantCulture);
        // A zero product gives infinity or NaN; infinity exceeds the upper bound, while NaN fails
        // both comparisons and reports nothing.
        double ratio = numerator / (firstFactor * secondFactor);

        // The finding is raised when the ratio falls outside the band between the two bounds,
        // either too high or too low.
        if (ratio > IntConstants.fo(2) || ratio < IntConstants.fo(12))
        {
            var item = new ProductItem();
            item.SetPrice(IntConstants.fo(15));
            item.SetName(StringTable.fh(16338));
            item.SetCode("Parallel queries execute much more efficiently on multiprocessor machines - particularly on high-load systems." + Environment.NewLine + "If you curently have a high load OLTP system, change the MAXDOP setting on your database to 0(allow as much parallelism as possible), or a number greater than 1(usually indicates number of cores, pre-HyperThreading).  If you have a low load OLTP system, leave the MAXDOP setting on your database to 1 (no parallelism) to make the best use of system resources.");
            results.Add(item);
        }

        return results;
    }
}
