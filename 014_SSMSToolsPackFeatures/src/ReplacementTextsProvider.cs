/*
 * Expands placeholder tokens in query text one line at a time. Custom key/value pairs come from
 * the global replacement settings, and the caller can add more pairs. Built-in tags for the
 * current date, time, Windows user and connection user are then replaced with values computed at
 * call time. LoadReplacements must have filled _customTags and FillDefaults must have filled
 * _internalTags before any replacement runs. ReloadSettings rebuilds the custom list.
 */
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using SSMSToolsPackFeatures.ReplacementTexts;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;

[ComVisible(false)]
public partial class ReplacementTextsProvider : Quad
{
    private Dictionary<string, Func<string>> _internalTags;

    private List<ReplacementEntry> _customTags;

    private int _replacementTextsViaPropertyOnly;

    static ReplacementTextsProvider()
    {
        // Runs once, before any instance is used, so this settings context entry is in place the
        // first time the settings are read.
        GlobalReplacementTextsSettings.Instance().Context[ResourceStringLoader.GetString(47895)] = ResourceStringLoader.GetString(47897);
    }

    public override ApplicationSettingsBase ActiveSettings
    {
        get
        {
            return GlobalReplacementTextsSettings.Instance();
        }
    }

    public override void ReloadSettings()
    {
        LoadReplacements();
    }

    private bool ShowDialog()
    {
        using (ReplacementTextsDialog dlg = new ReplacementTextsDialog(this))
        {
            dlg.ShowDialog();
        }

        return true;
    }

    private void FillDefaults()
    {
        _internalTags = new Dictionary<string, Func<string>>();
        _internalTags.Add(ResourceStringLoader.GetString(47710), GetCurrentDate);
        _internalTags.Add(ResourceStringLoader.GetString(47622), GetCurrentTime);
        _internalTags.Add(ResourceStringLoader.GetString(47683), GetWindowsUserName);
        _internalTags.Add(ResourceStringLoader.GetString(47723), GetConnectionUserName);
    }

    public void LoadReplacements()
    {
        _customTags = new List<ReplacementEntry>();
        // Keys, values and SQL flags are parallel lists read at the same index, and the key count
        // drives the loop. The other two lists must have at least that many items.
        for (int index = 0; index < GlobalReplacementTextsSettings.Instance().ReplacementKeys.Count; index++)
        {
            ReplacementEntry entry = new ReplacementEntry();
            entry.Key = GlobalReplacementTextsSettings.Instance().ReplacementKeys[index];
            entry.Value = GlobalReplacementTextsSettings.Instance().ReplacementValues[index];
            entry.IsSql = Convert.ToBoolean(GlobalReplacementTextsSettings.Instance().ReplacementValueIsSQL[index]);
            _customTags.Add(entry);
        }
    }

    internal string ReplaceTokensWithExtras(string query, UIConnectionInfo userData, Dictionary<string, string> dictionary)
    {
        // When replacement is disabled, the query comes back unchanged before any other argument
        // is looked at.
        if (!GlobalReplacementTextsSettings.Instance().Enabled)
            return query;

        if (dictionary == null)
            dictionary = new Dictionary<string, string>();

        // Caller-supplied pairs become entries whose IsSql keeps its default of false.
        var dictionaryOnlyReplacements = dictionary.Select(x => new ReplacementEntry
        {
            Key = x.Key,
            Value = x.Value
        }).ToList();
        // Custom tags come before the caller's pairs, and a key present in both lists stays in
        // both.
        var allTags = _customTags.Concat(dictionaryOnlyReplacements).ToList();

        // Keep a trailing line break after the lines are read back
        if (query.EndsWith(ResourceStringLoader.GetString(47850)) ||
            query.EndsWith(ResourceStringLoader.GetString(47860)) ||
            query.EndsWith(Environment.NewLine))
        {
            // ReadLine drops the final terminator. For example, "a" plus a newline becomes "a"
            // plus two newlines, which reads back as "a" and then an empty line and is rebuilt as
            // "a" plus one newline.
            query += Environment.NewLine;
        }

        using (var sr = new StringReader(query))
        {
            var sb = new System.Text.StringBuilder();

            string line;
            while ((line = sr.ReadLine()) != null)
            {
                line = ReplaceCustomTags(line, allTags, userData, 0);

                // Built-in tags run after custom tags, so a built-in tag inside a custom value is
                // expanded as well.
                foreach (var text in _internalTags.Keys)
                {
                    if (line.Contains(text))
                        line = line.Replace(text, _internalTags[text]());
                }

                // Only the last line gets no terminator, and every line break in the result
                // becomes Environment.NewLine.
                if (sr.Peek() >= 0)
                    sb.AppendLine(line);
                else
                    sb.Append(line);
            }

            return sb.ToString();
        }
    }

    internal string ReplaceTokens(string query, UIConnectionInfo userdata)
    {
        return ReplaceTokensWithExtras(query, userdata, new Dictionary<string, string>());
    }

    internal string GetCurrentDate()
    {
        // Uses local time with a format string taken from resources.
        return DateTime.Now.ToString(ResourceStringLoader.GetString(47862));
    }

    internal string GetCurrentTime()
    {
        return DateTime.Now.ToString(ResourceStringLoader.GetString(47867));
    }

    internal string GetWindowsUserName()
    {
        return WindowsIdentity.GetCurrent().Name;
    }

    internal string GetConnectionUserName()
    {
        // Reads the active window's connection instead of a passed-in connection, and returns a
        // resource string when there is none.
        if (Dyad.VSPackage.CurrentlyActiveWndConnectionInfo != null &&
            Dyad.VSPackage.CurrentlyActiveWndConnectionInfo.UIConnectionInfo != null)
            return Dyad.VSPackage.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.UserName;

        return ResourceStringLoader.GetString(47758);
    }

    // structure for custom replacement texts
    private class ReplacementEntry
    {
        public string Key;
        public string Value;
        /// <summary>
        /// Parsed from settings in LoadReplacements.
        /// </summary>
        public bool IsSql;
    }
}
