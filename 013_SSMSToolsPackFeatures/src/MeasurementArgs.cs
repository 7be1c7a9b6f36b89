using System;

using PostSharp.Patterns.Diagnostics;

/// <summary>
/// The measurement event args.
/// </summary>
/// <seealso cref="System.EventArgs" />
internal sealed class MeasurementArgs : EventArgs
{
    /// <summary>
    /// The timestamp.
    /// </summary>
    private long timestamp;

    /// <summary>
    /// The retry count.
    /// </summary>
    private int retryCount;

    /// <summary>
    /// Whether the value is cached.
    /// </summary>
    private bool cached;

    /// <summary>
    /// Initializes a new instance of the <see cref="MeasurementArgs" /> class.
    /// </summary>
    /// <param name="timestamp">The timestamp.</param>
    /// <param name="retryCount">The retry count.</param>
    [Log(AttributePriority = 2)]
    internal MeasurementArgs(long timestamp, int retryCount)
        : this(timestamp, retryCount, ArrayDataAccess.GetIntElement(0) != 0)
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="MeasurementArgs" /> class.
    /// </summary>
    /// <param name="timestamp">The timestamp.</param>
    /// <param name="retryCount">The retry count.</param>
    /// <param name="cached">if set to <c>true</c> [cached].</param>
    [Log(AttributePriority = 2)]
    internal MeasurementArgs(long timestamp, int retryCount, bool cached)
    {
        // Each field goes through its own logged setter; all three are assigned once here and
        // there is no public way to change them later.
        this.SetTimestamp(timestamp);
        this.SetRetryCount(retryCount);
        // When the two-argument constructor is used, this value comes from
        // ArrayDataAccess.GetIntElement(0): any nonzero element gives true, and zero gives false.
        this.SetCached(cached);
    }

    /// <summary>
    /// Gets the timestamp.
    /// </summary>
    /// <returns>The result.</returns>
    [Log(AttributePriority = 2)]
    internal long GetTimestamp()
    {
        // The timestamp is an opaque long; no unit or epoch is applied here, and zero or negative
        // values are kept as given.
        return this.timestamp;
    }

    /// <summary>
    /// Gets the retry count.
    /// </summary>
    /// <returns>The result.</returns>
    [Log(AttributePriority = 2)]
    internal int GetRetryCount()
    {
        // The retry count is stored without validation, so a negative value is returned unchanged.
        return this.retryCount;
    }

    /// <summary>
    /// Gets whether the value is cached.
    /// </summary>
    /// <returns>The result.</returns>
    [Log(AttributePriority = 2)]
    internal bool IsCached()
    {
        // Reflects the explicit argument, or the shared lookup read once at construction, so later
        // changes to that element do not affect this instance.
        return this.cached;
    }

    /// <summary>
    /// Sets the timestamp.
    /// </summary>
    /// <param name="value">The value.</param>
    [Log(AttributePriority = 2)]
    private void SetTimestamp(long value)
    {
        this.timestamp = value;
    }

    /// <summary>
    /// Sets the retry count.
    /// </summary>
    /// <param name="value">The value.</param>
    [Log(AttributePriority = 2)]
    private void SetRetryCount(int value)
    {
        this.retryCount = value;
    }

    /// <summary>
    /// Sets whether the value is cached.
    /// </summary>
    /// <param name="value">The value.</param>
    [Log(AttributePriority = 2)]
    private void SetCached(bool value)
    {
        this.cached = value;
    }
}
