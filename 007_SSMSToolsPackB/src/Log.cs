/*
 * Writes diagnostic events from one shared TraceSource to a per-application log file, and uses a
 * PostSharp method-boundary aspect to log entry, exit and exceptions of woven methods.
 * AttachFileListener replaces the source's listeners with a file listener and sets the levels of
 * two switches, and SetVerbose picks which switch filters events. The aspect logs entry and exit
 * only in verbose mode, tracking nesting in one static counter. On exceptions it logs them, lets
 * the method continue and shows an ErrorReportForm dialog.
 */
using System;
using System.IO;
using System.Data.Common;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using PostSharp.Aspects;
using PostSharp.Serialization;


public class TraceLog
{
    static TraceSource traceSource;
     static SourceSwitch verboseSwitch;
    static SourceSwitch normalSwitch;

      /// <summary>
      /// All three share the configuration name Diagnostics; the switch levels are set by
      /// AttachFileListener.
      /// </summary>
      static TraceLog()
    {
        traceSource = new TraceSource("Diagnostics");
        
        verboseSwitch = new SourceSwitch("Diagnostics");

        normalSwitch = new SourceSwitch("Diagnostics");
        
    }

    public static void AttachFileListener(string appName, string logDir)
    {
        TextWriterTraceListener textListener = null;

        try
        {
            // Clearing first means repeated calls leave only the newest listener, writing for
            // example to logDir\MyApp.log for appName MyApp.
            traceSource.Listeners.Clear();

            textListener = new TextWriterTraceListener(Path.Combine(logDir, String.Format(@"{0}.log", appName)), "myListener");

            textListener.Filter = new EventTypeFilter(SourceLevels.All);

            traceSource.Listeners.Add(textListener);

            verboseSwitch.Level = SourceLevels.All;

            // With Error level, normal mode passes only LogException output; the Verbose,
            // Information and Warning events of the other methods reach the file only through
            // verboseSwitch.
            normalSwitch.Level = SourceLevels.Error;
        }
        catch (DirectoryNotFoundException ex)
        {
            // Only a missing directory is handled: both switches go off so nothing is traced, and
            // the error is shown in a modal dialog; any other exception reaches the caller.
            normalSwitch.Level = SourceLevels.Off;
            verboseSwitch.Level = SourceLevels.Off;
            using (ErrorReportForm errSummary = new ErrorReportForm(ex))
            errSummary.ShowDialog();

     
        }

    }

    /// <summary>
    /// Swaps the switch object itself; IsVerbose tests which of the two instances is current by
    /// reference.
    /// </summary>
    public static void SetVerbose(bool isVerbose)
    {
        if (isVerbose == false)
        {

            traceSource.Switch = normalSwitch;

        }
        else
        {
            traceSource.Switch = verboseSwitch;


        }

    }

    public static bool IsVerbose { get { return traceSource.Switch == verboseSwitch; } }
    public static void LogInfo(string className, string message)
    {

        // A Verbose event, written only while verboseSwitch is active.
        traceSource.TraceEvent(TraceEventType.Verbose, Thread.CurrentThread.ManagedThreadId, String.Format("[{0}] {1}: {2} ", DateTime.UtcNow.ToString("u"), className, message));
    }

    public static void LogWarning(string className, string message)
    {

        // Emits an Information event stamped HH:mm instead of the u format, so it too is written
        // only in verbose mode; TraceAspect.OnExit logs through here.
        traceSource.TraceEvent(TraceEventType.Information, Thread.CurrentThread.ManagedThreadId, String.Format("[{0}] {1}: {2} ", DateTime.UtcNow.ToString("HH:mm"), className, message));
        FlushTrace();
    }

    public static void LogException(string className, string message, Exception ex)
    {
        // Error level passes both switches, so exceptions are logged in normal and verbose mode.
        traceSource.TraceEvent(TraceEventType.Error, Thread.CurrentThread.ManagedThreadId, String.Format("[{0}] {1}: {2} {3}", DateTime.UtcNow.ToString("u"), className, message, ex.ToStringDemystified()));
        FlushTrace();
    }

    public static void LogDebug(string className, string message)
    {
        // Emits a Warning event, which normalSwitch's Error level filters out.
        traceSource.TraceEvent(TraceEventType.Warning, Thread.CurrentThread.ManagedThreadId, String.Format("[{0}] {1}: {2} ", DateTime.UtcNow.ToString("u"), className, message));
        FlushTrace();
    }

    public static void FlushTrace()
    {
        try
        {
            // Flush failures are swallowed so logging never throws into the caller.
            traceSource.Flush();
        }
        catch { }
    }
}

[PSerializable]
public class TraceAspect : OnMethodBoundaryAspect
{
    /// <summary>
    /// Static, so one depth counter is shared by every woven method and every thread.
    /// </summary>
    static int _callDepth;
    string _name;
    [NonSerialized] string _ns;
    [NonSerialized] string arguments;

    /// <summary>
    /// Runs at build time; _name is serialized with the aspect, while _ns and arguments are set at
    /// run time.
    /// </summary>
    public override void CompileTimeInitialize(MethodBase method, AspectInfo aspectInfo)
    {
        _name = method.DeclaringType.Name + "." + method.Name;
    }

    public override void RuntimeInitialize(MethodBase method)
    {
        _ns = method.Module + "." + _name;
    }

    public override sealed void OnEntry(MethodExecutionArgs args)
    {
        if (!TraceLog.IsVerbose)
        {
            return;
        }

        // Held on the aspect instance, so every call through it shares this value and OnExit logs
        // whatever the latest OnEntry stored; if verbose mode was off at entry it is null and logs
        // as empty.
        arguments = String.Join(" ", args.Arguments.ToArray());
        if (_callDepth < 0)
            _callDepth = 0;

        // Example: at depth 2 the source reads 2--Module.Type.Method, the number and dashes
        // showing nesting.
        TraceLog.LogInfo(_callDepth+new string('-', _callDepth) + _ns,arguments);

        _callDepth++;
    }

    public override sealed void OnExit(MethodExecutionArgs args)
    {
        if (!TraceLog.IsVerbose)
        {
            return;
        }
        // Decrementing before logging gives the exit line the same depth as its entry line; the
        // clamp holds zero when an exit has no matching logged entry, such as after verbose mode
        // was switched on mid-call.
        _callDepth--;

        if (_callDepth < 0)
            _callDepth = 0;

        TraceLog.LogWarning( _callDepth.ToString()+new string('-', _callDepth) + _ns, arguments);
    }

    public override sealed void OnException(MethodExecutionArgs args)
    {
        // With more than 10 forms open the exception is not handled and is rethrown as usual.
        if (Application.OpenForms.Count > 10)
        {
            return;
        }
        DbException x = args.Exception as DbException;
        IOException y = args.Exception as IOException;
        FileNotFoundException z = args.Exception as FileNotFoundException;
        // FileNotFoundException derives from IOException, so it is excluded here and goes to the
        // else branch.
        if (x != null || (y != null && z == null))
        {
            // Continue swallows the exception and the woven method returns its default value.
            args.FlowBehavior = FlowBehavior.Continue;
            TraceLog.LogException(_ns, " " + arguments, args.Exception);

            // For these errors at most one dialog is shown; if an ErrorReportForm is already open
            // the exception is only logged.
            foreach (Form form in Application.OpenForms)
            {
                if (form is ErrorReportForm)
                {
                    return;
                }
            }

            using (ErrorReportForm errSummary = new ErrorReportForm(args.Exception, true))
            {

                errSummary.ShowDialog();


            }
        }
        else
        {
            if (args.Exception is OutOfMemoryException)
                GC.Collect();
            // Records the method in the exception's Data under Methodname, or OuterMethodname when
            // that key is already present.
            if (!args.Exception.Data.Contains("Methodname"))
                args.Exception.Data.Add("Methodname", _ns);
            else
                args.Exception.Data.Add("OuterMethodname", _ns);
            // Every other exception is swallowed too, then logged and shown in its own modal
            // dialog even if one is already open.
            args.FlowBehavior = FlowBehavior.Continue;

            TraceLog.LogException(_ns, " " + arguments, args.Exception);

            using (ErrorReportForm errSummary = new ErrorReportForm(args.Exception))
            {

                errSummary.ShowDialog();


            }

        }
        
    }
}
