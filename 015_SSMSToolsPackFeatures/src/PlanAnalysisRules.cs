/*
 * Each class checks one property of a query-plan operator, held in the string dictionary returned
 * by PageStore.GetPages(), and returns a list of ReportItem warnings. The list is empty when the
 * needed key is missing or the condition does not hold. Each rule parses the stored strings with
 * Convert and compares them with limits from EPACustomSettings or ResourceTables. Matches become
 * items through SetAmount, SetName and SetLabel. The rules share no state, so they can be called
 * in any order.
 */
using SSMSToolsPackFeatures.SqlEPA;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

internal sealed class CompileMemoryRule : AnalysisRule
{
    /// <summary>
    /// Returns at most one item, when the Size_of_query_plan value is above MaxCompileMemory; the
    /// message quotes the limit, not the plan's own size.
    /// </summary>
    public IList<ReportItem> CheckCompileMemory(PageStore pageStore)
    {
        List<ReportItem> result = new List<ReportItem>();
        if (!pageStore.GetPages().ContainsKey("Size_of_query_plan"))
        {
            return result;
        }
        // Convert.ToInt32 throws FormatException for text that is not an integer and
        // OverflowException beyond Int32 range; a size equal to the limit raises nothing.
        if (Convert.ToInt32(pageStore.GetPages()["Size_of_query_plan"]) > EPACustomSettings.a().MaxCompileMemory)
        {
            ReportItem item = new ReportItem();
            item.SetAmount(ResourceTables.GetDouble(16));
            item.SetName("This query plan is " + EPACustomSettings.a().MaxCompileMemory.ToString() + " bytes - over specified max value");
            item.SetLabel("A large query plan requires more time to compile, and will take up more space in the cache.");
            result.Add(item);
        }
        return result;
    }
}

internal sealed class HighRowCountRule : AnalysisRule
{
    /// <summary>
    /// Returns at most one item, when Estimate_Rows exceeds HighNumberOfRows.
    /// </summary>
    public IList<ReportItem> CheckHighRowCount(PageStore pageStore)
    {
        List<ReportItem> result = new List<ReportItem>();
        if (!pageStore.GetPages().ContainsKey("Estimate_Rows"))
        {
            return result;
        }
        // Set by the threshold test below; a single item is built from it afterwards.
        bool flag2 = false;
        if (pageStore.GetPages().ContainsKey("Estimate_Rows"))
        {
            // Parsing follows the current culture's decimal separator; for example, 1500.5 rows
            // against a limit of 1000 sets the flag, while exactly 1000 does not.
            if (Convert.ToDouble(pageStore.GetPages()["Estimate_Rows"], CultureInfo.CurrentCulture) > (double)EPACustomSettings.a().HighNumberOfRows)
            {
                flag2 = true;
            }
        }
        else if (pageStore.GetPages().ContainsKey("ScanForwarding") && pageStore.GetPages().ContainsKey("ForwardedFetchCount"))
        {
            double num = Convert.ToDouble(pageStore.GetPages()["ScanForwarding"], CultureInfo.CurrentCulture);
            double num2 = Convert.ToDouble(pageStore.GetPages()["ForwardedFetchCount"], CultureInfo.CurrentCulture);
            if (num * num2 > (double)EPACustomSettings.a().HighNumberOfRows)
            {
                flag2 = true;
            }
        }
        if (flag2)
        {
            ReportItem item = new ReportItem();
            item.SetAmount(ResourceTables.GetDouble(16));
            item.SetName("Number of rows is " + EPACustomSettings.a().HighNumberOfRows.ToString() + "!");
            item.SetLabel("Operator may be scanning too many rows in memory causing memory issues, or spilling to disk. Check that a proper index is being used.");
            result.Add(item);
        }
        return result;
    }
}

internal sealed class BooleanSettingRule : AnalysisRule
{
    /// <summary>
    /// Convert.ToBoolean accepts "True" or "False" in any letter case; other text throws
    /// FormatException.
    /// </summary>
    public IList<ReportItem> CheckBooleanSetting(PageStore pageStore)
    {
        List<ReportItem> result = new List<ReportItem>();
        if (!pageStore.GetPages().ContainsKey("Parallel"))
        {
            return result;
        }
        if (!Convert.ToBoolean(pageStore.GetPages()["Parallel"]))
        {
            ReportItem item = new ReportItem();
            item.SetAmount(ResourceTables.GetDouble(0));
            // The warning is raised when Parallel is false, matching the text about a process
            // not running parallel.
            item.SetName("This process is not running parallel");
            item.SetLabel("In SQL 2005, 2008 and 2008R2, queries must exceed a certain cost value in order to use parallelism. Check the cost threshold for parallelism sp_configure option in msdn.microsoft.com/en-us/library/ms188603.aspx");
            result.Add(item);
        }
        return result;
    }
}

internal sealed class PatternSplitRule : AnalysisRule
{
    /// <summary>
    /// Splits the Table value on '+' and checks each segment's bracketed names; one segment can add
    /// several items, one per qualifying match.
    /// </summary>
    public IList<ReportItem> CheckSplitPatterns(PageStore pageStore)
    {
        List<ReportItem> result = new List<ReportItem>();
        if (!pageStore.GetPages().ContainsKey("Table"))
        {
            return result;
        }
        string[] array = pageStore.GetPages()["Table"].Split(new char[]
        {
            '+'
        });
        string[] array2 = array;
        int i = 0;
        while (i < array2.Length)
        {
            string text = array2[i];
            // Matches '[', any one character, then any run of non-bracket characters, then ']',
            // for example "[dbo]" in "[db].[dbo].[T]".
            IEnumerator enumerator = new Regex("\\[.[^\\[\\]]*]").Matches(text).GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    Match match = (Match)enumerator.Current;
                    // A match at the very start of the segment is never reported.
                    if (match.Index > 0)
                    {
                        // Reports when the text before the match contains " AS " (case-sensitive,
                        // with spaces) or the text after it contains "(". For "[db].[dbo].[T] AS
                        // [t]", only "[t]" qualifies: "[db]" starts the segment, and "[dbo]" and
                        // "[T]" have no " AS " before them and no "(" after them.
                        if (text.Substring(0, match.Index).Contains(" AS ") || text.Substring(match.Index + match.Length).Contains("("))
                        {
                            ReportItem item = new ReportItem();
                            item.SetAmount(ResourceTables.GetDouble(12));
                            item.SetName("Table scan on " + text + " selected in query");
                            item.SetLabel("Table scan may take a long time and consume lots of resources and take up a lot of space in page life expectancy  " + match.Value + " to display scan");
                            result.Add(item);
                        }
                    }
                }
            }
            finally
            {
                IDisposable disposable;
                // Disposes the enumerator only if it implements IDisposable, even when a check
                // throws.
                if ((disposable = (enumerator as IDisposable)) != null)
                {
                    disposable.Dispose();
                }
            }
            i++;
        }
        return result;
    }
}

internal sealed class DensityRule : AnalysisRule
{
    /// <summary>
    /// Proceeds only when Rows_Read holds the exact text "NULL" and Actual_Rows, Estimate_Rows and
    /// Estimate_Executions are all present.
    /// </summary>
    public IList<ReportItem> CheckDensityRatio(PageStore pageStore)
    {
        List<ReportItem> result = new List<ReportItem>();
        if (!pageStore.GetPages().ContainsKey("Rows_Read"))
        {
            return result;
        }
        if (pageStore.GetPages()["Rows_Read"] != "NULL")
        {
            return result;
        }
        if (!pageStore.GetPages().ContainsKey("Actual_Rows") || !pageStore.GetPages().ContainsKey("Estimate_Rows") || !pageStore.GetPages().ContainsKey("Estimate_Executions"))
        {
            return result;
        }
        double actualRows = Convert.ToDouble(pageStore.GetPages()["Actual_Rows"], CultureInfo.CurrentCulture);
        double estimateRows = Convert.ToDouble(pageStore.GetPages()["Estimate_Rows"], CultureInfo.CurrentCulture);
        double estimateExecutions = Convert.ToDouble(pageStore.GetPages()["Estimate_Executions"], CultureInfo.CurrentCulture);
        // Compares actual rows with the total estimated over all executions. For example, 5000
        // actual against 100 estimated times 2 executions gives 25. Zero actual over a zero
        // estimate gives NaN, which fails both comparisons. A positive count over a zero estimate
        // gives infinity, which exceeds any finite upper bound.
        double num = actualRows / (estimateRows * estimateExecutions);
        if (num > ResourceTables.GetDouble(5) || num < ResourceTables.GetDouble(13))
        {
            ReportItem item = new ReportItem();
            item.SetAmount(ResourceTables.GetDouble(16));
            item.SetName("There was a big difference between expected and actual number of rows to be read.");
            item.SetLabel("Out of date statistics or missing index can cause an index scan or table scan." + Environment.NewLine + "Table scan may take a long time and consume lots of resources and take up a lot of space in page life expectancy  to display scan");
            result.Add(item);
        }
        return result;
    }
}

internal sealed class SortRowLimitRule : AnalysisRule
{
    /// <summary>
    /// Proceeds only when Sort holds the exact text "NULL"; returns at most one item.
    /// </summary>
    public IList<ReportItem> CheckSortRowLimit(PageStore pageStore)
    {
        List<ReportItem> result = new List<ReportItem>();
        if (!pageStore.GetPages().ContainsKey("Sort"))
        {
            return result;
        }
        if (pageStore.GetPages()["Sort"] != "NULL")
        {
            return result;
        }
        // Fallback row count, used when neither Rows nor Estimate_Rows is present.
        double num = ResourceTables.GetDouble(2);
        // Rows takes priority; Estimate_Executions is then ignored.
        if (pageStore.GetPages().ContainsKey("Rows"))
        {
            num = Convert.ToDouble(pageStore.GetPages()["Rows"], CultureInfo.CurrentCulture);
        }
        else if (pageStore.GetPages().ContainsKey("Estimate_Rows"))
        {
            num = Convert.ToDouble(pageStore.GetPages()["Estimate_Rows"], CultureInfo.CurrentCulture);
            if (pageStore.GetPages().ContainsKey("Estimate_Executions"))
            {
                double doubleValue = Convert.ToDouble(pageStore.GetPages()["Estimate_Executions"], CultureInfo.CurrentCulture);
                // Multiplies only when executions exceed the same resource value used as the
                // fallback. For example, 4000 estimated rows and 3 executions give 12000.
                if (doubleValue > ResourceTables.GetDouble(2))
                {
                    num *= doubleValue;
                }
            }
        }
        // Strictly greater, so a count equal to MaxRowsForSort raises nothing.
        if (num > (double)EPACustomSettings.a().MaxRowsForSort)
        {
            ReportItem item = new ReportItem();
            item.SetAmount(ResourceTables.GetDouble(17));
            item.SetName("This query has a sort that estimates over " + EPACustomSettings.a().MaxRowsForSort.ToString() + " rows.");
            item.SetLabel("Check that indexes have the same sort order as the sort in the query.");
            result.Add(item);
        }
        return result;
    }
}
