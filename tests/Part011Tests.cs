using System.IO;
using PostSharp.Aspects;
using Xunit;

public class Part011Tests
{
    static string ReadLog(string file)
    {
        using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
        using (var reader = new StreamReader(stream))
            return reader.ReadToEnd();
    }

    // The tracing aspect logs a traced method's entry (with its arguments) and exit only while the
    // trace log is switched on.
    [Fact]
    public void TraceAspectLogsEntryAndExitOnlyWhileTracingIsOn()
    {
        string folder = Path.Combine(Path.GetTempPath(), "p011trace");
        Directory.CreateDirectory(folder);
        TraceLogger.InitializeLogFile("run", folder);
        var aspect = new TraceAspect();
        var method = typeof(Part011Tests).GetMethod(nameof(ReadLog), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        aspect.CompileTimeInitialize(method, new AspectInfo());
        aspect.RuntimeInitialize(method);

        TraceLogger.SetLoggingEnabled(false);
        aspect.OnEntry(new MethodExecutionArgs(null, new Arguments("off")));
        aspect.OnExit(new MethodExecutionArgs(null, new Arguments("off")));
        TraceLogger.SetLoggingEnabled(true);
        aspect.OnEntry(new MethodExecutionArgs(null, new Arguments(7, "x")));
        aspect.OnExit(new MethodExecutionArgs(null, new Arguments(7, "x")));
        TraceLogger.SetLoggingEnabled(false);

        string log = ReadLog(Path.Combine(folder, "debug-run.txt"));
        Assert.Contains("0+omp|", log);             // entry, one level deep
        Assert.Contains("Part011Tests.ReadLog", log);
        Assert.Contains("<Int32>7</Int32><String>x</String>", log);
        Assert.DoesNotContain("off", log);
    }
}
