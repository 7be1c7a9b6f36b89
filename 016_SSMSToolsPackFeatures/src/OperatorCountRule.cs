/*
 * Returns one advice item when the plan's node count exceeds the configured maximum number of plan
 * operators, otherwise an empty list.
 */
using System.Collections.Generic;

internal sealed class OperatorCountRule : IPlanAnalysisRule
{
    public IList<Account> Evaluate(IList<Settings> nodes)
    {
        var results = new List<Account>();
        int count = nodes.Count;
        // The comparison is strict: with a limit of 150, 151 nodes trigger the advice but 150 do
        // not.
        if (count > SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.GetInstance()
                   .MaxNumberOfPlanOperators)
        {
            var advice = new Account();
            advice.SetBalance(ConstantProvider.fq(12));
            advice.SetOwner("This plan has too many operators, " + count.ToString() + " (its default is to show up to 150)");
            advice.SetEmail("Too many operators can sometimes have a negative performance impact on the analysis");
            results.Add(advice);
        }
        return results;
    }
}
