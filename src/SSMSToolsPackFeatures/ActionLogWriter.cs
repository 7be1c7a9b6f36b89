using System;
using System.Collections.Generic;
using System.IO;
using System.Timers;
using System.Xml;
using PostSharp.Patterns.Diagnostics;
using SSMSToolsPackFeatures.SqlHistory;

/// <summary>
///     Класс, в котором собираются действия пользователя.
/// </summary>
internal sealed class ActionLogWriter
{
    /// <summary>
    ///     Количество миллисекунд в минуте.
    /// </summary>
    private const int MillisecondsPerMinute = 60000;

    private readonly object _storageLocker;

    private readonly Timer _timer;

    /// <summary>
    ///     Очередь действий пользователя, которые должны быть сохранены.
    /// </summary>
    private readonly Queue<ActionLogEntry> _writePool;

    /// <summary>
    ///     Создает экземпляр класса <see cref="ActionLogWriter" />.
    /// </summary>
    [Log]
    public ActionLogWriter()
    {
        _storageLocker = new object();

        _writePool = new Queue<ActionLogEntry>();

        _timer = new Timer();
        _timer.Elapsed += StorageTimerElapsed;
        _timer.AutoReset = true;

        // When file saving is off at construction time, the timer is created but not started, so
        // Log and Stop find it, also after saving is turned on.
        if (!ActionLoggerSettings.GetDefault().FileSaveEnabled) return;

        if (ActionLoggerSettings.GetDefault().FileSaveInterval > 0)
        {
            // FileSaveInterval is in minutes; for example 5 gives an interval of 300000 ms.
            _timer.Interval = ActionLoggerSettings.GetDefault().FileSaveInterval * MillisecondsPerMinute;
            _timer.Start();
        }
    }

    /// <summary>
    ///     Добавляет пользователькое действие в список, которое должно быть сохранено.
    /// </summary>
    /// <param name="capturedAction">Выполненная пользователем команда.</param>
    [Log]
    public void Log(ActionLogEntry capturedAction)
    {
        // Если запрещено сохранение в файл, тогда таймер останавливается и накопленные комманды сохраняются.
        if (!ActionLoggerSettings.GetDefault().FileSaveEnabled)
        {
            _timer.Enabled = false;
            lock (_storageLocker)
            {
                Flush();
            }

            return;
        }

        // Помещаем комманду в очередь.
        lock (_storageLocker)
        {
            _writePool.Enqueue(capturedAction);
        }

        if (ActionLoggerSettings.GetDefault().FileSaveInterval <= 0)
        {
            // Если сохранение не назначено по расписанию, то сразу сохраняем данные.
            lock (_storageLocker)
            {
                Flush();
            }
            _timer.Enabled = false;
            return;
        }

        // The interval is reset only when it differs, so a setting changed at runtime takes effect
        // on the next logged command.
        if (_timer.Interval != ActionLoggerSettings.GetDefault().FileSaveInterval * MillisecondsPerMinute)
            _timer.Interval = ActionLoggerSettings.GetDefault().FileSaveInterval * MillisecondsPerMinute;

        // Запускаем таймер на сохранение комманд.
        _timer.Enabled = true;
    }

    /// <summary>
    ///     Принудительное сохранение накопленных данных на диск.
    /// </summary>
    [Log]
    public void Stop()
    {
        // The timer is disabled first so that no scheduled flush starts after this final one.
        _timer.Enabled = false;
        lock (_storageLocker)
        {
            Flush();
        }
    }

    /// <summary>
    ///     Сохраняет хранимое в памяти содержимое на диск по расписанию.
    /// </summary>
    [Log]
    private void StorageTimerElapsed(object sender, ElapsedEventArgs e)
    {
        // Elapsed runs on a thread-pool thread, so the lock keeps this flush from overlapping one
        // started by Stop or by Log.
        lock (_storageLocker)
        {
            Flush();
        }
    }

    /// <summary>
    ///     Сохраняем всю очеред комманд в файл.
    /// </summary>
    [Log]
    private void Flush()
    {
        // Peek before Dequeue: an entry leaves the queue only after Save returns, so if Save
        // throws, that entry stays at the head and is written again by the next flush.
        while (_writePool.Count > 0)
        {
            ActionLogEntry action = _writePool.Peek();
            Save(action);
            _writePool.Dequeue();
        }
    }

    /// <summary>
    ///     Сохраняет конкретную комманду в файл.
    /// </summary>
    /// <param name="capturedAction">Комманда</param>
    private void Save(ActionLogEntry capturedAction)
    {
        string fileName = "";
        try
        {
            // Определяем имя директори, куда сохраняются файлы с обработанными данными.
            string localAppDataFolder = ActionLoggerSettings.GetDefault().FileSaveMainPath;
            // A new dated subfolder is used after midnight; CreateDirectory does nothing if the
            // folder already exists.
            var dir = Directory.CreateDirectory(Path.Combine(localAppDataFolder, DateTime.Today.ToString("yyyy-MM-dd")));

            // Определяем имя файла, куда будут сохранены данные выполенной команды.
            string fileNameBase = capturedAction.SequenceId.GetHashCode().ToString();
            // The file name is derived from the hash of SequenceId, so entries with the same
            // SequenceId on the same day are appended to one file, and different ids whose hashes
            // match also share a file.
            fileName = Path.Combine(dir.FullName, fileNameBase + ".sqc");

            // Сохраняем данные команды.
            lock (_storageLocker)
            {
                try
                {
                    SaveActionXaml(fileName, capturedAction);
                }
                catch
                {
                    // На тот случай, если таки что-то пошло не так, создаем файл по новому на вреся.
                    fileName = Path.Combine(dir.FullName, fileNameBase + "_" + DateTime.Now.ToString("HH-mm-ss-fffffff") + ".sqc");

                    SaveActionXaml(fileName, capturedAction);
                }
            }
        }
        catch (Exception exception)
        {
            // Data.Add throws if the key is already present, so an exception that passes through
            // this handler a second time would be replaced by that error.
            exception.Data.Add("FileNameUsed", fileName);
            exception.Data.Add("ActionSequenceId", capturedAction.SequenceId);
            exception.Data.Add("ActionScriptLength", capturedAction.Script.Length);

            throw;
        }
    }

    /// <summary>
    ///     Сохраняет данные конкретной команды в XML документ.
    /// </summary>
    /// <param name="fileName">Полный путь к файлу, куда будут сохранены данные комманды.</param>
    /// <param name="action">Данные о комманде.</param>
    private void SaveActionXaml(string fileName, ActionLogEntry action)
    {
        // Без XML-декларации, так как записи дописываются в конец файла.
        var xmlWriterSettings = new XmlWriterSettings();
        xmlWriterSettings.OmitXmlDeclaration = true;

        // The file is opened in append mode, so each call adds one more actionInfo fragment and
        // the file as a whole is a series of root elements, not a single XML document.
        using (var streamWriter = new StreamWriter(fileName, true))
        {
            using (XmlWriter textWriter = XmlWriter.Create(streamWriter, xmlWriterSettings))
            {
                // Корневой элемент.
                textWriter.WriteStartElement("actionInfo");

                textWriter.WriteStartElement("dataSource");
                textWriter.WriteCData(action.ServerName);
                textWriter.WriteEndElement();
                textWriter.WriteStartElement("dbname");
                textWriter.WriteCData(action.DatabaseName);
                textWriter.WriteEndElement();
                textWriter.WriteStartElement("sequenceId");
                textWriter.WriteCData(action.SequenceId);
                textWriter.WriteEndElement();
                textWriter.WriteStartElement("startTime");
                // The round-trip "o" format keeps the fractional seconds and the Kind or offset of
                // the start time.
                textWriter.WriteCData(action.TimeStarted.ToString("o"));
                textWriter.WriteEndElement();
                textWriter.WriteStartElement("commandText");
                textWriter.WriteCData(action.Script);
                textWriter.WriteEndElement();

                // Конец корневого элемента.
                textWriter.WriteEndElement();
            }
        }
    }
}
