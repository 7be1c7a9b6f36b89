/*
 * Wraps one TraceSource that writes timestamped messages to a text-file listener, with two
 * switches that decide whether tracing is on. ConfigureFileLogging installs the listener and sets
 * both switch levels, and SetEnabled attaches one of the two switches. IsEnabled compares the
 * attached switch with the verbose one, so it stays false until SetEnabled(true) is called. Each
 * log method passes the managed thread id as the event id, and every method except LogInformation
 * flushes afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

public class TraceLog
{
	private static TraceSource traceSource;

	private static SourceSwitch verboseSwitch;

	private static SourceSwitch quietSwitch;

    public static void ConfigureFileLogging(string name, string directory)
    {
        try
        {
            // Clearing the existing listeners, including the default one, leaves the file listener
            // as the only output.
            traceSource.Listeners.Clear();
            TextWriterTraceListener textWriterTraceListener = new TextWriterTraceListener(Path.Combine(directory, string.Format(StringTable.fe(815), name)), StringTable.fe(969));
            textWriterTraceListener.Filter = new EventTypeFilter(SourceLevels.All);
            traceSource.Listeners.Add(textWriterTraceListener);
            verboseSwitch.Level = SourceLevels.All;
            quietSwitch.Level = (SourceLevels)ConstantTable.fi(131);
        }
        catch (DirectoryNotFoundException ex)
        {
            // A missing directory turns both switches off, so nothing is traced whichever switch
            // is attached, and the error is shown to the user; other exceptions propagate.
            quietSwitch.Level = SourceLevels.Off;
            verboseSwitch.Level = SourceLevels.Off;
            using (ErrorReportForm errorReportForm = new ErrorReportForm(ex))
            {
                errorReportForm.ShowDialog();
            }
        }
    }

	public static void SetEnabled(bool enabled)
	{
		if (enabled)
		{
			traceSource.Switch = verboseSwitch;
			return;
		}
		traceSource.Switch = quietSwitch;
	}

	public static bool IsEnabled => traceSource.Switch == verboseSwitch;

    public static void LogInformation(string source, string details)
    {
        traceSource.TraceEvent((TraceEventType)ConstantTable.fi(39), Thread.CurrentThread.ManagedThreadId, string.Format(StringTable.fe(986), DateTime.UtcNow.ToString(StringTable.fe(1003)), source, details));
    }

    public static void LogError(string source, string details)
    {
        traceSource.TraceEvent((TraceEventType)ConstantTable.fi(40), Thread.CurrentThread.ManagedThreadId, string.Format(StringTable.fe(911), DateTime.UtcNow.ToString(StringTable.fe(924)), source, details));
        FlushTrace();
    }

    public static void LogException(string source, string details, Exception exception)
    {
        traceSource.TraceEvent(TraceEventType.Error, Thread.CurrentThread.ManagedThreadId, string.Format(StringTable.fe(928), DateTime.UtcNow.ToString(StringTable.fe(7245)), source, details, GarveBexUtil.FormatException(exception)));
        FlushTrace();
    }

    public static void LogWarning(string source, string details)
    {
        traceSource.TraceEvent((TraceEventType)ConstantTable.fi(126), Thread.CurrentThread.ManagedThreadId, string.Format(StringTable.fe(7249), DateTime.UtcNow.ToString(StringTable.fe(7271)), source, details));
        FlushTrace();
    }

	public static void FlushTrace()
	{
		// Flush failures are swallowed, so flushing never makes a logging call throw.
		try
		{
			traceSource.Flush();
		}
		catch
		{
		}
	}

    static TraceLog()
    {
        // The levels of the two switches are not set here; ConfigureFileLogging sets them.
        traceSource = new TraceSource(StringTable.fe(7179));
        verboseSwitch = new SourceSwitch(StringTable.fe(7193));
        quietSwitch = new SourceSwitch(StringTable.fe(7184));
    }
}
