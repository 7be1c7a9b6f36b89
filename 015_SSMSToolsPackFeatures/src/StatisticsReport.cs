/*
 * Extends a double-keyed frequency table with three settable values and a ratio, hiding same-named
 * base members with new; Describe and ToDictionary report these beside base values, each number
 * formatted by KeyToString.
 */
using System;
using System.Collections.Generic;

public class StatisticsReport : FrequencyTable<double>
{
    double x11, y1, y2 ;

    /// <summary>
    /// Hiding means code holding a FrequencyTable&lt;double&gt; reference still reads the base
    /// Primary, not x11.
    /// </summary>
    public new double Primary
    {
        get
        {
            return this.x11;
        }

        set
        {
            this.x11 = value;
        }
    }

    public new double Secondary
    {
        get
        {
            return this.y1;
        }

        set
        {
            this.y1 = value;
        }
    }

    /// <summary>
    /// Returns -1 instead when base.Second is zero; otherwise, for example, Primary 6 over
    /// base.Second 4 gives 1.5.
    /// </summary>
    public new double Counts
    {
        get
        {
            if (base.Second != 0)
            {
                return this.Primary / base.Second;
            }
            return -1;
        }
    }

    public new double Third
    {
        get
        {
            return this.y2;
        }

        set
        {
            this.y2 = value;
        }
    }

    public StatisticsReport()
    {
    }

    /// <summary>
    /// Each appended line ends with a newline, and the result of j follows them.
    /// </summary>
    public override string Describe()
    {
        return base.Describe()
            + $" y21={KeyToString(Primary)}{Environment.NewLine}"
            + $" x2={KeyToString(Secondary)}{Environment.NewLine}"
            + $" x1={KeyToString(Counts)}{Environment.NewLine}"
            + $" x21={KeyToString(Third)}{Environment.NewLine}"
            + this.j();
    }

    public override Dictionary<string, object> ToDictionary()
    {
        // The nameof keys carry field names but hold base values; y10 adds the sign of
        // base.Difference to base.Third, so Third 5 and Difference -3 give 4.
        return new Dictionary<string, object>
                    {
                        { nameof(x11), base.First },
                        { nameof(y2), base.Second },
                        { nameof(y1), base.Difference },
                        { "y10", base.Third + Math.Sign(base.Difference) },
                        { "y21", KeyToString(Primary) },
                        { "y20", KeyToString(base.Secondary) },
                        { "x", KeyToString(base.Primary) },
                        { "x1", KeyToString(Counts) },
                        { "x2", KeyToString(Secondary) },
                        { "x21", KeyToString(Third) },
                    }  ;
    }

    public override string KeyToString(double a)
    {
        return GridWindowController.FormatDecimal(a);
    }
}
