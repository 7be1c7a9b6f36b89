/// <summary>
/// Holds one catalog entry as four private fields, each read and written only through its Get and
/// Set pair; nothing is validated, so null is stored as given.
/// </summary>
internal sealed class ConfigItem
{
    private string title;

    private string value;

    private string note;

    private bool enabled;

    internal string GetTitle()
    {
        return this.title;
    }

    internal void SetTitle(string title)
    {
        this.title = title;
    }

    internal string GetValue()
    {
        return this.value;
    }

    internal void SetValue(string value)
    {
        this.value = value;
    }

    internal string GetNote()
    {
        return this.note;
    }

    internal void SetNote(string note)
    {
        this.note = note;
    }

    internal bool GetEnabled()
    {
        return this.enabled;
    }

    internal void SetEnabled(bool enabled)
    {
        this.enabled = enabled;
    }

    /// <summary>
    /// Returns the pattern value, not the title, so any display built from ToString shows the value
    /// text.
    /// </summary>
    public override string ToString()
    {
        return this.GetValue();
    }
}
