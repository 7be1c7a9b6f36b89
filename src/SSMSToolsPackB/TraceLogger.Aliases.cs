// The add-in's log stands in the first commit as TraceLogger (011), TraceLog (009) and, in the
// core (005), ErrorLogger; the names below are the ones the core's callers use.
global using ErrorLogger = TraceLogger;
global using TraceLog = TraceLogger;

using System;

public partial class TraceLogger
{
	public static void Log(string source, string message, Exception exception)
	{
		LogException(source, message, exception);
	}

	public static void LogError(string source, string message, Exception exception)
	{
		LogException(source, message, exception);
	}
}
