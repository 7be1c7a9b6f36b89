using System;
using System.IO;
using System.Timers;
using EnvDTE;
using EnvDTE80;
using SSMSToolsPackFeatures.SqlHistory;

/// <summary>
/// The other half of the tab saver: its timer, its storage folder and the save of the query
/// windows' texts (015 TabContentSaver lacks the same members).
/// </summary>
internal sealed partial class AutoSaveService
{
    /// <summary>Today's folder under the storage path; the history search reads folders named yyyyMMdd.</summary>
    private string storageFolder;

    /// <summary>The host's automation object, whose windows are the tabs saved.</summary>
    private readonly DTE2 dte;

    public AutoSaveService(DTE2 dte)
    {
        this.dte = dte;
        // The first scan comes a second after the start; each scan then sets the interval from the
        // settings.
        checkChanges = new Timer(1000);
        checkChanges.Elapsed += OnTimerElapsed;
        checkChanges.Start();
        // The host's shutdown ends the scans.
        this.dteEvents = dte.Events.DTEEvents;
        this.dteEvents.OnBeginShutdown += () => checkChanges.Enabled = false;
    }

    private readonly DTEEvents dteEvents;

    private void InitializeStorage(string value)
    {
        storageFolder = Directory.CreateDirectory(Path.Combine(value, DateTime.Today.ToString("yyyyMMdd"))).FullName;
    }

    /// <summary>
    /// Deletes the saved files older than the log clean-up age of the options (unit 0 = minutes,
    /// 1 = hours, otherwise days), when the clean-up is on.
    /// </summary>
    private void CleanUpStorage(string value)
    {
        var settings = ActionLoggerSettings.GetDefault();
        if (!settings.DeleteLogFiles)
            return;

        var age = settings.DeleteLogFilesTimeUnit == 0 ? TimeSpan.FromMinutes(settings.DeleteLogFilesValue)
            : settings.DeleteLogFilesTimeUnit == 1 ? TimeSpan.FromHours(settings.DeleteLogFilesValue)
            : TimeSpan.FromDays(settings.DeleteLogFilesValue);
        foreach (var file in Directory.GetFiles(value, "*", SearchOption.AllDirectories))
        {
            if (File.GetLastWriteTime(file) < DateTime.Now - age)
                File.Delete(file);
        }
    }

    /// <summary>
    /// Writes each query window's text to a file of the window's document name in the storage
    /// folder; a text whose hash equals that of its saved file is not written again.
    /// </summary>
    private void SaveTabContents()
    {
        lock (fileContentLock)
        {
            Configure(ActionLoggerSettings.GetDefault().TabContentSaveMainPath);
            foreach (Window window in dte.Windows)
            {
                var document = ServiceLocator.GetWindowTextDocument(window);
                if (document == null)
                    continue;

                var content = document.StartPoint.CreateEditPoint().GetText(document.EndPoint);
                var filePath = Path.Combine(storageFolder, window.Document.Name);
                if (File.Exists(filePath) && GetFileContentHashAsync(filePath) == GetContentHash(content))
                    continue;

                File.WriteAllText(filePath, content);
            }
        }

        SaveExistingFiles();
    }
}
