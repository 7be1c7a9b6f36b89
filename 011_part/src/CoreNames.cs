// Parts 010 and 011 name some of the core's classes differently: the shared helpers
// (ArgumentPacker, 005) AppInfo, the crash report (CrashReportForm, 005) ErrorDialog, the add-in's
// log (ErrorLogger, 005) TraceLogger, a column's type (ItemTypeInfo, ItemDescriptor, 005)
// TypeBinding and ColumnKind, and a row and count (RangeInfo, 005) CounterPair. The members below
// are the names they call.
global using AppInfo = ArgumentPacker;
global using ErrorDialog = CrashReportForm;
global using TraceLogger = ErrorLogger;
global using TypeBinding = ItemTypeInfo;
global using ColumnKind = ItemDescriptor;
global using CounterPair = RangeInfo;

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

public partial class ItemTypeInfo
{
    public ItemDescriptor Target { get { return Descriptor; } set { Descriptor = value; } }
    public Type TargetType { get { return ItemType; } set { ItemType = value; } }
}

public partial class RangeInfo
{
    public long Total { get { return Start; } set { Start = value; } }
}
