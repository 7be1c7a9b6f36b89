using System;
using System.Security;

/// <summary>
/// Holds a document's name, title, enabled flag, tag and optional expiry; only the expiry can
/// change after construction, because every other setter is private.
/// </summary>
internal sealed class DocumentInfo
{
    private string name;
    private string title;
    private bool enabled;
    private string tag;
    private DateTime? expiry;

    /// <summary>
    /// Uses an empty tag and no expiry, which ToXmlString writes as empty text.
    /// </summary>
    public DocumentInfo(string name, string title, bool enabled)
        : this(name, title, enabled, "", default(DateTime?))
    {
    }

    public DocumentInfo(string name, string title, bool enabled, string tag, DateTime? expiry)
    {
        SetName(name);
        SetTitle(title);
        SetEnabled(enabled);
        SetTag(tag);
        SetExpiry(expiry);
    }

    public string GetName()
    {
        return name;
    }

    private void SetName(string value)
    {
        name = value;
    }

    public string GetTitle()
    {
        return title;
    }

    private void SetTitle(string value)
    {
        title = value;
    }

    public bool GetEnabled()
    {
        return enabled;
    }

    private void SetEnabled(bool value)
    {
        enabled = value;
    }

    public string GetTag()
    {
        return tag;
    }

    private void SetTag(string value)
    {
        tag = value;
    }

    public DateTime? GetExpiry()
    {
        return expiry;
    }

    /// <summary>
    /// Passing null clears the expiry.
    /// </summary>
    public void SetExpiry(DateTime? value)
    {
        expiry = value;
    }

    public string ToXmlString()
    {
        DateTime? currentExpiry = GetExpiry();
        // A set expiry is written as its tick count, where one day is 864000000000 ticks; no
        // expiry gives an empty string.
        string expiryText = currentExpiry.HasValue ? currentExpiry.Value.Ticks.ToString() : "";

        // Text fields are escaped so characters such as < and & become XML entities, and the bool
        // is formatted as True or False.
        return string.Format(
            StringTable.fh(1579),
            SecurityElement.Escape(GetName()),
            SecurityElement.Escape(GetTitle()),
            GetEnabled(),
            SecurityElement.Escape(GetTag()),
            expiryText);
    }
}
