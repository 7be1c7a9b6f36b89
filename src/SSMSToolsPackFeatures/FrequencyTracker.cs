/*
 * Keeps a tally of long values per key and renders them as a text report of the largest and
 * smallest entries. BuildReport formats each key through FormatKey, sorts once by value
 * descending, then takes a top slice and a bottom slice sized by the settings value TopNValues.
 * Describe adds the Primary and Secondary keys to the base description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PostSharp.Patterns.Diagnostics;
using SSMSToolsPackFeatures.GridDataOperations;

public abstract class FrequencyTracker<TDimension> : SpanDescriptor
{
    public TDimension Primary { get; set; }
    public TDimension Secondary { get; set; }
    /// <summary>
    /// Created empty by the constructor; the setter is private, so callers add entries to this same
    /// dictionary.
    /// </summary>
    public Dictionary<TDimension,long> Counts { get; private set; }

    public FrequencyTracker()
    {
        this.Counts = new Dictionary<TDimension, long>();
    }

    [Log(AttributeExclude = true)]    
    public override string Describe()
    {        
        return base.Describe() +
            "Current dimension: "+FormatKey(this.Primary)+Environment.NewLine +
            "Previous dimension: "+FormatKey(this.Secondary)+Environment.NewLine;
    }

    [Log(AttributeExclude = true)]    
    public virtual string FormatKey(TDimension value)
    {        
        // A null reference-type key makes this call throw, so override it to format such keys.
        return value.ToString();
    }

    [Log(AttributeExclude = true)]    
    protected virtual string BuildReport()
    {
        // Sorting once lets both slices read the same descending order; with values 5, 9 and 2 and
        // TopNValues of 2, the top slice is 9 then 5.
        List<KeyValuePair<string,long>> STimeCollection = 
            this.Counts
            .Select(x => new KeyValuePair<string, long>(this.FormatKey(x.Key),x.Value))
            .OrderByDescending(x => x.Value)
            .ToList();
        
        IEnumerable<KeyValuePair<string,long>> topTimings = 
            STimeCollection
            .Take(GridDataOperationsSettings.GetInstance().TopNValues)
            ;
        
        IEnumerable<KeyValuePair<string,long>> lowestTimings = 
            STimeCollection
            .TakeLastItems(GridDataOperationsSettings.GetInstance().TopNValues)
            .Reverse()
            ;
        return 
            "TOP LONGEST EXECUTION TIMES:" + Environment.NewLine +
            String.Join(Environment.NewLine, topTimings.Select(x => string.Format("{1,-15:N0}ms -> {0}",x.Key,x.Value))) + Environment.NewLine +
            "TOP LOWEST EXECUTION TIMES:" +Environment.NewLine +
            String.Join(Environment.NewLine, lowestTimings.Select(x => string.Format("{1,-15:N0}ms -> {0}",x.Key,x.Value))) +Environment.NewLine;
    }
}
