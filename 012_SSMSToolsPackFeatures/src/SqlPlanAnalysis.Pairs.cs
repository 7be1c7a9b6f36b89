using System.Collections.Generic;

/// <summary>Two values paired: a record with one of its metadata entries, as the plan-wide rules pair them (not in the
/// first commit); also the base of the other pairs that no part declares (FilterKind, Pair2).</summary>
internal class PackageBase<TFirst, TSecond>
{
    private readonly TFirst first;
    private readonly TSecond second;

    public PackageBase(TFirst first, TSecond second)
    {
        this.first = first;
        this.second = second;
    }

    public TFirst a()
    {
        return first;
    }

    public TSecond b()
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
        internal bool a(PackageBase<RecordState, KeyValuePair<string, string>> item)
        {
            return item.b().Key == "PhysicalOp" && item.b().Value.EndsWith("Lookup");
        }
    }
}
