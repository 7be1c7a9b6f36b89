using System.IO;
using System.Windows.Forms;
using Host;
using PostSharp.Aspects;
using Xunit;

public class TracingTests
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
        var host = new HostWindow();
        host.LoadAddIn();                 // the start opens the log (the connector's switch: off)
        // What the start's log source writes, read back through a listener of the test's own.
        var source = (System.Diagnostics.TraceSource)typeof(TraceLogger).GetField("traceSource", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
        var written = new StringWriter();
        var listener = new System.Diagnostics.TextWriterTraceListener(written) { Filter = new System.Diagnostics.EventTypeFilter(System.Diagnostics.SourceLevels.All) };
        source.Listeners.Add(listener);
        var aspect = new TraceAspect();
        var method = typeof(TracingTests).GetMethod(nameof(ReadLog), System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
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
            source.Listeners.Remove(listener);
            host.Close();
            Application.DoEvents();
        }
        string log = written.ToString();
        Assert.Contains("Stop: ", log);     // the entry line
        Assert.Contains("Resume: ", log);   // the exit line
        Assert.Contains("0+ompTests.dll+aqpTracingTests.ReadLog <Int32>7</Int32><String>x</String>", log);
        Assert.DoesNotContain("off", log);
    }
}
