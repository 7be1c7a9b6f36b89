/*
 * Traces the entry, exit and exceptions of methods this PostSharp aspect wraps, naming each by
 * module, declaring type and method. The type-and-method part is built at compile time and carried
 * by the nested serializer, and the module is added at run time. OnEntry and OnExit share a static
 * depth counter for nested calls. OnException logs the failure, shows an ErrorReportForm and
 * usually lets the method return normally.
 */
using System;
using System.Data.Common;
using System.IO;
using System.Reflection;
using PostSharp.Aspects;
using PostSharp.Serialization;
using System.Windows.Forms;
using System.Linq;

[Serializer(typeof(TraceAspect.TraceAspectSerializer))]
public class TraceAspect : OnMethodBoundaryAspect
{
	/// <summary>
	/// This field is static, so every aspect instance shares it and the depth counts nested traced
	/// calls across all methods.
	/// </summary>
	private static int callDepth;

	private string methodName;

	[NonSerialized]
	private string qualifiedName;

	[NonSerialized]
	private string argumentsText;

	public override void CompileTimeInitialize(MethodBase method, AspectInfo info)
	{
		methodName = method.DeclaringType.Name + StringTable.fe(7210) + method.Name;
	}

	public override void RuntimeInitialize(MethodBase method)
	{
		qualifiedName = method.Module?.ToString() + StringTable.fe(7204) + methodName;
	}

    public sealed override void OnEntry(MethodExecutionArgs args)
    {
        if (!TraceLog.IsEnabled) return;
        // This overwrites the text held by this aspect instance, and OnExit and OnException later
        // log that text for the same method.
        argumentsText = GarveBexUtil.DescribeObjects(args.Arguments.ToArray());
        if (callDepth < 0) callDepth = 0;
        // The padding repeats one character callDepth times. A first call logs depth 0 with no
        // padding and raises the counter to 1, and a call nested inside it then logs depth 1 with
        // one padding character.
        TraceLog.LogInformation(string.Concat(callDepth.ToString(), StringTable.fe(7206), new string((char)ConstantTable.fi(115), callDepth), qualifiedName), argumentsText);
        callDepth++;
    }

    public sealed override void OnExit(MethodExecutionArgs args)
    {
        if (!TraceLog.IsEnabled) return;
        // Decrementing before logging makes the exit line show the same depth and padding as its
        // matching entry, and the clamp stops an unbalanced exit from driving the counter
        // negative.
        callDepth--;
        if (callDepth < 0)
        {
            callDepth = 0;
        }
        TraceLog.LogError(string.Concat(callDepth.ToString(), StringTable.fe(7200), new string((char)ConstantTable.fi(115), callDepth), qualifiedName), argumentsText);
    }

    public sealed override void OnException(MethodExecutionArgs args)
    {
        // Once the open-form count reaches this limit, the handler returns with FlowBehavior
        // unchanged, so the exception is rethrown and nothing is logged or shown.
        if (Application.OpenForms.Count >= ConstantTable.fi(11))
        {
            return;
        }
        // Database failures and I/O failures other than a missing file are swallowed: the method
        // returns normally, the failure is logged and no second report form is opened if one is
        // already showing.
        if (args.Exception is DbException || (args.Exception is IOException && !(args.Exception is FileNotFoundException)))
        {
            args.FlowBehavior = FlowBehavior.Continue;
            TraceLog.LogException(qualifiedName, StringTable.fe(7202) + argumentsText, args.Exception);
            foreach (object obj in Application.OpenForms)
            {
                if (obj is ErrorReportForm)
                {
                    return;
                }
            }
            using (ErrorReportForm errorReportForm = new ErrorReportForm(args.Exception, true))
            {
                errorReportForm.ShowDialog();
            }
            return;
        }
        if (args.Exception is OutOfMemoryException)
        {
            GC.Collect();
        }
        // The first traced method that handles an exception records its name under one key, and a
        // later handler of the same exception uses the second key.
        if (args.Exception.Data.Contains(StringTable.fe(7227)))
        {
            args.Exception.Data.Add(StringTable.fe(7216), qualifiedName);
        }
        else
        {
            args.Exception.Data.Add(StringTable.fe(7227), qualifiedName);
        }
        args.FlowBehavior = FlowBehavior.Continue;
        TraceLog.LogException(qualifiedName, StringTable.fe(7202) + argumentsText, args.Exception);
        using (ErrorReportForm errorReportForm = new ErrorReportForm(args.Exception))
        {
            errorReportForm.ShowDialog();
        }
    }

	public TraceAspect()
	{
	}

	protected TraceAspect(PortableFormatterConstructorContext context)
	{
	}

	public class TraceAspectSerializer : ReferenceTypeSerializer
	{
		public override void SerializeObject(object instance, IArgumentsWriter complexArgumentWriter, IArgumentsWriter simpleArgumentWriter)
		{
			TraceAspect traceAspect = (TraceAspect)instance;
			simpleArgumentWriter.SetValue(StringTable.fe(7313), traceAspect.methodName, StringTable.fe(7377));
			simpleArgumentWriter.SetValue(StringTable.fe(7368), traceAspect.qualifiedName, StringTable.fe(7377));
			simpleArgumentWriter.SetValue(StringTable.fe(7358), traceAspect.argumentsText, StringTable.fe(7377));
		}

		public override void DeserializeFields(object instance, IArgumentsReader readerContext)
		{
			TraceAspect traceAspect = (TraceAspect)instance;
			traceAspect.methodName = readerContext.GetValue<string>(StringTable.fe(7459), StringTable.fe(7505));
			traceAspect.qualifiedName = readerContext.GetValue<string>(StringTable.fe(7496), StringTable.fe(7505));
			traceAspect.argumentsText = readerContext.GetValue<string>(StringTable.fe(7441), StringTable.fe(7505));
		}

		public override object CreateInstance(Type instance, IArgumentsReader readerContext)
		{
			return new TraceAspect(null);
		}

		public TraceAspectSerializer()
		{
		}
	}
}
