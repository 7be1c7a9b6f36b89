/*
 * Extends a frequency tracker with two pairs of longs and two doubles, and renders them as text
 * and as a keyed dictionary. Describe starts with the base description, adds four formatted lines,
 * then appends BuildReport output. Secondary, Counts and Offset hide the base members, so code
 * typed as the base class reads different values than code typed as RangeReport.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class RangeReport : FrequencyTracker<string>
{
    #region PropertiesAndFields

    private KeyValuePair<long, long> executableLines;
    private KeyValuePair<long, long> executedLines;
    private double percentage;
    private double percentageRaw;

    /// <summary>
    /// Hides the base Secondary; ToDictionary reaches the base value through base.Secondary, while
    /// plain Secondary means this pair.
    /// </summary>
    public new KeyValuePair<long, long> Secondary
    {
        get { return executableLines; }
        set { executableLines = value; }
    }

    public new KeyValuePair<long, long> Counts
    {
        get { return executedLines; }
        set { executedLines = value; }
    }

    public new double Offset
    {
        get { return percentage; }
        set { percentage = value; }
    }

    public double Tolerance
    {
        get { return percentageRaw; }
        set { percentageRaw = value; }
    }

    #endregion

    #region Constructors

    public RangeReport() { }

    public override string Describe()
    {
        StringBuilder retval = new StringBuilder();
        retval.Append(base.Describe());
        retval.Append(string.Format(Resources.OverallCoverage_Lbl, Offset));
        retval.Append(Environment.NewLine);
        retval.Append(string.Format(Resources.StatementsChanged_Lbl, Tolerance));
        retval.Append(Environment.NewLine);
        // Key is formatted before Value here, but ToDictionary writes these pairs as Value/Key.
        retval.Append(string.Format(Resources.NewStatementsCovered_Lbl, Counts.Key, Counts.Value));
        retval.Append(Environment.NewLine);
        retval.Append(string.Format(Resources.AllStatementsCovered_Lbl, Secondary.Key, Secondary.Value));
        retval.Append(Environment.NewLine);
        retval.Append(BuildReport());
        return retval.ToString();
    }

    #endregion

    #region XMLSerialization

    public override Dictionary<string, object> ToDictionary()
    {
        // The export entry adds Math.Sign(Range) to the base Offset: base Offset 10 with Range 5
        // gives 11, a negative Range gives 9, and zero leaves 10.
        return new Dictionary<string, object> {
            {Resources.XMLServer_Tag, Upper},
            {Resources.XMLDatabases_Tag, Lower },
            {Resources.XMLJob_Tag, Range},
            {Resources.XMLExport_Tag, base.Offset + Math.Sign(Range)},
            {Resources.CCBase_Tag, base.Secondary},
            {Resources.CC_Tag, Primary},
            {Resources.NewPercentage_Tag,string.Format("{0}/{1}",Counts.Value,Counts.Key)},
            {Resources.AllPercentage_Tag,string.Format("{0}/{1}",Secondary.Value,Secondary.Key) },
            {Resources.CCBaseRaw_Tag,NumberFormatter.TruncSign(Offset)},
            {Resources.CCRaw_Tag,NumberFormatter.TruncSign(Tolerance)}
        };
    }

    #endregion
}
