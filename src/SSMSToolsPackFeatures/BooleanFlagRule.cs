/*
 * Checks one boolean metadata entry of a record and returns a one-item list when it reads true,
 * otherwise an empty list.
 */
using System;
using System.Collections.Generic;

sealed class BooleanFlagRule : Resolver
{
	public IList<ProductItem> Resolve(RecordState info)
	{
		List<ProductItem> lst = new List<ProductItem>();

		if (info.GetMetadata().ContainsKey(StringTable.fh(1070)) == false)
			return lst;

		// Convert.ToBoolean reads only "True" or "False" text, in any case; other text throws
		// instead of counting as false.
		if (Convert.ToBoolean(info.GetMetadata()[StringTable.fh(1070)]) == true)
		{
			ProductItem issue = new ProductItem();
			issue.SetPrice(IntConstants.fo(13));
			issue.SetName(StringTable.fh(1079));
			issue.SetCode(StringTable.fh(1115));
			lst.Add(issue);
		}
		
		return lst;
	}
}
