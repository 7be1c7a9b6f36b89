/*
 * Carries a timestamp, a sequence number and an enabled flag with an event. All three are fixed at
 * construction because their setters are private, and handlers read them through the getters.
 */
using PostSharp.Aspects;
using System;

internal sealed class TimedEventArgs : EventArgs
{
    long _Timestamp;
    int _Sequence;
    bool _IsEnabled;

    /// <summary>
    /// Chains to the full constructor with the flag false, so callers that omit it get a disabled
    /// event.
    /// </summary>
    internal TimedEventArgs(long timestamp, int sequence) : this(timestamp, sequence, false)
    {
    }

    internal TimedEventArgs(long timestamp, int sequence, bool isEnabled)
    {
        this.SetTimestamp(timestamp);
        this.SetSequence(sequence);
        this.SetIsEnabled(isEnabled);
    }

    internal long GetTimestamp()
    {
        return this._Timestamp;
    }

    private void SetTimestamp(long value)
    {
        this._Timestamp = value;
    }

    internal int GetSequence()
    {
        return this._Sequence;
    }

    private void SetSequence(int value)
    {
        this._Sequence = value;
    }

    internal bool GetIsEnabled()
    {
        return this._IsEnabled;
    }

    private void SetIsEnabled(bool value)
    {
        this._IsEnabled = value;
    }
}
