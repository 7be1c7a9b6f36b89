/*
 * Finds the operators whose row count lies strictly between the smallest and largest counts of the
 * operators chosen by a property match. It lists them, each with its count and label, in one
 * report item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SSMSToolsPackFeatures.SqlEPA;

internal sealed partial class SkewedRowRule : IGroupSource
{
    public IList<ReportItem> FindSkewedOperators(IList<PageStore> operators)
    {
        var context = new SkewContext();

        context.HasOperators = false;
        // This query is lazy and runs again on every Count, Min and Max call; an operator appears
        // once for each of its matching properties.
        context.Operators = operators
            .SelectMany(o => o.GetPages(), (o, p) => new Dyad<PageStore, KeyValuePair<string, string>>(o, p))
            .Where(context.IsMatchingProperty)
            .Select(d => d.GetFirst());

        // Besides showing that nothing matched, this guard keeps Min and Max from throwing on an
        // empty sequence.
        if (context.Operators.Count() == 0)
        {
            return new List<ReportItem>();
        }

        // Except also drops duplicates. With matched counts of 10 and 50, an unmatched operator
        // with 30 rows is kept and one with 10 rows is not.
        var filtered = operators.Where(context.IsOutsideRowRange).Except(context.Operators);

        if (filtered.Count() == 0)
        {
            return new List<ReportItem>();
        }

        var r = new ReportItem();
        //fill model
        r.SetAmount(ResourceTables.GetDouble(10));
        r.SetName("Bookmarked are Composite Operator problems:");
        r.SetLabel(string.Empty);
        foreach (var i in filtered)
        {
            r.SetName(r.GetName() + Environment.NewLine + $"{i.GetCount()} {i.GetLabel()}");
        }

        return new List<ReportItem>() { r };
    }

    private sealed partial class SkewContext
    {
        public bool HasOperators;

        public IEnumerable<PageStore> Operators;

        internal bool IsOutsideRowRange(PageStore planOperator)
        {
            return planOperator.GetCount() > Operators.Min(o => o.GetCount())
                && planOperator.GetCount() < Operators.Max(o => o.GetCount());
        }
    }
}
