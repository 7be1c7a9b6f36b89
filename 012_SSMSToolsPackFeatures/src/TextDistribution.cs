/*
 * Extends a string-keyed TallyMap with four pairs of long timestamps and four double limits, each
 * exposed through a plain get/set property that does no checking. Describe builds a text dump: the
 * base description first, then one labelled line per limit and per timestamp pair, then the
 * entries text from DescribeEntries.
 */
using System;
using System.Collections.Generic;

public class TextDistribution : TallyMap<string>
{
    /// <summary>
    /// Each pair is a struct, so a pair that was never set prints key=0; value=0, and assigning a
    /// property replaces both halves at once.
    /// </summary>
    private KeyValuePair<long, long> _cycleTimestamps;
    private KeyValuePair<long, long> _stateChangeTimestamps;
    private KeyValuePair<long, long> _readTimestamps;
    private KeyValuePair<long, long> _unloadTimestamps;

    /// <summary>
    /// Limits default to 0 and accept any double, including negative values or NaN, because the
    /// setters store values as given.
    /// </summary>
    private double _destestceltimelimit;
    private double _runtestceltimelimit;
    private double _animationtestceltimelimit;
    private double _fixedtestceluvtimelimit;

    /// <summary>
    /// Reads and writes _cycleTimestamps, and Describe labels it CeptionTimestamps.
    /// </summary>
    public KeyValuePair<long, long> CeptionTimestamps
    {
        get { return this._cycleTimestamps; }
        set { this._cycleTimestamps = value; }
    }

    public KeyValuePair<long, long> StateChangeTimestamps
    {
        get { return this._stateChangeTimestamps; }
        set { this._stateChangeTimestamps = value; }
    }

    public KeyValuePair<long, long> ReadTimestamps
    {
        get { return this._readTimestamps; }
        set { this._readTimestamps = value; }
    }

    public KeyValuePair<long, long> UnloadTimestamps
    {
        get { return this._unloadTimestamps; }
        set { this._unloadTimestamps = value; }
    }

    public double DesTestCeltimelimit
    {
        get { return this._destestceltimelimit; }
        set { this._destestceltimelimit = value; }
    }

    public double RunTestCeltimelimit
    {
        get { return this._runtestceltimelimit; }
        set { this._runtestceltimelimit = value; }
    }

    public double AnimationTestCeltimelimit
    {
        get { return this._animationtestceltimelimit; }
        set { this._animationtestceltimelimit = value; }
    }

    public double FixedtestceluvTimelimit
    {
        get { return this._fixedtestceluvtimelimit; }
        set { this._fixedtestceluvtimelimit = value; }
    }

    /// <summary>
    /// This method generates the string representation of the members of this instance.
    /// </summary>
    /// <returns>String representation.</returns>
    public override string Describe()
    {
        // No separator is added after base.Describe(), so the first limit line starts right where
        // the base text ends. Timestamps are listed in the reverse of their field order.
        // string.Format uses the current culture, so 1.5 may print as 1,5.
        string valueStr = string.Concat(
            base.Describe(),
            string.Format("DesTestCeltimelimit: {0}", this.DesTestCeltimelimit),
            Environment.NewLine,
            string.Format("RunTestCeltimelimit: {0}", this.RunTestCeltimelimit),
            Environment.NewLine,
            string.Format("AnimationTestCeltimelimit: {0}", this.AnimationTestCeltimelimit),
            Environment.NewLine,
            string.Format("FixedtestceluvTimelimit: {0}", this.FixedtestceluvTimelimit),
            Environment.NewLine,
            string.Format("UnloadTimestamps: key={0}; value={1}", this.UnloadTimestamps.Key, this.UnloadTimestamps.Value),
            Environment.NewLine,
            string.Format("ReadTimestamps: key={0}; value={1}", this.ReadTimestamps.Key, this.ReadTimestamps.Value),
            Environment.NewLine,
            string.Format("StateChangeTimestamps: key={0}; value={1}", this.StateChangeTimestamps.Key, this.StateChangeTimestamps.Value),
            Environment.NewLine,
            string.Format("CeptionTimestamps: key={0}; value={1}", this.CeptionTimestamps.Key, this.CeptionTimestamps.Value),
            Environment.NewLine,
            this.DescribeEntries());
        return valueStr;
    }
}
