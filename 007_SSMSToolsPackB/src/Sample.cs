/*
 * Holds a tick count and a value; the constructor rounds the value to a constant number of
 * decimals, but the Value setter does not.
 */
using System;

public class Sample
{
    private long ticks;
    public long Ticks { get { return this.ticks; } set { this.ticks = value; } }

    private double value;
    public double Value { get { return this.value; } set { this.value = value; } }

    public Sample(long ticks, double value)
    {
        this.Ticks = ticks;
        this.Value = Math.Round(value, IntConstants.Get(5));
    }
}
