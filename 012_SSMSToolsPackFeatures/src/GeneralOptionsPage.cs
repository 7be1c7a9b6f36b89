/*
 * Adds help, settings-backup and settings buttons to the host's command menu, and runs a version
 * check on text from GetLatestVersionInfo, either on demand or silently from a DoWork handler. It
 * also exports and imports all features' settings through one XML file, and exposes the general
 * settings as static properties, including a log folder that is created on demand. Export has each
 * feature in m_package.featureCollection write inside one shared root element. Import has every
 * feature read the loaded document before any of them saves and restarts.
 */
using EnvDTE80;
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;

[ComVisible(false)]
public partial class GeneralOptionsPage : PackageBase
{
    /// <summary>
    /// Points at the shared default general settings instance; ImportFromFile saves and restarts
    /// each feature whose Settings is non-null.
    /// </summary>
    public override ApplicationSettingsBase Settings
    {
        get { return SSMSToolsPackFeatures.General.GeneralSettings.Default; }
    }

    private void AddMenuItems()
    {
        // When the command menu is null no buttons are registered and no menu command reaches the
        // handlers below.
        if (m_package.menuManager.commandMenu != null)
        {
            CommandControl menuHelpItem;

            menuHelpItem = m_package.menuManager.commandBarUtil.AddCommandBarControl(vsCommandControlType.vsCommandControlTypeButton, "ssmsToolsPackHelp", "GO Team Tools Help", "GO Team Tools Help", 0, "");
            // Count + 1 places the help button after every existing control; the next two buttons
            // use the overload without a position.
            menuHelpItem.AddControlToCommandBar(m_package.menuManager.commandMenu, m_package.menuManager.commandMenu.Controls.Count + 1, true);
            menuHelpItem.SetExecEvent(LoadHelpForm);

            CommandControl menuBackupSettingsItem = m_package.menuManager.commandBarUtil.AddCommandBarControl(vsCommandControlType.vsCommandControlTypeButton, "ssmsBackupSettings", "Backup GO Team Tools Settings", "Backup GO Team Tools Settings", 0, "");
            menuBackupSettingsItem.AddControlToCommandBar(m_package.menuManager.commandMenu);
            menuBackupSettingsItem.SetExecEvent(LoadSaveLoadSettingsForm);

            CommandControl menuSettingsItem = m_package.menuManager.commandBarUtil.AddCommandBarControl(vsCommandControlType.vsCommandControlTypeButton, "ssmsToolsPackSettings", "GO Team Tools Settings");
            menuSettingsItem.AddControlToCommandBar(m_package.menuManager.commandMenu);
            menuSettingsItem.SetExecEvent(CheckForUpdates);
        }
    }

    /// <summary>
    /// Passes silent as true, so the "already latest" message box is suppressed and
    /// GetLatestVersionInfo is also called in silent mode.
    /// </summary>
    private void OnCheckForNewerVersionDoWork(object sender, DoWorkEventArgs e)
    {
        CheckForNewerVersion(true);
    }

    private bool CheckForUpdates()
    {
        return CheckForNewerVersion(false);
    }

    /// <summary>
    /// Returns true only when a newer version was found, the user answered Yes and the download
    /// page was opened; every other path returns false.
    /// </summary>
    private bool CheckForNewerVersion(bool silent)
    {
        var latestNightlyBuildInfo = GetLatestVersionInfo(silent);
        if (string.IsNullOrEmpty(latestNightlyBuildInfo))
        {
            latestNightlyBuildInfo = "Version, InstallerBackup.Enabled, TSQLBeautifer.Enabled, UpdateWS.Enabled, UpdateExt.Enabled\n" + Resources.Resource.NetworkIssue;
        }

        // The Version parse needs a dotted numeric string; the fallback text set above is
        // not one, so on a failed fetch no comparison is made.
        Version latestVersion;
        if (!Version.TryParse(latestNightlyBuildInfo, out latestVersion))
            return false;
        var currentVersion = Assembly.GetExecutingAssembly().GetName().Version;
        if (latestVersion > currentVersion)
        {
            var message = Resources.Resource.NewerVersionIsAvailable;
            if (latestVersion.Major > currentVersion.Major)
                message = Resources.Resource.MajorVersionNewerIsAvailable + Environment.NewLine + Resources.Resource.IfUpdateSettingsAndCustomizationsLost;
            var answer = Resources.Resource.DoYouWantToUpdate;
            if (MessageBox.Show(message + Environment.NewLine + answer, Resources.Resource.NewVersion, MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
            {
                Process.Start("https://tools.example/download");
                return true;
            }
            return false;
        }
        // Reached when the fetched version equals or is older than the running assembly's version.
        if (silent == false)
        {
            MessageBox.Show(Resources.Resource.YoureUsingTheLatestVersion, Resources.Resource.NewVersion, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        return false;
    }

    private bool LoadHelpForm()
    {
        // The using block disposes the form once the modal dialog closes; the method always
        // reports true.
        using (HelpForm form = new HelpForm(this))
        {
            form.ShowDialog();
        }
        return true;
    }

    private bool LoadSaveLoadSettingsForm()
    {
        using (ExportForm2 form = new ExportForm2())
        {
            form.ShowDialog();
        }
        return true;
    }

    private void WriteSettingsFile(string fileName)
    {
        // Writes a UTF-16 file whose root element is named by the Features resource, with each
        // feature's settings inside it in collection order.
        using (var writer = new XmlTextWriter(fileName, Encoding.Unicode))
        {
            writer.WriteStartElement(Resources.Resource.Features);
            foreach (PackageBase feature in m_package.featureCollection)
                feature.WriteSettings(writer);
            writer.WriteEndElement();
        }
    }

    public bool ExportToFile()
    {
        String fileName = "";

        using (SaveFileDialog dlg = new SaveFileDialog())
        {
            dlg.Title = Resources.Resource.SelectFile;
            dlg.Filter = "XML Files (*.xml)|*.xml";
            dlg.RestoreDirectory = false;
            dlg.OverwritePrompt = true;
            // Cancelling returns false before any file is written; OverwritePrompt asks before an
            // existing file is replaced.
            if (dlg.ShowDialog() == DialogResult.OK)
                fileName = dlg.FileName;
            else return false;
        }
        WriteSettingsFile(fileName);
        return true;
    }

    public bool ImportFromFile()
    {
        String fileName = "";
        using (OpenFileDialog dlg = new OpenFileDialog())
        {
            dlg.Title = Resources.Resource.SelectFile;
            dlg.Filter = "XML Files (*.xml)|*.xml";
            dlg.Multiselect = false;
            dlg.RestoreDirectory = false;

            if (dlg.ShowDialog() == DialogResult.OK)
                fileName = dlg.FileName;
            else return false;
        }
        XmlDocument document = new XmlDocument();
        // With no resolver, external DTDs and entities referenced by the chosen file are not
        // fetched while loading.
        document.XmlResolver = null;
        document.Load(fileName);
        // All features read first, so an exception from Load or any ReadSettings call ends the
        // import before any Save or Restart runs.
        foreach (PackageBase feature in m_package.featureCollection)
            feature.ReadSettings(document);
        foreach (PackageBase feature in m_package.featureCollection)
        {
            // Features without a settings object still get ReadSettings but are neither saved nor
            // restarted.
            if (feature.Settings != null)
            {
                feature.Settings.Save();
                feature.Restart();
            }
        }
        return true;
    }

    /// <summary>
    /// Non-silent fetch of the raw version text, for callers outside this class.
    /// </summary>
    public string GetLatestVersion()
    {
        return GetLatestVersionInfo(false);
    }

    public static bool IsMenuOnTop
    {
        get { return global::SSMSToolsPackFeatures.General.GeneralSettings.Default.IsMenuOnTop; }
    }

    public static bool ToolbarVisible
    {
        get { return global::SSMSToolsPackFeatures.General.GeneralSettings.Default.ToolbarVisible; }
    }

    public static bool LoggingEnabled
    {
        get { return global::SSMSToolsPackFeatures.General.GeneralSettings.Default.LoggingEnabled; }
    }

    public static string UserEmail
    {
        get { return global::SSMSToolsPackFeatures.General.GeneralSettings.Default.UserEmail; }
    }

    public static string LogDirectory
    {
        get
        {
            String directory;
            // An empty setting is replaced by the default folder and saved, so later calls skip
            // this branch; a stored path that no longer exists on disk is recreated.
            if (global::SSMSToolsPackFeatures.General.GeneralSettings.Default.LogDirectory == "")
            {
                global::SSMSToolsPackFeatures.General.GeneralSettings.Default.LogDirectory = GetDefaultLogDirectory();
                global::SSMSToolsPackFeatures.General.GeneralSettings.Default.Save();
            }
            else if (!Directory.Exists(global::SSMSToolsPackFeatures.General.GeneralSettings.Default.LogDirectory))
                Directory.CreateDirectory(SSMSToolsPackFeatures.General.GeneralSettings.Default.LogDirectory);

            directory = global::SSMSToolsPackFeatures.General.GeneralSettings.Default.LogDirectory;
            return directory;
        }
    }
    /// <summary>
    /// Builds &lt;ApplicationData&gt;\GO_Team_Tools\Log and creates it if absent; throws
    /// DirectoryNotFoundException when the system reports no ApplicationData path.
    /// </summary>
    private static string GetDefaultLogDirectory()
    {
        string directory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

        if (string.IsNullOrEmpty(directory))
        {
            throw new DirectoryNotFoundException("Application Data folder could not be located for GarveBex." + Environment.NewLine + "You may need to set the log folder in settings");
        }

        directory = Path.Combine(directory, @"GO_Team_Tools\Log");
        // CreateDirectory also creates the missing GO_Team_Tools parent folder.
        if (!Directory.Exists(directory))
            Directory.CreateDirectory(directory);

        return directory;
    }
}
