/*
 * Queues action log entries and runs StartSaveProcess on a repeating timer, whose interval is
 * DbSaveInterval times MinInMs, while database saving is enabled. Each entry point re-reads
 * ActionLoggerSettings, so setting changes apply on the next call.
 */
using SqlWorkbench.Interfaces;
using SSMSToolsPackLib.Data;
using System;
using System.Collections.Generic;
using SSMSToolsPackLib.Settings;
using SSMSToolsPackFeatures.SqlHistory;
using PostSharp.Patterns.Diagnostics;

[Trace]
internal sealed partial class ActionLogWriter2
{
    /// <summary>
    /// This factor is multiplied by DbSaveInterval to give the timer interval in milliseconds.
    /// </summary>
    private static readonly int MinInMs = ConstantProvider.fn(326);

    private System.Timers.Timer mTimer;
    private Queue<ActionLogEntry> mQueriesQueue;
    private object mLockObject = new object();

    public ActionLogWriter2()
    {
        // Initial capacity 68, not a limit.
        mQueriesQueue = new Queue<ActionLogEntry>(20 + 3 + 45);

        mTimer = new System.Timers.Timer();
        mTimer.Elapsed += Timer_Elapsed;
        mTimer.Interval = ActionLoggerSettings.Instance.DbSaveInterval * MinInMs;
        mTimer.AutoReset = true;

        if (ActionLoggerSettings.Instance.DbSaveEnabled)
            mTimer.Start();
    }

    public void Enqueue(ActionLogEntry query)
    {
        // With saving off, the entry is not queued; the timer stops and StartSaveProcess runs
        // once.
        if (!ActionLoggerSettings.Instance.DbSaveEnabled)
        {
            mTimer.Enabled = false;
            StartSaveProcess();
            return;
        }

        mQueriesQueue.Enqueue(query);

        // Reapplies the interval only when the setting has changed.
        if (mTimer.Interval != ActionLoggerSettings.Instance.DbSaveInterval * MinInMs)
            mTimer.Interval = ActionLoggerSettings.Instance.DbSaveInterval * MinInMs;

        mTimer.Enabled = true;
    }

    public void Disable()
    {
        mTimer.Enabled = false;
        if (ActionLoggerSettings.Instance.DbSaveEnabled)
            StartSaveProcess();
    }

    private void Timer_Elapsed(Object source, System.Timers.ElapsedEventArgs e)
    {
        if (ActionLoggerSettings.Instance.DbSaveEnabled)
            StartSaveProcess();
    }
}
