using System;
using System.Collections.Generic;
using SSMSToolsPackFeatures.SqlEPA;

/// <summary>
/// Reports one warning when any statement carries a missing-index hint.
/// </summary>
sealed class BooleanSettingCheck : RuleBase
{
    public IList<Account> Evaluate(Settings EPAData)
    {
        List<Account> warnings = new List<Account>();

        if (!EPAData.GetEntries().ContainsKey(EPACustomSettings.MissingIndexInAnyStatement))
        {
            return warnings;
        }

        // Convert.ToBoolean accepts only "True" or "False" text, in any case; other values throw.
        if (Convert.ToBoolean(EPAData.GetEntries()[EPACustomSettings.MissingIndexInAnyStatement]))
        {
            Account warning = new Account();
            warning.SetBalance(EPACategories.PerName(EPACategories.PerformanceMetrics.Indexes));
            warning.SetOwner(@"Missing Index Warnings.");
            warning.SetEmail(@"See recommendations in MissingIndex node of plan xml.");
            warnings.Add(warning);
        }

        return warnings;
    }
}
