/*
 * A static wrapper around a TraceSource named "TraceLog" that writes to a log file. Tracing is
 * turned on or off by swapping one of two SourceSwitch objects into the source, and IsEnabled
 * checks which one is attached. AddFileListener should run first to attach the file and set the
 * switch levels; SetTracing(true) then enables output. Every write goes through TraceEvent with
 * the current managed thread id, and the exit and exception writes flush right away.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

// This class writes trace output to a log file by way of a trace source
// that can be switched on and off.

public class TraceLogger
{
    private static TraceSource traceSource;
    private static SourceSwitch onSwitch;
    /// <summary>
    /// IsEnabled compares switches by reference, so these two objects must stay the only ones
    /// assigned to the source.
    /// </summary>
    private static SourceSwitch offSwitch;

    static TraceLogger()
    {
        traceSource = new TraceSource("TraceLog");
        onSwitch = new SourceSwitch("TraceOn");
        offSwitch = new SourceSwitch("TraceOff");
    }

    public static void AddFileListener(string logFileNameBase, string folderPath)
    {
        TextWriterTraceListener twtl;

        try
        {
            // Clearing first removes the default listener and any earlier file listener, so
            // repeated calls leave one file.
            traceSource.Listeners.Clear();
            // For example, ("trace", "logs") gives "logs\trace.log".
            string filePath = System.IO.Path.Combine(folderPath, string.Format("{0}.log", logFileNameBase));
            twtl = new TextWriterTraceListener(filePath, "CleanSource");
            // The filter lets every event type through, so only the switch level decides what is
            // written.
            twtl.Filter = new EventTypeFilter(SourceLevels.All);
            onSwitch.Level = SourceLevels.All;
            offSwitch.Level = SourceLevels.Off;
            traceSource.Listeners.Add(twtl);
        }
        catch (System.IO.DirectoryNotFoundException dnf)
        {
            // The listeners are already cleared at this point. With both switches Off nothing is
            // written, even though IsEnabled can still report true after SetTracing(true).
            offSwitch.Level = SourceLevels.Off;
            onSwitch.Level = SourceLevels.Off;

            using (ErrorReportForm uvs = new ErrorReportForm(dnf))
            {
                uvs.ShowDialog();
            }
        }
    } // AddFileListener()

    // Turns off tracing when enabled is false
    public static void SetTracing(bool enabled)
    {
        if (enabled == true)
        {
            traceSource.Switch = onSwitch;
        }
        else
        {
            traceSource.Switch = offSwitch;
        }
    }


    public static bool IsEnabled
    {
        get
        {
            // This is false until SetTracing(true) runs, because the source starts with its own
            // switch.
            return traceSource.Switch == onSwitch;
        }
    }

    /// <summary>
    /// TraceAspect passes the depth-marked method name as thread and the formatted arguments as
    /// location.
    /// </summary>
    public static void LogInfo(string thread,
                          string location)
    {
        traceSource.TraceEvent(TraceEventType.Information,
                       System.Threading.Thread.CurrentThread.ManagedThreadId,
                       string.Format("Time: {0}, Original thread: {1}, Location: {2}",
                       DateTime.UtcNow.ToString("G"), thread, location));
    }

    /// <summary>
    /// Writes the exit line as a Verbose event, then flushes so the line reaches the file at once.
    /// </summary>
    public static void LogError(string thread, string methodName)
    {
        traceSource.TraceEvent(TraceEventType.Verbose,
                       System.Threading.Thread.CurrentThread.ManagedThreadId,
                       string.Format(("Time: {0}, Original thread: {1}, Exited: {2}"),
                       DateTime.UtcNow.ToString("HH:mm:ss:ms"), thread, methodName));

        Flush();
    }

    public static void LogException(string thread, string location, Exception ex)
    {
        // The full exception text comes from Utilities.BuildExceptionReport.
        traceSource.TraceEvent(TraceEventType.Error,
                       System.Threading.Thread.CurrentThread.ManagedThreadId,
                       string.Format("Time: {0}, Original thread: {1}, Method: {2}, Exception: {3}",
                       DateTime.UtcNow.ToString("G"), thread, location, Utilities.BuildExceptionReport(ex)));

        Flush();
    }

    public static void Flush()
    {
        // Any exception from flushing is swallowed, so a logging call never fails because of it.
        try
        {
            traceSource.Flush();
        }
        catch
        {
            //do nothing
        }
    }
}
