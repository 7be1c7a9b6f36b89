/*
 * Handles the add-in's general settings: it exposes the shared general settings object through
 * SettingsWrapper and static read-only accessors, runs an update check, and exports or imports
 * every item in Group.Items as one XML file. The update check reads a version string through
 * ReadLatestVersion and compares it with the version of the assembly holding this class. Import
 * runs in two passes: every item reads the loaded XML, and only then is each item that has a
 * settings object saved and its INI hash refreshed. HashCode reads a file and removes one
 * resource-defined span before hashing, so that span does not change the result.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using System.Windows.Forms;
using System.Configuration;
using DialogResult = System.Windows.Forms.DialogResult;

[ComVisible(false)]
public partial class SettingsManager : Quad
{
    /// <summary>
    /// Runs once, before the type is first used, and stores a resource-defined value under a
    /// resource-defined key in the Context of the shared general settings object.
    /// </summary>
    static SettingsManager()
    {
        SSMSToolsPackFeatures.General.GeneralSettings.Default.Context[ResourceStringLoader.GetString(74261)] = ResourceStringLoader.GetString(74271);
    }
    private string SanitizeFileText(string text)
    {
        // Only the first match is removed; text without a match is returned unchanged.
        int index = text.IndexOf(ResourceStringLoader.GetString(77070));
        if (index < 0)
            return text;
        // The removal length comes from a resource lookup; String.Remove throws if that length
        // runs past the end of the text.
        return text.Remove(index, ResourceLookup.GetIntAt(354));
    }
    public override System.Configuration.ApplicationSettingsBase SettingsWrapper
    {
        get { return SSMSToolsPackFeatures.General.GeneralSettings.Default; }
    }
    /// <summary>
    /// Background-worker handler that runs the check in silent mode, so the "latest version"
    /// message box is not shown.
    /// </summary>
    private void BASetsignedDLLHash(object sender, DoWorkEventArgs e)
    {
        SetsignedDLLHash(true); //must call on new thread or it will lock SSMS while running
    }
    private bool SetsignedDLLHash()
    {
        return SetsignedDLLHash(false); //check version does it exist, prompt update etc. 
    }
    /// <summary>
    /// Returns true only when a newer version exists and the user answers Yes; every other path
    /// returns false.
    /// </summary>
    private bool SetsignedDLLHash(bool silent)
    {
        bool returnvalue = false;
        string NewVersion = ReadLatestVersion(silent);
        //return version floor
        if (!Version.TryParse(NewVersion, out _))
            NewVersion = "0.0.0.1";

        var newverion = new Version(NewVersion);
        var ssmsversion = typeof(SettingsManager).Assembly.GetName().Version;
        if (newverion > ssmsversion)
        {

            string messagetext = "A newer version of SSMSBoost(DocumentContext) is available.";
            if (newverion.Major > ssmsversion.Major)
            {
                messagetext = "A newer version of SSMSBoost(DocumentContext) is available." + Environment.NewLine +
                                 "This is a major version change, you may want to backup your current code and INI files by running export.";

            }
            // No and Cancel are treated the same; only Yes opens the resource-defined target
            // through Process.Start.
            if (MessageBox.Show(messagetext + Environment.NewLine + "Do you want to view the web site?", "Update Check", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) == (DialogResult.Yes))
            {
                returnvalue = true;
                Process.Start(ResourceStringLoader.GetString(77049));
            }
            else
            {
                returnvalue = false;
            }


        }
        else
        {
            if (!silent)
            {
                MessageBox.Show("You are using latest version, No update required", "Update Check", MessageBoxButtons.OK, MessageBoxIcon.Question);
            }
            returnvalue = false;
        }

        return returnvalue;
    }
    private bool ShowSettings()
    {
        using (var box = new SettingsDialog2(this))
        {
            box.ShowDialog();
        }
        return true;
    }
    private bool About()
    {
        using (var box = new AboutDialog())
        {
            box.ShowDialog();
        }
        return true;
    }
    /// <summary>
    /// Writes a single root element and lets each item append its own nodes inside it, as UTF-16;
    /// disposing the writer closes the file.
    /// </summary>
    private void ExportSettings(string filePath)
    {
        using (var stringWriter = new XmlTextWriter(filePath, Encoding.Unicode))
        {
            stringWriter.WriteStartElement("SSMSToolsPackC13");

            foreach (var dll in Group.Items)
            {
                dll.AppendNodeXML(stringWriter);
            }
            stringWriter.WriteEndElement();
        }
    }
    /// <summary>
    /// Returns false when the dialog is cancelled; an existing file is overwritten only after the
    /// user confirms.
    /// </summary>
    public bool ExportSettings()
    {
        string savefilepath = "";
        using (SaveFileDialog saveFileDialog1 = new SaveFileDialog())
        {
            saveFileDialog1.Title = "Please Select Name and Location to Save";
            saveFileDialog1.Filter = ResourceStringLoader.GetString(77677);
            saveFileDialog1.RestoreDirectory = false;
            saveFileDialog1.OverwritePrompt = true;
            if (saveFileDialog1.ShowDialog() != DialogResult.OK)
            {
                return false; //canceled
            }
            else
            {
                savefilepath = saveFileDialog1.FileName;
            }
        }
        ExportSettings(savefilepath);

        return true;
    }
    public bool ImportSettings()
    {
        string importfilepath = "";

        using (OpenFileDialog openFileDialog = new OpenFileDialog())
        {
            openFileDialog.Title = "Please Select Name and Location to Import";
            openFileDialog.RestoreDirectory = false; //this means it will be the last one opened.
            openFileDialog.Multiselect = false;
            openFileDialog.Filter = ResourceStringLoader.GetString(77677);
            if (openFileDialog.ShowDialog() != DialogResult.OK)
            {
                return false;
            }
            else
            {
                importfilepath = openFileDialog.FileName;
            }
        }

        // XmlDocument.Load throws on a missing or malformed file, and the throw happens before any
        // item is changed.
        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.Load(importfilepath);
        foreach (var dll in Group.Items)
            dll.ImportSettings(xmlDoc); //load 
        // This pass runs only after every item has imported, so an exception during import means
        // nothing is saved; items without a settings object are skipped.
        foreach (var dll in Group.Items)
            if (dll.SettingsWrapper != null)
            {
                dll.SettingsWrapper.Save();
                dll.saveINIHash();
            }

        return true;
    }
    public string FetchLatestVersion()
    {
        return ReadLatestVersion(false);
    }

    public static bool MenuOnTop
    {
        get { return SSMSToolsPackFeatures.General.GeneralSettings.Default.IsMenuOnTop; }
    }
    public static bool ToolbarVisible
    {
        get { return SSMSToolsPackFeatures.General.GeneralSettings.Default.ToolbarVisible; }
    }
    public static bool LoggingEnabled
    {
        get { return SSMSToolsPackFeatures.General.GeneralSettings.Default.LoggingEnabled; }
    }
    public static string UserEmail
    {
        get { return SSMSToolsPackFeatures.General.GeneralSettings.Default.UserEmail; }
    }

    /// <summary>
    /// An empty setting is replaced with the default folder and saved at once; a configured folder
    /// that is missing is created, so callers always get an existing path.
    /// </summary>
    public static string LogDirectory
    {
        get
        {
            if (SSMSToolsPackFeatures.General.GeneralSettings.Default.LogDirectory == "")
            {
                SSMSToolsPackFeatures.General.GeneralSettings.Default.LogDirectory =
                    DefaultAppDirectory();
                SSMSToolsPackFeatures.General.GeneralSettings.Default.Save();
            }
            else if (!Directory.Exists(SSMSToolsPackFeatures.General.GeneralSettings.Default.LogDirectory))
                Directory.CreateDirectory(SSMSToolsPackFeatures.General.GeneralSettings.Default.LogDirectory);
            return SSMSToolsPackFeatures.General.GeneralSettings.Default.LogDirectory;
        }
    }
    /// <summary>
    /// Throws DirectoryNotFoundException when the local application data path is empty; otherwise
    /// returns an SSMSBoost subfolder of that path, creating it first if needed.
    /// </summary>
    private static string DefaultAppDirectory()
    {
        string returnDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData); 
        if (string.IsNullOrEmpty(returnDir))
            throw new DirectoryNotFoundException("Default Directory does not exists. Please use Tools/Options dialog to assign another directory." +
                                                 Environment.NewLine + "Please verify user has access to LocalApplicationData registry folder");
        returnDir = Path.Combine(returnDir, @"SSMSBoost");
        if (!Directory.Exists(returnDir))
            Directory.CreateDirectory(returnDir);
        return returnDir;
    }
    /// <summary>
    /// Hashes the text after SanitizeFileText, so edits inside the removed span do not change the
    /// hash.
    /// </summary>
    private int HashCode(string textPath)
    {
        var read = File.ReadAllText(textPath);
        var sanitize = SanitizeFileText(read);
        //return the hashcode of the text
        return sanitize.GetHashCode();
    }


}
