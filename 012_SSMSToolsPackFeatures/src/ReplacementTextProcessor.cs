/*
 * Expands placeholder keys in query text. ApplyReplacements splits the text into lines and passes
 * each line through ReplaceRecursive, using the stored entries plus any caller-supplied pairs. It
 * then substitutes the built-in keys for time, date, Windows user and connection user. An entry
 * flagged as SQL has its expanded value run against the given connection string, and the key is
 * replaced by the scalar result. LoadEntries and InitializePredefinedParameters must both have
 * filled their fields before ApplyReplacements runs.
 */
using System;
using System.Web;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Security.Principal;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using EnvDTE80;
using System.Linq;
using SSMSToolsPackFeatures.ReplacementTexts;

// ReSharper disable once CheckNamespace
[ComVisible(false)]
public class ReplacementTextProcessor : PackageBase
{
    /// <summary>
    /// Built-in keys mapped to functions that are called at substitution time, so time and date
    /// reflect when each line is processed.
    /// </summary>
    private Dictionary<string, Func<string>> _predefinedParameters;
    private List<ReplacementEntry> _replaceParameters;
    /// <summary>
    /// Depth limit for ReplaceRecursive: a call whose depth exceeds it returns its text unchanged,
    /// which stops entries that refer to each other from recursing endlessly.
    /// </summary>
    private int _replaceDepth;

    public override System.Configuration.ApplicationSettingsBase Settings { get { return GlobalReplacementTextsSettings.Instance(); } }
    public override void Reload()
    {
        LoadEntries();
    }

    private bool ShowSettingsDialog()
    {
        using (var form = new ReplacementSettingsForm(this))
        {
            form.ShowDialog();
        }
        return true;
    }

    private void InitializePredefinedParameters()
    {
        _predefinedParameters = new Dictionary<string, Func<string>>
        {
            { StringTable.fh(54752), GetCurrentTime },
            { StringTable.fh(54770), GetCurrentDate },
            { StringTable.fh(54535), GetWindowsUserName },
            { StringTable.fh(54554), GetConnectionUserName }
        };
    }

    public void LoadEntries()
    {
        _replaceParameters = new List<ReplacementEntry>();
        // The three settings lists are parallel: index i of keys, values and SQL flags describes
        // one entry, so values and flags must be at least as long as keys.
        for (int index = 0; index < GlobalReplacementTextsSettings.Instance().ReplacementKeys.Count; index++)
        {
            ReplacementEntry entry = new ReplacementEntry();
            entry.Key = GlobalReplacementTextsSettings.Instance().ReplacementKeys[index];
            entry.Value = GlobalReplacementTextsSettings.Instance().ReplacementValues[index];
            entry.IsSql = Convert.ToBoolean(GlobalReplacementTextsSettings.Instance().ReplacementValueIsSQL[index]);

            _replaceParameters.Add(entry);
        }
    }

    private string ReplaceRecursive(string text, List<ReplacementEntry> entries, string connectionString, int depth)
    {
        var result = text;
        if (depth > _replaceDepth)
        {
            return result;
        }

        // The match list is taken once, so keys introduced by earlier replacements in this loop
        // are not expanded at this level.
        var matching = entries.Where(b => result.Contains(b.Key)).ToList();
        foreach (var entry in matching)
        {
            // The value is expanded one level deeper first. With a limit of 1, value A containing
            // key B is expanded at depth 1, but B's own value, reached at depth 2, is left as
            // written.
            var replacement = this.ReplaceRecursive(entry.Value, entries, connectionString, depth + 1);
            if (entry.IsSql)
            {
                try
                {
                    using (var connection = new SqlConnection(connectionString))
                    {
                        var command = new SqlCommand(replacement, connection);
                        connection.Open();
                        var transaction = connection.BeginTransaction(IsolationLevel.ReadUncommitted);
                        command.Transaction = transaction;
                        var scalar = command.ExecuteScalar();
                        if (scalar != null)
                        {
                            replacement = scalar.ToString();
                        }
                        else
                        {
                            // Returning here replaces the whole text being expanded at this level,
                            // not only the key, and skips the remaining entries.
                            return "--SSMSTOOLSPACKERROR: SQL returned null";
                        }
                    }
                }
                catch (Exception ee)
                {
                    return "--SSMSTOOLSPACKERROR: An error occured when replacing SQL QUERY: " + entry.Key + " with error: " + ee.Message;
                }
            }

            // String.Replace swaps every case-sensitive occurrence of the key.
            result = result.Replace(entry.Key, replacement);
        }

        return result;
    }

    internal string ApplyReplacements(string q, string ss, Dictionary<string, string> pp)
    {
        if (!GlobalReplacementTextsSettings.Instance().Enabled)
        {
            return q;
        }
        if (pp == null)
        {
            pp = new Dictionary<string, string>();
        }

        // Caller pairs never have IsSql set, so their values are inserted as plain text.
        var extraEntries = pp.Select(n =>
        {
            return new ReplacementEntry()
            {
                Key = n.Key,
                Value = n.Value
            };
        }).ToList();

        // Stored entries come first, so they are replaced before caller pairs with overlapping
        // keys.
        var parameters = _replaceParameters.Concat(extraEntries).ToList();

        // For text ending in Environment.NewLine, ReadLine would drop the final break. Adding one
        // yields an extra empty last line: "abc\r\n" becomes "abc\r\n\r\n" and comes out as
        // "abc\r\n".
        if (q.EndsWith(StringTable.fh(53903))
            || q.EndsWith(StringTable.fh(53901))
            || q.EndsWith(Environment.NewLine))
        {
            q += Environment.NewLine;
        }

        using (var reader = new StringReader(q))
        {
            var outputBuilder = new StringBuilder();

            string line; 
            while ((line = reader.ReadLine()) != null)
            {
                line = this.ReplaceRecursive(line, parameters, ss, 0);
                // Built-in keys are applied after the entries, so they also replace keys appearing
                // inside stored values or SQL results.
                foreach (var key in _predefinedParameters.Keys)
                {
                    if (!line.Contains(key))
                    {
                        continue;
                    }
                    line = line.Replace(key, _predefinedParameters[key]());
                }

                // Only the last line is appended without a break, so output ends exactly as the
                // input did. Line endings become Environment.NewLine.
                if (reader.Peek() >= 0)
                {
                    outputBuilder.AppendLine(line);
                }
                else
                {
                    outputBuilder.Append(line);
                }
            }

            return outputBuilder.ToString();
        }
    }


    internal string ReplaceText(string q, string ss)
    {
        return this.ApplyReplacements(q, ss, null);
    }

    internal string GetCurrentDate()
    {
        DateTime currentDate = DateTime.Now;
        // Uses the local clock.
        return currentDate.ToString(StringTable.fh(53907));
    }

    internal string GetCurrentTime()
    {
        DateTime currentDate = DateTime.Now;
        return currentDate.ToString(StringTable.fh(53912));
    }

    internal string GetWindowsUserName()
    {
        return WindowsIdentity.GetCurrent().Name;
    }

    internal string GetConnectionUserName()
    {
        if (NodeWeight.c.CurrentlyActiveWndConnectionInfo != null
            && NodeWeight.c.CurrentlyActiveWndConnectionInfo.UIConnectionInfo != null)
        {
            return NodeWeight.c.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.UserName; 
        }

        // An empty string is returned when the active window has no connection info.
        return "";
    }

    private class ReplacementEntry
    {
        public string Key;
        public string Value;
        public bool IsSql;
    }
}
