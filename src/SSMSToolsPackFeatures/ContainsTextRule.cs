/*
 * Returns one item when the record's Conversion_type metadata contains a given marker, and an
 * empty list otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;

sealed class ContainsTextRule : Resolver
{
	public IList<ProductItem> Resolve(RecordState info)
	{
		List<ProductItem> lst = new List<ProductItem>();

		if (info.GetMetadata().ContainsKey("Conversion_type") == false)
			return lst;

		// This is an ordinal, case-sensitive substring test, so "PhysicalOp" matches anywhere in
		// the value but "physicalop" does not.
		if (info.GetMetadata()["Conversion_type"].Contains("PhysicalOp") == true)
		{
			ProductItem issue = new ProductItem();
			issue.SetPrice(IntConstants.fo(14));
			issue.SetName(StringTable.fh(1506));
			issue.SetCode(StringTable.fh(1401));
			lst.Add(issue);
		}

		return lst;
	}
}
