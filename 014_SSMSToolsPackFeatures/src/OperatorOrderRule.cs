/*
 * Finds nodes whose c() value lies strictly between the smallest and largest c() among nodes
 * having a property accepted by MatchesPair, excluding those matched nodes, and reports them all
 * in one finding.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed partial class OperatorOrderRule : LookupProvider
{
	public IList<Finding> Evaluate(IList<NodeDetails> nodes)
	{
		OperatorRange range = new OperatorRange();
		List<Finding> list = new List<Finding>();
		range.HasOperators = false;
		// Lazy query: a node appears once per matching property, and the query is re-run by each
		// Count, Min and Max call.
		range.Operators = nodes
			.SelectMany(node => node.a(), (node, property) => new Twin<NodeDetails, KeyValuePair<string, string>>(node, property))
			.Where(range.MatchesPair)
			.Select(pair => pair.First());
		if (range.Operators.Count() == 0)
		{
			return list;
		}
		// Example: matched c() values 3 and 9 list unmatched nodes with 4 to 8; a single matched
		// node, or equal extremes, lists none.
		IEnumerable<NodeDetails> lowEstimates = nodes.Where(range.IsWithinRowRange).Except(range.Operators);
		if (lowEstimates.Count() == 0)
		{
			return list;
		}
		Finding item = new Finding();
		item.f(ResourceLookup.GetDoubleAt(10));
		item.b(ResourceStringLoader.GetString(19563));
		item.d(ResourceStringLoader.GetString(19511));
		using (IEnumerator<NodeDetails> enumerator = lowEstimates.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				NodeDetails node = enumerator.Current;
				item.b(string.Concat(new string[]
				{
					item.a(),
					Environment.NewLine,
					node.c().ToString(),
					ResourceStringLoader.GetString(19708),
					node.e()
				}));
			}
		}
		list.Add(item);
		return list;
	}

	private sealed partial class OperatorRange
	{
		public bool HasOperators;

		public IEnumerable<NodeDetails> Operators;

		internal bool IsWithinRowRange(NodeDetails node)
		{
			if (node.c() > Operators.Min(other => other.c()))
			{
				return node.c() < Operators.Max(other => other.c());
			}
			return false;
		}
	}
}
