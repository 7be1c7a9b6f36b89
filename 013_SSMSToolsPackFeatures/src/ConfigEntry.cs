/// <summary>
/// Holds one catalog record's name, title, detail text and enabled flag behind plain get/set
/// methods that do no validation. ToString returns the title, so anything that shows items through
/// ToString displays the title.
/// </summary>
internal sealed class ConfigEntry
{
    private string name;
    private string title;
    private string detail;
    private bool enabled;

    internal string GetName()
    {
        return name;
    }

    internal void SetName(string value)
    {
        name = value;
    }

    internal string GetTitle()
    {
        return title;
    }

    internal void SetTitle(string value)
    {
        title = value;
    }

    internal string GetDetail()
    {
        return detail;
    }

    internal void SetDetail(string value)
    {
        detail = value;
    }

    internal bool GetEnabled()
    {
        return enabled;
    }

    internal void SetEnabled(bool value)
    {
        enabled = value;
    }

    public override string ToString()
    {
        return GetTitle();
    }
}
