/// <summary>
/// Holds one report row: a name string, a label string and a double amount. Each is kept in a field
/// and read or written through its getter and setter, with no checks.
/// </summary>
internal sealed class ReportItem
{
    private string xLetter;
    private string xInfo;
    private double xFracUsed;

    internal ReportItem()
    {
    }

    public string GetName()
    {
        return xLetter;
    }

    internal void SetName(string value)
    {
        xLetter = value;
    }

    public string GetLabel()
    {
        return xInfo;
    }

    internal void SetLabel(string value)
    {
        xInfo = value;
    }

    public double GetAmount()
    {
        return xFracUsed;
    }

    internal void SetAmount(double value)
    {
        xFracUsed = value;
    }
}
