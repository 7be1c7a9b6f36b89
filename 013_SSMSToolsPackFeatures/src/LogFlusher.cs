/*
 * Queues history entries and writes each one to its own XML file in a dated folder, either at once
 * or on a repeating timer. Enqueue adds entries under _syncLock, and the timer's Elapsed handler
 * drains the queue under the same lock. Stop turns the timer off and drains once more. Unfinished
 * entries record the server, database, application, start time and command text. Finished entries
 * record the start and finish times under a marker attribute.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Timers;
using System.Xml;
using SSMSToolsPackFeatures.SqlHistory;

internal sealed class LogFlusher
{
  /// <summary>
  /// Shared by Enqueue and the timer thread; C# lock is reentrant, so SaveCommandLogFile can lock
  /// again during a drain that already holds it.
  /// </summary>
  private readonly object              _syncLock;
  private readonly System.Timers.Timer _timer;
  private readonly Queue<HistoryEntry> _commandLogQueue;

  public LogFlusher()
  {
    _syncLock = new object();

    _commandLogQueue = new Queue<HistoryEntry>(capacity: ArrayDataAccess.GetIntElement(68));

    _timer = new System.Timers.Timer();
    _timer.Elapsed  += TimerSaveCommandLogFile;
    // With AutoReset the timer keeps firing at each interval until Enabled is set false.
    _timer.AutoReset =  true;

    // The timer starts only when saving is on and the interval is positive; otherwise it waits for
    // Enqueue to enable it.
    if (ActionLoggerSettings.Instance.FileSaveEnabled
        && ActionLoggerSettings.Instance.FileSaveInterval > 0)
    {
      _timer.Interval = ActionLoggerSettings.Instance.FileSaveInterval * ArrayDataAccess.GetIntElement(223);
      _timer.Start();
    }
  }

  public void Enqueue(HistoryEntry e)
  {
    // With saving off, the timer stops and already queued entries are written, but the new entry
    // is dropped.
    if (!ActionLoggerSettings.Instance.FileSaveEnabled)
    {
      _timer.Enabled = false;

      lock (_syncLock)
      {
        SaveCommandLogFiles();
      }

      return;
    }

    lock (_syncLock)
    {
      _commandLogQueue.Enqueue(e);
    }

    // A zero or negative interval means write immediately, so the queue is drained on this call
    // and the timer turned off.
    if (ActionLoggerSettings.Instance.FileSaveInterval <= 0)
    {
      SaveCommandLogFiles();

      _timer.Enabled = false;
    }
    else
    {
      // The interval is recomputed from current settings, so a changed setting takes effect on the
      // next enqueue; it is assigned only when it differs, since setting Interval on a running
      // timer restarts its countdown.
      if (_timer.Interval != ActionLoggerSettings.Instance.FileSaveInterval * ArrayDataAccess.GetIntElement(223))
      {
        _timer.Interval = ActionLoggerSettings.Instance.FileSaveInterval * ArrayDataAccess.GetIntElement(223);
      }

      _timer.Enabled = true;
    }
  }

  public void Stop()
  {
    _timer.Enabled = false;

    SaveCommandLogFiles();
  }

  private void TimerSaveCommandLogFile(
    object           sender,
    ElapsedEventArgs e)
  {
    lock (_syncLock)
    {
      SaveCommandLogFiles();
    }
  }

  private void SaveCommandLogFiles()
  {
    // Peek comes before Dequeue so an entry leaves the queue only after it was written; if writing
    // throws, it stays at the head.
    while (_commandLogQueue.Count > 0)
    {
      HistoryEntry commandLoggedEventArgs = _commandLogQueue.Peek();

      SaveCommandLogFile(commandLoggedEventArgs);

      _commandLogQueue.Dequeue();
    }
  }

  private void SaveCommandLogFile(HistoryEntry e)
  {
    var filePath = string.Empty;

    try
    {
      string mainDirectoryPath = ActionLoggerSettings.Instance.FileSaveMainPath;

      // CreateDirectory returns an existing folder unchanged, so all entries from one day share a
      // yyyy-MM-dd folder.
      DirectoryInfo todayDirectory = Directory.CreateDirectory(path: Path.Combine(mainDirectoryPath, DateTime.Today.ToString(format: "yyyy-MM-dd")));

      filePath = Path.Combine(todayDirectory.FullName, e.Guid.ToString() + ".xml");

      // In case we cannot create that GUID-named file, a time-stamped name is used instead
      lock (_syncLock)
        try
        {
          WriteCommandLogFile(filePath, e);
        }
        catch
        {
          // If this second write also fails, the exception reaches the outer catch.
          filePath = Path.Combine(todayDirectory.FullName, e.Guid.ToString() + "_" + DateTime.Now.ToString(format: "yyyy-MM-dd hh.mm.ss.fffffff") + ".xml");

          WriteCommandLogFile(filePath, e);
        }
    }
    catch (Exception ex)
    {
      // Context is attached to the exception's Data, and the bare throw keeps the original stack
      // trace.
      ex.Data.Add(key: "FilePath",          value: filePath);
      ex.Data.Add(key: "Database",          value: e.Finished);
      ex.Data.Add(key: "Application",       value: e.ApplicationName);
      ex.Data.Add(key: "CommandTextLength", value: e.CommandText.Length);

      throw;
    }
  }

  private static void WriteCommandLogFile(
    string       filePath,
    HistoryEntry e)
  {
    string endLogTime   = string.Empty;
    string startLogTime = string.Empty;

    // A finished entry with no finish time writes nothing and creates no file.
    if (e.Finished && e.FinishTime == DateTime.MinValue)
    {
      return;
    }

    // Without a declaration, each append adds a bare CommandLog fragment, so a file appended twice
    // has two root elements.
    var settings = new XmlWriterSettings
                   {
                     OmitXmlDeclaration = true,
                     CheckCharacters    = false
                   };

    using (var file = new StreamWriter(filePath, append: true))
    using (XmlWriter xmlWriter = XmlWriter.Create(file, settings))
    {
      xmlWriter.WriteStartElement(localName: "CommandLog");

      if (!e.Finished)
      {
        xmlWriter.WriteStartElement(localName: StringTable.GetString(31530));
        xmlWriter.WriteCData(text: e.ServerName);
        xmlWriter.WriteEndElement();

        xmlWriter.WriteStartElement(localName: StringTable.GetString(31477));
        xmlWriter.WriteCData(text: e.DatabaseName);
        xmlWriter.WriteEndElement();

        xmlWriter.WriteStartElement(localName: StringTable.GetString(31517));
        xmlWriter.WriteCData(text: e.ApplicationName);
        xmlWriter.WriteEndElement();

        startLogTime = e.StartTime.ToString(StringTable.GetString(31469));

        xmlWriter.WriteStartElement(localName: StringTable.GetString(31539));
        xmlWriter.WriteCData(text: startLogTime);
        xmlWriter.WriteEndElement();

        xmlWriter.WriteStartElement(localName: "Batch");
        xmlWriter.WriteCData(text: e.CommandText);
        xmlWriter.WriteEndElement();
      }
      else
      {
        // The attribute belongs to CommandLog and must be written before any child element.
        xmlWriter.WriteAttributeString(StringTable.GetString(31431), StringTable.GetString(31454));

        startLogTime = e.StartTime.ToString(StringTable.GetString(31469));

        xmlWriter.WriteStartElement(localName: StringTable.GetString(31539));
        xmlWriter.WriteCData(text: startLogTime);
        xmlWriter.WriteEndElement();

        endLogTime = e.FinishTime.ToString(StringTable.GetString(31469));

        xmlWriter.WriteStartElement(localName: StringTable.GetString(31448));
        xmlWriter.WriteCData(text: endLogTime);
        xmlWriter.WriteEndElement();
      }

      xmlWriter.WriteEndElement();
    }
  }
}
