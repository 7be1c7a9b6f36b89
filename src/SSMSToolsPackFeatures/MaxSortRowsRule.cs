using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Query Analysis Item Class
/// </summary>
internal sealed class MaxSortRowsRule : Resolver
{
    /// <summary>
    /// Performs Given test to determine if Query Analysis Item is Found
    /// </summary>
    /// <param name="myQaiContext">RecordState class</param>
    /// <returns>List of Query Analysis Itens found</returns>
    public IList<ProductItem> Resolve(RecordState myQaiContext)
    {
        List<ProductItem> results = new List<ProductItem>();
        if (!myQaiContext.GetMetadata().ContainsKey(StringTable.fh(15552)))
        {
            return results;
        }

        if (myQaiContext.GetMetadata()[StringTable.fh(15552)] != StringTable.fh(15565))
        {
            return results;
        }

        // Default used when neither row count is present, so the rule can still fire on the stored
        // fallback.
        double manySortsRowsIn = IntConstants.fo(3);
        // The total across all sorts takes precedence over the single "RowsIn" count when both
        // exist.
        if (myQaiContext.GetMetadata().ContainsKey("TotalSortRowsIn"))
        {
            // Invariant-culture parsing, as the plan writes its numbers; a value that does not
            // parse throws instead of skipping the rule.
            manySortsRowsIn = Convert.ToDouble(myQaiContext.GetMetadata()["TotalSortRowsIn"], CultureInfo.InvariantCulture);
        }
        else 
        {
            if (myQaiContext.GetMetadata().ContainsKey("RowsIn"))
            {
                manySortsRowsIn = Convert.ToDouble(myQaiContext.GetMetadata()["RowsIn"], CultureInfo.InvariantCulture);
            }
        }

        // The limit comes from user settings and is read again for the message so the text matches
        // the threshold compared.
        if (manySortsRowsIn > SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.Default().MaxRowsForSort)
        {
            var item = new ProductItem();
            item.SetPrice(IntConstants.fo(16));
            item.SetName("The query is doing some sorting over more then " + SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.Default().MaxRowsForSort.ToString() + " rows.");
            item.SetCode("For PowerUsers - considering creating an index to match the order by/group by .");
            results.Add(item);
        }

        return results;
    }
}
