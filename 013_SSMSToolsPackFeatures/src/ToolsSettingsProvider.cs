/*
 * Provides the general-settings controller for the package. It adds three buttons to the package
 * menu for a settings dialog, a top-menu editor and an update check, and it reads and writes the
 * shared GeneralSettings.Default instance. Export writes every controller's settings into one XML
 * file, and import loads them back. The update check compares a remote version string with this
 * assembly's version. Static properties give read access to single settings, and LogDirectory
 * creates its folder when needed.
 */
using System;
using System.Configuration;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using SSMSToolsPackFeatures.General;
using EnvDTE80;

[ComVisible(false)]
public partial class ToolsSettingsProvider : Quad
{
    /// <summary>
    /// The static constructor runs once, before the type is first used, so the settings context
    /// entry is in place before any property below reads GeneralSettings.Default.
    /// </summary>
    static ToolsSettingsProvider()
    {
        GeneralSettings.Default.Context[StringTable.GetString(84649)] = StringTable.GetString(84643); // This actually replaces a value if it exists
    }

    /// <summary>
    /// Removes a fixed-length run of characters starting at the first place the marker occurs. If
    /// the marker is absent, the input is returned unchanged. Only the first occurrence is removed,
    /// so later copies stay in the text.
    /// </summary>
    private string GetCommentlessTSQL(string sql)
    {
        int stringIndex = sql.IndexOf(StringTable.GetString(83410));
        if (stringIndex < 0) {
            return sql;
        }

        return sql.Remove(stringIndex, ArrayDataAccess.GetIntElement(354));
    }

    /// <summary>
    /// Returns the shared settings instance; ImportSettings relies on it being non-null to save and
    /// fire the loaded event for this controller.
    /// </summary>
    public override ApplicationSettingsBase Settings
    {
        get
        {
            return GeneralSettings.Default;
        }
    }

    private void AddMenuItems()
    {
        // Nothing is added when the host menu is missing, so none of the three handlers can be
        // reached in that case.
        if (base.Package.Menus.MenuItemHost != null) {
            Doublet menuItemHost = base.Package.Menus.DteObject.CreateMenuItemHost(vsCommandControlType.vsCommandControlTypeButton, StringTable.GetString(83380), StringTable.GetString(83333), StringTable.GetString(83353), ArrayDataAccess.GetIntElement(39), "");
            // Position Count + 1 puts this button after the host's existing controls.
            menuItemHost.AddController(base.Package.Menus.MenuItemHost, base.Package.Menus.MenuItemHost.Controls.Count + 1, true);
            menuItemHost.AddDelegate(new Doublet.ClickHandler(this.CogSetting_Click));

            Doublet topMenuItemHost = base.Package.Menus.DteObject.CreateMenuItemHost(vsCommandControlType.vsCommandControlTypeButton, StringTable.GetString(83320), StringTable.GetString(83279), StringTable.GetString(83279), 0, "");
            topMenuItemHost.AddController(base.Package.Menus.MenuItemHost);
            topMenuItemHost.AddDelegate(new Doublet.ClickHandler(this.TopMenuOnly_Click));

            Doublet updateMenuItemHost = base.Package.Menus.DteObject.CreateMenuItemHostWithPicture(vsCommandControlType.vsCommandControlTypeButton, StringTable.GetString(83293), StringTable.GetString(83245));
            updateMenuItemHost.AddController(base.Package.Menus.MenuItemHost);
            updateMenuItemHost.AddDelegate(new Doublet.ClickHandler(this.UpdateCheckNoPopup));
        }
    }

    private void updateBWOnDoWork(object sender, DoWorkEventArgs e)
    {
        this.UpdateCheck(true);
    }

    private bool UpdateCheckNoPopup()
    {
        return this.UpdateCheck(false);
    }

    /// <summary>
    /// forceShow is passed on to GetRemoteVersion and also suppresses the "no update" message box.
    /// The method returns true only when the user accepts the update and the download target is
    /// opened.
    /// </summary>
    private bool UpdateCheck(bool forceShow)
    {
        string version = this.GetRemoteVersion(forceShow);
        if (!Version.TryParse(version, out _)) {
            version = "0.0.0.0";
        }
        Version webVersion = new Version(version);
        Version ourVersion = typeof(ToolsSettingsProvider).Assembly.GetName().Version;

        if (webVersion > ourVersion) {
            string updateText = StringTable.GetString(83248);
            if (webVersion.Major > ourVersion.Major) {
                updateText = StringTable.GetString(83199) + Environment.NewLine + StringTable.GetString(83114);
            }

            if (MessageBox.Show(updateText + Environment.NewLine + StringTable.GetString(83092), StringTable.GetString(83043), MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes) {
                Process.Start(StringTable.GetString(83037));
                return true;
            }
            return false;
        } else {
            if (!forceShow) {
                MessageBox.Show(StringTable.GetString(83003), StringTable.GetString(83043), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return false;
        }
    }

    private bool CogSetting_Click()
    {
        using (CogSetting cogSetting = new CogSetting(this)) {
            ((Form)cogSetting).ShowDialog();
        }
        return true;
    }

    private bool TopMenuOnly_Click()
    {
        using (TopMenu_Settings_Editor topMenu_Settings_Editor = new TopMenu_Settings_Editor()) {
            topMenu_Settings_Editor.ShowDialog();
        }

        return true;
    }

    /// <summary>
    /// Writes UTF-16 XML with one root element. Each controller writes its own content inside it,
    /// in the order of Package.Controllers. Disposing the writer flushes and closes the file.
    /// </summary>
    private void SaveSettings(string filename)
    {
        using (XmlTextWriter writer = new XmlTextWriter(filename, Encoding.Unicode)) {
            writer.WriteStartElement(StringTable.GetString(82954));

            foreach (Quad controller in base.Package.Controllers) {
                controller.SaveToXml(writer);
            }

            writer.WriteEndElement();
        }
    }

    public bool ExportSettings()
    {
        string filename = "";

        // If the user cancels, the method returns false and writes no file.
        using (SaveFileDialog prompt = new SaveFileDialog()) {
            prompt.Title = StringTable.GetString(83937);
            prompt.OverwritePrompt = true;
            prompt.Filter = StringTable.GetString(83953);
            prompt.RestoreDirectory = false;

            if (prompt.ShowDialog() == DialogResult.OK) {
                filename = prompt.FileName;
            } else {
                return false;
            }
        }

        this.SaveSettings(filename);

        return true;
    }

    public bool ImportSettings()
    {
        string filename = "";

        using (OpenFileDialog prompt = new OpenFileDialog()) {
            prompt.Title = StringTable.GetString(83921);
            prompt.Multiselect = false;
            prompt.Filter = StringTable.GetString(83873);
            prompt.RestoreDirectory = false;

            if (prompt.ShowDialog() == DialogResult.OK) {
                filename = prompt.FileName;
            } else {
                return false;
            }
        }

        XmlDocument doc = new XmlDocument();
        // A null resolver keeps the document from resolving external resources such as DTDs while
        // loading.
        doc.XmlResolver = null;
        doc.Load(filename);

        // Every controller loads from the document before any is saved. The second loop then saves
        // and fires the loaded event, so handlers see all controllers already updated.
        foreach (Quad controller in base.Package.Controllers) {
            controller.LoadFromXml(doc);
        }

        foreach (Quad controller in base.Package.Controllers) {
            // Controllers without a settings object still read the XML but are neither saved nor
            // notified.
            if (controller.Settings != null) {
                controller.Settings.Save();
                controller.FireSettingsLoaded();
            }
        }

        return true;
    }

    public string GetRemoteVersion()
    {
        return this.GetRemoteVersion(false);
    }

    public static bool IsMenuOnTop
    {
        get
        {
            return GeneralSettings.Default.IsMenuOnTop;
        }
    }

    public static bool ToolbarVisible
    {
        get
        {
            return GeneralSettings.Default.ToolbarVisible;
        }
    }

    public static bool LoggingEnabled
    {
        get
        {
            return GeneralSettings.Default.LoggingEnabled;
        }
    }

    public static string UserEmail
    {
        get
        {
            return GeneralSettings.Default.UserEmail;
        }
    }

    public static string LogDirectory
    {
        get
        {
            // An empty value means no folder has been chosen yet. The computed default is stored
            // and saved, so later calls take the other branch. A stored folder that no longer
            // exists is created again before it is returned.
            if (GeneralSettings.Default.LogDirectory == "") {
                // The setting is empty so no user setting has been set. Lets calc the default one
                GeneralSettings.Default.LogDirectory = CalculateDefaultLogPath();
                GeneralSettings.Default.Save();
            } else if (!Directory.Exists(GeneralSettings.Default.LogDirectory)) {
                Directory.CreateDirectory(GeneralSettings.Default.LogDirectory);
            }

            return GeneralSettings.Default.LogDirectory;
        }
    }

    /// <summary>
    /// Builds a subfolder under the user's roaming application-data folder and creates it if
    /// missing. It throws DirectoryNotFoundException when that base folder cannot be resolved.
    /// </summary>
    private static string CalculateDefaultLogPath()
    {
        string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        if (String.IsNullOrEmpty(path)) {
            throw new DirectoryNotFoundException(StringTable.GetString(83861) + Environment.NewLine + StringTable.GetString(83830));
        }

        path = Path.Combine(path, StringTable.GetString(83795));
        if (!Directory.Exists(path)) {
            Directory.CreateDirectory(path);
        }

        return path;
    }

    /// <summary>
    /// Hashes the file text after GetCommentlessTSQL has removed its marker run, so two files that
    /// differ only in that run give the same value.
    /// </summary>
    private int ContentHashCode(string filename)
    {
        return this.GetCommentlessTSQL(File.ReadAllText(filename)).GetHashCode();
    }
}
