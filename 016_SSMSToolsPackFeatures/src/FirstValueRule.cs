/*
 * Reads the first entry with one particular key, searching the nodes in order, and returns a
 * single advice item only when its value equals a specific string; otherwise the list is empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class FirstValueRule : IPlanAnalysisRule
{
    public IList<Account> Evaluate(IList<Settings> nodes)
    {
        // Later entries with the same key are ignored, and no match gives null.
        var value = nodes.SelectMany(node => node.GetEntries())
                         .Where(entry => entry.Key == StringTable.fj(31180))
                         .Select(entry => entry.Value)
                         .FirstOrDefault();
        List<Account> results = new List<Account>();
        if (value != null && value == StringTable.fj(30992))
        {
            var advice = new Account();
            advice.SetBalance(ConstantProvider.fq(1));
            advice.SetOwner(StringTable.fj(31015));
            advice.SetEmail("Memory Grants may be caused by parameter sniffing, expired/missing statistics, etc");
            results.Add(advice);
        }
        return results;
    }
}
