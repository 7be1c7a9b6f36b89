/*
 * Holds a profile's title, category, active flag, notes and optional expiry, and renders them as
 * one formatted string. Both constructors pass each value through the private setters, so
 * afterwards only the expiry can change, through its public setter. Describe fills a format string
 * from StringTable with five values in order.
 */
using System;
using System.Security;

internal sealed class ProfileRecord
{
    private string title;

    private string category;

    private bool isActive;

    private string notes;

    private DateTime? expiresAt;

    /// <summary>
    /// Gives empty notes and no expiry.
    /// </summary>
    public ProfileRecord(string title, string category, bool isActive)
        : this(title, category, isActive, "", default(DateTime?))
    {
    }

    public ProfileRecord(string title, string category, bool isActive, string notes, DateTime? expiresAt)
    {
        this.SetTitle(title);
        this.SetCategory(category);
        this.SetIsActive(isActive);
        this.SetNotes(notes);
        this.SetExpiresAt(expiresAt);
    }

    public string GetTitle()
    {
        return title;
    }

    private void SetTitle(string value)
    {
        title = value;
    }

    public string GetCategory()
    {
        return category;
    }

    private void SetCategory(string value)
    {
        category = value;
    }

    public bool GetIsActive()
    {
        return isActive;
    }

    private void SetIsActive(bool value)
    {
        isActive = value;
    }

    public string GetNotes()
    {
        return notes;
    }

    private void SetNotes(string value)
    {
        notes = value;
    }

    public DateTime? GetExpiresAt()
    {
        return expiresAt;
    }

    public void SetExpiresAt(DateTime? value)
    {
        expiresAt = value;
    }

    public string Describe()
    {
        // A placeholder index above {4} in this format would make string.Format throw a
        // FormatException.
        string format = StringTable.fj(15204);
        DateTime? changeTime = this.GetExpiresAt();
        string ticks;
        // No expiry renders as an empty string. Otherwise the raw tick count is used, so one day
        // after DateTime.MinValue gives 864000000000.
        if (!changeTime.HasValue)
        {
            ticks = "";
        }
        else
        {
            ticks = changeTime.Value.Ticks.ToString();
        }
        // Only the text values go through SecurityElement.Escape, so "<a&b>" becomes
        // "&lt;a&amp;b&gt;"; the bool renders as True or False.
        return string.Format(
            format,
            SecurityElement.Escape(this.GetTitle()),
            SecurityElement.Escape(this.GetCategory()),
            this.GetIsActive(),
            SecurityElement.Escape(this.GetNotes()),
            ticks);
    }
}
