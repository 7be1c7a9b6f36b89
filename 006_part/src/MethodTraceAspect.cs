/*
 * Traces woven methods into TraceLog and reports their exceptions in an ErrorReportForm. The type
 * and method name is built at build time, carried by AspectSerializer, and prefixed with the
 * module at run time. OnEntry and OnExit share a static depth for indentation; OnException, unless
 * it returns early, sets FlowBehavior.Continue so the woven method returns instead of rethrowing.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using PostSharp.Aspects;
using PostSharp.Serialization;

[Serializer(typeof(MethodTraceAspect.AspectSerializer))]
public class MethodTraceAspect : OnMethodBoundaryAspect
{
    /// <summary>
    /// Static, so one counter serves every traced method on every thread; it is clamped so it never
    /// goes negative.
    /// </summary>
    private static int depth;
    private string methodName;

    [NonSerialized()]
    private string qualifiedName;

    /// <summary>
    /// Held per aspect instance, so OnExit logs the arguments of the latest OnEntry for this
    /// method, which for recursive calls may be an inner call's.
    /// </summary>
    [NonSerialized()]
    private string argumentText;

    public MethodTraceAspect()
    {
    }

    protected MethodTraceAspect(PortableFormatterConstructorContext context)
    {
    }

    public override void CompileTimeInitialize(MethodBase method, AspectInfo aspectInfo)
    {
        methodName = method.DeclaringType.Name + StringLookup.fd(45541) + method.Name;
    }
    public override void RuntimeInitialize(MethodBase method)
    {
        qualifiedName = method.Module?.ToString() + StringLookup.fd(45543) + methodName;
    }

    public override sealed void OnEntry(MethodExecutionArgs executionArgs)
    {
        if (TraceLog.IsEnabled == false)
            return;
        argumentText = TextFormatter.k(executionArgs.Arguments.ToArray());
        if (depth < 0)
            depth = 0;
        // Depth, a separator, depth copies of one padding character, then the qualified name; e.g.
        // depth 2 gives two padding characters.
        TraceLog.WriteInfo(depth.ToString() + StringLookup.fd(45537) + new string((char)ConstantReader.fh(115), depth) + qualifiedName, argumentText);
        depth += 1;
        return;
    }
    public override sealed void OnExit(MethodExecutionArgs executionArgs)
    {
        if (TraceLog.IsEnabled == false)
            return;
        depth = depth - 1;

        if (depth < 0)
            depth = 0;

        TraceLog.WriteWarning(depth.ToString() + StringLookup.fd(45539) + new string((char)ConstantReader.fh(115), depth) + qualifiedName, argumentText);

    }

    public override sealed void OnException(MethodExecutionArgs executionArgs)
    {
        // Returns before any handling once the open form count reaches a configured threshold,
        // leaving the flow behavior unchanged so the exception propagates.
        if (Application.OpenForms.Count >= ConstantReader.fh(11))
            return;
        if (executionArgs.Exception is System.Data.Common.DbException || (executionArgs.Exception is System.IO.IOException && !(executionArgs.Exception is System.IO.FileNotFoundException)))
        {
            // Database and I/O errors other than missing files are swallowed and logged; the
            // dialog is skipped if any ErrorReportForm is already open.
            executionArgs.FlowBehavior = FlowBehavior.Continue;
            TraceLog.WriteException(qualifiedName, StringLookup.fd(45341) + argumentText, executionArgs.Exception);

            foreach (var f in Application.OpenForms)
            {
                if (f is ErrorReportForm)
                    return;
            }
            var dlg = new ErrorReportForm(executionArgs.Exception, true);
            try
            {
                dlg.ShowDialog();
            }
            finally
            {
                if (dlg != null)
                    ((IDisposable)(dlg)).Dispose();
            }
        }
        else
        {
            if (executionArgs.Exception is OutOfMemoryException) GC.Collect();
            // Records which traced method saw the exception under a first key, or a second key if
            // the first is taken; Data.Add throws if the second key is also present.
            if (executionArgs.Exception.Data.Contains(StringLookup.fd(45338)))
                executionArgs.Exception.Data.Add(StringLookup.fd(45331), qualifiedName);
            else
                executionArgs.Exception.Data.Add(StringLookup.fd(45338), qualifiedName);
            executionArgs.FlowBehavior = FlowBehavior.Continue;
            TraceLog.WriteException(qualifiedName, StringLookup.fd(45341) + argumentText, executionArgs.Exception);

            // Unlike the I/O branch, this dialog is shown even when another ErrorReportForm is
            // open.
            var dlg2 = new ErrorReportForm(executionArgs.Exception);
            try
            {
                dlg2.ShowDialog();
            }
            finally
            {
                if (dlg2 != null)
                    ((IDisposable)(dlg2)).Dispose();
            }
        }
    }

    public class AspectSerializer : ReferenceTypeSerializer
    {
        public override void SerializeObject(object obj, IArgumentsWriter constructorArguments, IArgumentsWriter initializationArguments)
        {
            var f = (MethodTraceAspect)obj;
            initializationArguments.SetValue(StringLookup.fd(45323), f.argumentText, StringLookup.fd(45365));
            initializationArguments.SetValue(StringLookup.fd(45429), f.qualifiedName, StringLookup.fd(45365));
            initializationArguments.SetValue(StringLookup.fd(45410), f.methodName, StringLookup.fd(45365));
        }
        public override void DeserializeFields(object obj, IArgumentsReader reader)
        {
            var f = (MethodTraceAspect)obj;
            f.qualifiedName = reader.GetValue<string>(StringLookup.fd(45195), StringLookup.fd(45232));
            f.methodName = reader.GetValue<string>(StringLookup.fd(45296), StringLookup.fd(45232));
            f.argumentText = reader.GetValue<string>(StringLookup.fd(45081), StringLookup.fd(45232));
        }
        /// <summary>
        /// Builds through the protected constructor; fields are then filled by DeserializeFields.
        /// </summary>
        public override object CreateInstance(Type type, IArgumentsReader arguments)
        {
            return new MethodTraceAspect((PortableFormatterConstructorContext)null);
        }

    }
}
