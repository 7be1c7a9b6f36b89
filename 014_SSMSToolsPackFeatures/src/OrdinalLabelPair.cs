/// <summary>
/// Holds an integer ordinal and two strings, a left and a right value, which only the constructor
/// sets through private setters, so callers can read them but never change them. ToString joins the
/// left and right values between three strings loaded by ResourceStringLoader, with one before the
/// left value, one between them and one after the right value.
/// </summary>
internal sealed class OrdinalLabelPair
{
    private int ordinal;
    private string rightValue;
    private string leftValue;

    public OrdinalLabelPair(int ordinal, string leftValue, string rightValue)
    {
        SetOrdinal(ordinal);
        SetLeftValue(leftValue);
        SetRightValue(rightValue);
    }

    public int GetOrdinal()
    {
        return ordinal;
    }

    private void SetOrdinal(int value)
    {
        ordinal = value;
    }

    public string GetRightValue()
    {
        return rightValue;
    }

    private void SetRightValue(string value)
    {
        rightValue = value;
    }

    public string GetLeftValue()
    {
        return leftValue;
    }

    private void SetLeftValue(string value)
    {
        leftValue = value;
    }

    public override string ToString()
    {
        return string.Concat(
            ResourceStringLoader.GetString(63509),
            GetLeftValue(),
            ResourceStringLoader.GetString(63511),
            GetRightValue(),
            ResourceStringLoader.GetString(63507));
    }
}
