using System;

/// <summary>
/// stores an offset and a value
/// </summary>
public class OffsetValue
{
    private long rowNum;
    private double columnNum;

    public OffsetValue(long row, double column)
    {
        Offset = row;
        // The value is rounded to 5 decimals, so 1.234567 becomes 1.23457. This lets results of
        // slightly different arithmetic compare equal.
        Value = Math.Round(column, 5); //we need this to minimize danger of duplicates due to rounding errors by cal/math
    }

    public long Offset
    {
        get => rowNum;
        set => rowNum = value;
    }

    public double Value
    {
        get => columnNum;
        set => columnNum = value;
    }
}
