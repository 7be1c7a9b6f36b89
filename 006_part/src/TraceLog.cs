using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

public class TraceLog
{
    private static TraceSource traceSource;
    private static SourceSwitch enabledSwitch;
    private static SourceSwitch disabledSwitch;


    /// <summary>
    /// Enables tracing using the specified file path.
    /// </summary>
    /// <param name="traceFilename">The trace filename.</param>
    /// <param name="directory">The directory.</param>
    public static void StartFileTracing(string traceFilename, string directory)
    {
        TextWriterTraceListener txt = null;

        try
        {
            traceSource.Listeners.Clear();
            txt = new TextWriterTraceListener(Path.Combine(directory, string.Format(StringLookup.fd(44782), traceFilename)), StringLookup.fd(44552));
            traceSource.Listeners.Add(txt);
            enabledSwitch.Level = SourceLevels.All;
            disabledSwitch.Level = (SourceLevels)ConstantReader.fh(131);
            txt.Filter = new EventTypeFilter(SourceLevels.All);
            return;
        }
        catch (DirectoryNotFoundException exc)
        {
            disabledSwitch.Level = SourceLevels.Off;
            enabledSwitch.Level = SourceLevels.Off;
            var dlg = new ErrorReportForm(exc);
            try
            {
                dlg.ShowDialog();
            }
            finally
            {
                if (dlg != null)
                    ((IDisposable)(dlg)).Dispose();
            }
        }
    }

    /// <summary>
    /// Switches tracing between the enabled and the disabled switch.
    /// </summary>
    /// <param name="toggleOn">if set to <c>true</c> [toggle on].</param>
    public static void SetEnabled(bool toggleOn)
    {
        if (toggleOn)
            traceSource.Switch = enabledSwitch;
        else
            traceSource.Switch = disabledSwitch;
    }


    /// <summary>
    /// Gets a value indicating whether this instance is tracing.
    /// </summary>
    /// <value><c>true</c> if this instance is tracing; otherwise, <c>false</c>.</value>
    public static bool IsEnabled => traceSource.Switch == enabledSwitch;

    /// <summary>
    /// Traces the specified tag.
    /// </summary>
    /// <param name="tag">The tag.</param>
    /// <param name="message">The message.</param>
    public static void WriteInfo(string tag, string message)
    {
        traceSource.TraceEvent((TraceEventType)ConstantReader.fh(39), Thread.CurrentThread.ManagedThreadId, string.Format(StringLookup.fd(44597), DateTime.UtcNow.ToString(StringLookup.fd(44586)), tag, message));
    }

    /// <summary>
    /// Traces the specified tag and flushes the trace queues.
    /// </summary>
    /// <param name="tag">The tag.</param>
    /// <param name="message">The message.</param>
    public static void WriteWarning(string tag, string message)
    {
        traceSource.TraceEvent((TraceEventType)ConstantReader.fh(40), Thread.CurrentThread.ManagedThreadId, string.Format(StringLookup.fd(44622), DateTime.UtcNow.ToString(StringLookup.fd(44671)), tag, message));
        Flush();
    }
    public static void WriteException(string tag, string message, Exception ex)
    {
        traceSource.TraceEvent(TraceEventType.Error, Thread.CurrentThread.ManagedThreadId, string.Format(StringLookup.fd(44643), DateTime.UtcNow.ToString(StringLookup.fd(45452)), tag, message, TextFormatter.l(ex)));
        Flush();
    }

    /// <summary>
    /// Traces the specified tag and flushes the trace queues.
    /// </summary>
    /// <param name="tag">The tag.</param>
    /// <param name="message">The message.</param>
    public static void WriteDebug(string tag, string message)
    {
        traceSource.TraceEvent((TraceEventType)ConstantReader.fh(126), Thread.CurrentThread.ManagedThreadId, string.Format(StringLookup.fd(45488), DateTime.UtcNow.ToString(StringLookup.fd(45478)), tag, message));
        Flush();
    }

    /// <summary>
    /// Flushes the trace queues.
    /// </summary>
    public static void Flush()
    {
        try
        {
            traceSource.Flush();
        }
        catch { }
    }

    static TraceLog()
    {
        traceSource = new TraceSource(StringLookup.fd(45514));
        disabledSwitch = new SourceSwitch(StringLookup.fd(45560));
        enabledSwitch = new SourceSwitch(StringLookup.fd(45554));
    }
}
