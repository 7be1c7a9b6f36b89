/*
 * Turns one stored page entry into at most one report item, whose name is built piece by piece
 * from string-table fragments. The entry's text is split first by the list separator and then by a
 * resource-table character. Each piece's flag decides which fragments are appended.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Resources;

internal sealed class ListValueParser : AnalysisRule {
    public System.Collections.Generic.IList<ReportItem> ParseValues(PageStore store) {
        System.Collections.Generic.List<ReportItem> result = new System.Collections.Generic.List<ReportItem>();
        // Without the looked-up page key, an empty list comes back and no item is built.
        if (!store.GetPages().ContainsKey(StringTable.fh(22559))) return result;
        var filter = store.GetPages()[StringTable.fh(22559)].Replace(StringTable.fh(22539), "");
        string filterObject = "";
        // The separator follows the current culture, so the same stored text may split differently
        // under another culture; empty entries are dropped.
        foreach (var filterPart in filter.Split(new [] {System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator}, System.StringSplitOptions.RemoveEmptyEntries))
        {
            string[] filterPiece = filterPart.Split((char)ResourceTables.GetInt(354));
            // Convert.ToBoolean throws FormatException when this piece is not "True" or "False"
            // text.
            bool removeInstead = System.Convert.ToBoolean(filterPiece[ResourceTables.GetInt(1)]);
            // The fragment is skipped only when the piece matches the special name and its flag is
            // set.
            if (((filterPiece[ResourceTables.GetInt(0)] == StringTable.fh(22645)) & removeInstead) == false) filterObject += StringTable.fh(22630);
            if (filterPiece[ResourceTables.GetInt(0)] != StringTable.fh(22645))
            {
                if (removeInstead == false) filterObject += String.Format(StringTable.fh(22713), filterPiece[ResourceTables.GetInt(0)]);
            }
        }
        // When no fragment was appended, the caller gets an empty list rather than an item with an
        // empty name.
        if (filterObject == "") return result;
        ReportItem item = new ReportItem();
        item.SetAmount(ResourceTables.GetDouble(12));
        item.SetName(filterObject);
        item.SetLabel(StringTable.fh(22659));
        result.Add(item);
        return result;
    }

}
