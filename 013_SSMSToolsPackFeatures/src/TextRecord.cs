/// <summary>
/// Holds an integer and two strings that are set only in the constructor, since every setter is
/// private.
/// </summary>
internal sealed class TextRecord
{
    private int numericValue;
    private string firstText;
    private string secondText;

    /// <summary>
    /// The second text is passed before the first, so callers must order the arguments opposite to
    /// the getter names.
    /// </summary>
    public TextRecord(int numericValue, string secondText, string firstText)
    {
        SetNumericValue(numericValue);
        SetSecondText(secondText);
        SetFirstText(firstText);
    }

    public int GetNumericValue()
    {
        return numericValue;
    }

    private void SetNumericValue(int value)
    {
        numericValue = value;
    }

    public string GetFirstText()
    {
        return firstText;
    }

    private void SetFirstText(string value)
    {
        firstText = value;
    }

    public string GetSecondText()
    {
        return secondText;
    }

    private void SetSecondText(string value)
    {
        secondText = value;
    }

    public override string ToString()
    {
        // Output is the second text, then the first, framed by StringTable fragments; the number
        // is left out.
        return string.Concat(
            StringTable.GetString(37033),
            GetSecondText(),
            StringTable.GetString(37035),
            GetFirstText(),
            StringTable.GetString(37031));
    }
}
