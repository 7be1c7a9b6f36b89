/*
 * Writes timestamped trace output to one file through a single shared TraceSource, and reports
 * unhandled method exceptions to the user. InitializeFileTrace must run first: it attaches the
 * file listener and sets the levels of two switch objects. SetActiveSwitch then points the source
 * at one of them. TraceAspect, a PostSharp method-boundary aspect, logs entry and exit with a
 * depth counter kept in a static field, and only while that switch is active. On exceptions it
 * logs the error, stops the exception from propagating and shows a CrashReportForm. The TRACE
 * symbol is needed because TraceSource.TraceEvent is conditional on it; without it every logging
 * call would be compiled away.
 */
#define TRACE
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using PostSharp.Aspects;
using PostSharp.Serialization;

public class TraceLogger
{
    /// <summary>
    /// One source is shared by every static method here, so all logging goes to the same listeners.
    /// </summary>
    private static TraceSource ts = new TraceSource(StringTable.fd(4080));
    /// <summary>
    /// The source's Switch is set to one of these two objects, so enablement is tested by which
    /// object is assigned, not by its level.
    /// </summary>
    private static SourceSwitch on = new SourceSwitch(StringTable.fd(4072));
    private static SourceSwitch off = new SourceSwitch(StringTable.fd(4094));

    public static void InitializeFileTrace(string file_path, string log_path)
    {
        try
        {
            // Clearing drops the default listener, so output goes only to the file, and a second
            // call replaces the first file listener.
            ts.Listeners.Clear();

            // The file name is built from file_path through a format string and placed under
            // log_path; the second argument names the listener.
            var tracer = new TextWriterTraceListener(
                System.IO.Path.Combine(log_path, string.Format(StringTable.fd(3820), file_path)), StringTable.fd(3854));
            tracer.Filter = new EventTypeFilter(SourceLevels.All);
            ts.Listeners.Add(tracer);
            // Only the levels are set here; the source keeps its own switch until SetActiveSwitch
            // is called.
            on.Level = SourceLevels.All;
            off.Level = SourceLevels.Off;
        }
        catch (System.IO.DirectoryNotFoundException ex)
        {
            // A missing log directory turns both switches off, so nothing is written whichever one
            // is active, and the crash form is shown modally.
            off.Level = SourceLevels.Off;
            on.Level = SourceLevels.Off;
            using (var f = new CrashReportForm(ex))
            {
                f.ShowDialog();
            }
        }
    }

    /// <summary>
    /// Only swaps which switch object is assigned; neither level changes.
    /// </summary>
    public static void SetActiveSwitch(bool enable_logging)
    {
        if (enable_logging)
            ts.Switch = on;
        else
            ts.Switch = off;
    }

    public static bool IsTraceSwitchEnabled
    {
        // This is a reference comparison, so it is true only after SetActiveSwitch(true).
        get { return ts.Switch == on; }
    }

    public static void LogInformation(string source, string msg)
    {
        // The managed thread id is used as the event id, and timestamps are in UTC.
        ts.TraceEvent(TraceEventType.Information, Thread.CurrentThread.ManagedThreadId,
            string.Format(StringTable.fd(3875), DateTime.UtcNow.ToString(StringTable.fd(3920)), source, msg));
    }

    public static void LogError(string source, string msg)
    {
        ts.TraceEvent(TraceEventType.Error, Thread.CurrentThread.ManagedThreadId,
            string.Format(StringTable.fd(3916), DateTime.UtcNow.ToString(StringTable.fd(3965)), source, msg));
        // Errors, exceptions and warnings are flushed at once; information events are not.
        FlushTrace();
    }

    public static void LogException(string source, string msg, Exception ex)
    {
        ts.TraceEvent(TraceEventType.Error, Thread.CurrentThread.ManagedThreadId,
            string.Format(StringTable.fd(3993),
                DateTime.UtcNow.ToString(StringTable.fd(3978)), source, msg, AppInfo.o(ex)));
        FlushTrace();
    }

    public static void LogWarning(string source, string msg)
    {
        ts.TraceEvent(TraceEventType.Warning, Thread.CurrentThread.ManagedThreadId,
            string.Format(StringTable.fd(4006), DateTime.UtcNow.ToString(StringTable.fd(4052)), source, msg));
        FlushTrace();
    }

    public static void FlushTrace()
    {
        // Flush failures are swallowed so that logging never throws into the caller.
        try { ts.Flush(); } catch {}
    }
}

[Serializer(typeof(TraceAspect.TraceAspectSerializer))]
public class TraceAspect : OnMethodBoundaryAspect
{
    /// <summary>
    /// This depth is shared by all aspect instances and threads and sets the indentation of entry
    /// and exit lines.
    /// </summary>
    static int debugLevel;
    private string callerInfo;
    [NonSerialized]
    private string methodName;
    [NonSerialized]
    private string args;

    public override void CompileTimeInitialize(System.Reflection.MethodBase method, AspectInfo aspectInfo)
    {
        // Worked out at build time as declaring type name, separator, method name; this is the
        // only field restored this way at run time.
        callerInfo = method.DeclaringType.Name + StringTable.fd(4115) + method.Name;
    }

    public override void RuntimeInitialize(System.Reflection.MethodBase method)
    {
        methodName = method.Module + StringTable.fd(4117) + callerInfo;
    }

    public sealed override void OnEntry(MethodExecutionArgs arg)
    {
        // When logging is off the depth is not changed, so toggling logging between entry and exit
        // can leave it unbalanced; the clamps keep it at zero or above.
        if (!TraceLogger.IsTraceSwitchEnabled) return;

        args = AppInfo.n(arg.Arguments.ToArray());
        if (debugLevel < 0) debugLevel = 0;
        // For example, at depth 2 the line starts with "2", a separator, then two repeated fill
        // characters, then the method name.
        TraceLogger.LogInformation(debugLevel + StringTable.fd(4119) + new string((char)IntTable.fh(102), debugLevel) + methodName, args);

        // The depth is incremented after logging, so a top-level call logs at depth 0.
        debugLevel++;
    }

    public sealed override void OnExit(MethodExecutionArgs arg)
    {
        if (!TraceLogger.IsTraceSwitchEnabled) return;

        // The depth is decremented before logging, so the exit line shows the same depth as its
        // entry line (entry at 0 raises it to 1, exit drops it back to 0).
        debugLevel--;
        if (debugLevel < 0) debugLevel = 0;
        TraceLogger.LogError(debugLevel + StringTable.fd(4121) + new string((char)IntTable.fh(102), debugLevel) + methodName, args);
    }

    public sealed override void OnException(MethodExecutionArgs arg)
    {
        // Once the open-form count reaches this limit the aspect does nothing, and the exception
        // propagates normally.
        if (Application.OpenForms.Count >= IntTable.fh(11)) return;

        var dbex = arg.Exception as System.Data.Common.DbException;
        if (dbex != null ||
            (arg.Exception is System.IO.IOException && !(arg.Exception is System.IO.FileNotFoundException)))
        {
            // Continue makes the method return without rethrowing. Database and IO failures other
            // than FileNotFoundException take this path.
            arg.FlowBehavior = FlowBehavior.Continue;
            TraceLogger.LogException(methodName, StringTable.fd(4123) + args, arg.Exception);
            foreach (var item in Application.OpenForms)
            {
                // Only one crash dialog is shown at a time.
                if (item is CrashReportForm) return;
            }
            using (var f = new CrashReportForm(arg.Exception, true))
            {
                f.ShowDialog();
            }
            return;
        }

        if (arg.Exception is System.OutOfMemoryException)
        {
            System.GC.Collect();
        }

        // Exception.Data.Add throws on a duplicate key, so when the first key is already present
        // the method name goes under the second key.
        if (arg.Exception.Data.Contains(StringTable.fd(4096)))
        {
            arg.Exception.Data.Add(StringTable.fd(4105), methodName);
        }
        else
        {
            arg.Exception.Data.Add(StringTable.fd(4096), methodName);
        }

        // All other exceptions are also suppressed after they are logged and the crash form is
        // shown.
        arg.FlowBehavior = FlowBehavior.Continue;
        TraceLogger.LogException(methodName, StringTable.fd(4123) + args, arg.Exception);

        using (var f = new CrashReportForm(arg.Exception))
        {
            f.ShowDialog();
        }
    }

    public TraceAspect() { }

    protected TraceAspect(PortableFormatterConstructorContext context) { }

    public class TraceAspectSerializer : ReferenceTypeSerializer
    {
        public TraceAspectSerializer() { }

        public override void SerializeObject(object instance, IArgumentsWriter arguments, IArgumentsWriter context)
        {
            var typed = (TraceAspect) instance;
            // The three fields are written into the context writer under their names and a shared
            // type tag.
            context.SetValue(StringTable.fd(4145), typed.callerInfo, StringTable.fd(4134));
            context.SetValue(StringTable.fd(4198), typed.args, StringTable.fd(4134));
            context.SetValue(StringTable.fd(4248), typed.methodName, StringTable.fd(4134));
        }

        public override void DeserializeFields(object instance, IArgumentsReader arguments)
        {
            var typed = (TraceAspect) instance;
            typed.args = arguments.GetValue<string>(StringTable.fd(4273), StringTable.fd(4259));
            typed.callerInfo = arguments.GetValue<string>(StringTable.fd(4323), StringTable.fd(4259));
            typed.methodName = arguments.GetValue<string>(StringTable.fd(4376), StringTable.fd(4259));
        }

        public override object CreateInstance(Type type, IArgumentsReader arguments)
        {
            // The instance is built through the protected constructor, and DeserializeFields fills
            // in its fields afterwards.
            return new TraceAspect(null);
        }
    }
}
