/*
 * Buffers action log entries in a queue and saves them on a repeating System.Timers.Timer whose
 * period is read from ActionLoggerSettings. The constructor sizes the queue, wires OnTimerTick to
 * the timer's Elapsed event and starts the timer only when DbSaveEnabled is set. Enqueue adds
 * entries and keeps the timer's interval and enabled state in step with the current settings, and
 * Stop halts the timer and runs one last SaveDataToDb. Every method body is wrapped in PostSharp
 * aspect calls from MethodCacheHolder09, and the aspect's FlowBehavior decides whether an
 * exception is swallowed or rethrown.
 */
using SSMSToolsPackFeatures.SqlHistory;

internal sealed partial class ActionLogFlusher {
    private System.Timers.Timer _actionsPersistenceTimer;
    
    /// <summary>
    /// Entries added by Enqueue wait here between timer ticks.
    /// </summary>
    private System.Collections.Generic.Queue<ActionLogEntry> _newActionsQueue;
    
    private object _lockObject;
    
    public ActionLogFlusher() {
        // Assigned before the aspect's OnEntry and outside the try, so the lock object exists even
        // if the rest of the constructor fails and the aspect swallows the error.
        _lockObject = new object();
        PostSharp.Aspects.MethodExecutionArgs methodExecutionTag0;
        PostSharp.Aspects.Arguments aspectArgs_92 = PostSharp.Aspects.Arguments.Empty;
        methodExecutionTag0 = new PostSharp.Aspects.MethodExecutionArgs(null, aspectArgs_92);
        MethodCacheHolder09.Aspect01.OnEntry(methodExecutionTag0);
        try {
            // The value from ResourceTables is only the initial capacity, and the queue grows past
            // it as needed.
            _newActionsQueue = new System.Collections.Generic.Queue<ActionLogEntry>(ResourceTables.GetInt(66));
            _actionsPersistenceTimer = new System.Timers.Timer();
            // With AutoReset true, Elapsed is raised again after every interval rather than once,
            // and each raise runs on a thread-pool thread.
            _actionsPersistenceTimer.AutoReset = true;
            _actionsPersistenceTimer.Elapsed += this.OnTimerTick;
            // The period is DbSaveInterval multiplied by a factor from ResourceTables. If the
            // product is zero or negative, the Interval setter throws ArgumentException, which
            // reaches the catch below.
            _actionsPersistenceTimer.Interval = ActionLoggerSettings.GetInstance().DbSaveInterval * ResourceTables.GetInt(229);
            // When saving is off, the timer is created but left stopped, and a later Enqueue can
            // enable it.
            if (ActionLoggerSettings.GetInstance().DbSaveEnabled) {
                _actionsPersistenceTimer.Start();
            }
        }
        catch (System.Exception methodInterceptionAspect7) {
            methodExecutionTag0.Exception = methodInterceptionAspect7;
            MethodCacheHolder09.Aspect01.OnException(methodExecutionTag0);
            // Continue and Return clear the exception and let the constructor finish with whatever
            // fields were already set. ThrowException throws the exception held in the args, which
            // the aspect may have replaced, and this starts a new stack trace. Any other value
            // rethrows the original exception with its stack intact.
            switch (methodExecutionTag0.FlowBehavior) {
                case PostSharp.Aspects.FlowBehavior.Continue:
                case PostSharp.Aspects.FlowBehavior.Return:
                    methodExecutionTag0.Exception = null;
                    break;
                case PostSharp.Aspects.FlowBehavior.ThrowException:
                    throw methodExecutionTag0.Exception;
                default:
                    throw;
            }
        }
        finally {
            // OnExit runs on every path, including the rethrows above.
            MethodCacheHolder09.Aspect01.OnExit(methodExecutionTag0);
        }
    }
    
    public void Enqueue(ActionLogEntry action) {
        PostSharp.Aspects.MethodExecutionArgs methodExecutionTag1;
        PostSharp.Aspects.Internals.Arguments<ActionLogEntry> aspectArgs_93 = new PostSharp.Aspects.Internals.Arguments<ActionLogEntry>();
        aspectArgs_93.Arg0 = action;
        methodExecutionTag1 = new PostSharp.Aspects.MethodExecutionArgs(null, ((PostSharp.Aspects.Arguments)(aspectArgs_93)));
        MethodCacheHolder09.Aspect02.OnEntry(methodExecutionTag1);
        try {
            // When saving has been switched off, the timer is stopped and SaveDataToDb runs once.
            // The method then returns without adding this entry to the queue.
            if ((false == ActionLoggerSettings.GetInstance().DbSaveEnabled)) {
                _actionsPersistenceTimer.Enabled = false;
                this.SaveDataToDb();
                return;
            }
            _newActionsQueue.Enqueue(action);
            // Setting Interval on an enabled System.Timers.Timer restarts its count, so the
            // interval is reassigned only when the setting has changed. Otherwise a steady stream
            // of Enqueue calls would keep pushing the next tick back. For example, if
            // DbSaveInterval goes from 5 to 10, the next Enqueue applies the new period.
            if ((_actionsPersistenceTimer.Interval != (ActionLoggerSettings.GetInstance().DbSaveInterval * ResourceTables.GetInt(229)))) {
                _actionsPersistenceTimer.Interval = ActionLoggerSettings.GetInstance().DbSaveInterval * ResourceTables.GetInt(229);
            }
            // This re-enables the timer after the disabled-settings path above stopped it, or when
            // the constructor left it stopped.
            _actionsPersistenceTimer.Enabled = true;
        }
        catch (System.Exception methodInterceptionAspect8) {
            methodExecutionTag1.Exception = methodInterceptionAspect8;
            MethodCacheHolder09.Aspect02.OnException(methodExecutionTag1);
            switch (methodExecutionTag1.FlowBehavior) {
                case PostSharp.Aspects.FlowBehavior.Continue:
                case PostSharp.Aspects.FlowBehavior.Return:
                    methodExecutionTag1.Exception = null;
                    break;
                case PostSharp.Aspects.FlowBehavior.ThrowException:
                    throw methodExecutionTag1.Exception;
                default:
                    throw;
            }
        }
        finally {
            MethodCacheHolder09.Aspect02.OnExit(methodExecutionTag1);
        }
    }
    
    public void Stop() {
        PostSharp.Aspects.MethodExecutionArgs methodExecutionTag2;
        PostSharp.Aspects.Arguments aspectArgs_94 = PostSharp.Aspects.Arguments.Empty;
        methodExecutionTag2 = new PostSharp.Aspects.MethodExecutionArgs(null, aspectArgs_94);
        MethodCacheHolder09.Aspect03.OnEntry(methodExecutionTag2);
        try {
            // The timer is disabled first so no further periodic saves are scheduled around the
            // final one.
            _actionsPersistenceTimer.Enabled = false;
            if (ActionLoggerSettings.GetInstance().DbSaveEnabled) {
                this.SaveDataToDb();
            }
        }
        catch (System.Exception methodInterceptionAspect9) {
            methodExecutionTag2.Exception = methodInterceptionAspect9;
            MethodCacheHolder09.Aspect03.OnException(methodExecutionTag2);
            switch (methodExecutionTag2.FlowBehavior) {
                case PostSharp.Aspects.FlowBehavior.Continue:
                case PostSharp.Aspects.FlowBehavior.Return:
                    methodExecutionTag2.Exception = null;
                    break;
                case PostSharp.Aspects.FlowBehavior.ThrowException:
                    throw methodExecutionTag2.Exception;
                default:
                    throw;
            }
        }
        finally {
            MethodCacheHolder09.Aspect03.OnExit(methodExecutionTag2);
        }
    }
    
    private void OnTimerTick(object sender, System.Timers.ElapsedEventArgs argumentsEventArguments) {
        PostSharp.Aspects.MethodExecutionArgs methodExecutionTag3;
        PostSharp.Aspects.Internals.Arguments<object, System.Timers.ElapsedEventArgs> aspectArgs_95 = new PostSharp.Aspects.Internals.Arguments<object, System.Timers.ElapsedEventArgs>();
        aspectArgs_95.Arg0 = sender;
        aspectArgs_95.Arg1 = argumentsEventArguments;
        methodExecutionTag3 = new PostSharp.Aspects.MethodExecutionArgs(null, ((PostSharp.Aspects.Arguments)(aspectArgs_95)));
        MethodCacheHolder09.Aspect04.OnEntry(methodExecutionTag3);
        try {
            // The setting is checked again on each tick because it can change while the timer is
            // running.
            if (ActionLoggerSettings.GetInstance().DbSaveEnabled) {
                this.SaveDataToDb();
            }
        }
        catch (System.Exception methodInterceptionAspect10) {
            methodExecutionTag3.Exception = methodInterceptionAspect10;
            MethodCacheHolder09.Aspect04.OnException(methodExecutionTag3);
            switch (methodExecutionTag3.FlowBehavior) {
                case PostSharp.Aspects.FlowBehavior.Continue:
                case PostSharp.Aspects.FlowBehavior.Return:
                    methodExecutionTag3.Exception = null;
                    break;
                case PostSharp.Aspects.FlowBehavior.ThrowException:
                    throw methodExecutionTag3.Exception;
                default:
                    throw;
            }
        }
        finally {
            MethodCacheHolder09.Aspect04.OnExit(methodExecutionTag3);
        }
    }
    
    /// <summary>
    /// The static constructor runs before the first instance is built, so MethodCacheHolder09's
    /// aspects are initialized before any OnEntry call.
    /// </summary>
    static ActionLogFlusher() {
        MethodCacheHolder09.Initialize();
    }
}
