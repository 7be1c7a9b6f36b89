/*
 * Queues log entries and writes each one as an XML fragment appended to a file in a per-day
 * folder. Record adds entries under a shared lock. Depending on the current settings, the queue is
 * then drained at once, later by a repeating timer, or, when saving is off, drained without adding
 * the new entry. Flush writes entries oldest first through Save and Write, and Stop turns the
 * timer off and drains what is left.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Timers;
using System.Windows.Forms;
using PostSharp.Patterns.Diagnostics;
using SSMSToolsPackFeatures.SqlHistory;

// ReSharper disable LocalizableElement

sealed class ActionLogSaver 
{
    /// <summary>
    /// Guards pendingEntries and the file writes. Monitor locks are reentrant, so Save locking
    /// again inside an already locked Flush does not block itself.
    /// </summary>
    private readonly object syncRoot;
    private System.Timers.Timer saveTimer;
    private System.Collections.Generic.Queue<ActionLogEntry> pendingEntries;

    [Log]
    public ActionLogSaver()
    {
        syncRoot = new object();

        // 1000 is only the starting capacity; the queue grows past it.
        pendingEntries = new System.Collections.Generic.Queue<ActionLogEntry>(1000);

        saveTimer = new System.Timers.Timer();
        saveTimer.Elapsed += this.OnSaveTimerElapsed;
        // AutoReset keeps the timer firing every interval instead of only once.
        saveTimer.AutoReset = true;

        if (ActionLoggerSettings.a().FileSaveEnabled)
        {
            if (ActionLoggerSettings.a().FileSaveInterval > 0)
            {
                // The setting is read as minutes and Timer.Interval takes milliseconds, so a
                // setting of 5 becomes 300000.
                saveTimer.Interval = ActionLoggerSettings.a().FileSaveInterval * 60000;

                saveTimer.Start();
            }
        }
    }

    [Log]
    public void Record(ActionLogEntry entry)
    {
        // With saving off, the new entry is dropped and the timer stops, but anything already
        // queued is still written out.
        if (!ActionLoggerSettings.a().FileSaveEnabled)
        {
            this.saveTimer.Enabled = false;
            lock (syncRoot) this.Flush();
            return;
        }

        lock (syncRoot) pendingEntries.Enqueue(entry);

        if (ActionLoggerSettings.a().FileSaveInterval > 0)
        {
            // Checked on every call so a changed setting takes effect on the next record.
            // Assigning it only when the value differs leaves a running countdown undisturbed.
            if (saveTimer.Interval != ActionLoggerSettings.a().FileSaveInterval * 60000)
                saveTimer.Interval = ActionLoggerSettings.a().FileSaveInterval * 60000;

            saveTimer.Enabled = true;
        }
        else
        {
            // A zero or negative interval means no timer is used, and the queue is written
            // immediately.
            this.Flush();
            saveTimer.Enabled = false;
        }
    }

    [Log]
    public void Stop()
    {
        this.saveTimer.Enabled = false;
        this.Flush();
    }

    [Log]
    private void OnSaveTimerElapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
        lock (syncRoot) this.Flush();
    }

    [Log]
    private void Flush()
    {
        while (pendingEntries.Count > 0)
        {
            // The entry is removed only after Save returns. If Save throws, the entry stays at the
            // front and the exception ends the loop.
            var entry = pendingEntries.Peek();
            this.Save(entry);
            pendingEntries.Dequeue();
        }
    }

    private void Save(ActionLogEntry entry)
    {
        string fileName = "";

        try
        {
            var mainPath = ActionLoggerSettings.a().FileSaveMainPath;
            // CreateDirectory returns the folder if it already exists, so the yyyy-MM-dd subfolder
            // is created only on its first use.
            var directory = System.IO.Directory.CreateDirectory(Path.Combine(mainPath, DateTime.Today.ToString("yyyy-MM-dd")));
            fileName = System.IO.Path.Combine(directory.FullName, entry.h.ToString() + ".xml");

            lock (syncRoot)
            {
                try
                {
                    this.Write(fileName, entry);
                }
                catch
                {
                    // If the first write fails, a second name with the current time (HH-mm-ss)
                    // appended is tried. A failure there reaches the outer handler.
                    fileName = System.IO.Path.Combine(directory.FullName, entry.h.ToString() + "__" + DateTime.Now.ToString("HH-mm-ss") + ".xml");
                    this.Write(fileName, entry);
                }
            }
        }
        catch (System.Exception ex)
        {
            // Context is attached to the exception, and the bare throw rethrows it with its
            // original stack trace.
            ex.Data.Add("FileName", fileName);
            ex.Data.Add("ActionLoggerSettings.FileSaveMainPath", entry.j);
            ex.Data.Add("AnonymousCommandId", entry.c);
            ex.Data.Add("CompressedCommandSize", entry.d.Length);
            throw;
        }
    }

    private void Write(string fileName, ActionLogEntry entry)
    {
        // When j is true and b equals DateTime.MinValue, the method returns before any file is
        // opened or created.
        if (entry.j && entry.b == DateTime.MinValue)
            return;

        var settings = new System.Xml.XmlWriterSettings();
        // Each call appends a new root element to the same file, so no XML declaration is written.
        // CheckCharacters off lets characters that are invalid in XML pass through unchanged.
        settings.OmitXmlDeclaration = true;
        settings.CheckCharacters = false;

        // The true argument opens the file in append mode, so existing content is kept.
        using (var streamWriter = new System.IO.StreamWriter(fileName, true))
        using (var xmlWriter = System.Xml.XmlWriter.Create(streamWriter, settings))
        {
            xmlWriter.WriteStartElement("CommandIdAuditSwod");

            if (!entry.j)
            {
                xmlWriter.WriteStartElement("ActionAnonymousCommands");
                xmlWriter.WriteCData(entry.f);
                xmlWriter.WriteEndElement();
                xmlWriter.WriteStartElement("ActionLoggerHistoryItemFiles");
                xmlWriter.WriteCData(entry.e);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("ActionLoggerHistoryItemFiles_MZC4");
                xmlWriter.WriteCData(entry.c);
                xmlWriter.WriteEndElement();

                var startText = entry.a.ToString("D");
                xmlWriter.WriteStartElement("ActionLoggerHistoryRows");
                xmlWriter.WriteCData(startText);
                xmlWriter.WriteEndElement();

                xmlWriter.WriteStartElement("ActionLoggerHistoryRows_MZC4");
                xmlWriter.WriteCData(entry.d);
                xmlWriter.WriteEndElement();
            }
            else
            {
                // The attribute has to be written right after the start element, before any child
                // element is opened.
                xmlWriter.WriteAttributeString("IsLegacyEncryption", bool.TrueString);

                var startText = entry.a.ToString("D");
                xmlWriter.WriteStartElement("ActionLoggerHistoryRows");
                xmlWriter.WriteCData(startText);
                xmlWriter.WriteEndElement();

                var endText = entry.b.ToString("D");
                xmlWriter.WriteStartElement("ActionLoggerSettings");
                xmlWriter.WriteCData(endText);
                xmlWriter.WriteEndElement();
            }

            xmlWriter.WriteEndElement();
        }
    }
}
