/*
 * Extends FrequencyTracker<double> with three stored doubles that hide base members of the same
 * names, plus a ratio derived from them. It exposes these values as a text block through Describe
 * and as a keyed map through ToDictionary, and both format numbers through FormatKey.
 */
using System;
using System.Collections.Generic;

public class MeasurementRecord : FrequencyTracker<double>
{
    private double primary;
    private double secondary;
    private double offset;

    public new double Primary
    {
        get { return primary; }
        set { primary = value; }
    }

    public new double Secondary
    {
        get { return secondary; }
        set { secondary = value; }
    }

    /// <summary>
    /// Divides this class's Primary by the base Lower, and returns 0.0 when Lower is zero so there
    /// is no division by zero; for example, Primary 6 and Lower 3 give 2.
    /// </summary>
    public new double Counts
    {
        get
        {
            if (base.Lower != 0L)
                return Primary / base.Lower;

            return 0.0;
        }
    }

    public new double Offset
    {
        get { return offset; }
        set { offset = value; }
    }


    public MeasurementRecord()
    {
    }

    public override string Describe()
    {
        return base.Describe() +
            "[ " + FormatKey(Primary) + Environment.NewLine +
            "L: " + FormatKey(Secondary) + Environment.NewLine +
            "G: " + FormatKey(Counts) + Environment.NewLine +
            "-" + FormatKey(Offset) + Environment.NewLine +
            BuildReport();
    }

    public override Dictionary<string, object> ToDictionary()
    {
        // Keys mix base and hiding members: "L/R" and "in/out" read the base Secondary and
        // Primary, while "I/O" and "Global" read this class's fields.
        return new Dictionary<string, object>
        {
            { "RateIn", base.Upper },
            { "RateOut", base.Lower },
            { "Rate", base.Range },
            { "RateDiff", base.Offset + Math.Sign(base.Range) },
            { "I/O", FormatKey(Primary) },
            { "L/R", FormatKey(base.Secondary) },
            { "in/out", FormatKey(base.Primary) },
            { "LocalLR", FormatKey(Counts) },
            { "Global", FormatKey(Secondary) },
            { "-Bad", FormatKey(Offset) }
        };
    }

    public override string FormatKey(double value)
    {
        return NumberFormatter.Format(value);
    }
}
