/// <summary>
/// Stores one setting's key, label, template and enabled flag in plain fields behind get and set
/// methods that do no checks. DefaultSettings fills them through its Create helper.
/// </summary>
internal sealed class SettingDefinition
{
    private string key;
    private string label;
    private string template;
    private bool enabled;

    internal string GetKey()
    {
        return key;
    }

    internal void SetKey(string value)
    {
        key = value;
    }

    internal string GetLabel()
    {
        return label;
    }

    internal void SetLabel(string value)
    {
        label = value;
    }

    internal string GetTemplate()
    {
        return template;
    }

    internal void SetTemplate(string value)
    {
        template = value;
    }

    internal bool IsEnabled()
    {
        return enabled;
    }

    internal void SetEnabled(bool value)
    {
        enabled = value;
    }

    /// <summary>
    /// The label serves as display text; this returns null if no label was set.
    /// </summary>
    public override string ToString()
    {
        return GetLabel();
    }
}
