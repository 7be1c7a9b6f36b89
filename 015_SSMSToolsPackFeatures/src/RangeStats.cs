/*
 * Extends a string-keyed frequency table with two pairs of longs and two doubles, and presents
 * them as readable text or as labelled values. Labels and format patterns come from StringTable
 * lookups by number. Describe builds on the base description, and ToDictionary mixes values read
 * from the base class with this class's own properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

public class RangeStats : FrequencyTable<string>
{
    /// <summary>
    /// Describe formats Key before Value, while ToDictionary passes Value before Key to the same
    /// kind of pattern.
    /// </summary>
    public KeyValuePair<long, long> Secondary
    {
        get;
        set;
    }

    public KeyValuePair<long, long> Counts
    {
        get;
        set;
    }

    public double Third
    {
        get;
        set;
    }

    public double Weight
    {
        get;
        set;
    }

    public RangeStats()
        : base()
    { 
    
    }

    public override string Describe()
    { 
        string lsRetVal = default;

        try
        {
            // A newline separates each formatted field, and get_risk_analytics output comes last.
            lsRetVal = string.Concat(new string[] { base.Describe(), string.Format(StringTable.GetString(55598), this.Third), Environment.NewLine, string.Format(StringTable.GetString(55578), this.Weight), Environment.NewLine, string.Format(StringTable.GetString(55671), this.Counts.Key, this.Counts.Value), Environment.NewLine, string.Format(StringTable.GetString(55659), this.Secondary.Key, this.Secondary.Value), Environment.NewLine, get_risk_analytics() });
        }
        catch (Exception)
        {
            throw;
        }

        return lsRetVal;
    }

    public override Dictionary<string, object> ToDictionary()
    { 
        Dictionary<string, object> loRetVal =   new Dictionary<string, object>();

        try
        {
            // The fourth entry adds the sign of the base Difference to the base Third: with Third
            // 2 and Difference -5 it holds 1, and a zero Difference leaves Third unchanged.
            loRetVal = new Dictionary<string, object>()
            {
                {StringTable.GetString(55631), base.First},
                {StringTable.GetString(55729), base.Second},
                {StringTable.GetString(55718), base.Difference},
                {StringTable.GetString(55723), base.Third + Math.Sign(base.Difference) },
                {StringTable.GetString(55704), base.Secondary},
                {StringTable.GetString(55684), base.Primary},
                {StringTable.GetString(55680), string.Format(StringTable.GetString(55797), this.Secondary.Value, this.Secondary.Key)},
                {StringTable.GetString(55803), string.Format(StringTable.GetString(55797), this.Counts.Value, this.Counts.Key)},
                {StringTable.GetString(55788), GridWindowController.FormatDecimal(this.Third)},
                {StringTable.GetString(55773), GridWindowController.FormatDecimal(this.Weight)},
            };
        }
        catch (Exception)
        {
            throw;
        }

        return loRetVal;
    }
}
