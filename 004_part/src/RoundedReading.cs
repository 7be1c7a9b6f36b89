/// <summary>
/// Pairs a position with a value that is rounded to two decimals at construction (1.23456 becomes
/// 1.23), while later assignments through the Value setter are stored unrounded.
/// </summary>
public class RoundedReading
{
    private long _position;
    public long Position
    {
        get { return _position; }
        set { _position = value; }
    }
    private double _value;
    public double Value
    {
        get { return _value; }
        set { _value = value; }
    }
    public RoundedReading(long position, double value)
    {
        Position = position;
        Value = System.Math.Round(value, 2);
    }
}
