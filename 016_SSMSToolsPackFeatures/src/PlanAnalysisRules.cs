/*
 * Two rules read a settings entry map and return a list of Account records, one per problem found,
 * where an empty list means nothing to report. One splits a comma-separated entry and flags
 * pattern matches that sit next to given markers. The other works out a row weight from one of two
 * entries, optionally scaled, and compares it with the MaxRowsForSort limit held by the
 * EPACustomSettings singleton. Each call builds a fresh list and keeps no state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using SSMSToolsPackFeatures.SqlEPA;

internal sealed class CommaListRule : RuleBase
{
    public IList<Account> Evaluate(Settings settings)
    {
        List<Account> problems = new List<Account>();
        // A missing key is not an error; the rule simply yields the empty list.
        if (!settings.GetEntries().ContainsKey(StringTable.fj(29250)))
        {
            return problems;
        }

        // The split is on plain commas with no trimming, so spaces around each piece stay part of
        // the text that is matched and searched.
        string[] lineSeparators = settings.GetEntries()[StringTable.fj(29250)].Split(',');

        foreach (string sqlStatement in lineSeparators)
        {
            Regex regex = new Regex(StringTable.fj(29256));

            foreach (Match m in regex.Matches(sqlStatement))
            {
                // A match at position zero is ignored, so a pattern at the very start of a piece
                // is never reported.
                if (m.Index > 0)
                {
                    // The match is reported when the text before it contains the first marker or
                    // the text after it contains the second; if neither holds it is skipped.
                    if (!sqlStatement.Substring(0, m.Index).Contains(StringTable.fj(29279)) &&
                        !sqlStatement.Substring(m.Index + m.Length).Contains(StringTable.fj(29277)))
                    {
                        continue;
                    }

                    // Each qualifying match adds its own problem, so one piece can yield several
                    // entries.
                    Account problem = new Account();
                    problem.SetBalance(ConstantProvider.fq(13));
                    problem.SetOwner(StringTable.fj(29275) + sqlStatement + StringTable.fj(29306));
                    problem.SetEmail(StringTable.fj(29366) + m.Value + StringTable.fj(29421));
                    problems.Add(problem);
                }
            }
        }
        return problems;
    }
}

internal sealed class MaxRowsRule : RuleBase
{
    public IList<Account> Evaluate(Settings settings)
    {
        List<Account> problems = new List<Account>();
        if (!settings.GetEntries().ContainsKey(StringTable.fj(27678)))
        {
            return problems;
        }
        // The rule runs only when the entry equals one exact value, compared ordinally and
        // case-sensitively.
        if (settings.GetEntries()[StringTable.fj(27678)] != StringTable.fj(27683))
        {
            return problems;
        }

        double weight = ConstantProvider.fq(3);
        // The first weight entry wins; the second is read only when the first is absent, and only
        // the second can be scaled.
        if (settings.GetEntries().ContainsKey(StringTable.fj(27694)))
        {
            // Parsing follows the current culture's decimal separator, and a non-numeric value
            // throws FormatException.
            weight = Convert.ToDouble(settings.GetEntries()[StringTable.fj(27694)], CultureInfo.CurrentCulture);
        }
        else if (settings.GetEntries().ContainsKey(StringTable.fj(27699)))
        {
            weight = Convert.ToDouble(settings.GetEntries()[StringTable.fj(27699)], CultureInfo.CurrentCulture);
            if (settings.GetEntries().ContainsKey(StringTable.fj(27718)))
            {
                double factor = Convert.ToDouble(settings.GetEntries()[StringTable.fj(27718)], CultureInfo.CurrentCulture);
                // A factor at or below the threshold leaves the weight unscaled; e.g. a base of
                // 1000 with factor 4 gives 4000 when 4 is above it.
                if (factor > ConstantProvider.fq(3))
                {
                    weight *= factor;
                }
            }
        }

        // The test is strict, so a weight equal to the limit is not reported.
        if (weight > EPACustomSettings.GetInstance().MaxRowsForSort)
        {
            Account problem = new Account();
            problem.SetBalance(ConstantProvider.fq(18));
            problem.SetOwner(StringTable.fj(27731) +
                EPACustomSettings.GetInstance().MaxRowsForSort.ToString() + StringTable.fj(27758));
            problem.SetEmail(StringTable.fj(27833));
            problems.Add(problem);
        }
        return problems;
    }
}
