/*
 * Raises one plan-wide finding when the node count exceeds the configured maximum, embedding the
 * count in the message.
 */
using System.Collections.Generic;

internal sealed class OperatorCountRule : LookupProvider
{
	public IList<Finding> Evaluate(IList<NodeDetails> nodes)
	{
		List<Finding> list = new List<Finding>();
		int count = nodes.Count;
		// Strictly greater, so a count equal to the maximum passes.
		if (count > SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.GetInstance().MaxNumberOfPlanOperators)
		{
			Finding item = new Finding();
			item.f(ResourceLookup.GetDoubleAt(11));
			item.b(ResourceStringLoader.GetString(19584) + count.ToString() + ResourceStringLoader.GetString(19612));
			item.d(ResourceStringLoader.GetString(19616));
			list.Add(item);
		}
		return list;
	}
}
