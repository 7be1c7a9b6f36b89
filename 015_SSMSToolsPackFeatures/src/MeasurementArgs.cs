/*
 * Immutable event data that pairs a measurement value with a count; both are fixed at construction
 * and exposed only through getters.
 */
using System;

internal sealed class MeasurementArgs : EventArgs
{

    private double _value;

    private int _count;

    internal MeasurementArgs(double value, int count)
    {
        // Rounds to four decimals, so 2.71828 is stored as 2.7183.
        this.SetValue(Math.Round(value, 4));
        this.SetCount(count);
    }

    internal double GetValue()
    {
        return _value;
    }

    private void SetValue(double value)
    {
        _value = value;
    }

    internal int GetCount()
    {
        return _count;
    }

    private void SetCount(int count)
    {
        _count = count;
    }
}
