/*
 * Converts each value to a string, keeps the smallest and largest under the default string
 * comparer and counts each distinct string; StringSummary then exposes those results, with
 * totalRows in Minimum and the value count in Maximum, as a describable report and a labelled
 * dictionary.
 */
using System;
using System.Collections.Generic;

public class StringStatistics
{
	public Interval ComputeStringStatistics(IList<object> values, long totalRows)
	{
		// Empty input returns with empty-string bounds instead of leaving them unset.
		var o = new StringSummary {Minimum = totalRows, MinValue = "", MaxValue = ""};

		if (values.Count == 0)
			return o;

		o.Maximum = values.Count;
		// Seeding with the first value lets the loop compare against a real entry.
		o.MinValue = values[0];
		o.MaxValue = values[0];

		var minValue = o.MinValue.ToString();
		var maxValue = o.MaxValue.ToString();

		for (var i = 0; i < values.Count; i++)
		{
			var s = values[i].ToString();
			var cmp = Comparer<string>.Default;
			if (cmp.Compare(s, minValue) < 0)
				minValue = s;
			if (cmp.Compare(s, maxValue) > 0)
				maxValue = s;

			if (!o.DistinctValues.ContainsKey(s))
				o.DistinctValues.Add(s, 0);
		    o.DistinctValues[s]++;
		}

		o.MinValue = minValue;
		o.MaxValue = maxValue;
        o.Step = o.DistinctValues.Count;
		return o;
	}
}

public class StringSummary : ReportBase<object>
{
    public override string Describe()
    {
        return base.Describe() + GetMinMaxMarkup();
    }

    public override Dictionary<string, object> AsDictionary()
    {
        // Math.Sign adds one to Step when Span is positive and subtracts one when it is negative.
        return new Dictionary<string, object>
                   {
                       { ResourceStringLoader.GetString(54243), Minimum },
                       { ResourceStringLoader.GetString(54261), Maximum },
                       { ResourceStringLoader.GetString(54266), Span },
                       { ResourceStringLoader.GetString(54159), Step + Math.Sign(Span) },
                       { ResourceStringLoader.GetString(54172), MaxValue },
                       { ResourceStringLoader.GetString(54168), MinValue }
                   };
    }
}
