/*
 * Flags a record whose Compile_memory metadata exceeds the configured MaxCompileMemory, returning
 * one item whose name quotes that limit, or an empty list.
 */
using System;
using System.Collections.Generic;

sealed class CompileMemoryRule : Resolver
{
	public IList<ProductItem> Resolve(RecordState info)
	{
		List<ProductItem> lst = new List<ProductItem>();

		if (info.GetMetadata().ContainsKey("Compile_memory") == false)
			return lst;

		// The comparison is strict: with a limit of 1000, a value of 1000 adds nothing and 1001
		// adds an item. Non-integer text throws.
		if (Convert.ToInt32(info.GetMetadata()["Compile_memory"]) > SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.Default().MaxCompileMemory)
		{
			ProductItem issue = new ProductItem();
			issue.SetPrice(IntConstants.fo(15));
			// The current limit is placed between two localized text fragments.
			issue.SetName(SSMSToolsPackFeatures.TextSearch.LocalizedSearch.EnterpriseRule_compileMemory1 + SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.Default().MaxCompileMemory.ToString()
				+ SSMSToolsPackFeatures.TextSearch.LocalizedSearch.EnterpriseRule_compileMemory2);
			issue.SetCode(StringTable.fh(615));
			lst.Add(issue);
		}
		
		return lst;
	}
}
