// Parts 010 and 011 name three of the core's classes differently: the shared helpers
// (ArgumentPacker, 005) AppInfo, the crash report (CrashReportForm, 005) ErrorDialog and the
// add-in's log (ErrorLogger, 005) TraceLogger. The members below are the names they call.
global using AppInfo = ArgumentPacker;
global using ErrorDialog = CrashReportForm;
global using TraceLogger = ErrorLogger;

using System;
using System.Diagnostics;
using System.Threading;

public static partial class ArgumentPacker
{
    public static string FormatArguments(params object[] objects)
    {
        return k(objects);
    }
}

/// <summary>
/// The log's entry and exit lines as part 011's copy (TraceLogger.cs) writes them: the tracing
/// aspect calls these.
/// </summary>
public static partial class ErrorLogger
{
    public static bool IsLoggingEnabled => traceSource.Switch == onSwitch;

    public static void LogInfo(string source, string message)
    {
        traceSource.TraceEvent(TraceEventType.Stop, Thread.CurrentThread.ManagedThreadId, string.Format("{0}: {1} {2}", DateTime.UtcNow.ToString("HH:mm:ss.fff"), source, message));
    }

    public static void LogWarning(string source, string message)
    {
        traceSource.TraceEvent(TraceEventType.Resume, Thread.CurrentThread.ManagedThreadId, string.Format("{0}: {1} {2}", DateTime.UtcNow.ToString("HH:mm:ss.fff"), source, message));
        traceSource.Flush();
    }

    public static void LogException(string source, string message, Exception exception)
    {
        e(source, message, exception);
    }
}
