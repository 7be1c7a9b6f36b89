/*
 * Totals the numeric values stored under one key across the entries of every page store. It
 * returns a list holding one report item when that total passes a threshold, and an empty list
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal sealed class AmountReportBuilder : IGroupSource
{

    #region Base Data Handler Implementations

    public IList<ReportItem> BuildAmountItems(IList<PageStore> pages)
    {
        double total = pages.SelectMany(s => s.GetPages()).Where(s => s.Key == StringTable.GetString(17435)).Select(s => Convert.ToDouble(s.Value)).Sum();
        List<ReportItem> result = new List<ReportItem>();
        // The comparison is strict, so a total equal to the threshold gives an empty list.
        if (total > ResourceTables.GetDouble(9))
        {
            ReportItem item = new ReportItem();
            item.SetAmount(ResourceTables.GetDouble(7));
            // The name shows the total times a resource factor, then a line break and more text.
            item.SetName(string.Concat(
                StringTable.GetString(19223),
                (total * ResourceTables.GetDouble(8)).ToString(StringTable.GetString(19301)),
                StringTable.GetString(19299),
                Environment.NewLine,
                StringTable.GetString(19290)));
            item.SetLabel(StringTable.GetString(19432));
            result.Add(item);
        }
        return result;
    }
    #endregion
    public AmountReportBuilder()
    {
    }

}
