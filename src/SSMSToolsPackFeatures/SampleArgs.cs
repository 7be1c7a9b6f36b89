/*
 * Event payload carrying a value rounded to four decimals and an integer id, both fixed at
 * construction.
 */
using System;

[LoggingStandardAspect]
internal sealed class SampleArgs : EventArgs
{
    private double start;
    private int index;

    internal SampleArgs(double value, int id)
    {
        // Math.Round without a MidpointRounding argument rounds midpoints to the even neighbour.
        SetValue(Math.Round(value, 4));
        SetId(id);
    }

    internal double ReadValue()
    {
        return start;
    }

    private void SetValue(double value)
    {
        start = value;
    }

    internal int ReadId()
    {
        return index;
    }

    private void SetId(int value)
    {
        index = value;
    }
}
