using System;
using System.Collections.Generic;

/// <summary>
/// Generic pattern that warns when a named attribute holds a true value.
/// </summary>
sealed class ToggleCheck : RuleBase
{
    private const string AttributeName = @"AttributeName";
    private const double Category = 0;
    private const string WarningMessage = @"Warning message.";
    private const string WarningRecommendation = @"Recommendation.";

    public IList<Account> Evaluate(Settings EPAData)
    {
        List<Account> warnings = new List<Account>();

        if (!EPAData.GetEntries().ContainsKey(AttributeName))
        {
            return warnings;
        }

        // A value other than "True" or "False" makes Convert.ToBoolean throw.
        if (Convert.ToBoolean(EPAData.GetEntries()[AttributeName]))
        {
            Account warning = new Account();
            warning.SetBalance(Category);
            warning.SetOwner(WarningMessage);
            warning.SetEmail(WarningRecommendation);
            warnings.Add(warning);
        }

        return warnings;
    }
}
