using System;
using System.Collections.Generic;
using SSMSToolsPackFeatures.SqlEPA;

/// <summary>
/// Warns when the plan's compile memory, read as KB, exceeds the configured limit.
/// </summary>
sealed class CompileMemoryCheck : RuleBase
{
    public IList<Account> Evaluate(Settings EPAData)
    {
        List<Account> warnings = new List<Account>();

        if (!EPAData.GetEntries().ContainsKey(EPACustomSettings.MaxCompileMemory))
        {
            return warnings;
        }

        // The plan value must parse as an Int32; a decimal or larger value throws.
        if (Convert.ToInt32(EPAData.GetEntries()[EPACustomSettings.MaxCompileMemory]) > EPACustomSettings.GetInstance().MaxCompileMemory)
        {
            Account warning = new Account();
            warning.SetBalance(EPACategories.PerName(EPACategories.PerformanceMetrics.Compiles));
            // The message shows the configured limit, not the measured value.
            warning.SetOwner(@"Max Compile Memory was " + EPACustomSettings.GetInstance().MaxCompileMemory.ToString() + @" KB.");
            warning.SetEmail(@"Inspect the query for highly-complex constructs that may cause high memory consumption during compile and throttle or avoid them, if possible.");
            warnings.Add(warning);
        }

        return warnings;
    }
}
