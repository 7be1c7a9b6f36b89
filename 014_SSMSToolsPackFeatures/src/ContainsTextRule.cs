/*
 * Returns one finding when the node has the property and its text contains a fixed resource
 * substring, else an empty list.
 */
using System;
using System.Collections.Generic;

internal sealed class ContainsTextRule : ItemProvider
{
	public IList<Finding> Evaluate(NodeDetails node)
	{
		List<Finding> list = new List<Finding>();
		if (!node.a().ContainsKey(ResourceStringLoader.GetString(18724)))
		{
			return list;
		}
		// string.Contains compares ordinally and case-sensitively.
		if (node.a()[ResourceStringLoader.GetString(18724)].Contains(ResourceStringLoader.GetString(18734)))
		{
			Finding item = new Finding();
			item.f(ResourceLookup.GetDoubleAt(15));
			item.b(ResourceStringLoader.GetString(18745));
			item.d(ResourceStringLoader.GetString(18512));
			list.Add(item);
		}
		return list;
	}
}
