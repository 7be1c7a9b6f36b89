/*
 * Stores a string dictionary of entries, a revision number and a label behind get and set methods
 * that do no checks.
 */
using System.Collections.Generic;

internal sealed class Settings
{
    private Dictionary<string, string> entries;
    private long revision;
    private string label;

    public Settings()
    {
    }

    public Dictionary<string, string> GetEntries()
    {
        // Returns the stored instance itself, which is null before SetEntries is called.
        return entries;
    }

    public void SetEntries(Dictionary<string, string> value)
    {
        entries = value;
    }

    public long GetRevision()
    {
        return revision;
    }

    public void SetRevision(long value)
    {
        revision = value;
    }

    public string GetLabel()
    {
        return label;
    }

    public void SetLabel(string value)
    {
        label = value;
    }
}
