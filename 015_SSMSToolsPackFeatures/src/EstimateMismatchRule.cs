/*
 * Compares an operator's actual and estimated row counts against a tolerance band taken from the
 * custom settings, and returns one report item when the actual count falls outside it. If either
 * count is absent, nothing is reported.
 */
using SSMSToolsPackFeatures.SqlEPA;
using System;
using System.Collections.Generic;
using System.Globalization;

internal sealed class EstimateMismatchRule : AnalysisRule
{
    public IList<ReportItem> Evaluate(PageStore planOperator)
    {
        decimal estimatedRows = 0;
        decimal actualRows = 0;
        var recommendations = new List<ReportItem>();

        if (!planOperator.GetPages().ContainsKey("ActualRows"))
        {
            return recommendations;
        }

        if (!planOperator.GetPages().ContainsKey("EstimateRows"))
        {
            return recommendations;
        }

        // Parsing uses the invariant culture, since the plan text is written independently of the
        // user's locale.
        actualRows = decimal.Parse(planOperator.GetPages()["ActualRows"], (NumberStyles)ResourceTables.GetInt(117), System.Globalization.CultureInfo.InvariantCulture);
        // Text that cannot be parsed as a number throws FormatException here.
        estimatedRows = decimal.Parse(planOperator.GetPages()["EstimateRows"], (NumberStyles)ResourceTables.GetInt(117), System.Globalization.CultureInfo.InvariantCulture);

        // The setting is scaled into a fraction. If it comes to 0.2 with 100 estimated rows, the
        // band is 80 to 120. An actual count of 130 is reported, but 120 is not, because both
        // comparisons are strict.
        decimal percentage = Convert.ToDecimal(EPACustomSettings.a().DiffBetweenActualAndEstimatedForAnyOperator) / ResourceTables.GetInt(66);
        if (actualRows > estimatedRows * (1 + percentage) || actualRows < estimatedRows * (1 - percentage))
        {
            //fill model
            var model = new ReportItem();
            model.SetAmount(ResourceTables.GetDouble(12));
            int allowedDifference = EPACustomSettings.a().DiffBetweenActualAndEstimatedForAnyOperator;
            // Placeholder {0} takes the actual count and {1} the estimate, matching the argument
            // order.
            model.SetName(string.Format("Operator - difference between estimated and actual rows over " + allowedDifference.ToString("0") + "%. Estimated: {1} Actual: {0}.", actualRows, estimatedRows));
            model.SetLabel("Outdated statistics on table or query" + Environment.NewLine + "Update the statistics and check the estimates again.");

            recommendations.Add(model);
        }

        return recommendations;
    }
}
