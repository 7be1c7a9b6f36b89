/*
 * Flags one plan operator: when its "SeekPredicate" property parses as boolean true, it returns a
 * single report item about implicit conversion warnings. A missing property or a false value gives
 * an empty list.
 */
using SSMSToolsPackFeatures.SqlEPA;
using System.Collections.Generic;

internal sealed class BooleanFlagRule : AnalysisRule
{
    public IList<ReportItem> Evaluate(PageStore planOperator)
    {
        var returnValue = new List<ReportItem>();
        var hasWarning = planOperator.GetPages().ContainsKey("SeekPredicate");
        if (!hasWarning)
        {
            return returnValue;
        }

        // Convert.ToBoolean accepts only the text "True" or "False", ignoring case; any other text
        // throws FormatException.
        var bla = System.Convert.ToBoolean(planOperator.GetPages()["SeekPredicate"]);
        if (bla)
        {
            var item = new ReportItem();
            item.SetAmount(ResourceTables.GetDouble(14));
            item.SetName($"Operator has warnings about implicit conversion!");
            item.SetLabel($"Check why - use Actual plan, go to caveats and see what are the warnings.");
            returnValue.Add(item);
        }

        return returnValue;
    }
}
