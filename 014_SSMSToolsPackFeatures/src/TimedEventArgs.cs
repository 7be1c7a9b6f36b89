/*
 * Event data carrying a timestamp, a priority and an enabled flag, each fixed at construction
 * because only the readers are exposed.
 */
using System;

internal sealed class TimedEventArgs : EventArgs {
    private long timestamp;
    private int priority;
    private bool enabled;

    /// <summary>
    /// With no flag given, enabled is true when ResourceLookup.GetIntAt(0) returns any nonzero
    /// value and false when it returns zero.
    /// </summary>
    internal TimedEventArgs(long timestamp, int priority)
        : this(timestamp, priority, ResourceLookup.GetIntAt(0) != 0) {
    }

    internal TimedEventArgs(long timestamp, int priority, bool enabled) {
        this.SetTimestamp(timestamp);
        this.SetPriority(priority);
        this.SetEnabled(enabled);
    }

    internal long GetTimestamp() {
        return timestamp;
    }

    private void SetTimestamp(long value) {
        timestamp = value;
    }

    internal int GetPriority() {
        return priority;
    }

    private void SetPriority(int value) {
        priority = value;
    }

    internal bool IsEnabled() {
        return enabled;
    }

    private void SetEnabled(bool value) {
        enabled = value;
    }
}
