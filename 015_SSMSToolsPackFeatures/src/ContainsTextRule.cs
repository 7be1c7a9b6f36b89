/*
 * Reports one item when an operator's "CheckedProperty" value contains the text "CheckedText"; an
 * operator without that property, or whose value lacks that text, gives an empty list.
 */
using System.Collections.Generic;

internal sealed class ContainsTextRule : AnalysisRule
{
    public IList<ReportItem> Evaluate(PageStore planOperator)
    {
        var returnValue = new List<ReportItem>();
        var hasProperty = planOperator.GetPages().ContainsKey("CheckedProperty");
        if (!hasProperty)
        {
            return returnValue;
        }

        // The match is ordinal and case-sensitive, so "checkedtext" is not found.
        if (planOperator.GetPages()["CheckedProperty"].Contains("CheckedText"))
        {
            var item = new ReportItem();
            item.SetAmount(ResourceTables.GetDouble(15));
            item.SetName("Operator property contains the checked text.");
            item.SetLabel("Review the operator properties.");
            returnValue.Add(item);
        }

        return returnValue;
    }
}
