/*
 * Reports one item when an operator has "SecondaryIndex" set to true and its "PhysicalOperation"
 * is a loop join. If either property is missing, the list is empty.
 */
using SSMSToolsPackFeatures.SqlEPA;
using System;
using System.Collections.Generic;

internal sealed class UnsupportedFlagRule : AnalysisRule
{
    public IList<ReportItem> Evaluate(PageStore planOperator)
    {
        var returnValue = new List<ReportItem>();

        var is_secondary_isContainsKey = planOperator.GetPages().ContainsKey("SecondaryIndex");

        if (is_secondary_isContainsKey && planOperator.GetPages().ContainsKey("PhysicalOperation"))
        {
            // Text other than "True" or "False", in any case, throws FormatException here.
            var is_secondary_isSet = Convert.ToBoolean(planOperator.GetPages()["SecondaryIndex"]);

            // ToUpper makes the check ignore case, so "Loop Join" matches but "LoopJoin" does not.
            if (is_secondary_isSet && planOperator.GetPages()["PhysicalOperation"].ToUpper() == "LOOP JOIN")
            {
                var item = new ReportItem();
                item.SetAmount(ResourceTables.GetDouble(13));
                item.SetName("Operator uses a secondary index.");
                item.SetLabel($"Perhaps a Hash match operator would be better?");
                returnValue.Add(item);
            }
        }

        return returnValue;
    }
}
