/*
 * Holds one custom script's name, SQL text, run and external flags, node value and position,
 * loaded from the parallel lists in RunCustomScriptSettings.Default at the index where the name
 * appears. The constructor finds that index and LoadFromSettings copies the entry. The getters and
 * setters then work only on these in-memory fields, and GetScriptSql converts a stored marker back
 * into newlines on each read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PostSharp.Patterns.Diagnostics;
using SSMSToolsPackFeatures.RunCustomScript;

[System.Runtime.InteropServices.ComVisible(false)]
internal sealed class ScriptEntry
{
    /// <summary>
    /// These defaults stay in effect when the name is not found in the settings, so scriptPosition
    /// then remains 0.
    /// </summary>
    private string scriptName = String.Empty;
    private string scriptSql = String.Empty;
    private bool external;
    private bool runScript = true;
    private long scriptNode;
    private int scriptPosition;

    [Log]
    public ScriptEntry(string name)
    {
        scriptName = name;
        // IndexOf gives -1 for an unknown name, which makes LoadFromSettings return without
        // changing anything.
        LoadFromSettings(RunCustomScriptSettings.Default.ScriptNames.IndexOf(name));
    }

    [Log]
    private void LoadFromSettings(int index)
    {
        RunCustomScriptSettings settings = RunCustomScriptSettings.Default;
        // Every parallel list must reach index; if any one is shorter, the entry counts as absent
        // and nothing is loaded.
        if (index < 0
            || settings.ScriptNames.Count <= index
            || settings.RunScript.Count <= index
            || settings.External.Count <= index
            || settings.ScriptNodes.Count <= index
            || settings.ScriptSQL.Count <= index)
        {
            return;
        }

        scriptName = settings.ScriptNames[index];
        // TryParse writes false on failure, so the default of true has to be set again.
        if (!bool.TryParse(settings.RunScript[index], out runScript))
        {
            runScript = true;
        }
        if (!bool.TryParse(settings.External[index], out external))
        {
            external = false;
        }
        if (!long.TryParse(settings.ScriptNodes[index], out scriptNode))
        {
            scriptNode = 0;
        }
        scriptSql = settings.ScriptSQL[index];

        // ScriptPosition may be shorter than the other lists. Each pass appends one more than the
        // current maximum, so with "1" and "3" stored and index 3, it appends "4" and then "5",
        // and this entry gets 5. This also changes the shared settings object.
        while (index >= settings.ScriptPosition.Count)
        {
            List<int> positions = settings.ScriptPosition
                .OfType<string>()
                .Select(value =>
                {
                    int position = 1;
                    int.TryParse(value, out position);
                    return position;
                })
                .ToList();

            int maxPosition = 0;
            if (positions.Count > 0)
            {
                maxPosition = positions.Max();
            }
            settings.ScriptPosition.Add((maxPosition + 1).ToString());
        }

        if (!int.TryParse(settings.ScriptPosition[index], out scriptPosition))
        {
            scriptPosition = 1;
        }
    }

    [Log]
    public string GetScriptName()
    {
        return scriptName;
    }

    [Log]
    public void SetScriptName(string name)
    {
        scriptName = name;
    }

    [Log]
    public bool IsExternal()
    {
        return external;
    }

    [Log]
    public void SetExternal(bool value)
    {
        external = value;
    }

    [Log]
    public bool IsRunScript()
    {
        return runScript;
    }

    [Log]
    public void SetRunScript(bool value)
    {
        runScript = value;
    }

    [Log]
    public string GetScriptSql()
    {
        // The SQL is kept as stored, and the newline conversion happens on every read rather than
        // in SetScriptSql.
        return RestoreNewLines(scriptSql);
    }

    [Log]
    public void SetScriptSql(string sql)
    {
        scriptSql = sql;
    }

    [Log]
    public int GetScriptPosition()
    {
        return scriptPosition;
    }

    [Log]
    public void SetScriptPosition(int position)
    {
        scriptPosition = position;
    }

    [Log]
    private string RestoreNewLines(string sql)
    {
        // Every occurrence of the string that StringTable returns for this key becomes
        // Environment.NewLine.
        sql = sql.Replace(StringTable.GetString(36587), Environment.NewLine);
        return sql;
    }

    public override string ToString()
    {
        return scriptName;
    }
}
