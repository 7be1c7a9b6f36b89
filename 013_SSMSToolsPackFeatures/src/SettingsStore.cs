/*
 * Keeps a string dictionary of settings plus a numeric version and a label, each read and replaced
 * by its own get and set pair.
 */
using System.Collections.Generic;

/// <summary>
/// Holds a set of named settings with their version and label
/// </summary>
internal sealed class SettingsStore
{
    private Dictionary<string, string> _values;
    private long _version;
    private string _label;

    public Dictionary<string, string> GetValues()
    {
        return _values;
    }

    /// <summary>
    /// Keeps the caller's dictionary itself, not a copy; GetValues returns null until this is
    /// called.
    /// </summary>
    public void SetValues(Dictionary<string, string> a_Values)
    {
        _values = a_Values;
    }

    public long GetVersion()
    {
        return _version;
    }

    public void SetVersion(long a_Version)
    {
        _version = a_Version;
    }

    public string GetLabel()
    {
        return _label;
    }

    public void SetLabel(string a_Label)
    {
        _label = a_Label;
    }
}
