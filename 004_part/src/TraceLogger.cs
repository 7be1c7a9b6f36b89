/*
 * Static tracing over one TraceSource whose Switch is moved between two SourceSwitch objects;
 * IsEnabled is true only while enabledSwitch is the active one. StartFileTracing replaces the
 * listeners with a text-file listener and sets both switch levels, but only SetSwitchEnabled picks
 * the active switch. Each Log method writes one event carrying the thread id and a format string
 * filled with a UTC timestamp, the source and the message; every level except Information flushes
 * afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

public class TraceLogger {
    private static TraceSource traceSource;
    private static SourceSwitch enabledSwitch;
    private static SourceSwitch disabledSwitch;

    public static void StartFileTracing(string name, string directory) {
        try {
            // Removes any existing listeners, so the file becomes the only output.
            traceSource.Listeners.Clear();
            var listener = new TextWriterTraceListener(Path.Combine(directory, string.Format(ResourceStringLoader.GetString(22824), name)), ResourceStringLoader.GetString(22986));
            // The filter passes every event type, so the active switch alone decides what is
            // written.
            listener.Filter = new EventTypeFilter(SourceLevels.All);
            traceSource.Listeners.Add(listener);
            enabledSwitch.Level = SourceLevels.All;
            // Turning disabledSwitch Off makes the disabled state drop every event.
            disabledSwitch.Level = SourceLevels.Off;
        } catch (DirectoryNotFoundException e) {
            // Both switches go Off, so nothing is written whichever one is active; the listeners
            // have already been cleared by this point.
            disabledSwitch.Level = SourceLevels.Off;
            enabledSwitch.Level = SourceLevels.Off;
            using (var form = new CrashReportForm(e)) {
                form.ShowDialog();
            }
        }
    }

    static TraceLogger() {
        // The switches are created but not assigned to the source, so IsEnabled stays false until
        // SetSwitchEnabled(true) is called.
        traceSource = new TraceSource(ResourceStringLoader.GetString(22532));
        enabledSwitch = new SourceSwitch(ResourceStringLoader.GetString(22554));
        disabledSwitch = new SourceSwitch(ResourceStringLoader.GetString(22573));
    }

    public static void SetSwitchEnabled(bool enabled) {
        // IsEnabled compares references only; the switch levels decide what is actually written.
        traceSource.Switch = enabled ? enabledSwitch : disabledSwitch;
    }

    public static bool IsEnabled { get { return traceSource.Switch == enabledSwitch; } }
    /// <summary>
    /// Information events are not flushed here and reach the file only on a later flush.
    /// </summary>
    public static void LogInfo(string source, string message) { traceSource.TraceEvent(TraceEventType.Information, Thread.CurrentThread.ManagedThreadId, string.Format(ResourceStringLoader.GetString(22999), DateTime.UtcNow.ToString(ResourceStringLoader.GetString(23012)), source, message)); }
    public static void LogWarning(string source, string message) { traceSource.TraceEvent(TraceEventType.Warning, Thread.CurrentThread.ManagedThreadId, string.Format(ResourceStringLoader.GetString(22920), DateTime.UtcNow.ToString(ResourceStringLoader.GetString(22937)), source, message)); FlushTrace(); }
    public static void LogException(string source, string message, Exception exception) { traceSource.TraceEvent(TraceEventType.Error, Thread.CurrentThread.ManagedThreadId, string.Format(ResourceStringLoader.GetString(22973), DateTime.UtcNow.ToString(ResourceStringLoader.GetString(22606)), source, message, ApplicationState.l(exception))); FlushTrace(); }
    public static void LogVerbose(string source, string message) { traceSource.TraceEvent(TraceEventType.Verbose, Thread.CurrentThread.ManagedThreadId, string.Format(ResourceStringLoader.GetString(22610), DateTime.UtcNow.ToString(ResourceStringLoader.GetString(22624)), source, message)); FlushTrace(); }
    /// <summary>
    /// Flush errors are swallowed so that logging calls never throw from a failing listener.
    /// </summary>
    public static void FlushTrace() { try { traceSource.Flush(); } catch { } }
}
