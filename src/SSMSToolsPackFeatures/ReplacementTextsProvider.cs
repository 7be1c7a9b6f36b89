/*
 * Rewrites query text by replacing configured entries, caller-supplied pairs and four built-in
 * tokens with their values, one line at a time. LoadEntries (also reached through Reload) rebuilds
 * the entry list from three parallel collections in the shared settings singleton, and
 * InitializeTokens maps each built-in token to a method that computes its value on demand.
 * ReplaceTokens reads both fields, so both must be filled before it runs. ExpandTokens is
 * ReplaceTokens with no caller pairs. Each method except the Settings getter is wrapped the same
 * way: the logging aspect is told on entry, on exception and on exit, and its FlowBehavior decides
 * what a failure does.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

using PostSharp.Aspects;
using PostSharp.Aspects.Internals;

using SSMSToolsPackFeatures.ReplacementTexts;

/// <summary>
/// Replaces tokens in query texts with the configured replacement texts.
/// </summary>
[ComVisible(false)]
public partial class ReplacementTextsProvider : SettingsSerializer
{
    /// <summary>
    /// Field used to store the replacement text dictionary.
    /// </summary>
    private Dictionary<string, Func<string>> replacementTextFuncs;

    /// <summary>
    /// Field to hold the list of replacement texts.
    /// </summary>
    private List<ReplacementEntry> replacementTexts;

    private int nestingLevel;

    /// <summary>
    /// Runs once, before the first use of the type, so the settings context entry is in place
    /// before any instance reads settings; an exception that escapes here surfaces to callers as a
    /// TypeInitializationException.
    /// </summary>
    static ReplacementTextsProvider()
    {
        // Wrapper shared by every method below: OnEntry before the body, OnException with the
        // caught exception, and OnExit in the finally block, so OnExit runs on normal return,
        // early return and throw alike.
        MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, Arguments.Empty);
        LoggingAspect.Instance.OnEntry(methodExecutionArgs);
        try
        {
            // Both the context key and its value come from the string table by id, and the value
            // is written into the same singleton that Settings and LoadEntries use.
            GlobalReplacementTextsSettings.Instance().Context[StringTable.GetString(54187)] = StringTable.GetString(54205);
        }
        catch (Exception exception)
        {
            methodExecutionArgs.Exception = exception;
            LoggingAspect.Instance.OnException(methodExecutionArgs);
            // The aspect chooses the outcome. Default and RethrowException rethrow the original
            // exception with its stack trace. Continue and Return clear the exception and leave
            // normally. ThrowException throws whatever exception the aspect left in the args.
            switch (methodExecutionArgs.FlowBehavior)
            {
                case FlowBehavior.Default:
                case FlowBehavior.RethrowException:
                    throw;
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    methodExecutionArgs.Exception = null;
                    return;
                case FlowBehavior.ThrowException:
                    throw methodExecutionArgs.Exception;
            }
        }
        finally
        {
            LoggingAspect.Instance.OnExit(methodExecutionArgs);
        }
    }

    /// <summary>
    /// Hands out the same singleton that LoadEntries reads, so changes saved through this property
    /// are what the next Reload picks up.
    /// </summary>
    public override ApplicationSettingsBase Settings => GlobalReplacementTextsSettings.Instance();

    /// <summary>
    /// Reloads the replacement entries from the settings.
    /// </summary>
    public override void Reload()
    {
        MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, Arguments.Empty);
        LoggingAspect.Instance.OnEntry(methodExecutionArgs);
        try
        {
            // Only the entry list is rebuilt; the built-in token map from InitializeTokens is left
            // as it is.
            this.LoadEntries();
        }
        catch (Exception exception)
        {
            methodExecutionArgs.Exception = exception;
            LoggingAspect.Instance.OnException(methodExecutionArgs);
            switch (methodExecutionArgs.FlowBehavior)
            {
                case FlowBehavior.Default:
                case FlowBehavior.RethrowException:
                    throw;
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    methodExecutionArgs.Exception = null;
                    return;
                case FlowBehavior.ThrowException:
                    throw methodExecutionArgs.Exception;
            }
        }
        finally
        {
            LoggingAspect.Instance.OnExit(methodExecutionArgs);
        }
    }

    /// <summary>
    /// Opens the replacement editor modally and returns true once it has closed; false is only
    /// possible when the aspect swallows an exception.
    /// </summary>
    private bool ShowEditor()
    {
        bool result = false;
        MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, Arguments.Empty);
        LoggingAspect.Instance.OnEntry(methodExecutionArgs);
        try
        {
            using ReplacementEditorForm settingsForm = new ReplacementEditorForm(this);
            // ShowDialog blocks until the form closes and its DialogResult is discarded, so the
            // result is true whether the user confirms or cancels; the using declaration disposes
            // the form when the try block ends.
            settingsForm.ShowDialog();
            result = true;
        }
        catch (Exception exception)
        {
            methodExecutionArgs.Exception = exception;
            LoggingAspect.Instance.OnException(methodExecutionArgs);
            switch (methodExecutionArgs.FlowBehavior)
            {
                case FlowBehavior.Default:
                case FlowBehavior.RethrowException:
                    throw;
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    methodExecutionArgs.Exception = null;
                    // Reached only after an exception, so result is still false here.
                    return result;
                case FlowBehavior.ThrowException:
                    throw methodExecutionArgs.Exception;
            }
        }
        finally
        {
            LoggingAspect.Instance.OnExit(methodExecutionArgs);
        }
        return result;
    }

    /// <summary>
    /// Builds a new dictionary on every call, so calling it again replaces the map instead of
    /// failing on duplicate keys in Add. Each delegate is bound to this instance and runs only when
    /// its token is found in a line, so values are computed at replacement time, not here.
    /// </summary>
    private void InitializeTokens()
    {
        MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, Arguments.Empty);
        LoggingAspect.Instance.OnEntry(methodExecutionArgs);
        try
        {
            this.replacementTextFuncs = new Dictionary<string, Func<string>>();
            this.replacementTextFuncs.Add("$Date$", new Func<string>(this.CurrentDate));
            this.replacementTextFuncs.Add("$Time$", new Func<string>(this.CurrentTime));
            this.replacementTextFuncs.Add("$Username$", new Func<string>(this.CurrentWindowsUser));
            this.replacementTextFuncs.Add("$ServerName$", new Func<string>(this.GetConnectionName));
        }
        catch (Exception exception)
        {
            methodExecutionArgs.Exception = exception;
            LoggingAspect.Instance.OnException(methodExecutionArgs);
            switch (methodExecutionArgs.FlowBehavior)
            {
                case FlowBehavior.Default:
                case FlowBehavior.RethrowException:
                    throw;
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    methodExecutionArgs.Exception = null;
                    return;
                case FlowBehavior.ThrowException:
                    throw methodExecutionArgs.Exception;
            }
        }
        finally
        {
            LoggingAspect.Instance.OnExit(methodExecutionArgs);
        }
    }

    /// <summary>
    /// Rebuilds the entry list from the settings, pairing the key, value and IsSql flag found at
    /// the same index.
    /// </summary>
    public void LoadEntries()
    {
        int index;
        ReplacementEntry item;
        MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, Arguments.Empty);
        LoggingAspect.Instance.OnEntry(methodExecutionArgs);
        try
        {
            // The new list is assigned before the loop, so if the aspect swallows a failure
            // partway, the entries read so far stay in place.
            this.replacementTexts = new List<ReplacementEntry>();

            // The count comes from ReplacementKeys alone. ReplacementValues and
            // ReplacementValueIsSQL are read at the same index, so each must hold at least as many
            // items as there are keys.
            for (index = 0; index < GlobalReplacementTextsSettings.Instance().ReplacementKeys.Count; index++)
            {
                item = new ReplacementEntry
                {
                    Value = GlobalReplacementTextsSettings.Instance().ReplacementValues[index],
                    Key = GlobalReplacementTextsSettings.Instance().ReplacementKeys[index],
                    IsSql = Convert.ToBoolean(GlobalReplacementTextsSettings.Instance().ReplacementValueIsSQL[index])
                };

                this.replacementTexts.Add(item);
            }
        }
        catch (Exception exception)
        {
            methodExecutionArgs.Exception = exception;
            LoggingAspect.Instance.OnException(methodExecutionArgs);
            switch (methodExecutionArgs.FlowBehavior)
            {
                case FlowBehavior.Default:
                case FlowBehavior.RethrowException:
                    throw;
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    methodExecutionArgs.Exception = null;
                    return;
                case FlowBehavior.ThrowException:
                    throw methodExecutionArgs.Exception;
            }
        }
        finally
        {
            LoggingAspect.Instance.OnExit(methodExecutionArgs);
        }
    }

    /// <summary>
    /// Expands one query text. Stored entries and the caller's pairs are handed to ApplyEntries
    /// line by line, then the built-in tokens are substituted, and the lines are joined again with
    /// Environment.NewLine. A null text fails at the EndsWith check and goes to the aspect; an
    /// empty text yields "".
    /// </summary>
    internal string ReplaceTokens(string text, UIConnectionInfo connectionInfo,
        Dictionary<string, string> dynamicReplacements)
    {
        string result = null;
        MethodExecutionArgs methodExecutionArgs =
            new MethodExecutionArgs(null,
                new Arguments<string, UIConnectionInfo, Dictionary<string, string>>
                {
                    Arg0 = text,
                    Arg1 = connectionInfo,
                    Arg2 = dynamicReplacements
                });
        LoggingAspect.Instance.OnEntry(methodExecutionArgs);
        try
        {
            // When the feature is disabled the text comes back untouched; the return inside try
            // still runs OnExit in the finally block.
            if (!GlobalReplacementTextsSettings.Instance().Enabled)
            {
                result = text;
                return result;
            }
            // A null dictionary is treated like an empty one, so callers may omit dynamic pairs.
            if (dynamicReplacements == null) dynamicReplacements = new Dictionary<string, string>();
            List<ReplacementEntry>
                toDynamicReplacementList =
                    dynamicReplacements.Select(pair => new ReplacementEntry
                    {
                        Key = pair.Key,
                        Value = pair.Value
                    })
                        .ToList();
            // Caller pairs get IsSql false and come after the stored entries in the combined list
            // that ApplyEntries receives.
            List<ReplacementEntry> replacementList =
                    this.replacementTexts.Concat(toDynamicReplacementList)
                        .ToList();

            // ReadLine drops a final empty line, so a trailing line break would otherwise be lost.
            // With "a\r\n", one more NewLine gives "a\r\n\r\n", which reads as "a" and "". The
            // builder then writes "a" plus a line break and appends "" last, giving "a\r\n" again;
            // without the extra NewLine the result would be "a".
            if (text.EndsWith(Environment.NewLine) ||
                text.EndsWith("\r") ||
                text.EndsWith("\n")) text += Environment.NewLine;
            using StringReader lineByLineReader = new StringReader(text);

            StringBuilder builder = new StringBuilder();
            string currentLine = null;

            // Splitting on lines means a token only matches when it sits on one line, and lone
            // "\n" or "\r" breaks come out as Environment.NewLine.
            while ((currentLine = lineByLineReader.ReadLine()) != null)
            {
                // The entries run before the built-in tokens, so a replacement value that contains
                // a token such as $Time$ is expanded in the same pass.
                currentLine = this.ApplyEntries(currentLine, replacementList, connectionInfo, 0);

                // Contains and Replace compare ordinally and case-sensitively, so "$date$" is left
                // as it is. The delegate is called only when its key is present. For example, "--
                // run $Time$" at 14:05:09 becomes "-- run 14:05:09".
                foreach (string key in this.replacementTextFuncs.Keys)
                {
                    if (currentLine.Contains(key))
                    {
                        currentLine = currentLine.Replace(key,
                            this.replacementTextFuncs[key]());
                    }
                }

                // Peek returns -1 once the reader is exhausted, so every line except the last gets
                // a line break after it and no extra break is added at the end.
                if (lineByLineReader.Peek() >= 0)
                {
                    builder.AppendLine(currentLine);
                }
                else
                {
                    builder.Append(currentLine);
                }
            }

            result = builder.ToString();
        }
        catch (Exception exception)
        {
            methodExecutionArgs.Exception = exception;
            LoggingAspect.Instance.OnException(methodExecutionArgs);
            switch (methodExecutionArgs.FlowBehavior)
            {
                case FlowBehavior.Default:
                case FlowBehavior.RethrowException:
                    throw;
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    methodExecutionArgs.Exception = null;
                    // After a swallowed exception the result is still null, because it is only
                    // assigned once all lines are built.
                    return result;
                case FlowBehavior.ThrowException:
                    throw methodExecutionArgs.Exception;
            }
        }
        finally
        {
            LoggingAspect.Instance.OnExit(methodExecutionArgs);
        }
        return result;
    }

    /// <summary>
    /// Same as ReplaceTokens with an empty set of caller pairs; the inner call is wrapped by the
    /// aspect too, so a failure reaches OnException twice, once per method.
    /// </summary>
    internal string ExpandTokens(string text, UIConnectionInfo connectionInfo)
    {
        string result = null;
        MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, new Arguments<string, UIConnectionInfo>
        {
            Arg0 = text,
            Arg1 = connectionInfo
        });
        LoggingAspect.Instance.OnEntry(methodExecutionArgs);
        try
        {
            result = this.ReplaceTokens(text, connectionInfo, new Dictionary<string, string>());
        }
        catch (Exception exception)
        {
            methodExecutionArgs.Exception = exception;
            LoggingAspect.Instance.OnException(methodExecutionArgs);
            switch (methodExecutionArgs.FlowBehavior)
            {
                case FlowBehavior.Default:
                case FlowBehavior.RethrowException:
                    throw;
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    methodExecutionArgs.Exception = null;
                    return result;
                case FlowBehavior.ThrowException:
                    throw methodExecutionArgs.Exception;
            }
        }
        finally
        {
            LoggingAspect.Instance.OnExit(methodExecutionArgs);
        }
        return result;
    }

    /// <summary>
    /// Value for $Date$: today's local date with a four-digit year, two-digit month and two-digit
    /// day joined by literal hyphens.
    /// </summary>
    internal string CurrentDate()
    {
        string result = null;
        MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, Arguments.Empty);
        LoggingAspect.Instance.OnEntry(methodExecutionArgs);
        try
        {
            DateTime now = DateTime.Now;
            // Capital "MM" is the month, and lower-case "mm" would be minutes.
            result = now.ToString("yyyy-MM-dd");
        }
        catch (Exception exception)
        {
            methodExecutionArgs.Exception = exception;
            LoggingAspect.Instance.OnException(methodExecutionArgs);
            switch (methodExecutionArgs.FlowBehavior)
            {
                case FlowBehavior.Default:
                case FlowBehavior.RethrowException:
                    throw;
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    methodExecutionArgs.Exception = null;
                    return result;
                case FlowBehavior.ThrowException:
                    throw methodExecutionArgs.Exception;
            }
        }
        finally
        {
            LoggingAspect.Instance.OnExit(methodExecutionArgs);
        }
        return result;
    }

    internal string CurrentTime()
    {
        string result = null;
        MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, Arguments.Empty);
        LoggingAspect.Instance.OnEntry(methodExecutionArgs);
        try
        {
            // DateTime.Now is local time. In a custom format string ":" stands for the current
            // culture's time separator, so cultures whose separator is not a colon will show a
            // different character.
            DateTime now = DateTime.Now;
            // "HH" is the 24-hour clock, so 14:05:09 gives "14:05:09".
            result = now.ToString("HH:mm:ss");
        }
        catch (Exception exception)
        {
            methodExecutionArgs.Exception = exception;
            LoggingAspect.Instance.OnException(methodExecutionArgs);
            switch (methodExecutionArgs.FlowBehavior)
            {
                case FlowBehavior.Default:
                case FlowBehavior.RethrowException:
                    throw;
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    methodExecutionArgs.Exception = null;
                    return result;
                case FlowBehavior.ThrowException:
                    throw methodExecutionArgs.Exception;
            }
        }
        finally
        {
            LoggingAspect.Instance.OnExit(methodExecutionArgs);
        }
        return result;
    }

    internal string CurrentWindowsUser()
    {
        string result = null;
        MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, Arguments.Empty);
        LoggingAspect.Instance.OnEntry(methodExecutionArgs);
        try
        {
            result = System.Security.Principal.WindowsIdentity.GetCurrent().Name;
        }
        catch (Exception exception)
        {
            methodExecutionArgs.Exception = exception;
            LoggingAspect.Instance.OnException(methodExecutionArgs);
            switch (methodExecutionArgs.FlowBehavior)
            {
                case FlowBehavior.Default:
                case FlowBehavior.RethrowException:
                    throw;
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    methodExecutionArgs.Exception = null;
                    return result;
                case FlowBehavior.ThrowException:
                    throw methodExecutionArgs.Exception;
            }
        }
        finally
        {
            LoggingAspect.Instance.OnExit(methodExecutionArgs);
        }
        return result;
    }

    internal string CurrentConnectionUser()
    {
        string result = null;
        MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, Arguments.Empty);
        LoggingAspect.Instance.OnEntry(methodExecutionArgs);
        try
        {
            // Falls back to "Not available" when there is no active window connection or it
            // carries no UIConnectionInfo. The UserName of a connection that exists is returned as
            // stored, even when it is empty.
            result = ServiceLocator.ScriptFactory.CurrentlyActiveWndConnectionInfo != null && ServiceLocator.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo != null ? ServiceLocator.ScriptFactory.CurrentlyActiveWndConnectionInfo.UIConnectionInfo.UserName : "Not available";
        }
        catch (Exception exception)
        {
            methodExecutionArgs.Exception = exception;
            LoggingAspect.Instance.OnException(methodExecutionArgs);
            switch (methodExecutionArgs.FlowBehavior)
            {
                case FlowBehavior.Default:
                case FlowBehavior.RethrowException:
                    throw;
                case FlowBehavior.Continue:
                case FlowBehavior.Return:
                    methodExecutionArgs.Exception = null;
                    return result;
                case FlowBehavior.ThrowException:
                    throw methodExecutionArgs.Exception;
            }
        }
        finally
        {
            LoggingAspect.Instance.OnExit(methodExecutionArgs);
        }
        return result;
    }

    /// <summary>
    /// One replacement rule. Key is the text to look for and Value its replacement. IsSql is read
    /// from settings for stored entries and left false for pairs passed in by the caller.
    /// </summary>
    private class ReplacementEntry
    {
        public string Key;
        public string Value;
        public bool IsSql;
    }
}
