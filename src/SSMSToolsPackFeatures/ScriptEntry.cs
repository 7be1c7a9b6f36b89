using PostSharp.Aspects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using SSMSToolsPackFeatures.RunCustomScript;

/// <summary>
/// One custom script loaded from the saved settings by name. Any value that is missing or
/// unreadable falls back to a default.
/// </summary>
[ComVisible(false)]
internal sealed class ScriptEntry
{
    public override string ToString()
    {
        return __name;
    }

    public ScriptEntry(string name)
    {
        __name = string.Empty;
        __sql = string.Empty;
        // Convert.ToInt32(true) is 1, so a new script is set to run by default.
        __runit = ! (Convert.ToInt32(true) == 0);
        __name = name;
        // IndexOf returns -1 for a name not in the saved settings, so Create leaves every default
        // in place.
        this.Create(RunCustomScriptSettings.GetSettings().ScriptNames
            .IndexOf(name));
    }
    
    void Create(int pos)
    {

        // Every settings list must hold an entry at pos. Otherwise the defaults from the
        // constructor stay: empty SQL, run on, not external, node flag 0 and position 0.
        if (pos >= 0 && RunCustomScriptSettings.GetSettings().ScriptNames.Count > pos
            && RunCustomScriptSettings.GetSettings().RunScript.Count > pos
            && RunCustomScriptSettings.GetSettings().External.Count > pos
            && RunCustomScriptSettings.GetSettings().ScriptNodes.Count > pos
            && RunCustomScriptSettings.GetSettings().ScriptSQL.Count > pos)
        {

            __name = RunCustomScriptSettings.GetSettings().ScriptNames[pos];
            // A missing or unreadable run flag means the script runs.
            if (!bool.TryParse(RunCustomScriptSettings.GetSettings().RunScript[pos]
                , out __runit))
            {
                __runit = !(Convert.ToInt32(true) == 0);
            }
            // A missing or unreadable external flag means not external.
            if (!bool.TryParse(RunCustomScriptSettings.GetSettings().External[pos]
                , out __external))
            {
                __external = Convert.ToInt32(false) != 0;
            }
            // An unparsable node flag becomes 0.
            if (!long.TryParse(RunCustomScriptSettings.GetSettings().ScriptNodes[pos]
                , out __nodeFlag))
            {
                __nodeFlag = Convert.ToInt64(false);
            }
            __sql = RunCustomScriptSettings.GetSettings().ScriptSQL[pos];
            // A script saved before it had a display order gets the next free slot. For saved
            // positions "2" and "5", "6" is appended. Unparsable entries count as 0, and an empty
            // list yields "1".
            while (pos >= RunCustomScriptSettings.GetSettings().ScriptPosition.Count)
            {
                int max = 0;
                List<int> positions = RunCustomScriptSettings.GetSettings()
                    .ScriptPosition.OfType<string>().Select(s =>
                    {
                        int value;
                        int.TryParse(s, out value);
                        return value;
                    }).ToList();
                if (positions.Count > 0)
                {
                    max = positions.Max();
                }
                // The new slot is appended at the end of ScriptPosition. The loop repeats until an
                // entry sits at pos.
                RunCustomScriptSettings.GetSettings().ScriptPosition.Add((max + Convert.ToInt32(
                    true)).ToString());
            }
            // A saved position that fails to parse falls back to 1.
            if (!int.TryParse(RunCustomScriptSettings.GetSettings().ScriptPosition[pos]
                , out __index))
            {
                __index = Convert.ToInt32(true);
            }
        }
    }

    private string __name;
    
    private string __sql;
    
    private bool __external;
    
    private bool __runit;
    
    private long __nodeFlag;
    
    private int __index;
    
    /// <summary>
    /// Gets the script name.
    /// </summary>
    /// <returns>
    /// Returns <see cref="T:System.String"/>.</returns>
    public string GetScriptName()
    {
        return __name;
    }
    
    /// <summary>
    /// Sets the script name.
    /// </summary>
    /// <param name="value"><see cref="T:System.String"/></param>
    public void SetScriptName(string value)
    {
        __name = value;
    }
    
    /// <summary>
    /// Checks the external flag.
    /// </summary>
    /// <returns>
    /// Returns <see cref="T:System.Boolean"/>.</returns>
    public bool IsExternal()
    {
        return __external;
    }
    
    /// <summary>
    /// Sets the external.
    /// </summary>
    /// <param name="value"><see cref="T:System.Boolean"/></param>
    public void SetExternal(bool value)
    {
        __external = value;
    }
    
    /// <summary>
    /// Checks whether the script should run.
    /// </summary>
    /// <returns>
    /// Returns <see cref="T:System.Boolean"/>.</returns>
    public bool ShouldRunScript()
    {
        return __runit;
    }
    
    /// <summary>
    /// Sets whether the script should run.
    /// </summary>
    /// <param name="value"><see cref="T:System.Boolean"/></param>
    public void SetRunScript(bool value)
    {
        __runit = value;
    }
    
    /// <summary>
    /// Gets the SQL.
    /// </summary>
    /// <returns>
    /// Returns <see cref="T:System.String"/>.</returns>
    public string GetSql()
    {
        return this.ClearQuotes(__sql);
    }
    
    /// <summary>
    /// Sets the SQL.
    /// </summary>
    /// <param name="value"><see cref="T:System.String"/></param>
    public void SetSql(string value)
    {
        __sql = value;
    }
    
    /// <summary>
    /// Gets the node flag.
    /// </summary>
    /// <returns>
    /// Returns <see cref="T:System.Int64"/>.</returns>
    public long GetNodeFlag()
    {
        return __nodeFlag;
    }
    
    /// <summary>
    /// Sets the node flag.
    /// </summary>
    /// <param name="value"><see cref="T:System.Int64"/></param>
    public void SetNodeFlag(long value)
    {
        __nodeFlag = value;
    }
    
    /// <summary>
    /// Gets the position.
    /// </summary>
    /// <returns>
    /// Returns <see cref="T:System.Int32"/>.</returns>
    public int GetPosition()
    {
        return __index;
    }
    
    /// <summary>
    /// Sets the position.
    /// </summary>
    /// <param name="value"><see cref="T:System.Int32"/></param>
    public void SetPosition(int value)
    {
        __index = value;
    }
    
    string ClearQuotes(string sql)
    {
        // Each backslash-quote sequence in the stored text is returned as a line break. The stored
        // value itself stays unchanged.
        return sql.Replace("\\\"", Environment.NewLine);
    }
}
