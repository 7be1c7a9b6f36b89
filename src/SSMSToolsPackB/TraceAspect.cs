/*
 * Traces entry and exit of each woven method with a depth-indented prefix, and turns thrown
 * exceptions into a logged error dialog instead of letting them propagate. The type-and-method
 * name is built at compile time and serialized with the aspect, while the module-qualified name is
 * built at runtime. The static callDepth is shared by every woven method: it rises on entry and
 * falls on exit, and is clamped at zero.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using PostSharp.Aspects;
using PostSharp.Serialization;

[PSerializable]
public class TraceAspect : OnMethodBoundaryAspect
{
	private static int callDepth;

	private string methodName;

	[NonSerialized]
	private string qualifiedName;

	[NonSerialized]
	private string argumentsText;

	public override void CompileTimeInitialize(MethodBase method, AspectInfo aspectInfo)
	{
		methodName = method.DeclaringType.Name + "." + method.Name;
	}

	public override void RuntimeInitialize(MethodBase method)
	{
		qualifiedName = method.Module?.ToString() + "+aqp" + methodName;
	}

	public sealed override void OnEntry(MethodExecutionArgs args)
	{
		if (!TraceLogger.IsLoggingEnabled)
		{
			return;
		}
		// Stored on the aspect instance, so OnExit and OnException reuse the text of the most
		// recent logged entry.
		argumentsText = AppInfo.FormatArguments(args.Arguments.ToArray());
		if (callDepth < 0)
		{
			callDepth = 0;
		}
		// At depth 2 the line starts with "2+omp||" followed by the qualified name.
		TraceLogger.LogInfo(callDepth + "+omp" + new string('|', callDepth) + qualifiedName, argumentsText);
		callDepth++;
	}

	public sealed override void OnExit(MethodExecutionArgs args)
	{
		if (!TraceLogger.IsLoggingEnabled)
		{
			return;
		}
		callDepth--;
		if (callDepth < 0)
		{
			callDepth = 0;
		}
		// Exit lines go through LogWarning, which also flushes the log.
		TraceLogger.LogWarning(callDepth + "+omp" + new string('|', callDepth) + qualifiedName, argumentsText);
	}

	public sealed override void OnException(MethodExecutionArgs args)
	{
		// With five or more open forms nothing is handled here, so the exception propagates.
		if (Application.OpenForms.Count >= 5)
		{
			return;
		}
		Exception exception = args.Exception;
		// Database errors, and I/O errors other than a missing file, are logged and swallowed; no
		// second dialog is shown if an ErrorDialog is already open.
		if (exception is DbException || (exception is IOException && !(exception is FileNotFoundException)))
		{
			args.FlowBehavior = FlowBehavior.Continue;
			TraceLogger.LogException(qualifiedName, "Exception: " + argumentsText, exception);
			foreach (object openForm in Application.OpenForms)
			{
				if (openForm is ErrorDialog)
				{
					return;
				}
			}
			using (ErrorDialog errorDialog = new ErrorDialog(exception, true))
			{
				errorDialog.ShowDialog();
			}
			return;
		}
		if (exception is OutOfMemoryException)
		{
			GC.Collect();
		}
		// The first handler to see an exception stores its name under aqpComeFrom, and later
		// handlers store theirs under a looked-up key.
		if (exception.Data.Contains("aqpComeFrom"))
		{
			exception.Data.Add(PayloadLoader.LookupPayload(28581), qualifiedName);
		}
		else
		{
			exception.Data.Add("aqpComeFrom", qualifiedName);
		}
		// Continue swallows the exception, so the woven method returns normally.
		args.FlowBehavior = FlowBehavior.Continue;
		TraceLogger.LogException(qualifiedName, "Exception: " + argumentsText, exception);
		using (ErrorDialog errorDialog = new ErrorDialog(exception))
		{
			errorDialog.ShowDialog();
		}
	}
}
