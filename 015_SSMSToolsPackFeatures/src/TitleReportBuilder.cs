/*
 * Reads the first entry under one key across all page stores. It returns one fixed report item
 * when that value equals an expected string, and an empty list otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

internal sealed class TitleReportBuilder : IGroupSource
{

    #region Base Data Handler Implementations

    public IList<ReportItem> BuildTitleItems(IList<PageStore> pages)
    {
        // FirstOrDefault takes the earliest match in store order and ignores later entries with
        // the same key. No match gives null, which the null check then turns into an empty result.
        string title = pages.SelectMany(s => s.GetPages()).Where(s => s.Key == StringTable.GetString(17626)).Select(s => s.Value).FirstOrDefault();
        List<ReportItem> result = new List<ReportItem>();
        if (title != null && title == StringTable.GetString(17422))
        {
            ReportItem item = new ReportItem();
            item.SetAmount(ResourceTables.GetDouble(1));
            item.SetName(StringTable.GetString(17521));
            item.SetLabel(StringTable.GetString(17575));
            result.Add(item);
        }
        return result;
    }
    #endregion
    public TitleReportBuilder()
    {
    }

}
