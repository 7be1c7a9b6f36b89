    /*
     * Buffers action log entries in memory and appends each one as an XML record to a per-day
     * folder, either right away or on a timer. Record adds to a queue shared with the timer
     * callback, and Flush drains it under the syncRoot lock. WriteEntry picks the folder and file
     * and retries once under another name, and WriteEntryToFile writes the XML. StopAndFlush stops
     * the timer and writes whatever is still queued.
     */
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Timers;
    using System.Xml;
    using SSMSToolsPackFeatures.SqlHistory;
    
    internal sealed class ActionLogWriter
    {
        /// <summary>
        /// One lock guards the queue and file writes. Monitor locks are reentrant, so WriteEntry
        /// can lock it again while Record or the timer already holds it.
        /// </summary>
        private object syncRoot = new object();
        private Timer timer;
        /// <summary>
        /// 70 is only the starting capacity; the queue grows as needed.
        /// </summary>
        private Queue<ActionLogEntry> queue;
        
        public ActionLogWriter()
        {
            try
            {
                queue = new Queue<ActionLogEntry>(70);

                timer = new Timer();
                // Elapsed runs on a thread-pool thread, so OnTimerElapsed takes the lock before
                // touching the queue.
                timer.Elapsed += OnTimerElapsed;
                timer.AutoReset = true;

                // The setting is in minutes, so 5 becomes 300000 ms. With an interval of zero or
                // less the timer is never started here.
                if (ActionLoggerSettings.a().FileSaveEnabled && ActionLoggerSettings.a().FileSaveInterval > 0)
                {
                    // устанавливаем интервал срабатывания события (в миллисекундах)
                    timer.Interval = ActionLoggerSettings.a().FileSaveInterval * 60000;
                    // запускаем таймер
                    timer.Start();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Entries are queued only while file saving is on. When it is off, the timer stops and
        /// entries queued earlier are still written.
        /// </summary>
        public void Record(ActionLogEntry entry)
        {
            try
            {
                if (ActionLoggerSettings.a().FileSaveEnabled)
                {
                    lock (syncRoot)
                    {
                        queue.Enqueue(entry);
                    }
                    // An interval of zero or less means write at once, so the timer is not needed.
                    if (ActionLoggerSettings.a().FileSaveInterval <= 0)
                    {
                        lock (syncRoot)
                        {
                            Flush();
                        }
                        timer.Enabled = false;
                    }
                    else
                    {
                        // Picks up a changed interval setting, so 10 minutes is applied as 600000
                        // ms on the next Record call.
                        if (timer.Interval != (ActionLoggerSettings.a().FileSaveInterval * 60000))
                        {
                            timer.Interval = (ActionLoggerSettings.a().FileSaveInterval * 60000);
                        }
                        timer.Enabled = true;
                    }
                }
                else
                {
                    timer.Enabled = false;
                    lock (syncRoot)
                    {
                        Flush();
                    }
                }
            }
            catch
            {
                throw;
            }
        }

        public void StopAndFlush()
        {
            try
            {
                timer.Enabled = false;
                Flush();
            }
            catch
            {
                throw;
            }
        }

        private void OnTimerElapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                lock (syncRoot)
                    Flush();
            }
            catch
            {
                throw;
            }
        }

        private void Flush()
        {
            try
            {
                while (queue.Count > 0)
                {
                    // Peek before Dequeue keeps an entry at the head of the queue if writing it
                    // throws, so a later flush tries it again.
                    ActionLogEntry entry = queue.Peek();
                    WriteEntry(entry);
                    queue.Dequeue();
                }
            }
            catch
            {
                throw;
            }
        }

        private void WriteEntry(ActionLogEntry entry)
        {
            object obj = null;
            string filePath = "";

            try
            {
                string mainAnDir = ActionLoggerSettings.a().FileSaveMainPath;
                // Each calendar day gets its own folder under the main path, named like
                // 2024-03-07. CreateDirectory does nothing if the folder already exists.
                DirectoryInfo di = Directory.CreateDirectory(Path.Combine(mainAnDir, DateTime.Today.ToString("yyyy-MM-dd")));
                obj = syncRoot;
                // Entries with the same h value append to the same file within one day.
                filePath = Path.Combine(di.FullName, entry.h.ToString() + ".xml");
                
                lock (obj)
                {
                    try
                    {
                        WriteEntryToFile(filePath, entry);
                    }
                    catch
                    {
                        // If the first write throws, the entry goes to a new file whose name has
                        // the current time to the second, for example 5_from 07-03-2024
                        // 14-30-05.xml.
                        filePath = Path.Combine(di.FullName, entry.h.ToString() + "_from " + DateTime.Now.ToString("dd-MM-yyyy HH-mm-ss") + ".xml");
                        WriteEntryToFile(filePath, entry);

                    }

                }
            }
            catch (Exception e)
            {
                // Adds the file path and entry fields to the exception before it is rethrown, so
                // whoever catches it can see which entry failed.
                e.Data.Add("m_filePath", filePath);
                e.Data.Add("ActionType", entry.j);
                e.Data.Add("Text", entry.c);
                e.Data.Add("Text length", entry.d.Length);
                throw;
            }
        }

        private void WriteEntryToFile(String filePath, ActionLogEntry entry)
        {
            // When j is true and b was never set, nothing is written and no file is created.
            if (entry.j)
            {
                if (entry.b == DateTime.MinValue)
                    return;
            }

            XmlWriterSettings settings = new XmlWriterSettings();
            // There is no XML declaration and the stream opens in append mode. The file ends up as
            // a run of separate record elements, not one document with a single root.
            settings.OmitXmlDeclaration = true;
            settings.CheckCharacters = false;

            using (StreamWriter streamWriter = new StreamWriter(filePath, true))
            {
                using (XmlWriter writer = XmlWriter.Create(streamWriter, settings))
                {
                    writer.WriteStartElement("record");

                    if (!entry.j)
                    {
                        writer.WriteStartElement("type");
                        writer.WriteCData(entry.f);
                        writer.WriteEndElement();

                        writer.WriteStartElement("database");
                        writer.WriteCData(entry.e);
                        writer.WriteEndElement();

                        writer.WriteStartElement("text");
                        writer.WriteCData(entry.c);
                        writer.WriteEndElement();

                        writer.WriteStartElement("time_start");
                        // The round-trip "o" format keeps the full date, time and kind, so the
                        // value can be read back exactly.
                        writer.WriteCData(entry.a.ToString("o"));
                        writer.WriteEndElement();

                        writer.WriteStartElement("server");
                        writer.WriteCData(entry.d);
                        writer.WriteEndElement();
                    }
                    else
                    {
                        // Entries where j is true are marked with an empty unmerged attribute and
                        // hold only the start and end times.
                        writer.WriteAttributeString("unmerged", "");

                        writer.WriteStartElement("time_start");
                        writer.WriteCData(entry.a.ToString("o"));
                        writer.WriteEndElement();

                        writer.WriteStartElement("time_end");
                        writer.WriteCData(entry.b.ToString("o"));
                        writer.WriteEndElement();
                    }

                    writer.WriteEndElement();
                }
            }
        }
    }
