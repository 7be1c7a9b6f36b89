using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using SSMSToolsPackFeatures.SqlHistory;
using System.Timers;

/// <summary>
/// Черга дій, що за таймером зберігає їх у базу даних.
/// </summary>
internal sealed class QueuedSqlLogger
{
    #region Fields
    private System.Timers.Timer timer;
    private Queue<ActionLogEntry> dataBuffer;
    private object dataBufferLock;
    #endregion Fields

    #region Constructors

    public QueuedSqlLogger()
    {
        this.dataBufferLock = new object();
        // The initial capacity is only a sizing hint. The queue still grows past it.
        this.dataBuffer = new Queue<ActionLogEntry>(ActionLoggerSettings.GetDefault().DbSaveInterval);

        this.timer = new Timer();
        this.timer.AutoReset = true;
        // AutoReset keeps the timer firing every interval until Stop or a disabled setting turns
        // it off.
        this.timer.Elapsed += new ElapsedEventHandler(this.backgroundWork);
        this.timer.Interval = ActionLoggerSettings.GetDefault().DbSaveInterval * 1000;

        if (ActionLoggerSettings.GetDefault().DbSaveEnabled == true)
        {
            this.timer.Start();
        }
    }

    #endregion Constructors

    #region Methods

    /// <summary>
    /// Add to the data buffer.
    /// </summary>
    /// <remarks>Only valid if DB save enabled</remarks>
    /// <param name="ser">The new action log entry.</param>
    public void Enqueue(ActionLogEntry ser)
    {
        if (ActionLoggerSettings.GetDefault().DbSaveEnabled == false)
        {
            // Stopping the timer here means no further ticks fire while saving is off. The entries
            // already queued are still flushed before the new entry is discarded.
            this.timer.Enabled = false;//чомусь коли швиденько запускам і зупиняємо таймер він все ще є працюючим
            this.onSave();
            return;
        }

        lock (this.dataBufferLock)
        {
            this.dataBuffer.Enqueue(ser);
        }
        // The interval is re-read on every enqueue so that a changed setting takes effect without
        // rebuilding the logger. For example, 30 seconds becomes 30000 ms.
        if (this.timer.Interval != ActionLoggerSettings.GetDefault().DbSaveInterval * 1000)
        {
            this.timer.Interval = ActionLoggerSettings.GetDefault().DbSaveInterval * 1000;
        }
        this.timer.Enabled = true;
    }


    /// <summary>
    /// Stoped to save log data and run save tasks in timed log queue.
    /// </summary>
    public void Stop()
    {
        this.timer.Enabled = false;
        if (ActionLoggerSettings.GetDefault().DbSaveEnabled == true)
        {
            this.onSave();
        }
    }

    #region events

    /// <summary>
    /// Triggered to start saving the buffer when the save interval has expired.
    /// </summary>
    /// <param name="sender">The sender of the event.</param>
    /// <param name="e">The thread data interval elapsed event arguments.</param>
    /// <remarks>
    /// Checks settings if the buffer should execute saving to db.
    /// </remarks>
    private void backgroundWork(object sender, ElapsedEventArgs e)
    {
        if (ActionLoggerSettings.GetDefault().DbSaveEnabled == true)
        {
            this.onSave();
        }
    }


    /// <summary>
    /// Save data event for any save data to db or other risorce.
    /// </summary>
    private void onSave()
    {
        //підключитися до сервера
        if (this.dataBuffer.Count == 0) { return; } //без даних нема з чим конектитися
        // When saving is on but no connection string is set, the queued entries are dropped
        // without any error. Otherwise every timer tick would fail again on the same entries.
        if (ActionLoggerSettings.GetDefault().DbSaveConnString == "")
        {
            //Стоїть бітракова настройка але не задані параметри , можливо забули заповнити при увімкненні цієї настройки?
            this.dataBuffer.Clear(); // тиха смерть без помилок і без рекурсивного захламлення
            return;
        }

        using (SqlConnection myConnection = new SqlConnection(ActionLoggerSettings.GetDefault().DbSaveConnString))
        {
            myConnection.Open();
            // The lock covers the whole drain, so Enqueue calls from other threads wait until
            // every queued entry has been written.
            lock (this.dataBufferLock)
            {
                while (this.dataBuffer.Count > 0)
                {
                    //спробувати запхати інфу у БД
                    ActionLogEntry curA = this.dataBuffer.Peek();
                    // The entry is only removed after its insert succeeds. If ExecuteNonQuery
                    // throws, the entry stays at the head of the queue and the rest of this pass
                    // is abandoned, so the next pass retries the same entry first.
                    this._DbSave(curA, myConnection);
                    this.dataBuffer.Dequeue();
                    //видалити з буфера паєт тільки якщо зберегли без помилок
                }
            }
        }


    }
   
    private void _DbSave(ActionLogEntry entry, SqlConnection myConnection)
    {
        //передати значення параметрами , оскільки пакет можливо вже бере участь в логуванні і буде викинутий вийняток - рекурсія
        string q = ActionLoggerSettings.GetDefault().DbSaveInsertScript;

                   
         if(myConnection.State==System.Data.ConnectionState.Closed){ myConnection.Open(); }

        using (SqlCommand myCommand=new SqlCommand( q, myConnection))
        {
            myCommand.Parameters.AddWithValue("@Features", "" + entry.Features);
            myCommand.Parameters.AddWithValue("@ServerName", entry.ServerName);
            // The "u" format gives a sortable universal time string such as "2000-01-02
            // 03:04:05Z". It is passed as text, not as a date parameter.
            myCommand.Parameters.AddWithValue("@EventArgs", entry.EventArgs.ToString("u"));
            myCommand.Parameters.AddWithValue("@Root", entry.Root);
            myCommand.Parameters.AddWithValue("@ConnectionString", "" + entry.ConnectionString);
            myCommand.ExecuteNonQuery();
        }

    }

    #endregion events

    #endregion Methods
}
