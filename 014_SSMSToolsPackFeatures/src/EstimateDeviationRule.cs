/*
 * Flags a node whose actual row count falls outside a band around its estimated count, with the
 * band width set by a user percentage setting; a node missing either count gives no finding.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

internal sealed class EstimateDeviationRule : ItemProvider
{
	public IList<Finding> Evaluate(NodeDetails node)
	{
		List<Finding> list = new List<Finding>();
		if (!node.a().ContainsKey(ResourceStringLoader.GetString(20307)))
		{
			return list;
		}
		if (!node.a().ContainsKey(ResourceStringLoader.GetString(20324)))
		{
			return list;
		}
		// Parsing uses the invariant culture and throws if the text does not match the allowed
		// number styles.
		decimal actualRows = decimal.Parse(node.a()[ResourceStringLoader.GetString(20307)], (NumberStyles)ResourceLookup.GetIntAt(117), CultureInfo.InvariantCulture);
		decimal estimatedRows = decimal.Parse(node.a()[ResourceStringLoader.GetString(20324)], (NumberStyles)ResourceLookup.GetIntAt(117), CultureInfo.InvariantCulture);
		// The setting is scaled to a fraction by a looked-up divisor, and it is read from the
		// settings singleton again below for the message.
		decimal tolerance = Convert.ToDecimal(SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.GetInstance().DiffBetweenActualAndEstimatedForAnyOperator) / new decimal(ResourceLookup.GetIntAt(66));
		// Bounds are exclusive: with estimated 200 and tolerance 0.5, actual 100 or 300 pass while
		// 99 or 301 are flagged; an estimate of 0 flags any nonzero actual.
		if (actualRows < estimatedRows * (1m - tolerance) || actualRows > estimatedRows * (1m + tolerance))
		{
			Finding item = new Finding();
			item.f(ResourceLookup.GetDoubleAt(12));
			int percentage = SSMSToolsPackFeatures.SqlEPA.EPACustomSettings.GetInstance().DiffBetweenActualAndEstimatedForAnyOperator;
			item.b(string.Format(ResourceStringLoader.GetString(20331) + percentage.ToString(ResourceStringLoader.GetString(20273)) + ResourceStringLoader.GetString(20286), actualRows, estimatedRows));
			item.d(ResourceStringLoader.GetString(20390) + Environment.NewLine + ResourceStringLoader.GetString(20051));
			list.Add(item);
		}
		return list;
	}
}
