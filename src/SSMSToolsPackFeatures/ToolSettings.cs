/*
 * Exposes the add-in's persisted options and the actions around them: version checks, settings
 * export and import, and the log folder. Almost every member reads or writes the shared
 * GeneralSettings.Current instance, which the Settings override also hands to the
 * SettingsSerializer base. Export and import walk each section of base.Owner, which writes itself
 * to XML or reads itself back. Update checks go through VersionCheck and end in message boxes, and
 * the log folder is created and saved on first use.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using PostSharp.Patterns.Diagnostics;
using SSMSToolsPackFeatures.General;

[ComVisible(false)]
public partial class ToolSettings : SettingsSerializer
{
    [Log]
    static ToolSettings()
    {
        // Runs once, before any member of this class is first used, so the context entry is
        // present before settings are read or saved.
        GeneralSettings.Current.Context["SolutionFile"] =
            "SolutionFile";
    }

    [Log]
    private string RemoveMasterKeyEncryption(string solutionContents)
    {
        // Drops a fixed 399-character run that starts at the first place the marker occurs, so
        // text that differs only in that run gives the same result; text without the marker comes
        // back unchanged.
        var keyEncryptionStart = solutionContents.IndexOf("!!QlpoOTFBWSZTWdlctCIAAKpfgABAQGAAMgAGD1QAAAQAAQEH3nDYEMEcCAAjKANEVK00AUwBQ0aJJlTRp4JJlRT8o9A9IAA8poNZRKewKIkjg9v9vez3LgBQ2++s3jhORVRClLZclgyKIVCZ4Xc1nLQikPQ/e2QEMIURMTKyFe9u+7uFvu7cABG7VGQCsYr27uJMXdjeO+6TNxhOBetiFauProMiBqzM7nszg9uJIEp5g8KbGthw");
        if (keyEncryptionStart < 0)
        {
            return solutionContents;
        }
        return solutionContents.Remove(keyEncryptionStart, 399);
    }

    [Log]
    public override ApplicationSettingsBase Settings
    {
        // Hands the same shared instance that the static properties below read, so changes made
        // through the base class show up there too.
        get { return GeneralSettings.Current; }
    }
    
    [Log]
    private void CheckForUpdates_DoWork(object sender, DoWorkEventArgs e)
    {
		// Passes true so a check with no newer version ends without a message box.
		CheckForUpdates(true);
    }
    
    [Log]
    private bool CheckForUpdates()
    {
	    return CheckForUpdates(false);
    }
    
    [Log]
    private bool CheckForUpdates(bool closeOnError)
    {
        string version;
        Version webVersion;
        Version localVersion;

        version = VersionCheck(closeOnError);

        // An empty reply, or text that is not two to four numeric parts (a malformed reply from
        // VersionCheck), is compared as no version.
        if (!Version.TryParse(version, out webVersion))
        {
            version = "0.0.0.0";
        }

        webVersion = new Version(version);

        // Get the current local version
        localVersion = typeof(ToolSettings).Assembly.GetName().Version;

        // compare major, minor, revision, and build version
        if (webVersion > localVersion)
        {
            var msg = "A new version is available";

            if (webVersion.Major > localVersion.Major)
            {
                msg = "There is a new version available. Updating will likely require you to come to this site: " + Environment.NewLine + "https://www.toolpack.example/plugin/ .."
                      + "Review the site and follow instructions for upgrading to the newest version.";
            }
            if (MessageBox.Show(msg + Environment.NewLine + "Would you like to do that now?", "SSMSTools Version Check", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                System.Diagnostics.Process.Start("https://www.toolpack.example");
                // True only when the user picks Yes and the site is opened. No and Cancel both
                // return false.
                return true;
            }
            return false;
        }

        if (closeOnError == false)
        {
            MessageBox.Show("There are no new versions of SSMSTools available at this time.", "SSMSTools Version Check", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        return false;
    }

    [Log]
    public static bool MenuOnTop
    {
        get { return GeneralSettings.Current.IsMenuOnTop; }
    }
    
    [Log]
    public static bool ToolbarVisible
    {
        get { return GeneralSettings.Current.ToolbarVisible; }
    }

    [Log]
    public static bool LoggingEnabled
    {
        get { return GeneralSettings.Current.LoggingEnabled; }
    }

    // The user's email from the settings
    [Log]
    public static string UserEmail
    {
        get { return GeneralSettings.Current.UserEmail; }
    }

    [Log]
    public static string LogDirectory
    {
        get
        {
            // An empty setting is filled with the default folder and saved, so later reads take
            // the else branch. A saved folder that has since been deleted is recreated but not
            // changed.
            if (GeneralSettings.Current.LogDirectory == "")
            {
                GeneralSettings.Current.LogDirectory = GetPath();
                GeneralSettings.Current.Save();
            }
            else if (Directory.Exists(GeneralSettings.Current.LogDirectory) == false)
            {
                Directory.CreateDirectory(GeneralSettings.Current.LogDirectory);
            }

            return GeneralSettings.Current.LogDirectory;
        }
    }

    [Log]
    private bool ShowSettingsDialog()
	{
	    using (var frmSettings = new OptionsForm(this))
	    {
		    frmSettings.ShowDialog();
	    }
		return true;
	}

    [Log]
    private bool ShowAboutDialog()
    {
        using (var frmAbout = new AboutForm())
        {
            frmAbout.ShowDialog();
        }
        return true;
    }

    [Log]
    public bool ExportToFile()
	{
	    var filePath = "";

	    using (var sfd = new System.Windows.Forms.SaveFileDialog
	    {
	        Title = "Select Backup File"
	    })
	    {
		    sfd.Filter = "Xml (*.xml)|*.XML";
		    sfd.OverwritePrompt = true;
		    // Cancelling returns false before anything is written, and an existing file is
		    // overwritten only after the prompt is confirmed.
		    if (sfd.ShowDialog() == DialogResult.OK)
		    {
		        filePath = sfd.FileName;
		    }
		    else
		    {
		        sfd.RestoreDirectory = false;
		        return false;
		    }
	    }

		ConfigurationWriteConfig(filePath);

		return true;
	}
	
    [Log]
    private void ConfigurationWriteConfig(string strFile)
    {
        // The file is written as UTF-16, with each section adding its own elements under one
        // Configuration root.
        using (var xmlWriter = new XmlTextWriter(strFile, Encoding.Unicode))
        {
            xmlWriter.WriteStartElement("Configuration");

            //Write section
            using (var sections = base.Owner.Sections.GetEnumerator())
            {
                while (sections.MoveNext())
                {
                    sections.Current.WriteXml(xmlWriter);
                }
            }

            xmlWriter.WriteEndElement();
        }
    }

    [Log]
    public bool ImportFromFile()
    {
        var filePath = "";

        using (var ofd = new OpenFileDialog
        {
            Title = "Select Backup File"
        })
        {
            ofd.Filter = "Xml (*.xml)|*.XML";
            ofd.RestoreDirectory = false;
            ofd.Multiselect = false;

            if (ofd.ShowDialog() != DialogResult.OK) return false;

            filePath = ofd.FileName;
        }

		var xmlDoc = new XmlDocument();
		// A missing file or malformed XML throws here, before any section has been changed.
		xmlDoc.Load(filePath);

		//Read the sections, then read the value accordingly
		using (var confSectionEnum = base.Owner.Sections.GetEnumerator())
		{
			// Every section reads from the document before any is saved. The reload events in the
			// next loop therefore only fire once all sections hold the imported values.
			while (confSectionEnum.MoveNext())
            {
				confSectionEnum.Current.ReadXml(xmlDoc);
			}
		}

		using (var confSectionEnum = base.Owner.Sections.GetEnumerator())
		{
			while (confSectionEnum.MoveNext())
			{
			    var confSection = confSectionEnum.Current;
			    // A section read in the first pass but with no CurrentSettings is neither saved
			    // nor told to reload.
			    if (confSection.CurrentSettings != null)
			    {
			        confSection.CurrentSettings.Save();
			        confSection.RaiseReloadConfigurationEvent();
			    }
			}
		}

		return true;
    }

    [Log]
    public string GetLatestVersion()
    {
        return VersionCheck(false);
    }
	
    private static string GetPath()
	{
		var path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
		if (string.IsNullOrEmpty(path))
            throw new DirectoryNotFoundException("This is where we keep sales information, yo."
                + Environment.NewLine
                + "This is where we come when we want to remind ourselves that, as a nation, we are a hive of corn-chuggin' mo-fo's, and that we have saddle blankets older than presidents");

        // Creates the folder under the per-user local application data folder if it is not there
        // yet, so callers get a folder that exists.
        path = Path.Combine(path, "SSMS_Tools_2");
		if (!Directory.Exists(path))
		{
			Directory.CreateDirectory(path);
		}

		return path;
	}
	
    private int GetFileHash(string filePath)
	{
		// Hashes the whole file text after the marker segment is removed, so two files that differ
		// only in that segment compare equal.
		return RemoveMasterKeyEncryption(File.ReadAllText(filePath)).GetHashCode();
	}
}
