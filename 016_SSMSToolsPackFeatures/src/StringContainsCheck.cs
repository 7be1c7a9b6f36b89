using System;
using System.Collections.Generic;

/// <summary>
/// Generic pattern that warns when a named attribute's text contains a fixed substring.
/// </summary>
sealed class StringContainsCheck : RuleBase
{
    private const string AttributeName = @"AttributeName";
    private const string SearchedText = @"SearchedText";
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

        // The comparison is ordinal and case-sensitive, and a match anywhere in the value counts.
        if (EPAData.GetEntries()[AttributeName].Contains(SearchedText))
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
