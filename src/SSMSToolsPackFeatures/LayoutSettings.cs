/*
 * Adds four long pairs and four doubles to a string frequency tracker and renders them two ways.
 * ToDictionary returns a keyed map of inherited values plus these settings. Describe joins the
 * base description, one line per setting and a closing report.
 */
using System;
using System.Collections.Generic;

public class LayoutSettings : FrequencyTracker<string>
{
    public KeyValuePair<long, long> LowRange { get; set; }

    public KeyValuePair<long, long> MidRange { get; set; }

    public KeyValuePair<long, long> HighRange { get; set; }

    public KeyValuePair<long, long> ExtraRange { get; set; }

    public double Width { get; set; }

    public double Height { get; set; }

    public double Scale { get; set; }

    public double Offset2 { get; set; }

    public override Dictionary<string, object> ToDictionary()
    {
        // The fourth entry adds Math.Sign(Range) to Offset, so Offset 10 with Range -3 stores 9,
        // and a zero Range leaves Offset unchanged.
        var result = new Dictionary<string, object>
        {
            { StringTable.fj(64476), Upper },
            { StringTable.fj(64482), Lower },
            { StringTable.fj(64499), Range },
            { StringTable.fj(64504), Offset + Math.Sign(Range) },
            { StringTable.fj(62473), Secondary },
            { StringTable.fj(62485), Primary }
        };
        // One format string serves all four range entries, each given Value before Key, the
        // reverse of the order Describe passes them.
        string rangeFormat = StringTable.fj(62503);
        result.Add(StringTable.fj(62481), string.Format(rangeFormat, LowRange.Value, LowRange.Key));
        result.Add(StringTable.fj(62505), string.Format(rangeFormat, MidRange.Value, MidRange.Key));
        // Doubles go through NumberFormatter here, while Describe hands the raw doubles to
        // string.Format.
        result.Add(StringTable.fj(62527), NumberFormatter.Format(Scale));
        result.Add(StringTable.fj(62529), NumberFormatter.Format(Offset2));
        result.Add(StringTable.fj(62548), string.Format(rangeFormat, HighRange.Value, HighRange.Key));
        result.Add(StringTable.fj(62553), string.Format(rangeFormat, ExtraRange.Value, ExtraRange.Key));
        result.Add(StringTable.fj(62574), NumberFormatter.Format(Width));
        result.Add(StringTable.fj(62591), NumberFormatter.Format(Height));
        return result;
    }

    public override string Describe()
    {
        // Each setting line ends with Environment.NewLine, so BuildReport's text starts on its own
        // line. Ranges are listed from ExtraRange down to LowRange.
        return string.Concat(new[]
        {
            base.Describe(),
            string.Format(StringTable.fj(62593), Width),
            Environment.NewLine,
            string.Format(StringTable.fj(62621), Height),
            Environment.NewLine,
            string.Format(StringTable.fj(62634), Scale),
            Environment.NewLine,
            string.Format(StringTable.fj(62656), Offset2),
            Environment.NewLine,
            string.Format(StringTable.fj(62695), ExtraRange.Key, ExtraRange.Value),
            Environment.NewLine,
            string.Format(StringTable.fj(62715), HighRange.Key, HighRange.Value),
            Environment.NewLine,
            string.Format(StringTable.fj(62751), MidRange.Key, MidRange.Value),
            Environment.NewLine,
            string.Format(StringTable.fj(62772), LowRange.Key, LowRange.Value),
            Environment.NewLine,
            BuildReport()
        });
    }
}
