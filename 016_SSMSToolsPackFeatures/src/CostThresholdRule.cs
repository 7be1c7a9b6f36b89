/*
 * Sums one keyed value across all plan nodes and, when the total exceeds a threshold, returns a
 * single advice item; otherwise the returned list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class CostThresholdRule : IPlanAnalysisRule
{
    public IList<Account> Evaluate(IList<Settings> nodes)
    {
        var results = new List<Account>();
        var cost = nodes.SelectMany(node => node.GetEntries())
                        .Where(entry => entry.Key == StringTable.fj(30989))
                        .Sum(entry => Convert.ToDouble(entry.Value));
        if (cost > ConstantProvider.fq(10))
        {
            var advice = new Account();
            advice.SetBalance(ConstantProvider.fq(8));
            advice.SetOwner("The plan has the cost of " + (cost * ConstantProvider.fq(9)).ToString("##.##") + "% for the TOP operator." + Environment.NewLine + "May be related to the 'OPTION (FAST N)' compiler hint");
            advice.SetEmail("This can result in poor query performance");
            results.Add(advice);
        }
        return results;
    }
}
