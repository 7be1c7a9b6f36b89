/*
 * Reports, in one advice item, the nodes whose revision lies strictly between the lowest and
 * highest revision of the candidate nodes, leaving the candidates out. A candidate is a node with
 * at least one entry that IsCandidate accepts.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class DurationRangeRule : IPlanAnalysisRule
{
    public IList<Account> Evaluate(IList<Settings> nodes)
    {
        var filter = new DurationFilter { IsActive = false };
        var results = new List<Account>();
        // A node appears once for each matching entry, and this lazy query runs again at each
        // later Count, Min and Max.
        filter.Candidates = nodes.SelectMany(node => node.GetEntries(), (node, entry) => new Duo<Settings, KeyValuePair<string, string>>(node, entry))
                                 .Where(filter.IsCandidate)
                                 .Select(pair => pair.GetFirst());
        // Returning early here keeps the Min and Max calls in IsWithinRange away from an empty
        // sequence, where they would throw.
        if (filter.Candidates.Count() == 0)
        {
            return results;
        }
        var outliers = nodes.Where(filter.IsWithinRange).Except(filter.Candidates);
        if (outliers.Count() == 0)
        {
            return results;
        }
        var advice = new Account();
        advice.SetBalance(ConstantProvider.fq(11));
        advice.SetEmail(StringTable.fj(31214));
        advice.SetOwner(StringTable.fj(31287));
        foreach (var node in outliers)
        {
            advice.SetOwner(advice.GetOwner() + Environment.NewLine +
                            node.GetRevision().ToString() + StringTable.fj(31347) + node.GetLabel());
        }
        results.Add(advice);
        return results;
    }

    private sealed partial class DurationFilter
    {
        public bool IsActive;
        public IEnumerable<Settings> Candidates;

        internal bool IsWithinRange(Settings node)
        {
            long revision = node.GetRevision();
            // Both bounds are exclusive: with candidate revisions 3 and 9, a node at 5 qualifies
            // but nodes at 3 or 9 do not.
            if (revision > Candidates.Min(candidate => candidate.GetRevision()))
            {
                return revision < Candidates.Max(candidate => candidate.GetRevision());
            }
            return false;
        }
    }
}
