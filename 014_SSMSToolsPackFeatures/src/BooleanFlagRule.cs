/*
 * Returns one finding when the node has the property and its value converts to true; a missing
 * property or a false value gives an empty list.
 */
using System;
using System.Collections.Generic;

internal sealed class BooleanFlagRule : ItemProvider
{
	public IList<Finding> Evaluate(NodeDetails node)
	{
		List<Finding> list = new List<Finding>();
		if (!node.a().ContainsKey(ResourceStringLoader.GetString(20109)))
		{
			return list;
		}
		if (Convert.ToBoolean(node.a()[ResourceStringLoader.GetString(20109)]))
		{
			Finding item = new Finding();
			item.f(ResourceLookup.GetDoubleAt(14));
			item.b(ResourceStringLoader.GetString(20106));
			item.d(ResourceStringLoader.GetString(20150));
			list.Add(item);
		}
		return list;
	}
}
