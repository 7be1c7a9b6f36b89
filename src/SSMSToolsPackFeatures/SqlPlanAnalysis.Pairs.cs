using System.Collections.Generic;

/// <summary>Two values paired: a record with one of its metadata entries, as the plan-wide rules pair them, and a card
/// with its findings (PlanDiagramControl); not in the first commit, whose callers name it PackageBase and FilterKind.
/// Also the base of Pair2, which no part declares.</summary>
internal class ValuePair<TFirst, TSecond>
{
    private readonly TFirst first;
    private readonly TSecond second;

    public ValuePair(TFirst first, TSecond second)
    {
        this.first = first;
        this.second = second;
    }

    public TFirst GetFirst()
    {
        return first;
    }

    public TSecond GetSecond()
    {
        return second;
    }
}

/// <summary>The rule's other half, not in the first commit: which records bound the span.</summary>
internal sealed partial class SequenceGapRule
{
    private sealed partial class RecordSpanState
    {
        /// <summary>
        /// The bounding records are the lookup operators (a physical operator named "... Lookup"): the
        /// other copies of this rule (015 SkewedRowRule) title their finding "Bookmarked are Composite
        /// Operator problems", the operators between bookmark lookups.
        /// </summary>
        internal bool IsCandidate(ValuePair<RecordState, KeyValuePair<string, string>> item)
        {
            return item.GetSecond().Key == "PhysicalOp" && item.GetSecond().Value.EndsWith("Lookup");
        }
    }
}
