/// <summary>
/// Pairs a long key with a double value. Only the constructor rounds the value, to two decimals
/// (1.234 becomes 1.23); the public setter stores values unrounded.
/// </summary>
public class Sample
{
    private long toNode;
    private double rows;

    public Sample(long toNode, double rows)
    {
        this.Key = toNode;
        this.Value = System.Math.Round(rows, 2);
    }

    public long Key
    {
        get
        {
            return toNode;
        }

        set
        {
            toNode = value;
        }
    }

    public double Value
    {
        get
        {
            return rows;
        }

        set
        {
            rows = value;
        }
    }
}
