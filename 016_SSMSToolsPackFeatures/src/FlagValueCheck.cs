using System;
using System.Collections.Generic;
using SSMSToolsPackFeatures.SqlEPA;

/// <summary>
/// Warns when an operator is a table scan over a clustered index.
/// </summary>
sealed class FlagValueCheck : RuleBase
{
    public IList<Account> Evaluate(Settings EPAData)
    {
        List<Account> warnings = new List<Account>();

        // Both attributes must be present; if either is missing, no warning is raised.
        if (!EPAData.GetEntries().ContainsKey(EPACustomSettings.IsTableScan)
            || !EPAData.GetEntries().ContainsKey(EPACustomSettings.IndexKind))
        {
            return warnings;
        }

        // The index kind is compared case-insensitively through ToUpper, so "Clustered" matches
        // too.
        if (Convert.ToBoolean(EPAData.GetEntries()[EPACustomSettings.IsTableScan])
            && EPAData.GetEntries()[EPACustomSettings.IndexKind].ToUpper() == @"CLUSTERED")
        {
            Account warning = new Account();
            warning.SetBalance(EPACategories.PerName(EPACategories.PerformanceMetrics.Indexes));
            warning.SetOwner(@"Full Index Scan Identified With Clustered Index");
            warning.SetEmail(@"Review Query And Query Predicates More Narrowly For Better Search Performance.");
            warnings.Add(warning);
        }

        return warnings;
    }
}
