/*
 * Compares a record's actual row count with its estimated scan rows and returns one item when the
 * actual falls outside a tolerance band. The band is a percentage taken from the EPA custom
 * settings. An empty list comes back when either figure is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using SSMSToolsPackFeatures;
using SSMSToolsPackFeatures.SqlEPA;

sealed class EstimateDeviationRule : Resolver
{
	public IList<ProductItem> Resolve(RecordState info)
	{
		List<ProductItem> lst = new List<ProductItem>();

		if (info.GetMetadata().ContainsKey("Actual_rows") == false
			|| info.GetMetadata().ContainsKey("Estimated_scan_rows") == false)
			return lst;

		// Invariant culture with NumberStyles.Any reads "1,234.5" as 1234.5 under any user locale.
		// Unparsable text throws.
		decimal actualNumberOfRows = Decimal.Parse(info.GetMetadata()["Actual_rows"], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);
		// The setting is a whole percentage, so 50 becomes 0.5.
		decimal percentCoef = Convert.ToDecimal(SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.Default().DiffBetweenActualAndEstimatedForAnyOperator) / 100;
		decimal estimatedNumberOfRows = Decimal.Parse(info.GetMetadata()["Estimated_scan_rows"], System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture);

		// With an estimate of 1000 and a setting of 50, the band is 500 to 1500. An actual of 400
		// or 1600 is flagged, while 500 and 1500 are not. A zero estimate flags any nonzero
		// actual.
		if (actualNumberOfRows < estimatedNumberOfRows * (1 - percentCoef)
			|| actualNumberOfRows > estimatedNumberOfRows * (1 + percentCoef))
		{
			ProductItem issue = new ProductItem();
			issue.SetPrice(IntConstants.fo(11));
			// The joined localized fragments act as the format string, and the actual and
			// estimated counts are its arguments.
			issue.SetName(String.Format(SSMSToolsPackFeatures.TextSearch.LocalizedSearch.EnterpriseRule_estimateVsActualEqual
				+ SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.Default().DiffBetweenActualAndEstimatedForAnyOperator
				.ToString(StringTable.fh(2010))
				+ SSMSToolsPackFeatures.TextSearch.LocalizedSearch.EnterpriseRule_estimatedActualOperator, actualNumberOfRows, estimatedNumberOfRows));
			issue.SetCode(SSMSToolsPackFeatures.TextSearch.LocalizedSearch.EnterpriseRule_actualIsBeyondEstimated
				+ Environment.NewLine
				+ SSMSToolsPackFeatures.TextSearch.LocalizedSearch.EnterpriseRule_actualIsBeyondEstimated_Description);
			lst.Add(issue);
		}

		return lst;
	}
}
