using SSMSToolsPackFeatures.General;
using System.ComponentModel;
/// <summary>
/// The general options feature as the connector creates it at its start: the add-in's menu gets
/// the options dialog, the about box and the version check, and the options dialog reaches the
/// settings backup through the names it calls.
/// </summary>
public partial class ToolSettings
{
    public ToolSettings(AddInConnector owner) : base(owner)
    {
        if (base.Owner.Controller.MainBar != null)
        {
            CommandControl settings = base.Owner.Controller.Builder.CreateCommand(global::EnvDTE80.vsCommandControlType.vsCommandControlTypeButton, "Settings", "Options", "Options", 0, "");
            settings.AddButtonAt(base.Owner.Controller.MainBar, base.Owner.Controller.MainBar.Controls.Count + 1, true);
            settings.SetClickHandler(new CommandControl.ClickHandler(this.ShowSettingsDialog));
            CommandControl about = base.Owner.Controller.Builder.CreateCommand(global::EnvDTE80.vsCommandControlType.vsCommandControlTypeButton, "About", "About", "About", 0, "");
            about.AddButton(base.Owner.Controller.MainBar);
            about.SetClickHandler(new CommandControl.ClickHandler(this.ShowAboutDialog));
            CommandControl update = base.Owner.Controller.Builder.CreateCommand(global::EnvDTE80.vsCommandControlType.vsCommandControlTypeButton, "CheckForUpdates", "Check for updates", "Check for updates", 0, "");
            update.AddButton(base.Owner.Controller.MainBar);
            update.SetClickHandler(new CommandControl.ClickHandler(this.CheckForUpdates));
            // the what's-new dialog (016), which no part opens
            CommandControl whatsNew = base.Owner.Controller.Builder.CreateCommand(global::EnvDTE80.vsCommandControlType.vsCommandControlTypeButton, "WhatsNew", "What's new", "What's new", 0, "");
            whatsNew.AddButton(base.Owner.Controller.MainBar);
            whatsNew.SetClickHandler(delegate { using (var form = new WhatsNewForm()) { form.ShowDialog(); } return true; });
        }
        // the EdPlus feature's settings item on the Tools menu (013 EdPlusWorkspaceManager.AddCommands;
        // that feature is not built) opens this feature's options dialog
        if (base.Owner.Controller.MainBar != null)
        {
            CommandControl toolsSettings = base.Owner.Controller.Builder.CreateCommand(global::EnvDTE80.vsCommandControlType.vsCommandControlTypeButton, "SSMSToolsPack SSMSToolsPack&Settings...", "SSMSToolsPack SSMSToolsPack Settings", "Tools._SSMSToolsPackAddIn.SSMSToolsPack", 0, "");
            toolsSettings.AddButton(base.Owner.Controller.ToolsMenu);
            toolsSettings.SetClickHandler(new CommandControl.ClickHandler(this.ShowSettingsDialogFromTools));
        }
        // the version check at the start, in the background, when the options ask for it
        if (GeneralSettings.Current.CheckForUpdatesAtStartup)
        {
            var worker = new BackgroundWorker();
            worker.DoWork += this.CheckForUpdates_DoWork;
            worker.RunWorkerAsync();
        }
    }

    /// <summary>
    /// The EdPlus feature's ShowSettingsDialog: the options dialog (its Editor tab is the page the
    /// feature's <c>ge</c> names). Always returns true; only when the dialog closes with OK the object
    /// catalogue is switched as the feature switches it (on while a feature that uses it is on), and the window
    /// colouring is applied again to the open query windows (a rule or the colouring switched off
    /// hides its strip).
    /// </summary>
    private bool ShowSettingsDialogFromTools()
    {
        using (OptionsForm optionsDlg = new OptionsForm(this))
        {
            if (optionsDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                bool formatEnabled = WindowColorHelper.IsFormatEnabled();
                base.Owner.Catalog.SetState(formatEnabled, !formatEnabled);
                foreach (SettingsSerializer feature in base.Owner.Sections)
                {
                    (feature as WindowColorizer)?.RecolorWindows();
                }
            }
        }
        return true;
    }

    /// <summary>The latest version as the add-in's web service gives it.</summary>
    private string VersionCheck(bool closeOnError)
    {
        string version;
        ServiceClient.Instance.DownloadVersionInfo(out version);
        return version;
    }

    public static string LogFolder
    {
        get { return LogDirectory; }
    }

    public bool ExportSettings()
    {
        return this.ExportToFile();
    }

    public bool ImportSettings()
    {
        return this.ImportFromFile();
    }

    /// <summary>Every section's settings back to their defaults, saved, and the sections told so.</summary>
    public bool ResetSettings()
    {
        foreach (SettingsSerializer section in base.Owner.Sections)
        {
            if (section.CurrentSettings != null)
            {
                section.CurrentSettings.Reset();
                section.RaiseReloadConfigurationEvent();
            }
        }
        return true;
    }
}
