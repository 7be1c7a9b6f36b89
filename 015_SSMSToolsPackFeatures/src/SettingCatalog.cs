/*
 * Builds one shared list of Setting objects in the static constructor, which runs once before the
 * class is first used. Each entry takes its key, value and description from StringTable lookups
 * and its flag from a ResourceTables integer tested against zero. AddEntry fills a new Setting and
 * appends it, so list order follows the call order.
 */
using System;
using System.Collections.Generic;

internal sealed class SettingCatalog
{
    /// <summary>
    /// This static field is not read-only, so any code in the assembly can add to, remove from or
    /// replace this list after it is built.
    /// </summary>
    internal static List<Setting> Entries;

    static SettingCatalog()
    {
        Entries = new List<Setting>();
        // The first two entries read their flag from ResourceTables index 0 and every later entry
        // reads index 1, so the flags switch in those two groups.
        AddEntry(StringTable.GetString(19250), StringTable.GetString(19233), "", ResourceTables.GetInt(0) != 0);
        // This is the only entry with a description: two strings joined by the platform newline.
        // The others pass an empty string.
        AddEntry(StringTable.GetString(18658), StringTable.GetString(18646), string.Concat(StringTable.GetString(18628), Environment.NewLine, StringTable.GetString(18697)), ResourceTables.GetInt(0) != 0);
        AddEntry(StringTable.GetString(19199), StringTable.GetString(19171), "", ResourceTables.GetInt(1) != 0);
        AddEntry(StringTable.GetString(18903), StringTable.GetString(18906), "", ResourceTables.GetInt(1) != 0);
        AddEntry(StringTable.GetString(19164), StringTable.GetString(19137), "", ResourceTables.GetInt(1) != 0);
        AddEntry(StringTable.GetString(18859), StringTable.GetString(18844), "", ResourceTables.GetInt(1) != 0);
        AddEntry(StringTable.GetString(18816), StringTable.GetString(18931), "", ResourceTables.GetInt(1) != 0);
        AddEntry(StringTable.GetString(19108), StringTable.GetString(19114), "", ResourceTables.GetInt(1) != 0);
        AddEntry(StringTable.GetString(18891), StringTable.GetString(19001), "", ResourceTables.GetInt(1) != 0);
        AddEntry(StringTable.GetString(19099), StringTable.GetString(19084), "", ResourceTables.GetInt(1) != 0);
        AddEntry(StringTable.GetString(18955), StringTable.GetString(19053), "", ResourceTables.GetInt(1) != 0);
        AddEntry(StringTable.GetString(18576), StringTable.GetString(18573), "", ResourceTables.GetInt(1) != 0);
        AddEntry(StringTable.GetString(19034), StringTable.GetString(19018), "", ResourceTables.GetInt(1) != 0);
        AddEntry(StringTable.GetString(18614), StringTable.GetString(18598), "", ResourceTables.GetInt(1) != 0);
        AddEntry(StringTable.GetString(18990), StringTable.GetString(18969), "", ResourceTables.GetInt(1) != 0);
    }

    private static void AddEntry(string key, string value, string description, bool enabled)
    {
        var setting = new Setting();
        setting.SetKey(key);
        setting.SetValue(value);
        setting.SetDescription(description);
        setting.SetEnabled(enabled);
        Entries.Add(setting);
    }
}
