/*
 * Carries a long, an int and a flag as event data. The constructors set each value once through
 * private setters, and internal getters read them back, so code outside the class cannot change
 * them after the event is raised.
 */
using System;

internal sealed class LongIntFlagEventArgs : EventArgs
{
    private long ticks;
    private int count;
    private bool enabled;

    /// <summary>
    /// Leaves the flag false when a caller passes only the two numbers.
    /// </summary>
    internal LongIntFlagEventArgs(long ticks, int count) : this(ticks, count, false)
    {
        return;
    }

    internal LongIntFlagEventArgs(long ticks, int count, bool enabled)
    {
        this.SetTicks(ticks);
        this.SetCount(count);
        this.SetEnabled(enabled);
        return;
    }

    internal long GetTicks()
    {
        long result = default;
        result = ticks;
        return result;
    }

    private void SetTicks(long value)
    {
        ticks = value;
        return;
    }

    internal int GetCount()
    {
        int result = default;
        result = count;
        return result;
    }

    private void SetCount(int value)
    {
        count = value;
        return;
    }

    internal bool IsEnabled()
    {
        bool result = default;
        result = enabled;
        return result;
    }

    private void SetEnabled(bool value)
    {
        enabled = value;
        return;
    }
}
