/*
 * Holds four long pairs and four double measures on top of a string-keyed frequency table, and
 * renders them as display text. ToDictionary puts the inherited members and these values into one
 * string-keyed map. Describe appends them as labelled lines after the base description. Every
 * property is a plain get/set, so callers must fill the values before either output is built.
 */
using System;
using System.Web;
using System.Linq;
using System.Windows;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Windows.Forms;

public class StatisticsReport2 : FrequencyTable<string>
{
    /// <summary>
    /// Each range is a Key/Value pair of longs that is only ever formatted for output, never
    /// computed here.
    /// </summary>
    private KeyValuePair<long, long> m_primaryRange;
    private KeyValuePair<long, long> m_secondaryRange;
    private KeyValuePair<long, long> m_tertiaryRange;
    private KeyValuePair<long, long> m_latestRange;
    /// <summary>
    /// These four doubles are written out through GridWindowController.FormatDecimal in
    /// ToDictionary and raw in Describe.
    /// </summary>
    private double m_average;
    private double m_deviation;
    private double m_minimum;
    private double m_maximum;
    public KeyValuePair<long, long> PrimaryRange
    {
        get
        {
            return m_primaryRange;
        }
        set
        {
            m_primaryRange = value;
        }
    }
    public KeyValuePair<long, long> SecondaryRange
    {
        get
        {
            return m_secondaryRange;
        }
        set
        {
            m_secondaryRange = value;
        }
    }
    public KeyValuePair<long, long> TertiaryRange
    {
        get
        {
            return m_tertiaryRange;
        }
        set
        {
            m_tertiaryRange = value;
        }
    }
    public KeyValuePair<long, long> LatestRange
    {
        get
        {
            return m_latestRange;
        }
        set
        {
            m_latestRange = value;
        }
    }
    public double Average
    {
        get
        {
            return m_average;
        }
        set
        {
            m_average = value;
        }
    }
    public double Deviation
    {
        get
        {
            return m_deviation;
        }
        set
        {
            m_deviation = value;
        }
    }
    public double Minimum
    {
        get
        {
            return m_minimum;
        }
        set
        {
            m_minimum = value;
        }
    }
    public double Maximum
    {
        get
        {
            return m_maximum;
        }
        set
        {
            m_maximum = value;
        }
    }
    /// <summary>
    /// Sets nothing, so until assigned every range is (0, 0) and every double is 0, which renders
    /// as "0\n0" and 0.
    /// </summary>
    public StatisticsReport2()
    {
    }
    public override Dictionary<string, object> ToDictionary()
    {
        // Ranges are written Value first, then Key, on two lines: PrimaryRange (10, 20) gives
        // "origin" = "20\n10". The doubles go to keys by position: Minimum to head1_delta, Maximum
        // to head2_delta, Average to head1_filter, Deviation to head2_filter.
        return new Dictionary<string, object>
        {
            { "timestamp", Timestamp },
            { "time", Time },
            { "note", Note },
            { "time_bar", (Bar + Math.Sign(Note)) },
            { "input_velocity", Secondary },
            { "input", Primary },
            { "origin", string.Format("{0}\n{1}", PrimaryRange.Value, PrimaryRange.Key) },
            { "body", string.Format("{0}\n{1}", SecondaryRange.Value, SecondaryRange.Key) },
            { "head1_delta", GridWindowController.FormatDecimal(Minimum) },
            { "head2_delta", GridWindowController.FormatDecimal(Maximum) },
            { "head1", string.Format("{0}\n{1}", TertiaryRange.Value, TertiaryRange.Key) },
            { "head2", string.Format("{0}\n{1}", LatestRange.Value, LatestRange.Key) },
            { "head1_filter", GridWindowController.FormatDecimal(Average) },
            { "head2_filter", GridWindowController.FormatDecimal(Deviation) }
        };
    }
    public override string Describe()
    {
        // No separator is added after the base text, and ranges are written Key first, so
        // PrimaryRange (10, 20) reads "Origin: 10, 20". Head2 comes before Head1 and Origin comes
        // last.
        return string.Concat(new string[]
        {
            base.Describe(),
            string.Format("Head1O: {0}", Average),
            Environment.NewLine,
            string.Format("Head2O: {0}", Deviation),
            Environment.NewLine,
            string.Format("BodyY: {0}", Minimum),
            Environment.NewLine,
            string.Format("OriginY: {0}", Maximum),
            Environment.NewLine,
            string.Format("Head2: {0}, {1}", LatestRange.Key, LatestRange.Value),
            Environment.NewLine,
            string.Format("Head1: {0}, {1}", TertiaryRange.Key, TertiaryRange.Value),
            Environment.NewLine,
            string.Format("Body: {0}, {1}", SecondaryRange.Key, SecondaryRange.Value),
            Environment.NewLine,
            string.Format("Origin: {0}, {1}", PrimaryRange.Key, PrimaryRange.Value),
            Environment.NewLine,
            GetFooter()
        });
    }
}
