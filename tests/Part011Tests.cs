using System.IO;
using System.Windows.Forms;
using Host;
using PostSharp.Aspects;
using Xunit;

public class Part011Tests
{
    static string ReadLog(string file, long from)
    {
        using (var stream = new FileStream(file, FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite))
        using (var reader = new StreamReader(stream))
        {
            stream.Position = from;
            return reader.ReadToEnd();
        }
    }

    // The tracing aspect writes a traced method's entry (with its arguments) and exit into the log
    // that the start opens, and only while the connector's log switch is on.
    [Fact]
    public void TraceAspectWritesEntryAndExitToTheStartsLogOnlyWhileItIsOn()
    {
        // Another test's start may still hold the log file open (the log drops its old listener unclosed).
        ((System.Diagnostics.TraceSource)typeof(TraceLogger).GetField("traceSource", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Close();
        var host = new HostWindow();
        host.LoadAddIn();                 // the start opens the log (the connector's switch: off)
        string file = Path.Combine(Path.GetTempPath(), "debug-" + GarveBexUtil.AssemblyVersion.ToString(2) + ".txt");
        long before = ReadLog(file, 0).Length;
        var aspect = new TraceAspect();
        var method = typeof(Part011Tests).GetMethod(nameof(ReadLog), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
        aspect.CompileTimeInitialize(method, new AspectInfo());
        aspect.RuntimeInitialize(method);
        try
        {
            aspect.OnEntry(new MethodExecutionArgs(null, new Arguments("off")));
            aspect.OnExit(new MethodExecutionArgs(null, new Arguments("off")));
            TraceLogger.SetLoggingEnabled(true);
            aspect.OnEntry(new MethodExecutionArgs(null, new Arguments(7, "x")));
            aspect.OnExit(new MethodExecutionArgs(null, new Arguments(7, "x")));
        }
        finally
        {
            TraceLogger.SetLoggingEnabled(false);
            host.Close();
            Application.DoEvents();
        }
        string log = ReadLog(file, before);
        Assert.Contains("Stop: ", log);     // the entry line
        Assert.Contains("Resume: ", log);   // the exit line
        Assert.Contains("0+ompTests.dll+aqpPart011Tests.ReadLog <Int32>7</Int32><String>x</String>", log);
        Assert.DoesNotContain("off", log);
    }
}
