/*
 * Reads one settings string from the record's metadata and returns at most one finding, which
 * describes the settings found in an unexpected state. The string is split on the current
 * culture's list separator, and each entry splits into a name and a Boolean flag. One particular
 * name is flagged when it is enabled, and every other name is flagged when it is disabled.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Query Analysis Item Class
/// </summary>
internal sealed class ListSeparatorRule : Resolver
{
    /// <summary>
    /// Performs Given test to determine if Query Analysis Item is Found
    /// </summary>
    /// <param name="myQaiContext">RecordState class</param>
    /// <returns>List of Query Analysis Itens found</returns>
    public IList<ProductItem> Resolve(RecordState myQaiContext)
    {
        List<ProductItem> results = new List<ProductItem>();
        if (!myQaiContext.GetMetadata().ContainsKey(StringTable.fh(15774)))
        {
            return results;
        }

        string settings = myQaiContext.GetMetadata()[StringTable.fh(15774)].Replace(StringTable.fh(15794), "");
        string[] entries = settings.Split(new string[] { CultureInfo.CurrentCulture.TextInfo.ListSeparator }, StringSplitOptions.RemoveEmptyEntries);
        string message = "";
        foreach (var entry in entries)
        {
            string[] parts = entry.Split((char)IntConstants.fl(235));
            // The second part must be text that Convert.ToBoolean accepts, such as "True" or
            // "false"; other text throws a FormatException.
            bool enabled = Convert.ToBoolean(parts[1]);
            if (parts[0] == StringTable.fh(15792) && enabled)
            {
                message += StringTable.fh(15813);
            }

            if (parts[0] != StringTable.fh(15792) && !enabled)
            {
                message += string.Format(StringTable.fh(15868), parts[0]);
            }
        }

        if (message != "")
        {
            var item = new ProductItem();
            item.SetPrice(IntConstants.fo(11));
            item.SetName(message);
            item.SetCode(StringTable.fh(15658));
            results.Add(item);
        }

        return results;
    }
}
