/*
 * Holds a primary and a secondary key with a per-key count table, and adds both keys to the
 * inherited description through one overridable formatter.
 */
using System;
using System.Collections.Generic;
using PostSharp.Aspects;

[LockTest]
public abstract class KeyCounter<T> : Budget
{
    public T Primary { get; set; }
    public T Secondary { get; set; }
    public Dictionary<T, long> Counts { get; private set; }

    public KeyCounter()
    {
        Counts = new Dictionary<T, long>();
    }

    public override string Describe()
    {
        return base.Describe() + StringTable.GetString(47494) + FormatKey(Primary) + Environment.NewLine + StringTable.GetString(47516) + FormatKey(Secondary) + Environment.NewLine;
    }

    /// <summary>
    /// Overriding this changes how keys read in Describe and in labeled entries; a null key throws
    /// here.
    /// </summary>
    public virtual string FormatKey(T key)
    {
        return key.ToString();
    }

    private KeyValuePair<string, long> ToLabeledEntry(KeyValuePair<T, long> entry)
    {
        return new KeyValuePair<string, long>(FormatKey(entry.Key), entry.Value);
    }
}
