/*
 * Holds two values of type T and a dictionary of long counts keyed by T. It adds both values to
 * the base summary text, each rendered through an overridable key formatter.
 */
using System;

public class TallyMap<T> : RangeSummary
{
    public T First { get; set; }
    public T Second { get; set; }

    private System.Collections.Generic.Dictionary<T, long> _entries;

    public System.Collections.Generic.Dictionary<T, long> Entries
    {
        get
        {
            return _entries;
        }
        private set
        {
            _entries = value;
        }
    }

    public TallyMap()
    {
        // Entries is non-null after construction because only this constructor assigns it.
        this.Entries = new System.Collections.Generic.Dictionary<T, long>();
    }
    public override string Describe()
    {
        return base.Describe() + StringTable.fh(39674) + FormatKey(First) + System.Environment.NewLine + StringTable.fh(39676) + FormatKey(Second) + System.Environment.NewLine;
    }
    /// <summary>
    /// Subclasses override this to change how keys appear. The default throws if t is null.
    /// </summary>
    protected virtual string FormatKey(T t)
    {
        return t.ToString();
    }
    private System.Collections.Generic.KeyValuePair<string, long> FormatEntry(System.Collections.Generic.KeyValuePair<T, long> key)
    {
        return new System.Collections.Generic.KeyValuePair<string, long>(FormatKey(key.Key), key.Value);
    }
}
