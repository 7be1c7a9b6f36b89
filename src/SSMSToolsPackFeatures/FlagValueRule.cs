/*
 * Returns one item only when two metadata entries are both present, the first reads true and the
 * second matches a fixed table value. Otherwise it returns an empty list.
 */
using System;
using System.Collections.Generic;

sealed class FlagValueRule : Resolver
{
	public IList<ProductItem> Resolve(RecordState info)
	{
		List<ProductItem> lst = new List<ProductItem>();

		if (info.GetMetadata().ContainsKey(StringTable.fh(1173)) == false 
			|| info.GetMetadata().ContainsKey(StringTable.fh(1181)) == false)
			return lst;

		// The second value is upper-cased using the current culture before it is compared, so its
		// original casing does not matter.
		if (Convert.ToBoolean(info.GetMetadata()[StringTable.fh(1173)]) == true 
			&& info.GetMetadata()[StringTable.fh(1181)].ToUpper() == StringTable.fh(1199))
		{
			ProductItem issue = new ProductItem();
			issue.SetPrice(IntConstants.fo(12));
			issue.SetName(StringTable.fh(1206));
			issue.SetCode(StringTable.fh(1261));
			lst.Add(issue);
		}

		return lst;
	}
}
