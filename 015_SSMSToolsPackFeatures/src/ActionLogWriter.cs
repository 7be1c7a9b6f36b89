/*
 * Writes SQL history entries to per-day XML files, either at once or in timed batches. Enqueue
 * reads the current settings on every call and picks the path: queue the entry and let the timer
 * flush it, flush right away, or stop the timer and flush. Each flush drains the shared queue in
 * order through SaveToFile, which picks a per-SpId file under a dated folder, and SaveAction,
 * which appends one item element. A single lock object guards the queue between callers and the
 * timer thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

/// <summary>
/// Handles saving the Sql History log to file.
/// Supports saving the file at intervals (30sec for example) so if SSMS crashes all the data
/// stil remains on file.
/// </summary>
sealed class ActionLogWriter
{
    /// <summary>
    /// Taken by Enqueue, the timer callback and SaveToFile; a Monitor lock can be re-entered, so
    /// SaveToFile locking again on the thread already holding it from a flush does not block.
    /// </summary>
    private readonly object _syncLock;
    private System.Timers.Timer _timer;
    private System.Collections.Generic.Queue<ActionLogEntry> _logQueue;

    /// <summary>
    /// For saving the file normally.
    /// </summary>
    public ActionLogWriter()
    {
        _syncLock = new object();
        // 1000 is only the starting capacity; the queue grows past it.
        _logQueue = new System.Collections.Generic.Queue<ActionLogEntry>(1000);
        
        // The timer is made even with file saving off, so Enqueue finds it once saving is on.
        _timer = new System.Timers.Timer();
        _timer.Elapsed += new System.Timers.ElapsedEventHandler(OnTimerElapsed);
        // AutoReset keeps the timer firing every interval until it is disabled.
        _timer.AutoReset = true;
        if (SSMSToolsPackFeatures.SqlHistory.ActionLoggerSettings.GetInstance().FileSaveEnabled == true)
        {
            if (SSMSToolsPackFeatures.SqlHistory.ActionLoggerSettings.GetInstance().FileSaveInterval > 0)
            {
                // Interval is in milliseconds, so a setting of 1 gives 30000 ms (30 s) and 2 gives
                // 60 s.
                _timer.Interval = SSMSToolsPackFeatures.SqlHistory.ActionLoggerSettings.GetInstance().FileSaveInterval * 30000;
                _timer.Start();
            }
        }
    }

    /// <summary>
    /// For saving per time interval.
    /// </summary>
    /// <param name="log"></param>
    public void Enqueue(ActionLogEntry log)
    {
        if (SSMSToolsPackFeatures.SqlHistory.ActionLoggerSettings.GetInstance().FileSaveEnabled == true)
        {
            lock (_syncLock) _logQueue.Enqueue(log);
            if (SSMSToolsPackFeatures.SqlHistory.ActionLoggerSettings.GetInstance().FileSaveInterval > 0)
            {
                // Settings are read again on each call, so a changed interval takes effect on the
                // next entry; assigning only when the value differs keeps each enqueue from
                // restarting the countdown.
                if (_timer.Interval != (SSMSToolsPackFeatures.SqlHistory.ActionLoggerSettings.GetInstance().FileSaveInterval * 30000))
                {
                    _timer.Interval = (SSMSToolsPackFeatures.SqlHistory.ActionLoggerSettings.GetInstance().FileSaveInterval * 30000);
                }
                _timer.Enabled = true;
            }
            else
            {
                // An interval of zero or less means no batching: the queue, including this entry,
                // is written now and the timer stops.
                lock (_syncLock) SaveQueue();
                _timer.Enabled = false;
            }
        }
        else
        {
            if (_timer != null)
            {
                _timer.Enabled = false;
            }
            // With saving off, entries queued while it was on are still written out here.
            lock (_syncLock) SaveQueue();
        }
    }

    /// <summary>
    /// For editor close, save entries before closing.
    /// </summary>
    public void Start()
    {
        if (_timer != null)
        {
            _timer.Enabled = false;
        }
        // Writes any entries left in the queue before the editor closes.
        SaveQueue();
    }
    
    void OnTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
        // Elapsed runs on a thread-pool thread, so the lock keeps Enqueue from changing the queue
        // during the drain.
        lock (_syncLock) SaveQueue();
    }

    void SaveQueue()
    {
        while (_logQueue.Count > 0)
        {
            // The entry is removed only after it is saved; if SaveToFile throws, it stays at the
            // head, the exception propagates, and the next flush retries it.
            var action = _logQueue.Peek();
            SaveToFile(action);
            _logQueue.Dequeue();
        }
    }

    void SaveToFile(ActionLogEntry action)
    {
        string path = "";
        try
        {
            string baseFolder =
                SSMSToolsPackFeatures.SqlHistory.ActionLoggerSettings.GetInstance().FileSaveMainPath;
            // CreateDirectory returns the existing folder if it is already there, giving one
            // folder per day, named yyyy-MM-dd, under the main path.
            System.IO.DirectoryInfo folder =
                System.IO.Directory.CreateDirectory(System.IO.Path.Combine(baseFolder
                    , DateTime.Today.ToString("yyyy-MM-dd")));

            // All entries with the same SpId on the same day append to one file.
            path = System.IO.Path.Combine(folder.FullName, action.SpId.ToString() + ".xml");

            lock (_syncLock)
            {
                try
                {
                    SaveAction(path, action);
                }
                catch
                {
                    // If the shared file can't be written, the entry goes to a separate file
                    // stamped to the ten-thousandth of a second; if that also fails, the outer
                    // catch handles it.
                    path = System.IO.Path.Combine(folder.FullName
                        , action.SpId.ToString()
                        + "_"
                        + System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss-ffff")
                        + ".xml");
                    SaveAction(path, action);
                }
            }
        }
        catch (Exception ex)
        {
            // Context values are attached to the exception, and the bare throw keeps the original
            // stack trace.
            ex.Data.Add("Path", path);
            ex.Data.Add("_id", action.IsCompleted);
            ex.Data.Add("_spid", action.QueryNumber);
            ex.Data.Add("_duration", action.ConnectionString.Length);
            throw;
        }
    }

    void SaveAction(string path, ActionLogEntry action)
    {
        // An entry that is completed but has no stop time is written nowhere.
        bool createFile = action.IsCompleted == false || action.StopTime != System.DateTime.MinValue;
        if (createFile == false)
        {
            return;
        }

        var ws = new XmlWriterSettings
        {
            CheckCharacters = false,
            OmitXmlDeclaration = true
        };

        // Appending means the file holds a run of item elements with no XML declaration and no
        // single root element.
        using (var sw = new StreamWriter(path, append: true))
        {
            using (var xw = XmlWriter.Create(sw, ws))
            {
                xw.WriteStartElement("item");

                // An incomplete entry records the full query details; a completed one records only
                // start and stop times under an item marked with a stop attribute.
                if (action.IsCompleted == false)
                {
                    xw.WriteStartElement("sql");
                    xw.WriteCData(action.Sql);
                    xw.WriteEndElement();

                    xw.WriteStartElement("file_name");
                    xw.WriteCData(action.FileName);
                    xw.WriteEndElement();

                    xw.WriteStartElement("query_number");
                    xw.WriteCData(action.QueryNumber);
                    xw.WriteEndElement();

                    xw.WriteStartElement("start");
                    xw.WriteCData(action.StartTime.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                    xw.WriteEndElement();

                    xw.WriteStartElement("connection");
                    xw.WriteCData(action.ConnectionString);
                    xw.WriteEndElement();
                }
                else
                {
                    xw.WriteAttributeString("stop", "zero");

                    xw.WriteStartElement("start");
                    xw.WriteCData(action.StartTime.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                    xw.WriteEndElement();

                    xw.WriteStartElement("stop");
                    xw.WriteCData(action.StopTime.ToString("yyyy-MM-dd HH:mm:ss.fff"));
                    xw.WriteEndElement();
                }

                xw.WriteEndElement(); // item
            }

        }
    }

}
