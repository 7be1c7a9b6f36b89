/*
 * Writes timestamped trace lines through one shared TraceSource and turns logging on or off by
 * swapping between two SourceSwitch objects. InitializeLogFile points the source at a new text
 * file and sets the switch levels. SetLoggingEnabled then picks the active switch, and
 * IsLoggingEnabled compares it by reference with the verbose one. Each Log method adds the UTC
 * time and the thread id, and all of them except LogInfo flush afterwards.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

public partial class TraceLogger
{
	private static TraceSource traceSource;

	private static SourceSwitch verboseSwitch;

	private static SourceSwitch offSwitch;

	public static void InitializeLogFile(string logName, string folder)
	{
		try
		{
			traceSource.Close();
			traceSource.Listeners.Clear();
			// A string argument ignores the date pattern, so the file is named debug-<logName>.txt
			// inside folder.
			TextWriterTraceListener textWriterTraceListener = new TextWriterTraceListener(Path.Combine(folder, string.Format("debug-{0:dd-MM-yyyy-HH-mm-ss}.txt", logName)), "default");
			textWriterTraceListener.Filter = new EventTypeFilter(SourceLevels.All);
			traceSource.Listeners.Add(textWriterTraceListener);
			verboseSwitch.Level = SourceLevels.All;
			// The off switch still passes events at Critical level, but none of the Log methods
			// here emit that level.
			offSwitch.Level = SourceLevels.Critical;
		}
		catch (DirectoryNotFoundException ex)
		{
			// If the folder is missing, both switches are set to Off, so neither choice logs, and
			// the error is shown.
			offSwitch.Level = SourceLevels.Off;
			verboseSwitch.Level = SourceLevels.Off;
			using (ErrorDialog errorDialog = new ErrorDialog(ex))
			{
				errorDialog.ShowDialog();
			}
		}
	}

	public static void SetLoggingEnabled(bool enabled)
	{
		if (enabled)
		{
			traceSource.Switch = verboseSwitch;
		}
		else
		{
			traceSource.Switch = offSwitch;
		}
	}

	public static bool IsLoggingEnabled => traceSource.Switch == verboseSwitch;

	public static void LogInfo(string source, string message)
	{
		traceSource.TraceEvent(TraceEventType.Stop, Thread.CurrentThread.ManagedThreadId, string.Format("{0}: {1} {2}", DateTime.UtcNow.ToString("HH:mm:ss.fff"), source, message));
	}

	public static void LogWarning(string source, string message)
	{
		traceSource.TraceEvent(TraceEventType.Resume, Thread.CurrentThread.ManagedThreadId, string.Format("{0}: {1} {2}", DateTime.UtcNow.ToString("HH:mm:ss.fff"), source, message));
		FlushLog();
	}

	public static void LogException(string source, string message, Exception exception)
	{
		traceSource.TraceEvent(TraceEventType.Error, Thread.CurrentThread.ManagedThreadId, string.Format("{0}: {1} {2}\n{3}", DateTime.UtcNow.ToString("HH:mm:ss.fff"), source, message, AppInfo.GetExceptionDetails(exception)));
		FlushLog();
	}

	public static void LogTrace(string source, string message)
	{
		traceSource.TraceEvent(TraceEventType.Information, Thread.CurrentThread.ManagedThreadId, string.Format("{0}: {1} {2}", DateTime.UtcNow.ToString("HH:mm:ss.fff"), source, message));
		FlushLog();
	}

	/// <summary>
	/// A failing flush is swallowed and never reaches the logging caller.
	/// </summary>
	public static void FlushLog()
	{
		try
		{
			traceSource.Flush();
		}
		catch
		{
		}
	}

	/// <summary>
	/// Until SetLoggingEnabled is called, the source keeps its own default switch, so
	/// IsLoggingEnabled is false.
	/// </summary>
	static TraceLogger()
	{
		traceSource = new TraceSource("default");
		verboseSwitch = new SourceSwitch("garveBexPackageVerbose");
		offSwitch = new SourceSwitch("garveBexPackageOff");
	}
}
