/*
 * Two rules read a settings entry map and return Account records, an empty list when nothing is
 * wrong. One checks a flag entry, then divides one numeric entry by the product of two others and
 * reports when the quotient leaves an allowed band. The other parses name and boolean pairs and
 * gathers text for every pair in an unwanted state into a single problem. Both depend on the
 * current culture, for number parsing and for the list separator.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

internal sealed class RatioRule : RuleBase
{
    public IList<Account> Evaluate(Settings settings)
    {
        List<Account> problems = new List<Account>();
        if (!settings.GetEntries().ContainsKey(StringTable.fj(29419)))
        {
            return problems;
        }
        if (settings.GetEntries()[StringTable.fj(29419)] != StringTable.fj(29424))
        {
            return problems;
        }
        // All three numbers must be present; if any is missing the rule quietly reports nothing.
        if (!settings.GetEntries().ContainsKey(StringTable.fj(29435))
            || !settings.GetEntries().ContainsKey(StringTable.fj(29440))
            || !settings.GetEntries().ContainsKey(StringTable.fj(29459)))
        {
            return problems;
        }

        double total = Convert.ToDouble(settings.GetEntries()[StringTable.fj(29435)], CultureInfo.CurrentCulture);
        double first = Convert.ToDouble(settings.GetEntries()[StringTable.fj(29440)], CultureInfo.CurrentCulture);
        double second = Convert.ToDouble(settings.GetEntries()[StringTable.fj(29459)], CultureInfo.CurrentCulture);
        // E.g. 600 / (10 * 20) gives 3. A zero product with a zero total gives NaN, which fails
        // both comparisons below and is not reported.
        double ratio = total / (first * second);

        // Leaving the band in either direction raises the same problem; a value equal to a bound
        // does not.
        if (ratio > ConstantProvider.fq(6) || ratio < ConstantProvider.fq(14))
        {
            Account problem = new Account();
            problem.SetBalance(ConstantProvider.fq(17));
            problem.SetOwner(StringTable.fj(29472));
            problem.SetEmail(StringTable.fj(29612) + Environment.NewLine + StringTable.fj(29660));
            problems.Add(problem);
        }
        return problems;
    }
}

internal sealed class ListSeparatorRule : RuleBase
{
    public IList<Account> Evaluate(Settings settings)
    {
        List<Account> problems = new List<Account>();
        if (!settings.GetEntries().ContainsKey(StringTable.fj(27905)))
        {
            return problems;
        }

        // One substring is stripped first, then the rest is split on the current culture's list
        // separator with empty items dropped.
        string value = settings.GetEntries()[StringTable.fj(27905)].Replace(StringTable.fj(27933), "");
        string[] items = value.Split(new string[] { CultureInfo.CurrentCulture.TextInfo.ListSeparator },
            StringSplitOptions.RemoveEmptyEntries);
        string message = "";

        foreach (string item in items)
        {
            // Each item needs the separator character, or indexing pair[1] throws
            // IndexOutOfRangeException; Convert.ToBoolean throws FormatException for text other
            // than true or false, in any letter case.
            string[] pair = item.Split((char)ConstantProvider.fn(358));
            bool enabled = Convert.ToBoolean(pair[1]);
            // A pair is flagged when the one special name is enabled or any other name is
            // disabled, and each flagged pair appends its own text.
            if (pair[0] == StringTable.fj(27931) & enabled)
            {
                message += StringTable.fj(27944);
            }
            if (pair[0] != StringTable.fj(27931) && !enabled)
            {
                message += string.Format(StringTable.fj(28015), pair[0]);
            }
        }

        // At most one problem is produced, however many pairs were flagged.
        if (message != "")
        {
            Account problem = new Account();
            problem.SetBalance(ConstantProvider.fq(13));
            problem.SetOwner(message);
            problem.SetEmail(StringTable.fj(28053));
            problems.Add(problem);
        }
        return problems;
    }
}
