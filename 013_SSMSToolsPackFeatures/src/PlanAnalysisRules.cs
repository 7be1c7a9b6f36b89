/*
 * Six plan-checking rules, each of which reads the key/value map from a SettingsStore through its
 * Evaluate method and returns a list of SummaryEntry findings, each with a weight, a name and a
 * description. Each rule returns an empty list early when a key it needs is absent. Thresholds
 * come either from the EPACustomSettings singleton or from numbered elements of ArrayDataAccess.
 * Weights come from ArrayDataAccess. RegexPatternRule can return several entries, one for each
 * qualifying match, while every other rule returns at most one. The rules share no state beyond
 * the settings singleton.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SSMSToolsPackFeatures.SqlEPA;
using System.Globalization;
using System.Text.RegularExpressions;

/// <summary>
/// Compiled memory for the estimated plan is above a certain custom setting
/// </summary>
internal sealed class CompileMemoryRule : ItemHandler
{
	/// <summary>
	/// Evaluate
	/// </summary>
	/// <returns>A list of the reports that have been found</returns>
	public IList<SummaryEntry> Evaluate(SettingsStore planInformation)
	{
		// The list comes back empty both when the key is missing and when the threshold is not
		// exceeded.
		List<SummaryEntry> warnings = new List<SummaryEntry>();

		if (!planInformation.GetValues().ContainsKey("CompileMemory"))
			return warnings;

		// The comparison is strict, so a value equal to MaxCompileMemory produces no entry; a
		// value that Convert cannot turn into an Int32 throws instead of being skipped.
		if (Convert.ToInt32(planInformation.GetValues()["CompileMemory"]) > EPACustomSettings.GetInstance().MaxCompileMemory)
		{
			SummaryEntry entry = new SummaryEntry();
			// The same weight element is used by RowCountRule and RatioRule, so these three
			// findings carry equal weight.
			entry.SetWeight(ArrayDataAccess.GetDoubleElement(16));
			// The current custom setting is concatenated into the name, so the message shows the
			// threshold that was exceeded.
			entry.SetName("The compilation process requires the allocation of memory in which to build up the plan. The amount of memory allocated depends on the size, that is, the complexity of the query, but in some cases where the query is very large, the memory required to store the internal query processor tree can be significant. The reasons can be Many joins; large IN lists; Lots of nested sub queries; An indexed view; Distributed partitioned view; Remote data access. Microsoft uses pre-defined Reserved Memory for Plan Compilation size defaults. Limits for this Error are:32 bit SQL Server: 2 MBs,64 bit X64: 16 MBs,64 bit IA64: 32 MBs.This Error has reached your Custom Setting value which is " + EPACustomSettings.GetInstance().MaxCompileMemory.ToString() + " Bytes");
			entry.SetDescription("Compile memory can be lowered by simplifying complex queries so that the query is processed in smaller chunks. See a description on my blog or at Compilation Memory and SQL Server 2005 Reserved Memory Plan Cache Errors In SQL Server x86 and x64 (32 and 64 bit) By Alex Sample.");
			warnings.Add(entry);
		}

		return warnings;
	}
}

/// <summary>
/// Number of rows is larger than a certain custom setting
/// </summary>
internal sealed class RowCountRule : ItemHandler
{
	/// <summary>
	/// Evaluate
	/// </summary>
	/// <returns>A list of the reports that have been found</returns>
	public IList<SummaryEntry> Evaluate(SettingsStore planInformation)
	{
		List<SummaryEntry> warnings = new List<SummaryEntry>();
		var values = planInformation.GetValues();

		// This key only gates the rule; its value is never read.
		if (!values.ContainsKey(StringTable.GetString(9114)))
			return warnings;

		bool isHigh = false;

		// A direct value takes precedence, and the product below is used only when it is absent.
		// For example, 1000 rows times a factor of 50 gives 50000, which fires when
		// HighNumberOfRows is 10000.
		if (values.ContainsKey(StringTable.GetString(9071)))
		{
			// InvariantCulture makes the parse independent of the machine's decimal separator.
			if (Convert.ToDouble(values[StringTable.GetString(9071)], CultureInfo.InvariantCulture) > EPACustomSettings.GetInstance().HighNumberOfRows)
				isHigh = true;
		}
		else if (values.ContainsKey(StringTable.GetString(9056)) && values.ContainsKey(StringTable.GetString(9079)))
		{
			double rows = Convert.ToDouble(values[StringTable.GetString(9056)], CultureInfo.InvariantCulture);
			double factor = Convert.ToDouble(values[StringTable.GetString(9079)], CultureInfo.InvariantCulture);

			if (rows * factor > EPACustomSettings.GetInstance().HighNumberOfRows)
				isHigh = true;
		}

		if (isHigh)
		{
			SummaryEntry entry = new SummaryEntry();
			entry.SetWeight(ArrayDataAccess.GetDoubleElement(16));
			entry.SetName(StringTable.GetString(9024) + EPACustomSettings.GetInstance().HighNumberOfRows.ToString() + StringTable.GetString(9003));
			entry.SetDescription(StringTable.GetString(9022));
			warnings.Add(entry);
		}

		return warnings;
	}
}

/// <summary>
/// A plan option is switched on
/// </summary>
internal sealed class BooleanOptionRule : ItemHandler
{
	/// <summary>
	/// Evaluate
	/// </summary>
	/// <returns>A list of the reports that have been found</returns>
	public IList<SummaryEntry> Evaluate(SettingsStore planInformation)
	{
		List<SummaryEntry> suggestions = new List<SummaryEntry>();
		var values = planInformation.GetValues();

		if (!values.ContainsKey(StringTable.GetString(15864)))
			return suggestions;

		// Convert.ToBoolean must accept the stored value or it throws; only true produces the
		// suggestion.
		if (Convert.ToBoolean(values[StringTable.GetString(15864)]))
		{
			SummaryEntry entry = new SummaryEntry();
			entry.SetWeight(ArrayDataAccess.GetDoubleElement(0));
			entry.SetName(StringTable.GetString(15821));
			entry.SetDescription(StringTable.GetString(15733));
			suggestions.Add(entry);
		}

		return suggestions;
	}
}

/// <summary>
/// A part of the plan matches a pattern in a certain context
/// </summary>
internal sealed class RegexPatternRule : ItemHandler
{
	/// <summary>
	/// Evaluate
	/// </summary>
	/// <returns>A list of the reports that have been found</returns>
	public IList<SummaryEntry> Evaluate(SettingsStore planInformation)
	{
		List<SummaryEntry> suggestions = new List<SummaryEntry>();
		var values = planInformation.GetValues();

		if (!values.ContainsKey(StringTable.GetString(15507)))
			return suggestions;

		// The value is split on a single character taken from the integer table, and each piece is
		// then examined on its own.
		string[] parts = values[StringTable.GetString(15507)].Split(new char[] { (char)ArrayDataAccess.GetIntElement(43) });

		foreach (string part in parts)
		{
			// The same pattern is compiled again for every part.
			Regex regex = new Regex(StringTable.GetString(15461));

			foreach (Match match in regex.Matches(part))
			{
				// A match at index 0 is skipped, so only matches with text before them are
				// considered.
				if (match.Index <= 0)
					continue;

				// A match is reported if the text before it contains one marker or the text after
				// it contains the other, and it is skipped only when neither marker is found. A
				// part with two qualifying matches yields two entries.
				if (!part.Substring(0, match.Index).Contains(StringTable.GetString(15484)) &&
						!part.Substring(match.Index + match.Length).Contains(StringTable.GetString(15486)))
					continue;

				SummaryEntry entry = new SummaryEntry();
				entry.SetWeight(ArrayDataAccess.GetDoubleElement(12));
				// The whole part is placed in the name, and the matched text is placed in the
				// description.
				entry.SetName(StringTable.GetString(15480) + part + StringTable.GetString(15451));
				entry.SetDescription(StringTable.GetString(15367) + match.Value + StringTable.GetString(16334));
				suggestions.Add(entry);
			}
		}

		return suggestions;
	}
}

/// <summary>
/// A ratio of plan values is outside of the expected range
/// </summary>
internal sealed class RatioRule : ItemHandler
{
	/// <summary>
	/// Evaluate
	/// </summary>
	/// <returns>A list of the reports that have been found</returns>
	public IList<SummaryEntry> Evaluate(SettingsStore planInformation)
	{
		List<SummaryEntry> warnings = new List<SummaryEntry>();
		var values = planInformation.GetValues();

		// There are three early exits: the key is missing, its value differs from the expected
		// string, or any of the three operands is missing.
		if (!values.ContainsKey(StringTable.GetString(16328)))
			return warnings;
		else if (values[StringTable.GetString(16328)] != StringTable.GetString(16349))
			return warnings;
		else if ((!values.ContainsKey(StringTable.GetString(16344))) ||
				(!values.ContainsKey(StringTable.GetString(16301))) ||
				(!values.ContainsKey(StringTable.GetString(16288))))
			return warnings;

		double numerator = Convert.ToDouble(values[StringTable.GetString(16344)], CultureInfo.InvariantCulture);
		double first = Convert.ToDouble(values[StringTable.GetString(16301)], CultureInfo.InvariantCulture);
		double second = Convert.ToDouble(values[StringTable.GetString(16288)], CultureInfo.InvariantCulture);
		// For example, with a numerator of 200, first of 10 and second of 4, the ratio is 5. A
		// zero product gives infinity, which fires, or NaN, which never fires because every
		// comparison with NaN is false.
		double ratio = numerator / (first * second);

		// Values equal to either bound are treated as inside the range and produce no entry.
		if (ratio > ArrayDataAccess.GetDoubleElement(5) || ratio < ArrayDataAccess.GetDoubleElement(13))
		{
			SummaryEntry entry = new SummaryEntry();
			entry.SetWeight(ArrayDataAccess.GetDoubleElement(16));
			entry.SetName(StringTable.GetString(16269));
			entry.SetDescription(StringTable.GetString(16137) + Environment.NewLine + StringTable.GetString(16121));
			warnings.Add(entry);
		}

		return warnings;
	}
}

/// <summary>
/// Number of rows in a sort is larger than a certain custom setting
/// </summary>
internal sealed class SortRowsRule : ItemHandler
{
	/// <summary>
	/// Evaluate
	/// </summary>
	/// <returns>A list of the reports that have been found</returns>
	public IList<SummaryEntry> Evaluate(SettingsStore planInformation)
	{
		List<SummaryEntry> suggestions = new List<SummaryEntry>();
		var values = planInformation.GetValues();

		if (!values.ContainsKey(StringTable.GetString(16063)))
			return suggestions;
		else if (values[StringTable.GetString(16063)] != StringTable.GetString(16048))
			return suggestions;

		// The starting value is the same table element that later serves as the minimum factor;
		// rows keeps it when neither row key is present.
		double rows = ArrayDataAccess.GetDoubleElement(2);

		// A direct row value takes precedence over a base value multiplied by a factor.
		if (values.ContainsKey(StringTable.GetString(16015)))
		{
			rows = Convert.ToDouble(values[StringTable.GetString(16015)], CultureInfo.InvariantCulture);
		}
		else if (values.ContainsKey(StringTable.GetString(16000)))
		{
			rows = Convert.ToDouble(values[StringTable.GetString(16000)], CultureInfo.InvariantCulture);

			if (values.ContainsKey(StringTable.GetString(16023)))
			{
				double factor = Convert.ToDouble(values[StringTable.GetString(16023)], CultureInfo.InvariantCulture);

				// The factor is applied only when it exceeds that element. For example, a base of
				// 5000 and a factor of 3 give 15000.
				if (factor > ArrayDataAccess.GetDoubleElement(2))
					rows *= factor;
			}
		}

		// The comparison is strict, so a row count equal to MaxRowsForSort is not reported.
		if (rows > EPACustomSettings.GetInstance().MaxRowsForSort)
		{
			SummaryEntry entry = new SummaryEntry();
			// This weight element differs from the ones the other rules use.
			entry.SetWeight(ArrayDataAccess.GetDoubleElement(17));
			entry.SetName(StringTable.GetString(15968) + EPACustomSettings.GetInstance().MaxRowsForSort.ToString() + StringTable.GetString(15951));
			entry.SetDescription(StringTable.GetString(15898));
			suggestions.Add(entry);
		}

		return suggestions;
	}
}
