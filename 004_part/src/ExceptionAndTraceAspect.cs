/*
 * A PostSharp method-boundary aspect that traces entry and exit of each method it is applied to
 * and reports exceptions in a crash dialog. The short method name is fixed at build time, the
 * module prefix is added at load time, and the arguments are formatted on entry. A static depth
 * counter, shared by every aspect instance, prefixes and indents the trace lines; it is raised on
 * entry and lowered on exit. Entry and exit are traced only while TraceLogger.IsEnabled is true,
 * but exception handling runs regardless.
 */
using System;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PostSharp.Aspects;
using PostSharp.Serialization;

[Serializer(typeof(ExceptionAndTraceAspect.ExceptionAndTraceSerializer))]
public partial class ExceptionAndTraceAspect : OnMethodBoundaryAspect {
    /// <summary>
    /// Shared by all aspect instances and threads, so nesting across different traced methods shows
    /// as growing indentation.
    /// </summary>
    private static int depth;
    /// <summary>
    /// Unlike the two fields below, this one is not marked NonSerialized.
    /// </summary>
    private string methodName;
    [NonSerialized]
    private string fullMethodName;
    [NonSerialized]
    private string argumentsText;

    public ExceptionAndTraceAspect() { }
    /// <summary>
    /// Used by the serializer's CreateInstance; the fields are filled afterwards by
    /// DeserializeFields.
    /// </summary>
    protected ExceptionAndTraceAspect(PortableFormatterConstructorContext context) { }

    /// <summary>
    /// Runs at build time and joins the declaring type name and method name with a resource string
    /// between them.
    /// </summary>
    public override void CompileTimeInitialize(MethodBase method, AspectInfo _) { methodName = method.DeclaringType.Name + ResourceStringLoader.GetString(22567) + method.Name; }
    /// <summary>
    /// Runs at load time and puts the method's module and another resource string in front of the
    /// build-time name.
    /// </summary>
    public override void RuntimeInitialize(MethodBase method) { fullMethodName = method.Module + ResourceStringLoader.GetString(22561) + methodName; }

    public sealed override void OnEntry(MethodExecutionArgs args) {
        if (!TraceLogger.IsEnabled) return;
        var i = args.Arguments.ToArray();
        // Kept in the instance so OnExit and OnException log the same argument text.
        argumentsText = ApplicationState.k(i);
        // new string(' ', depth) throws on a negative count, so depth is clamped first.
        if (depth < 0) depth = 0;
        // At depth 2 the line reads "2", a resource string, two spaces, then the full name; depth
        // becomes 3 for nested calls.
        TraceLogger.LogInfo(depth + ResourceStringLoader.GetString(22563) + new string(' ', depth) + fullMethodName, argumentsText);
        depth++;
    }

    public sealed override void OnExit(MethodExecutionArgs args) { 
        if (!TraceLogger.IsEnabled) return;
        // Decrementing before logging gives the exit line the same depth and indent as its entry
        // line; the clamp keeps zero if exits outnumber entries, e.g. when tracing was switched on
        // mid-call.
        depth--; if (depth < 0) depth = 0; 
        // Logged at Warning level, which also flushes the trace.
        TraceLogger.LogWarning(depth + ResourceStringLoader.GetString(22589) + new string(' ', depth) + fullMethodName, argumentsText); 
    }

    public sealed override void OnException(MethodExecutionArgs args) {
        // With ten or more open forms FlowBehavior is left alone, so the exception propagates as
        // usual.
        if (Application.OpenForms.Count >= 10) return;
        // Database errors and I/O errors other than a missing file are swallowed: the method
        // returns its default value.
        if (args.Exception is DbException || (args.Exception is System.IO.IOException && !(args.Exception is System.IO.FileNotFoundException))) {
            args.FlowBehavior = FlowBehavior.Continue;
            TraceLogger.LogException(fullMethodName, ResourceStringLoader.GetString(22591) + argumentsText, args.Exception);
            // A CrashReportForm that is already open means the error is logged but no second
            // dialog appears.
            foreach (Form openForm in Application.OpenForms) {
                if (openForm is CrashReportForm) return;
            }
            using (var form = new CrashReportForm(args.Exception, true)) {
                form.ShowDialog();
            }
            return;
        }

        if (args.Exception is OutOfMemoryException) GC.Collect();
        // Data.Add throws on a duplicate key, so if the first key is already present the name goes
        // under a second key.
        if (args.Exception.Data.Contains(ResourceStringLoader.GetString(22580))) args.Exception.Data.Add(ResourceStringLoader.GetString(22733), fullMethodName);
        else args.Exception.Data.Add(ResourceStringLoader.GetString(22580), fullMethodName);
        // Every other exception is swallowed too, and a dialog is always shown for it.
        args.FlowBehavior = FlowBehavior.Continue;

        TraceLogger.LogException(fullMethodName, ResourceStringLoader.GetString(22591) + argumentsText, args.Exception);
        using (var form = new CrashReportForm(args.Exception)) {
            form.ShowDialog();
        }
    }
}
