/*
 * Builds a fixed, ordered catalog of fifteen ConfigEntry records once, in the static constructor,
 * and shares it through the static Entries list. Each record's name and title come from
 * StringTable lookups by number. Its enabled flag comes from an integer read through
 * ArrayDataAccess, where any nonzero value means enabled. Only the second record has detail text
 * and the rest get an empty string. Records that read the same element are switched on or off
 * together.
 */
using System;
using System.Collections.Generic;

internal sealed class ConfigCatalog
{
    /// <summary>
    /// Filled only by the static constructor below, in the order the blocks run, so index 0 holds
    /// the first record built there and index 14 the last.
    /// </summary>
    internal static List<ConfigEntry> Entries;

    /// <summary>
    /// The runtime runs this once, before the first access to Entries, so readers always see the
    /// full list. If a lookup throws here, the type fails with TypeInitializationException and
    /// stays unusable.
    /// </summary>
    static ConfigCatalog()
    {
        Entries = new List<ConfigEntry>();

        // One variable is reused, but each block assigns a new ConfigEntry before setting fields,
        // so records already added to the list are never overwritten.
        ConfigEntry entry = new ConfigEntry();
        entry.SetName(StringTable.GetString(10984));
        entry.SetTitle(StringTable.GetString(11007));
        entry.SetDetail("");
        // Element 0 drives this record and the next one, and element 1 drives the other thirteen.
        entry.SetEnabled(ArrayDataAccess.GetIntElement(0) != 0);
        Entries.Add(entry);

        entry = new ConfigEntry();
        entry.SetName(StringTable.GetString(10240));
        entry.SetTitle(StringTable.GetString(10260));
        // Two looked-up strings are joined with Environment.NewLine, so the detail shows as two
        // lines, split by CRLF on Windows.
        entry.SetDetail(string.Concat(StringTable.GetString(11242), Environment.NewLine, StringTable.GetString(11199)));
        entry.SetEnabled(ArrayDataAccess.GetIntElement(0) != 0);
        Entries.Add(entry);

        entry = new ConfigEntry();
        entry.SetName(StringTable.GetString(11019));
        entry.SetTitle(StringTable.GetString(11039));
        entry.SetDetail("");
        // From here to the end every record reads element 1, so one nonzero value there enables
        // all thirteen at once.
        entry.SetEnabled(ArrayDataAccess.GetIntElement(1) != 0);
        Entries.Add(entry);

        entry = new ConfigEntry();
        entry.SetName(StringTable.GetString(10300));
        entry.SetTitle(StringTable.GetString(10291));
        entry.SetDetail("");
        entry.SetEnabled(ArrayDataAccess.GetIntElement(1) != 0);
        Entries.Add(entry);

        entry = new ConfigEntry();
        entry.SetName(StringTable.GetString(10398));
        entry.SetTitle(StringTable.GetString(10387));
        entry.SetDetail("");
        entry.SetEnabled(ArrayDataAccess.GetIntElement(1) != 0);
        Entries.Add(entry);

        entry = new ConfigEntry();
        entry.SetName(StringTable.GetString(10957));
        entry.SetTitle(StringTable.GetString(10950));
        entry.SetDetail("");
        entry.SetEnabled(ArrayDataAccess.GetIntElement(1) != 0);
        Entries.Add(entry);

        entry = new ConfigEntry();
        entry.SetName(StringTable.GetString(10545));
        entry.SetTitle(StringTable.GetString(10496));
        entry.SetDetail("");
        entry.SetEnabled(ArrayDataAccess.GetIntElement(1) != 0);
        Entries.Add(entry);

        entry = new ConfigEntry();
        entry.SetName(StringTable.GetString(10468));
        entry.SetTitle(StringTable.GetString(10490));
        entry.SetDetail("");
        entry.SetEnabled(ArrayDataAccess.GetIntElement(1) != 0);
        Entries.Add(entry);

        entry = new ConfigEntry();
        entry.SetName(StringTable.GetString(10329));
        entry.SetTitle(StringTable.GetString(10287));
        entry.SetDetail("");
        entry.SetEnabled(ArrayDataAccess.GetIntElement(1) != 0);
        Entries.Add(entry);

        entry = new ConfigEntry();
        entry.SetName(StringTable.GetString(10443));
        entry.SetTitle(StringTable.GetString(10460));
        entry.SetDetail("");
        entry.SetEnabled(ArrayDataAccess.GetIntElement(1) != 0);
        Entries.Add(entry);

        entry = new ConfigEntry();
        entry.SetName(StringTable.GetString(10415));
        entry.SetTitle(StringTable.GetString(10417));
        entry.SetDetail("");
        entry.SetEnabled(ArrayDataAccess.GetIntElement(1) != 0);
        Entries.Add(entry);

        entry = new ConfigEntry();
        entry.SetName(StringTable.GetString(11097));
        entry.SetTitle(StringTable.GetString(11050));
        entry.SetDetail("");
        entry.SetEnabled(ArrayDataAccess.GetIntElement(1) != 0);
        Entries.Add(entry);

        entry = new ConfigEntry();
        entry.SetName(StringTable.GetString(10583));
        entry.SetTitle(StringTable.GetString(10535));
        entry.SetDetail("");
        entry.SetEnabled(ArrayDataAccess.GetIntElement(1) != 0);
        Entries.Add(entry);

        entry = new ConfigEntry();
        entry.SetName(StringTable.GetString(10613));
        entry.SetTitle(StringTable.GetString(10565));
        entry.SetDetail("");
        entry.SetEnabled(ArrayDataAccess.GetIntElement(1) != 0);
        Entries.Add(entry);

        // Last of the fifteen records. A new record needs the whole block, including SetDetail,
        // because an unset detail stays null rather than empty.
        entry = new ConfigEntry();
        entry.SetName(StringTable.GetString(10364));
        entry.SetTitle(StringTable.GetString(10319));
        entry.SetDetail("");
        entry.SetEnabled(ArrayDataAccess.GetIntElement(1) != 0);
        Entries.Add(entry);
    }
}
