/*
 * A PostSharp method-boundary aspect that traces entry and exit of woven methods and handles their
 * exceptions. The short name is worked out at build time and stored with the aspect, and the
 * module-qualified name is added at load time. OnEntry and OnExit write indented lines only while
 * TraceLogger is enabled, and share one static depth counter across every aspect instance.
 * OnException logs the exception, shows an ErrorReportForm and sets FlowBehavior.Continue, so the
 * woven method returns normally instead of throwing.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics.CodeAnalysis;
using PostSharp.Aspects;
using PostSharp.Extensibility;
using PostSharp.Serialization;

/// <summary>
/// This class provides trace support. It logs by way of the System.Diagnostics.TraceSource
/// infrastructure.
/// </summary>

[PSerializable]
public class TraceAspect : OnMethodBoundaryAspect
{
    /// <summary>
    /// Increments when adding trace indentation. Decrements when removing trace indenation.
    /// </summary>
    private static int traceDepth = 0;

    /// <summary>
    /// Only this field is serialized with the aspect; the NonSerialized fields are filled again at
    /// run time.
    /// </summary>
    private string methodName;
    [NonSerialized]
    private string fullMethodName;
    [NonSerialized]
    private string arguments;

    public override void CompileTimeInitialize(MethodBase method, AspectInfo aspectInfo)
    {
        methodName = method.DeclaringType.Name
            + ":" + method.Name;
    } // CompileTimeInitialize()


    public override void RuntimeInitialize(MethodBase method)
    {
        // For example, module "App.exe" and methodName "Form1:Load" give "App.exe:Form1:Load"; a
        // null module leaves just ":Form1:Load".
        fullMethodName = method.Module?.ToString() + ":" + methodName;
    } // RuntimeInitialize()


	public override sealed void OnEntry(MethodExecutionArgs args)
	{
        if (TraceLogger.IsEnabled == false)
        {
            return;
        }

        // Kept in an instance field so OnExit and OnException can repeat the arguments of the
        // matching entry.
        arguments = Utilities.FormatArguments(args.Arguments.ToArray());

        if (traceDepth < 0)
        {
            traceDepth = 0;
        }

        // At depth 2 this writes "2->", then two non-breaking spaces and the name; raising the
        // depth afterwards indents nested calls one step further.
        TraceLogger.LogInfo(traceDepth + "->" + new String('\u00A0', traceDepth) + fullMethodName, arguments);
        traceDepth++;
    } // OnEntry()


    public override sealed void OnExit(MethodExecutionArgs args)
    {
        if (TraceLogger.IsEnabled == false)
        {
            return;
        }

        // Lowering the depth before logging makes the exit line show the same number as its entry:
        // an entry logged as "2->" moves the depth to 3, and its exit goes back to 2 and logs
        // "2<-".
        traceDepth--;

        if (traceDepth < 0)
        {
            traceDepth = 0;
        }
        
        // The exit line goes through LogError, which writes a Verbose event and flushes.
        TraceLogger.LogError(traceDepth + "<-" + new String('\u00A0', traceDepth) + fullMethodName, arguments);
    } // OnExit()


    public override sealed void OnException(MethodExecutionArgs args)
    {
        // Need to limit the number of open windows because otherwise OnException()
        // can be run  many times, creating too many error reports.
        if (System.Windows.Forms.Application.OpenForms.Count >= 9)
        {
            return;
        }

        // SQL errors, and IO errors other than FileNotFoundException, are logged at once. A report
        // for them is shown only when no ErrorReportForm is already open.
        if (args.Exception is System.Data.SqlClient.SqlException
            || (args.Exception is System.IO.IOException
                && !(args.Exception is System.IO.FileNotFoundException)))
        {
            // Continue swallows the exception, so the woven method returns instead of rethrowing.
            args.FlowBehavior = FlowBehavior.Continue;

            TraceLogger.LogException(fullMethodName, "Method Parameters: " + arguments, args.Exception);

            foreach (object form in System.Windows.Forms.Application.OpenForms)
            {
                if (form is ErrorReportForm)
                {
                    // Returning here skips the final LogException, so the exception is logged only
                    // once on this path.
                    return;
                }
            }

            using (ErrorReportForm report = new ErrorReportForm(args.Exception, true))
            {
                report.ShowDialog();
            }
        }
        else
        {
            if (args.Exception is System.OutOfMemoryException)
            {
                GC.Collect();
            }

            // The innermost traced method that catches the exception records its name under
            // "TracedHere", and the next one out records its name under "TracedHereAgain".
            if (args.Exception.Data.Contains("TracedHere"))
            {
                args.Exception.Data.Add("TracedHereAgain", fullMethodName);
            }
            else
            {
                args.Exception.Data.Add("TracedHere", fullMethodName);
            }

            args.FlowBehavior = FlowBehavior.Continue;

            using (ErrorReportForm uvs = new ErrorReportForm(args.Exception))
            {
                uvs.ShowDialog();
            }
        }

        // On the SQL/IO path this logs the exception a second time, after the dialog closes.
        TraceLogger.LogException(fullMethodName, "Method Parameters: " + arguments, args.Exception);
    } // OnException()
    
} // TraceAspect
