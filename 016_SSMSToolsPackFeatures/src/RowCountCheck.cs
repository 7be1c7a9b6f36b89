using System;
using System.Collections.Generic;
using System.Globalization;
using SSMSToolsPackFeatures.SqlEPA;

/// <summary>
/// Warns when the estimated rows an operator handles exceed the configured threshold.
/// </summary>
sealed class RowCountCheck : RuleBase
{
    private const string RequiredAttributeName = @"RequiredAttributeName";

    public IList<Account> Evaluate(Settings EPAData)
    {
        List<Account> warnings = new List<Account>();

        // Without the required attribute, no row figures are examined.
        if (!EPAData.GetEntries().ContainsKey(RequiredAttributeName))
        {
            return warnings;
        }

        bool HighNumberOfRows = false;

        // The estimated row count takes precedence. Rows read times executions is used only when
        // that count is absent.
        if (EPAData.GetEntries().ContainsKey(EPACustomSettings.EstimatedNumberOfRows))
        {
            if (Convert.ToDouble(EPAData.GetEntries()[EPACustomSettings.EstimatedNumberOfRows], CultureInfo.CurrentCulture) > EPACustomSettings.GetInstance().HighNumberOfRows)
            {
                HighNumberOfRows = true;
            }
        }
        else if (EPAData.GetEntries().ContainsKey(EPACustomSettings.EstimatedRowsRead)
            && EPAData.GetEntries().ContainsKey(EPACustomSettings.EstimatedNumberOfExecutions))
        {
            double EstimatedRowsRead = Convert.ToDouble(EPAData.GetEntries()[EPACustomSettings.EstimatedRowsRead], CultureInfo.CurrentCulture);
            double EstimatedNumberOfExecutions = Convert.ToDouble(EPAData.GetEntries()[EPACustomSettings.EstimatedNumberOfExecutions], CultureInfo.CurrentCulture);

            // For example, 5000 rows read over 40 executions gives 200000, compared with the
            // threshold. Double keeps large products from overflowing.
            if (EstimatedRowsRead * EstimatedNumberOfExecutions > EPACustomSettings.GetInstance().HighNumberOfRows)
            {
                HighNumberOfRows = true;
            }
        }

        if (HighNumberOfRows)
        {
            Account warning = new Account();
            warning.SetBalance(EPACategories.PerName(EPACategories.PerformanceMetrics.IO));
            warning.SetOwner(@"The estimated number of rows above threshold of " + EPACustomSettings.GetInstance().HighNumberOfRows.ToString() + ".");
            warning.SetEmail(@"A high number of rows may cause I/O load and disk spills.");
            warnings.Add(warning);
        }

        return warnings;
    }
}
