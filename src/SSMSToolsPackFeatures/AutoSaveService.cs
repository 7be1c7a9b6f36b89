/*
 * Runs a timer-driven scan that saves open query tab contents when the settings enable it, with
 * the timer's interval kept in step with the configured save interval on every scan. Start runs
 * one scan immediately and then enables the timer, whose ticks reach the same scan through
 * OnTimerElapsed. SaveExistingFiles saves dirty, writable documents from the running document
 * table, and two hash helpers reduce text from disk or from memory to one comparable number. Two
 * nested classes hold connection and server details.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Timers;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.VisualStudio.Shell;
using PostSharp.Patterns.Diagnostics;
using SSMSToolsPackFeatures.SqlHistory;

[Log(AttributePriority = 3)]
internal sealed partial class AutoSaveService
{
    private object fileContentLock = new object();
    /// <summary>
    /// Start switches it on, and ScanOpenTabs keeps its Interval matched to the settings.
    /// </summary>
    private Timer checkChanges;

    private void OnTimerElapsed(object sender, ElapsedEventArgs e)
    {
        ScanOpenTabs();
    }

    public void Configure(string value)
    {
        // Storage is initialized before it is cleaned up, both from the same value.
        InitializeStorage(value);
        CleanUpStorage(value);
    }

    public void Start()
    {
        // The timer stays off during the first scan so a tick cannot start a second scan alongside
        // it.
        checkChanges.Enabled = false;

        ScanOpenTabs();
        checkChanges.Enabled = true;
    }

    private void ScanOpenTabs()
    {
        // When saving is disabled the interval is left unchanged, so the timer keeps ticking at
        // its previous rate.
        if (!ActionLoggerSettings.GetDefault().TabContentSaveEnabled)
            return;

        // The setting is multiplied by 1000 for the timer's millisecond Interval, so 30 becomes
        // 30000.
        var sqlSaveInterval = ActionLoggerSettings.GetDefault().TabContentSaveInterval * 1000;
        // Interval is assigned only when it differs, because assigning it restarts the timer's
        // countdown.
        if (checkChanges.Interval != sqlSaveInterval)
            checkChanges.Interval = sqlSaveInterval;

        SaveTabContents();
    }

    [Log(AttributeExclude = true)]
    private void SaveExistingFiles()
    {
        if (!ActionLoggerSettings.GetDefault().AutoSaveExistingFiles)
            return;

        var rdt = new RunningDocumentTable(ServiceCache.ServiceProvider);

        foreach (var doc in rdt)
        {
            // Read-only documents are skipped.
            if (doc.IsReadOnly)
                continue;

            var fileName = Path.GetFileName(doc.Moniker);

            // Only names ending in .cs go further.
            if (!fileName.EndsWith(".cs", StringComparison.OrdinalIgnoreCase))
                continue;

            if (fileName.StartsWith("XEEventsOpenFileEditorPane", StringComparison.OrdinalIgnoreCase)
                && fileName.EndsWith(".cs", StringComparison.OrdinalIgnoreCase))
                continue;

            // skip XEvents Editors

            if (fileName.EndsWith(".xel", StringComparison.OrdinalIgnoreCase))
                continue;

            // This call saves only documents the table reports as dirty.
            rdt.SaveFileIfDirty(doc.Moniker);
        }
    }

    [Log(AttributeExclude = true)]
    private int GetFileContentHashAsync(string filePath)
    {
        // FileShare.Read makes the open fail if another handle has the file open for writing.
        using (var fs = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
        using (var reader = new StreamReader(fs))
        {
            var currentContent = new StringBuilder();
            var originalContent = new StringBuilder();

            var counter = 0;

            string line;
            while ((line = reader.ReadLine()) != null)
            {
                // ReadLine strips line endings, so CRLF and LF versions of the same text give the
                // same hash.
                _ = currentContent.Append(line.GetHashCode());
                counter++;

                if (counter % 50 == 0)
                {
                    originalContent.Append(currentContent.ToString().GetHashCode());
                    currentContent.Length = 0;
                }
            }

            // The remainder is always appended, even when empty, so empty content or exactly 100
            // lines still adds a hash of the empty string.
            originalContent.Append(currentContent.ToString().GetHashCode());
            currentContent.Length = 0;

            return originalContent.ToString().GetHashCode();
        };
    }

    [Log(AttributeExclude = true)]
    private int GetContentHash(string fileContent)
    {
        var currentContent = new StringBuilder();
        var originalContent = new StringBuilder();

        var counter = 0;

        using (var reader = new StringReader(fileContent))
        {
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                _ = currentContent.Append(line.GetHashCode());
                counter++;

                if (counter % 50 == 0)
                {
                    originalContent.Append(currentContent.ToString().GetHashCode());
                    currentContent.Length = 0;
                }
            }

            originalContent.Append(currentContent.ToString().GetHashCode());
            currentContent.Length = 0;
        }

        return originalContent.ToString().GetHashCode();
    }

    internal class ConnectionSettings
    {
        private string serverName;
        private UIConnectionInfo connectionInfo;
        private string instanceName;
        private bool isEnabled;

        /// <summary>
        /// Names start as empty strings, while the connection info stays null and the enabled flag
        /// stays false.
        /// </summary>
        public ConnectionSettings()
        {
            SetServerName("");
            SetInstanceName("");
        }

        public string GetServerName()
        {
            return serverName;
        }

        public void SetServerName(string value)
        {
            serverName = value;
        }

        public UIConnectionInfo GetConnectionInfo()
        {
            return connectionInfo;
        }

        public void SetConnectionInfo(UIConnectionInfo value)
        {
            connectionInfo = value;
        }

        public string GetInstanceName()
        {
            return instanceName;
        }

        public void SetInstanceName(string value)
        {
            instanceName = value;
        }

        public bool GetIsEnabled()
        {
            return isEnabled;
        }

        public void SetIsEnabled(bool value)
        {
            isEnabled = value;
        }
    }

    /// <summary>
    /// Plain data holder with public fields.
    /// </summary>
    private class ServerEntry
    {
        public string DisplayName;
        public string ServerName;
        public string DatabaseName;
        public string Description;
        public string GroupName;
        public bool IsDirty;
        public UIConnectionInfo ConnectionInfo;
    }
}
