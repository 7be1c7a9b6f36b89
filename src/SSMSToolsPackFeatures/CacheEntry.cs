/*
 * Holds the values for one entry, all fixed by the constructors except the expiry, and turns them
 * into text with Serialize, which fills a format string loaded from resources with the XML-escaped
 * strings, the flag and the expiry ticks.
 */
using System;
using System.Security;

internal sealed class CacheEntry
{
    private string solutionId;
    private string sql;
    private bool runInTransaction;
    private string sqlAuth;
    private DateTime? additionDate;

    /// <summary>
    /// Passes an empty source and no expiry to the full constructor.
    /// </summary>
    public CacheEntry(string solutionId, string sql, bool runInTransaction) : this(solutionId, sql, runInTransaction, "", null)
    {
    }

    public CacheEntry(string solutionId, string sql, bool runInTransaction, string sqlAuth, DateTime? additionDate)
    {
        this.SetKey(solutionId);
        this.SetLabel(sql);
        this.SetEnabled(runInTransaction);

        this.SetSource(sqlAuth);
        this.SetExpiry(additionDate);
    }

    public string GetKey() => this.solutionId;

    private void SetKey(string value) => this.solutionId = value;

    public string GetLabel() => this.sql;

    private void SetLabel(string value) => this.sql = value;

    public bool IsEnabled() => this.runInTransaction;

    private void SetEnabled(bool value) => this.runInTransaction = value;

    public string GetSource() => this.sqlAuth;

    private void SetSource(string value) => this.sqlAuth = value;

    public DateTime? GetExpiry() => this.additionDate;

    /// <summary>
    /// This is the only public setter, so the expiry can change after construction while the other
    /// values stay fixed.
    /// </summary>
    public void SetExpiry(DateTime? value) => this.additionDate = value;

    public string Serialize()
    {
        DateTime? expiry = this.GetExpiry();
        // The key, label and source are XML-escaped, so "a<b" becomes "a&lt;b". A missing expiry
        // becomes an empty argument; otherwise its tick count is used.
        return string.Format(
            ResourceStringLoader.GetString(3962),
            SecurityElement.Escape(this.GetKey()),
            SecurityElement.Escape(this.GetLabel()),
            this.IsEnabled(),
            SecurityElement.Escape(this.GetSource()),
            expiry.HasValue ? expiry.Value.Ticks.ToString() : "");
    }
}
