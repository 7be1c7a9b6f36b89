/*
 * Shows license notices and keeps license state for a subclass of Quad. A static constructor
 * writes one resource-loaded entry into the shared LicensingSettings context before the type is
 * first used. ShowExpiryReminder compares the running assembly's major version with
 * CurrentVersion, checks how close CheckTime is, and may open a LicenseDialog, saving the time it
 * was shown in user settings. Third deletes the local license file and then runs a version
 * comparison, turning either failure into a new exception.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using SSMSToolsPackFeatures.Licensing;

[ComVisible(false)]
public class LicenseNotifier : Quad
{
    private IDictionary<string, string> certificateInformation;
    internal bool IsExpired;
    internal Version CurrentVersion;

    static LicenseNotifier()
    {
        // Runs once, before the first use of LicenseNotifier, and writes into the synchronized
        // settings singleton that instances also read through Settings.
        LicensingSettings.Instance().Context[ResourceStringLoader.GetString(38989)] = ResourceStringLoader.GetString(38999);
    }

    private string licenseLocalFile;
    internal string InstalledVersion;
    internal string ReleaseNotes;
    internal DateTime CheckTime;

    public override ApplicationSettingsBase Settings => LicensingSettings.Instance();

    internal void First()
    {
        Process.Start(ResourceStringLoader.GetString(38956));
    }

    internal void Third()
    {
        // An empty path means there is no local file, so both the delete and the version check are
        // skipped.
        if (licenseLocalFile == "")
        {
            return;
        }

        try
        {
            File.Delete(licenseLocalFile);
        }
        catch
        {
            // The original delete exception is dropped and is not kept as the inner exception.
            throw new Exception(ResourceStringLoader.GetString(39125) + Environment.NewLine + ResourceStringLoader.GetString(39144));
        }

        try
        {
            // A comparison result below 1 counts as failure, and the catch below throws the same
            // message, so callers cannot tell a failed comparison from an exception thrown by the
            // check.
            if (new VersionChecker(Silent.CompanyName).Compare(InstalledVersion) < 1)
            {
                throw new Exception(ResourceStringLoader.GetString(39081) + Environment.NewLine + ResourceStringLoader.GetString(39766) + Environment.NewLine + ResourceStringLoader.GetString(39804) + InstalledVersion + ResourceStringLoader.GetString(39730) + Silent.CompanyName +
                                    Environment.NewLine + ResourceStringLoader.GetString(39737));
            }
        }
        catch
        {
            throw new Exception(ResourceStringLoader.GetString(39081) + Environment.NewLine + ResourceStringLoader.GetString(39766) + Environment.NewLine + ResourceStringLoader.GetString(39804) + InstalledVersion + ResourceStringLoader.GetString(39730) + Silent.CompanyName + Environment.NewLine + ResourceStringLoader.GetString(39737));
        }
    }

    internal IDictionary<string, string> GetLicenseEntries()
    {
        return certificateInformation;
    }

    public void ShowExpiryReminder()
    {
        var curVersion = Assembly.GetExecutingAssembly().GetName().Version.Major;

        // The reminder goes on only when the running major version is higher than the licensed
        // one: running 5 against licensed 4 continues, while running 4 returns here.
        if (curVersion <= CurrentVersion.Major)
        {
            return;
        }

        var utcNow = DateTime.UtcNow;
        // TimeSpan.Days truncates toward zero and turns negative once CheckTime has passed; the
        // default of 0 ticks for the last shown time makes daysSinceShown very large.
        var daysToCheck = (CheckTime - utcNow).Days;
        var daysSinceShown = (CheckTime - new DateTime(LicensingSettings.Instance().LicenseExpiredLastShown)).Days;
        var showWarning = false;

        // For example, daysToCheck 1 and daysSinceShown 3 pass the first test, so the dialog is
        // shown.
        if (daysToCheck <= 2 && 2 < daysSinceShown)
        {
            showWarning = true;
        }
        else if (daysToCheck <= ResourceLookup.GetIntAt(50) && ResourceLookup.GetIntAt(50) < daysSinceShown)
        {
            showWarning = true;
        }
        else if (daysToCheck <= ResourceLookup.GetIntAt(344) && ResourceLookup.GetIntAt(344) < daysSinceShown)
        {
            showWarning = true;
        }

        if (showWarning)
        {
            using (var formLicenseExpired = new LicenseDialog(curVersion, CurrentVersion.Major, daysToCheck, this))
            {
                // The time is saved before the dialog opens, so later calls measure from this
                // moment however the dialog is closed.
                LicensingSettings.Instance().LicenseExpiredLastShown = utcNow.Ticks;
                Settings.Save();
                formLicenseExpired.ShowDialog();
            }
        }
    }

    private bool AreYouNuts()
    {
        using (var frm = new ActivationDialog(this))
        {
            frm.ShowDialog();
        }

        // Returns true whatever happens in the dialog.
        return true;
    }
}
