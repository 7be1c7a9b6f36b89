/*
 * Holds license state: the installed and latest versions, a reference date, the parsed license
 * values and the path in updatePackagePath, while LicensingSettings keeps when the expiry dialog
 * was last shown. CheckLicenseExpiry compares the running assembly's major version with
 * latestVersion and shows a dialog only when a day threshold has been crossed since the last
 * showing. GetThird deletes the file at updatePackagePath, then checks installedVersion against
 * the machine id, and turns every failure into a fixed message.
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
public class LicenseChecker : Quadruple
{
    private string updatePackagePath;
    private IDictionary<string, string> licenseValues;
    internal bool isEvaluation;
    internal string installedVersion;
    internal string installerPath;
    internal Version latestVersion;
    internal DateTime currentDate;

    internal void GetFirst()
    {
        Process.Start(StringTable.fh(37245));
    }

    internal void GetThird()
    {
        // An empty path skips both steps; a null path still reaches File.Delete, which throws, and
        // that is rethrown with the first message.
        if (updatePackagePath == "")
            return;

        try
        {
            File.Delete(updatePackagePath);
        }
        catch
        {
            // The original exception is dropped, so callers see only this text.
            throw new Exception(
                StringTable.fh(37210) + Environment.NewLine + StringTable.fh(37305));
        }

        try
        {
            PageLoader qs = new PageLoader(Silent.MachineId);

            // A result below 1 throws inside the try, and the catch below rethrows it with the
            // same text, as it does for a failure while building PageLoader.
            if (qs.b(installedVersion) < 1)
            {
                throw new Exception(
                    StringTable.fh(37374) + Environment.NewLine + StringTable.fh(37319) + Environment.NewLine +
                    StringTable.fh(37421) + installedVersion + StringTable.fh(37475) + Silent.MachineId + Environment.NewLine +
                    StringTable.fh(37486));
            }
        }
        catch
        {
            throw new Exception(
                StringTable.fh(37374) + Environment.NewLine + StringTable.fh(37319) + Environment.NewLine +
                StringTable.fh(37421) + installedVersion + StringTable.fh(37475) + Silent.MachineId + Environment.NewLine +
                StringTable.fh(37486));
        }
    }

    internal IDictionary<string, string> GetLicenseValues() { return licenseValues; }

    public override ApplicationSettingsBase SettingsStore { get { return LicensingSettings.Instance(); } }

    /// <summary>
    /// Runs once, before the type is first used, and sets a Context entry on the shared settings
    /// instance.
    /// </summary>
    static LicenseChecker()
    {
        LicensingSettings.Instance().Context[StringTable.fh(37074)] = StringTable.fh(37060);
    }

    public string GetLicenseText()
    {
        // Resolves this method's MethodBase for the runtime type and passes it to Dispatcher.q
        // with this and no arguments; a result that is not a string throws InvalidCastException.
        RuntimeMethodHandle handle2 = MethodBase.GetCurrentMethod().MethodHandle;
        RuntimeTypeHandle handle = GetType().TypeHandle;
        MethodBase methodFromHandle = MethodBase.GetMethodFromHandle(handle2, handle);
        return (string)Dispatcher.q(4736680, methodFromHandle, this, null);
    }

    public void CheckLicenseExpiry()
    {
        int mainVersion = Assembly.GetExecutingAssembly().GetName().Version.Major;
        // latestVersion must be set before this call; running 5 with latest 4 continues, running 4
        // returns.
        if (mainVersion <= latestVersion.Major)
            return;

        DateTime dateTime = DateTime.UtcNow;

        int daysLeft = (currentDate - dateTime).Days;
        // LicenseExpiredLastShown defaults to 0 ticks, DateTime.MinValue, so before any showing
        // this difference is very large and no threshold counts as crossed yet.
        int daysLeftWhenShown = (currentDate - new DateTime(LicensingSettings.Instance().LicenseExpiredLastShown)).Days;

        // With 30 days left and 60 at the last showing, 30 <= 50 and 60 > 50, so the dialog shows;
        // a day later 29 left against 30 stored matches no pair.
        bool show = (daysLeft <= 4 && daysLeftWhenShown > 4)
            || (daysLeft <= 50 && daysLeftWhenShown > 50)
            || (daysLeft <= 344 && daysLeftWhenShown > 344);
        if (!show)
            return;

        using (LicenseExpiredDialog form = new LicenseExpiredDialog(mainVersion, latestVersion.Major, daysLeft, this))
        {
            // Saved before the modal dialog opens, so the time is recorded even if the dialog
            // throws.
            LicensingSettings.Instance().LicenseExpiredLastShown = dateTime.Ticks;
            LicensingSettings.Instance().Save();
            form.ShowDialog();
        }
    }

    /// <summary>
    /// Always returns true after the modal dialog closes.
    /// </summary>
    private bool ShowLicenseInfo()
    {
        using (LicenseInfoDialog form = new LicenseInfoDialog(this))
            form.ShowDialog();

        return true;
    }
}
