/*
 * Flags a record whose row volume exceeds the HighNumberOfRows setting. It needs a gate key before
 * doing anything. It prefers a direct row figure and otherwise falls back to Estimated_rows
 * multiplied by Number_of_Executions.
 */
using System;
using System.Collections.Generic;

sealed class RowCountRule : Resolver
{
	public IList<ProductItem> Resolve(RecordState info)
	{
		List<ProductItem> lst = new List<ProductItem>();

		if (info.GetMetadata().ContainsKey(StringTable.fh(1003)) == false)
			return lst;

		bool isHighNumberOfRows = false;

		// When the direct key is present, the fallback product is never checked, even if the
		// direct value stays under the limit.
		if (info.GetMetadata().ContainsKey(StringTable.fh(1008)))
		{
			if (Convert.ToDouble(info.GetMetadata()[StringTable.fh(1008)], System.Globalization.CultureInfo.InvariantCulture) > SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.Default().HighNumberOfRows)
				isHighNumberOfRows = true;
		}
		else if (info.GetMetadata().ContainsKey("Estimated_rows")
			&& info.GetMetadata().ContainsKey("Number_of_Executions"))
		{
			double estimatedRows = Convert.ToDouble(info.GetMetadata()["Estimated_rows"], System.Globalization.CultureInfo.InvariantCulture);
			double executions = Convert.ToDouble(info.GetMetadata()["Number_of_Executions"], System.Globalization.CultureInfo.InvariantCulture);

			// For example, 2000 rows × 50 executions = 100000, which is not flagged at a limit of
			// 100000 because the test is strict. 2001 × 50 is flagged.
			if (estimatedRows * executions > SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.Default().HighNumberOfRows)
				isHighNumberOfRows = true;
		}

		if (isHighNumberOfRows)
		{
			ProductItem issue = new ProductItem();
			issue.SetPrice(IntConstants.fo(15));
			// The message embeds the current limit between two localized fragments.
			issue.SetName(SSMSToolsPackFeatures.TextSearch.LocalizedSearch.EnterpriseRule_estimatedHighNumber1 + SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.Default().HighNumberOfRows.ToString()
				+ SSMSToolsPackFeatures.TextSearch.LocalizedSearch.EnterpriseRule_estimatedHighNumber2);
			issue.SetCode(StringTable.fh(839));
			lst.Add(issue);
		}

		return lst;
	}
}
