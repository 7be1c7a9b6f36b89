/// <summary>
/// Holds an ordinal and two text pieces, each set once through private setters, so an instance
/// never changes after construction.
/// </summary>
internal sealed class StatementInfo
{
    private int ordinal;
    private string leadingText;
    private string trailingText;

    /// <summary>
    /// The trailing text comes before the leading text in this parameter list.
    /// </summary>
    public StatementInfo(int ordinal, string trailingText, string leadingText)
    {
        SetOrdinal(ordinal);
        SetLeadingText(leadingText);
        SetTrailingText(trailingText);
    }

    public int GetOrdinal()
    {
        return ordinal;
    }

    private void SetOrdinal(int value)
    {
        ordinal = value;
    }

    public string GetLeadingText()
    {
        return leadingText;
    }

    private void SetLeadingText(string value)
    {
        leadingText = value;
    }

    public string GetTrailingText()
    {
        return trailingText;
    }

    private void SetTrailingText(string value)
    {
        trailingText = value;
    }

    public override string ToString()
    {
        // The trailing text is placed first and the empty strings add nothing, so trailing "B"
        // with leading "A" gives "BA".
        return string.Concat("", GetTrailingText(), "", GetLeadingText(), "");
    }
}
