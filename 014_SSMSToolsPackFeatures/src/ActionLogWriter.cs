/*
 * Collects action log entries in a queue and passes them to SaveData on a repeating timer whose
 * period is the DbSaveInterval setting in seconds. Each Enqueue call re-reads the settings,
 * updates the timer period if it changed and re-enables the timer. When DbSaveEnabled is off,
 * Enqueue stops the timer and calls SaveData at once instead of queuing. Deactivate and each timer
 * tick call SaveData only while DbSaveEnabled is set.
 */
using SSMSToolsPackFeatures.SqlHistory;
using System.Collections.Generic;
using System.Timers;

/// <summary>
/// Buffers logged actions and saves them periodically.
/// </summary>
internal sealed partial class ActionLogWriter
{
    private System.Timers.Timer mTimer = null;
    private Queue<ActionLogEntry> mEventsBuffer = null;
    private object LockObject = null;

    public ActionLogWriter()
    {
        this.LockObject = new object();
        
        this.mEventsBuffer = new Queue<ActionLogEntry>(99);

        this.mTimer = new System.Timers.Timer();
        this.mTimer.AutoReset = true;
        // Converts seconds to milliseconds, so a DbSaveInterval of 30 gives 30000;
        // System.Timers.Timer throws ArgumentException for an interval of zero or less.
        this.mTimer.Interval = (ActionLoggerSettings.a().DbSaveInterval * 1000);
        this.mTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.CloseTimerTick);

        if (ActionLoggerSettings.a().DbSaveEnabled)
            this.mTimer.Start();
    }

    public void Enqueue(ActionLogEntry action)
    {
        if (ActionLoggerSettings.a().DbSaveEnabled == false)
        {
            this.mTimer.Enabled = false;
            this.SaveData();
            return;
        }

        this.mEventsBuffer.Enqueue(action);

        // Checked on every enqueue so that a changed interval setting takes effect without
        // recreating the timer.
        if (this.mTimer.Interval != (ActionLoggerSettings.a().DbSaveInterval * 1000))
        {
            this.mTimer.Interval = (ActionLoggerSettings.a().DbSaveInterval * 1000);
        }

        this.mTimer.Enabled = true;
    }

    public void Deactivate()
    {
        this.mTimer.Enabled = false;
        if (ActionLoggerSettings.a().DbSaveEnabled) // Save only if the setting is enabled
        {
            this.SaveData();
        }
    }

    private void CloseTimerTick(object obj, ElapsedEventArgs e)
    {
        if (ActionLoggerSettings.a().DbSaveEnabled) // Save only if the setting is enabled
        {
            this.SaveData();
        }
    }
}
