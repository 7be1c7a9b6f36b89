using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

/// <summary>
/// Writes the add-in's error log through a trace source that can be switched on and off.
/// </summary>
public static partial class ErrorLogger
{
    private static TraceSource traceSource = new TraceSource("ErrorLog");
    private static SourceSwitch onSwitch = new SourceSwitch("ErrorLogOn");
    private static SourceSwitch offSwitch = new SourceSwitch("ErrorLogOff");

    /// <summary>
    /// Logs to "name.log" in the folder. A missing folder switches logging off and shows the crash
    /// report.
    /// </summary>
    public static void a(string name, string folder)
    {
        try
        {
            traceSource.Listeners.Clear();
            TextWriterTraceListener listener = new TextWriterTraceListener(Path.Combine(folder, name + ".log"), "ErrorLog");
            listener.Filter = new EventTypeFilter(SourceLevels.All);
            traceSource.Listeners.Add(listener);
            onSwitch.Level = SourceLevels.All;
            offSwitch.Level = SourceLevels.Off;
        }
        catch (DirectoryNotFoundException ex)
        {
            onSwitch.Level = SourceLevels.Off;
            offSwitch.Level = SourceLevels.Off;
            using (CrashReportForm form = new CrashReportForm(ex))
            {
                form.ShowDialog();
            }
        }
    }

    public static void b(bool enabled)
    {
        traceSource.Switch = enabled ? onSwitch : offSwitch;
    }

    public static void e(string source, string message, Exception ex)
    {
        traceSource.TraceEvent(TraceEventType.Error, Thread.CurrentThread.ManagedThreadId, string.Format("{0} {1}: {2}\r\n{3}", DateTime.UtcNow.ToString("u"), source, message, ArgumentPacker.l(ex)));
        traceSource.Flush();
    }

    public static void Log(string source, string message, Exception ex)
    {
        e(source, message, ex);
    }

    public static void LogError(string source, string message, Exception ex)
    {
        e(source, message, ex);
    }

    public static void DisplayException(string source, string message, Exception ex)
    {
        e(source, message, ex);
    }
}
