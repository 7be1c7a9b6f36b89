/*
 * Maps inherited summary fields to output labels and appends the report text to the base
 * description.
 */
using System;
using System.Collections.Generic;

public class TextSummary : FrequencyTracker<object>
{
    public override string Describe()
    {
        return base.Describe() + BuildReport();
    }

    public override Dictionary<string, object> ToDictionary()
    {
        return new Dictionary<string, object>()
        {
            {"Smelly Constructs", Upper },
            {"Lower", Lower },
            {"Instance Counts", Range },
            {"Max Counts", Offset + Math.Sign(Range) },
            {"Weighted Counts", Secondary },
            {"Description", Primary }
        };
    }
}
