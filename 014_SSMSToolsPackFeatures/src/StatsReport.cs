/*
 * Turns four count pairs and four double values into report output, together with position fields
 * from ReportBase. ToDictionary builds keyed entries, rendering each pair as "value / key" and
 * each double through GridWindowManager.FormatNumber. Describe appends labeled lines to the base
 * description.
 */
using System;
using System.Collections.Generic;

public class StatsReport : ReportBase<string>
{
    #region Properties
    /// <summary>
    /// Each counter pair feeds one "value / key" entry in ToDictionary.
    /// </summary>
    public KeyValuePair<long, long> FirstCounter { get; set; }
    public KeyValuePair<long, long> SecondCounter { get; set; }
    public KeyValuePair<long, long> ThirdCounter { get; set; }
    public KeyValuePair<long, long> FourthCounter { get; set; }
    public double Weight { get; set; }
    public double Bias { get; set; }
    public double Scale { get; set; }
    public double Offset { get; set; }
    #endregion
    public override Dictionary<string, object> ToDictionary()
    {
        return new Dictionary<string, object>
       {
            {"lstart", StartLine},
            {"lstop", EndLine},
            {"cstart", StartColumn},
            {"cstop", EndColumn+Math.Sign(StartColumn) },
            {"minc", MinColumn},
            {"mina", MinAlias},
            {"schemaObjectName", string.Format("{0} / {1}", FirstCounter.Value, FirstCounter.Key)},
            {"objectName", string.Format("{0} / {1}", SecondCounter.Value, SecondCounter.Key)},
            {"maxc", GridWindowManager.FormatNumber(Scale)},
            {"maxi", GridWindowManager.FormatNumber(Offset)},
            {"name", string.Format("{0} / {1}", ThirdCounter.Value, ThirdCounter.Key)},
            {"sourceText", string.Format("{0} / {1}", FourthCounter.Value, FourthCounter.Key)},
            {"text", GridWindowManager.FormatNumber(Weight)},
            {ResourceStringLoader.GetString(56640), GridWindowManager.FormatNumber(Bias)},

        };
    }

    public override string Describe()
    {
        // Output order is the base description, then the labeled lines, each followed by a
        // newline, then IndentedText last.
        return string.Concat(base.Describe(),
           string.Format("minC: {0}", Weight),
            Environment.NewLine,
            string.Format("maxC: {0}", Bias),
            Environment.NewLine,
              string.Format("minI: {0}", Scale),
            Environment.NewLine,
            string.Format("maxI: {0}", Offset),
            Environment.NewLine,
            string.Format("lstop: {0}", FourthCounter.Key, FourthCounter.Value),
            Environment.NewLine,
            string.Format("lstart: {0}", ThirdCounter.Key, ThirdCounter.Value),
            Environment.NewLine,
            string.Format("cstop: {0}", SecondCounter.Key, SecondCounter.Value),
            Environment.NewLine,
            string.Format("cstart: {0}", FirstCounter.Key, FirstCounter.Value),
            Environment.NewLine,
           this.IndentedText()
            );
        
    }
}
