/*
 * Four rules each take a list of RecordState items and return a list of ProductItem warnings that
 * stays empty when nothing is found. ValueTotalRule adds up one numeric metadata value across all
 * records and warns above a threshold. FirstValueRule checks the first matching metadata value.
 * SequenceGapRule collects the records that pass its candidate test and reports the other records
 * whose timestamps fall strictly between them. OperatorCountRule compares the record count with a
 * configured maximum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

internal sealed class ValueTotalRule : Filter
{
    public IList<ProductItem> Apply(IList<RecordState> records)
    {
        List<ProductItem> wrns = new List<ProductItem>();

        // Values are parsed with the invariant culture, so "1.5" reads as 1.5 on any machine
        // locale; a non-numeric value makes Convert throw. With no matching key, the sum is 0.
        var vals =
            from record in records
            from valuePair in record.GetMetadata()
            where valuePair.Key == StringTable.fh(2487)
            select Convert.ToDouble(valuePair.Value, CultureInfo.InvariantCulture);

        double totalSubTreeCost = vals.Sum();

        // The test is strictly greater, so a total equal to the threshold adds no warning.
        if (totalSubTreeCost > IntConstants.fo(8))
        {
            ProductItem wrn = new ProductItem();
            wrn.SetPrice(IntConstants.fo(6));
            // The reported figure is the total scaled by a constant factor and formatted with a
            // format string.
            wrn.SetName(StringTable.fh(2219) + (totalSubTreeCost * IntConstants.fo(7)).ToString(StringTable.fh(2261)) + StringTable.fh(2271) + Environment.NewLine + StringTable.fh(2294));
            wrn.SetCode(StringTable.fh(2144));
            wrns.Add(wrn);
        }

        return wrns;
    }
}

internal sealed class FirstValueRule : Filter
{
    public IList<ProductItem> Apply(IList<RecordState> records)
    {
        // Records and their pairs are read in order, and only the first pair with the key counts;
        // later matches are ignored.
        string retVal =
            (from record in records
             from valuePair in record.GetMetadata()
             where valuePair.Key == StringTable.fh(2422)
             select valuePair.Value).FirstOrDefault();

        List<ProductItem> retWarnings = new List<ProductItem>();

        // A missing key gives null and returns the empty list; any value other than the one exact
        // string also returns it.
        if (retVal == null || retVal != StringTable.fh(2498))
            return retWarnings;

        ProductItem warning = new ProductItem();
        warning.SetPrice(IntConstants.fo(1));
        warning.SetName(StringTable.fh(2505));
        warning.SetCode(StringTable.fh(2331));
        retWarnings.Add(warning);

        return retWarnings;
    }
}

internal sealed partial class SequenceGapRule : Filter
{
    private sealed partial class RecordSpanState
    {
        public bool IsActive;

        public IEnumerable<RecordState> Candidates;

        /// <summary>
        /// Both bounds are exclusive: with candidates at timestamps 3 and 8, only records stamped 4
        /// through 7 fall in range. Min and Max re-enumerate Candidates on every call.
        /// </summary>
        internal bool IsWithinRange(RecordState record)
        {
            return record.GetTimestamp() > Candidates.Min(i => i.GetTimestamp())
                && record.GetTimestamp() < Candidates.Max(i => i.GetTimestamp());
        }
    }

    public IList<ProductItem> Apply(IList<RecordState> records)
    {
        RecordSpanState state = new RecordSpanState();
        List<ProductItem> retWarnings = new List<ProductItem>();

        state.IsActive = false;
        // The query is lazy, so each Count, Min, Max and Except runs it again over records. A
        // record with several passing pairs appears once per pair.
        state.Candidates = records
            .SelectMany(record => record.GetMetadata(), (record, valuePair) => new ValuePair<RecordState, KeyValuePair<string, string>>(record, valuePair))
            .Where(state.IsCandidate)
            .Select(item => item.GetFirst());

        if (state.Candidates.Count() == 0)
            return retWarnings;

        // Except removes the candidates themselves and also yields each remaining record only
        // once.
        IEnumerable<RecordState> problemOps = records.Where(state.IsWithinRange).Except(state.Candidates);

        if (problemOps.Count() == 0)
            return retWarnings;

        ProductItem warning = new ProductItem();
        warning.SetPrice(IntConstants.fo(9));
        warning.SetCode(StringTable.fh(1680));
        warning.SetName(StringTable.fh(1753));
        // Each problem record adds one new line with its timestamp and title.
        foreach (RecordState op in problemOps)
            warning.SetName(warning.GetName() + Environment.NewLine + op.GetTimestamp() + StringTable.fh(1565) + op.GetTitle());

        retWarnings.Add(warning);

        return retWarnings;
    }
}

internal sealed class OperatorCountRule : Filter
{
    public IList<ProductItem> Apply(IList<RecordState> records)
    {
        List<ProductItem> retWarnings = new List<ProductItem>();

        int operatorCount = records.Count;

        // Each record counts as one operator, and the warning is added only when the count is
        // above the configured maximum.
        if (operatorCount > SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.Default().MaxNumberOfPlanOperators)
        {
            ProductItem warning = new ProductItem();
            warning.SetPrice(IntConstants.fo(10));
            warning.SetName(StringTable.fh(1577) + operatorCount.ToString() + StringTable.fh(1597));
            warning.SetCode(StringTable.fh(1609));
            retWarnings.Add(warning);
        }

        return retWarnings;
    }
}
