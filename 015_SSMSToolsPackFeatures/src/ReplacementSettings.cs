using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using SSMSToolsPackFeatures.ReplacementTexts;

using BB = SSMSToolsPackFeatures.Base.Base;

[ComVisible(false)]
public partial class ReplacementSettings : Quadruple
{
    // used to build {nowLocal}
    private Dictionary<string, Func<string>> _buildInValues;
    // used to build custom replacement text values
    private List<ReplacementEntry> _customReplacementTexts;
    private int _generatorProjectNumber;

    static ReplacementSettings()
    {
        GlobalReplacementTextsSettings.Default.Context[""] = "";
    }

    public override ApplicationSettingsBase Settings
    {
        get
        {
            return GlobalReplacementTextsSettings.Default;
        }
    }

    /// <summary>
    /// Reloads the custom replacement texts from the settings
    /// </summary>
    public override void Refresh()
    {
        LoadReplacements();
    }

    /// <summary>
    /// Shows the Option dialog
    /// </summary>
    /// <returns>always returns true once the dialog has been closed.</returns>
    private bool ShowMessageAsync()
    {
        using (ReplacementTextsOptionsPageControl Ctrl = new ReplacementTextsOptionsPageControl(this))
        {
            Ctrl.ShowDialog();
        }
        return true;
    }

    /// <summary>
    /// Initialises build-in values such as {nowLocal}
    /// </summary>
    private void InitialiseBuildInValues()
    {
        _buildInValues = new Dictionary<string, Func<string>>
        {
            { "{nowLocal}", GetCurrentDate },
            { "{windowsUser}", GetCurrentUserName },
            { "{sqlUser}", GetActiveUserName },
            { "{nowUtc}", GetCurrentTime },
        };
    }

    /// <summary>
    /// Initialises the custom replacement texts.
    /// </summary>
    public void LoadReplacements()
    {
        // The three settings collections are read by the same index, so ReplacementValueIsSQL and
        // ReplacementValues must hold at least as many items as ReplacementKeys.
        _customReplacementTexts = new List<ReplacementEntry>();
        for (int i = 0; i < GlobalReplacementTextsSettings.Default.ReplacementKeys.Count; i++)
        {
            ReplacementEntry Entry = new ReplacementEntry();
            Entry.Key = GlobalReplacementTextsSettings.Default.ReplacementKeys[i];
            // Convert.ToBoolean on a string accepts only "True" or "False" in any case; any other
            // text throws a FormatException.
            Entry.IsSql = Convert.ToBoolean(GlobalReplacementTextsSettings.Default.ReplacementValueIsSQL[i]);
            Entry.Value = GlobalReplacementTextsSettings.Default.ReplacementValues[i];
            _customReplacementTexts.Add(Entry);
        }
    }

    /// <summary>
    /// Replaces values in a string such as {nowLocal} with the current values to generate the function values for use on the new blank query tab.
    /// </summary>
    /// <param name="query">The query</param>
    /// <param name="ctrInfo">The connection information</param>
    /// <returns>if there are no values to replace then the query will be returned as is.</returns>
    internal string ApplyReplacements(string query, UIConnectionInfo ctrInfo, Dictionary<string, string> genProjDict)
    {
        // When the feature is disabled the query is returned untouched, with no newline added.
        if (!GlobalReplacementTextsSettings.Default.Enabled)
            return query;

        if (genProjDict == null)
        {
            genProjDict = new Dictionary<string, string>();
        }
        // Dictionary entries become ReplacementEntry items with IsSql left false, so per-call
        // values are always treated as plain text.
        var pDict = (from pp in genProjDict select new ReplacementEntry() { Key = pp.Key, Value = pp.Value }).ToList();
        // Saved custom texts come before the per-call entries, so a key present in both is matched
        // against the saved entry first.
        var pDict2 = (from pp in _customReplacementTexts.Concat(pDict) select pp).ToList();

        // A trailing line break is added when none of the known newline forms ends the query, so
        // the last line is still read and the final Peek check decides whether a newline is
        // written.
        if (!query.EndsWith(BB.cTextNewLine) && !query.EndsWith(BB.cRtfNewLine) && !query.EndsWith(Environment.NewLine))
            query = query + Environment.NewLine;
        using (StringReader Reader = new StringReader(query))
        {
            StringBuilder Sb = new StringBuilder();
            string Line = null;
            while ((Line = Reader.ReadLine()) != null)
            {
                // handle the replacement texts first.
                Line = Replace(Line, pDict2, ctrInfo, 0);

                // now handle that value of {...} that is not a replacement
                foreach (string key in _buildInValues.Keys)
                {
                    // The Contains check means a built-in value is only computed when its token is
                    // on the line, so the date, identity and connection lookups are skipped for
                    // lines without it.
                    if (!Line.Contains(key)) continue;
                    Line = Line.Replace(key, _buildInValues[key]());
                }

                // only add a new line if we are not at the end of the string
                if (Reader.Peek() < 0)
                {
                    Sb.Append(Line);
                }
                else
                {
                    Sb.AppendLine(Line);
                }
            }
            return Sb.ToString();
        }
    }

    /// <summary>
    /// Replaces the values in the query without any additional replacement texts
    /// </summary>
    /// <returns>the query with any replacements performed</returns>
    internal string ExpandText(string query, UIConnectionInfo connectionInfo)
    {
        return ApplyReplacements(query, connectionInfo, new Dictionary<string, string>());
    }

    internal String GetCurrentDate()
    {
        // The pattern uses underscores between hours, minutes and seconds, e.g. 2024-03-05
        // 14_07_09.
        return DateTime.Now.ToString("yyyy-MM-dd HH_mm_ss");
    }

    internal String GetCurrentTime()
    {
        return DateTime.UtcNow.ToString("yyyy-MM-dd HH_mm_ss");
    }

    /// <summary>
    /// Gets the windows logged in user.
    /// </summary>
    /// <returns>the windows user</returns>
    internal string GetCurrentUserName()
    {
        return System.Security.Principal.WindowsIdentity.GetCurrent().Name;
    }

    /// <summary>
    /// Gets the SQL user.
    /// </summary>
    /// <returns>the user name of the active window's connection if there is one</returns>
    internal string GetActiveUserName()
    {
        if (Twosome.Current.CurrentlyActiveWndConnectionInfo != null && Twosome.Current.CurrentlyActiveWndConnectionInfo.UIConnectionInfo != null)
            return Twosome.Current.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.UserName;
        // This fallback is used when there is no active window connection or its connection info
        // is null.
        return BB.cStrConstGenProjectUser01;
    }

    private class ReplacementEntry
    {
        public string Key;
        public string Value;
        public bool IsSql;
    }
}
