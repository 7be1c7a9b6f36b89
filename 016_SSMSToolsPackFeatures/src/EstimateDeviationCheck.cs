using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using SSMSToolsPackFeatures.SqlEPA;

/// <summary>
/// Flags an operator whose actual row count falls outside the configured percentage band around its
/// estimate; one warning at most.
/// </summary>
sealed class EstimateDeviationCheck : RuleBase
{
    public IList<Account> Evaluate(Settings EPAData)
    {
        List<Account> warnings = new List<Account>();

        // Both counts are required, since estimated-only plans carry no actual rows, so nothing is
        // reported then.
        if (!EPAData.GetEntries().ContainsKey(EPACustomSettings.ActualNumberOfRows)
            || !EPAData.GetEntries().ContainsKey(EPACustomSettings.EstimatedNumberOfRows))
        {
            return warnings;
        }

        // Parsing uses the current culture with NumberStyles.Any, so the separators must match
        // that culture or Decimal.Parse throws.
        decimal actualNumberOfRows =
            Decimal.Parse(EPAData.GetEntries()[EPACustomSettings.ActualNumberOfRows], NumberStyles.Any, CultureInfo.CurrentCulture);

        decimal estimatedNumberOfRows =
            Decimal.Parse(EPAData.GetEntries()[EPACustomSettings.EstimatedNumberOfRows], NumberStyles.Any, CultureInfo.CurrentCulture);

        // The setting is a whole percentage, so 25 becomes 0.25 here.
        decimal estimatedVsActualDifferenceAsPercentage =
            Convert.ToDecimal(EPACustomSettings.GetInstance().DiffBetweenActualAndEstimatedForAnyOperator) / 100;

        // With 25% and an estimate of 1000, any actual below 750 or above 1250 warns. An estimate
        // of 0 warns for any actual above 0.
        if ((actualNumberOfRows < estimatedNumberOfRows * (1 - estimatedVsActualDifferenceAsPercentage))
            || (actualNumberOfRows > estimatedNumberOfRows * (1 + estimatedVsActualDifferenceAsPercentage)))
        {
            Account warning = new Account();
            warning.SetBalance(EPACategories.PerName(EPACategories.PerformanceMetrics.Statistics));
            warning.SetOwner(
                string.Format(
                    @"High Variance Between Estimated vs " +
                    @"Actual Number Of Rows (" +
                    EPACustomSettings.GetInstance().DiffBetweenActualAndEstimatedForAnyOperator.ToString("N0") + @"%+" +
                    @"); Actual={0}" +
                    @", Estimated={1}",
                    actualNumberOfRows,
                    estimatedNumberOfRows));
            warning.SetEmail(
                @"Update Statistics For Accurate " +
                Environment.NewLine +
                @"Estimates.");
            warnings.Add(warning);
        }

        return warnings;
    }
}
