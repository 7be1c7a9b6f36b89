/*
 * Yields at most one finding per node: only when both properties exist, the first converts to
 * true, and the second, upper-cased, equals a fixed resource value.
 */
using System;
using System.Collections.Generic;

internal sealed class BoolAndValueRule : ItemProvider
{
	public IList<Finding> Evaluate(NodeDetails node)
	{
		List<Finding> list = new List<Finding>();
		if (!node.a().ContainsKey(ResourceStringLoader.GetString(20084)))
		{
			return list;
		}
		if (!node.a().ContainsKey(ResourceStringLoader.GetString(20092)))
		{
			return list;
		}
		// Convert.ToBoolean throws on text other than true or false.
		if (!Convert.ToBoolean(node.a()[ResourceStringLoader.GetString(20084)]))
		{
			return list;
		}
		if (node.a()[ResourceStringLoader.GetString(20092)].ToUpper() == ResourceStringLoader.GetString(19970))
		{
			Finding item = new Finding();
			item.f(ResourceLookup.GetDoubleAt(13));
			item.b(ResourceStringLoader.GetString(19989));
			item.d(ResourceStringLoader.GetString(20172));
			list.Add(item);
		}
		return list;
	}
}
