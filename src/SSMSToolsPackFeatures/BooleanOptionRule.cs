/*
 * Returns a single item when one boolean metadata entry of the record is true, and an empty list
 * otherwise.
 */
using System;
using System.Collections.Generic;

sealed class BooleanOptionRule : Resolver
{
	public IList<ProductItem> Resolve(RecordState info)
	{
		List<ProductItem> lst = new List<ProductItem>();

		// A missing key gives an empty list, never null.
		if (info.GetMetadata().ContainsKey(StringTable.fh(389)) == false)
			return lst;

		if (Convert.ToBoolean(info.GetMetadata()[StringTable.fh(389)]) == true)
		{
			ProductItem issue = new ProductItem();
			issue.SetPrice(IntConstants.fo(0));
			issue.SetName(StringTable.fh(402));
			issue.SetCode(StringTable.fh(266));
			lst.Add(issue);
		}

		return lst;
	}
}
