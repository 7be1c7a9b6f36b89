/*
 * Runs a script file after substituting placeholder texts in its SQL. RunScript checks the enabled
 * flag, builds a ScriptEntry from the path, applies every item of the static Replacements list to
 * its SQL in list order, then hands it to RunEntry. AddSettingsButton puts a button on the main
 * command bar whose click opens a settings dialog; closing it raises a reload-configuration event.
 * Settings exposes the same default RunCustomScriptSettings used for the enabled check.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.VisualStudio.CommandBars;

using EnvDTE80;

using SSMSToolsPackB12.Dialog;
using System.Configuration;
using System.Runtime.InteropServices;
using SSMSToolsPackFeatures.RunCustomScript;

#pragma warning disable 649
[ComVisible(false)]
public partial class CustomScriptFeature : SettingsSerializer
{
    internal class Replacement
    {
        public Replacement(string prmOrg, string prmToReplace, ReplacementFactory getValueCallback)
        {
            prmNameOriginal = prmOrg;
            prmNameToReplace = prmToReplace;
            valueCallback = getValueCallback;
        }

        public string GetSearchText()
        {
            return prmNameOriginal;
        }

        public string GetReplacementText()
        {
            return prmNameToReplace;
        }
        public string ResolveReplacement()
        {
            // With no callback the value is an empty string, so the search text is simply removed
            // from the SQL.
            return (valueCallback ?? (() => ""))();
        }

        private string prmNameOriginal;
        private string prmNameToReplace;
        private ReplacementFactory valueCallback;

        public delegate string ReplacementFactory();
    }

    private ReplacementTextsProvider m_replacementTextsProvider;

    /// <summary>
    /// Shared by all instances; foreach over a null list throws, so it must be assigned before
    /// RunScript is called.
    /// </summary>
    static internal List<Replacement> Replacements;

    public override ApplicationSettingsBase Settings
    {
        get
        {
            return RunCustomScriptSettings.GetDefault();
        }
    }

    void  RunScript(string fullpath)
    {
        // When disabled, an information box is shown and no ScriptEntry is created or run.
        if (!RunCustomScriptSettings.GetDefault().Enabled)
        {
            MessageBox.Show(ServiceLocator.MainWindow, Strings.MsgScriptIsDesabled, Strings.MsgInformation, MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        ScriptEntry entry = new ScriptEntry(fullpath);
        ReplaceVariables(entry);
        RunEntry(entry);
    }

    void ReplaceVariables(ScriptEntry entry)
    {
        foreach (Replacement prgInfo in Replacements)
        {
            string prmValue = prgInfo.ResolveReplacement();
            // Only the database-name placeholder gets this extra replacement applied to its
            // resolved value before substitution.
            if (prgInfo.GetSearchText() == Constants.formatDatabaseName)
            {
                prmValue = prmValue.Replace(StringTable.GetString(55232), StringTable.GetString(55234));
            }

            // Each pass works on the previous pass's output, so a value containing a later item's
            // search text is replaced again.
            entry.SetSql(entry.GetSql().Replace(prgInfo.GetSearchText(), prmValue));
        }
    }

    private void AddSettingsButton()
    {
        // Without a main bar no button is added and the dialog cannot be opened from here.
        if (Owner.Controller.MainBar != null)
        {
            CommandBar commandBar = Owner.Controller.Commands.FindControl(Owner.Controller.MainBar, StringTable.GetString(55263)).CommandBar;
            CommandBinder button = Owner.Controller.Commands.AddCommand(vsCommandControlType.vsCommandControlTypeButton, StringTable.GetString(55208), StringTable.GetString(55217), StringTable.GetString(55173), ArrayDataAccess.GetIntElement(39), "");
            button.AddTo(commandBar);
            button.AddClickHandler(new CommandBinder.ClickHandler(ShowSettings));
        }
    }

    private bool ShowSettings()
    {
        using (SettingsDialog2 settingsDlg = new SettingsDialog2(m_replacementTextsProvider))
        {
            settingsDlg.ShowDialog();
            // Raised whatever the dialog result is, since ShowDialog's return value is ignored.
            RaiseReloadConfigurationEvent();
        }

        return true;
    }
}
