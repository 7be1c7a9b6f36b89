/*
 * Judges the whole plan by its operator count and returns at most one report item.
 */
using System.Collections.Generic;
using SSMSToolsPackFeatures.SqlEPA;

internal sealed class OperatorCountRule : IGroupSource
{
    public IList<ReportItem> Evaluate(IList<PageStore> operators)
    {
        var numberOfOperators = operators.Count;

        // With a maximum of 50, a plan of 50 operators returns an empty list and a plan of 51
        // returns one item.
        if (numberOfOperators <= EPACustomSettings.a().MaxNumberOfPlanOperators)
        {
            return new List<ReportItem>();
        }

        //fill model
        var model = new ReportItem();
        model.SetAmount(ResourceTables.GetDouble(11));
        model.SetName($"Query plan has {numberOfOperators} operators. Plan too complex?");
        model.SetLabel("Plan overview");

        var r = new List<ReportItem>() { model };

        return r;
    }
}
