/*
 * Adds four long pairs and four doubles to the KeyCounter base, and renders them with the base
 * counters in two forms. AsDictionary returns labelled values, and Describe returns "label,value"
 * lines of text. The labels in both are fixed strings, not derived from the property names.
 */
using System;
using System.Collections.Generic;

public class GeometryState : KeyCounter<string>
{
    public KeyValuePair<long, long> StartPoint
    {
        get; set;
    }

    public KeyValuePair<long, long> EndPoint
    {
        get; set;
    }

    public KeyValuePair<long, long> CenterPoint
    {
        get; set;
    }

    public KeyValuePair<long, long> Extent
    {
        get; set;
    }

    public double Scale
    {
        get; set;
    }

    public double Rotation
    {
        get; set;
    }

    public double Opacity
    {
        get; set;
    }

    public double Tolerance
    {
        get; set;
    }

    /// <summary>
    /// Every pair starts as (0,0) and every double as 0 until set.
    /// </summary>
    public GeometryState()
    {
    }

    public override Dictionary<string, object> AsDictionary()
    {
        Dictionary<string, object> dict = new Dictionary<string, object>
        {
            {"DateModified", base.Total},
            {"Description", base.Offset },
            {"Enums", base.Balance },
            {"LineLengthWithBufferChars", base.Limit + Math.Sign(base.Balance) },
            {"MaxBufferChars", base.Secondary },
            {"NumLinesActual", base.Primary }
        };
        // Each pair is written as Value then Key, so Key 2 with Value 10 gives "10/2".
        dict.Add("MaxEnumLineWidthToDisplay", String.Format("{0}/{1}", this.StartPoint.Value, this.StartPoint.Key));
        dict.Add("NumEnumsToDisplay", String.Format("{0}/{1}", this.EndPoint.Value, this.EndPoint.Key));
        // The doubles go through GridOperationsCommandHost.FormatDecimal here, while Describe
        // writes them with default String.Format output.
        dict.Add("EnumTextFormatted", GridOperationsCommandHost.FormatDecimal(this.Opacity));
        dict.Add("DescriptionTextFormatted", GridOperationsCommandHost.FormatDecimal(this.Tolerance));
        dict.Add("MaxDescriptionLineWidthToDisplay", String.Format("{0}/{1}", this.CenterPoint.Value, this.CenterPoint.Key));
        dict.Add("NumDescriptionLinesToDisplay", String.Format("{0}/{1}", this.Extent.Value, this.Extent.Key));
        dict.Add("LeftEdgeOfDescriptionPixels", GridOperationsCommandHost.FormatDecimal(this.Scale));
        dict.Add("LeftEdgeOfEnumsColumnPixels", GridOperationsCommandHost.FormatDecimal(this.Rotation));

        return dict;
    }

    public override string Describe()
    {
        // The base text comes first, then one line per property ending in Environment.NewLine,
        // then the DescribeCounts output last.
        var overview_text = base.Describe();
        overview_text += String.Format("LeftEdgeOfDescriptionPixels,{0}", this.Scale) + Environment.NewLine;
        overview_text += String.Format("LeftEdgeOfEnumsColumnPixels,{0}", this.Rotation) + Environment.NewLine;
        overview_text += String.Format("EnumTextFormatted,{0}", this.Opacity) + Environment.NewLine;
        overview_text += String.Format("DescriptionTextFormatted,{0}", this.Tolerance) + Environment.NewLine;
        // Pairs are joined Key then Value with no separator, so Key 3 with Value 40 gives "340".
        overview_text += String.Format("NumDescriptionLinesToDisplay,{0}{1}", this.Extent.Key, this.Extent.Value) + Environment.NewLine;
        overview_text += String.Format("MaxDescriptionLineWidthToDisplay,{0}{1}", this.CenterPoint.Key, this.CenterPoint.Value) + Environment.NewLine;
        overview_text += String.Format("NumEnumsToDisplay,{0}{1}", this.EndPoint.Key, this.EndPoint.Value) + Environment.NewLine;
        overview_text += String.Format("MaxEnumLineWidthToDisplay,{0}{1}", this.StartPoint.Key, this.StartPoint.Value) + Environment.NewLine;
        overview_text += this.DescribeCounts();

        return overview_text;
    }
}
