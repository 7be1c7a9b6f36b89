/*
 * Builds, once per application domain, a fixed catalog of fifteen ConfigItem entries, each pairing
 * a title with a text pattern that names a SQL column type. The static constructor fills the
 * shared Items list before any code first touches ConfigCatalog. Entries keep insertion order;
 * String and Decimal are created disabled and the other thirteen enabled.
 */
using System;
using System.Collections.Generic;

internal sealed class ConfigCatalog
{
    /// <summary>
    /// One shared, mutable list: any code in the assembly can add, remove or reorder entries, and
    /// every caller sees the same instance.
    /// </summary>
    internal static List<ConfigItem> Items;

    /// <summary>
    /// Runs once, before Items is first read; each block creates an item, sets all four fields,
    /// then appends it, so list order matches source order.
    /// </summary>
    static ConfigCatalog()
    {
        Items = new List<ConfigItem>();
        // Reused for every entry; because each block first assigns a new object, later setters
        // never alter items already in the list.
        ConfigItem item;

        item = new ConfigItem();
        item.SetTitle(@"String");
        // Each value has a key before the colon, then square brackets around quoted text that
        // repeats the key with its SQL type, here VARCHAR(20).
        item.SetValue(@"String:[""String:VARCHAR(20),"","" ]");
        item.SetNote("");
        // String and Decimal are the only entries created with enabled set to false.
        item.SetEnabled(false);
        Items.Add(item);

        item = new ConfigItem();
        item.SetTitle(@"Decimal");
        item.SetValue(@"Decimal:[""Decimal:DECIMAL(10, 3),"","" ]");
        // Only this entry has a non-empty note, split into two lines by Environment.NewLine.
        // DECIMAL(10, 3) allows ten digits with three after the point, so 1234567.890 fits.
        item.SetNote(string.Concat(
            @"This pattern provides a template for a DECIMAL datatype. By default, it has a fixed precision",
            Environment.NewLine,
            @"and scale set to DECIMAL(10, 3). To change these values, simply alter the text between the square brackets []."));
        item.SetEnabled(false);
        Items.Add(item);

        item = new ConfigItem();
        item.SetTitle(@"Bit");
        item.SetValue(@"BIT:[""Bit:BIT,"","" ]");
        item.SetNote("");
        item.SetEnabled(true);
        Items.Add(item);

        item = new ConfigItem();
        item.SetTitle(@"Binary");
        item.SetValue(@"Binary:[""Binary:VARBINARY(MAX),"","" ]");
        item.SetNote("");
        item.SetEnabled(true);
        Items.Add(item);

        item = new ConfigItem();
        item.SetTitle(@"DateTime");
        item.SetValue(@"DATETIME:[""DATETIME:DATETIME,"","" ]");
        item.SetNote("");
        item.SetEnabled(true);
        Items.Add(item);

        item = new ConfigItem();
        item.SetTitle(@"Float");
        item.SetValue(@"FLOAT:[""FLOAT:FLOAT,"","" ]");
        item.SetNote("");
        item.SetEnabled(true);
        Items.Add(item);

        item = new ConfigItem();
        item.SetTitle(@"Identifier");
        item.SetValue(@"Id:[""Id:INT IDENTITY(1,1),"","" ]");
        item.SetNote("");
        item.SetEnabled(true);
        Items.Add(item);

        item = new ConfigItem();
        item.SetTitle(@"Integer");
        item.SetValue(@"Integer:[""Integer:INT,"","" ]");
        item.SetNote("");
        item.SetEnabled(true);
        Items.Add(item);

        item = new ConfigItem();
        item.SetTitle(@"MaxString");
        item.SetValue(@"MaxString:[""MaxString:NVARCHAR(MAX),"","" ]");
        item.SetNote("");
        item.SetEnabled(true);
        Items.Add(item);

        item = new ConfigItem();
        item.SetTitle(@"Money");
        item.SetValue(@"MONEY:[""MONEY:MONEY,"","" ]");
        item.SetNote("");
        item.SetEnabled(true);
        Items.Add(item);

        item = new ConfigItem();
        item.SetTitle(@"ShortInteger");
        item.SetValue(@"ShortInteger:[""ShortInteger:TINYINT,"","" ]");
        item.SetNote("");
        item.SetEnabled(true);
        Items.Add(item);

        item = new ConfigItem();
        item.SetTitle(@"StringMax");
        item.SetValue(@"StringMax:[""StringMax:VARCHAR(MAX),"","" ]");
        item.SetNote("");
        item.SetEnabled(true);
        Items.Add(item);

        item = new ConfigItem();
        // The title is lower-case tinyint while the value key is TINYINT; ShortInteger above maps
        // to the same TINYINT type under another key.
        item.SetTitle(@"tinyint");
        item.SetValue(@"TINYINT:[""TINYINT:TINYINT,"","" ]");
        item.SetNote("");
        item.SetEnabled(true);
        Items.Add(item);

        item = new ConfigItem();
        item.SetTitle(@"NVarChar");
        item.SetValue(@"NVarChar:[""NVarChar:NVARCHAR(20),"","" ]");
        item.SetNote("");
        item.SetEnabled(true);
        Items.Add(item);

        item = new ConfigItem();
        item.SetTitle(@"NVarCharMax");
        item.SetValue(@"NVarCharMax:[""NVarCharMax:NVARCHAR(MAX),"","" ]");
        item.SetNote("");
        item.SetEnabled(true);
        Items.Add(item);
    }
}
