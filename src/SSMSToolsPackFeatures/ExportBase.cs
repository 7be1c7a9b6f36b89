/*
 * Shared export helpers: they insert text into the active editor window, or write it to a file
 * through a TextWriter whose encoding comes from the insert-statement settings. Each method passes
 * its arguments to PostSharp through MethodExecutionArgs and calls OnEntry before its body,
 * OnException on failure and OnExit in a finally block. Subclasses override Execute.
 */
using EnvDTE;
using PostSharp.Aspects;
using DebuggerAspectGeneratedCode = PostSharp.Aspects.Internals.DebuggerAspectGeneratedCodeAttribute;
using SSMSToolsPackFeatures.InsertStatements;
using System;
using System.IO;
using System.Text;

internal partial class ExportBase
{
	protected int savedIndex;

	public virtual void Execute(int index)
	{
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, new Arguments<int> { Arg0 = index });
		AdviceHost40.d.OnEntry(methodExecutionArgs);
		try
		{
			return;
		}
		catch (Exception exception)
		{
			methodExecutionArgs.Exception = exception;
			AdviceHost40.d.OnException(methodExecutionArgs);
			// FlowBehavior is read after OnException and decides the outcome. Default and
			// RethrowException rethrow the original exception with its stack. ThrowException
			// throws whatever Exception now holds. Continue and Return clear the exception and
			// fall through, so the method ends normally.
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Default:
			case FlowBehavior.RethrowException:
				throw;
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			case FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			}
		}
		finally
		{
			AdviceHost40.d.OnExit(methodExecutionArgs);
		}
	}

	protected void InsertIntoActiveDocument(string text)
	{
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, new Arguments<string> { Arg0 = text });
		AdviceHost40.f.OnEntry(methodExecutionArgs);
		try
		{
			// Nothing is inserted when no window is active or the window has no text document;
			// this is not an error.
			EnvDTE.Window window = PackageHost.ActiveDocumentProvider.GetActiveWindow();
			if (window != null)
			{
				TextDocument textDocument = ServiceLocator.GetWindowTextDocument(window);
				if (textDocument != null)
				{
					// The text goes at the start of the document, ahead of any existing content,
					// not at the caret.
					textDocument.StartPoint.CreateEditPoint().Insert(text);
				}
			}
		}
		catch (Exception exception)
		{
			methodExecutionArgs.Exception = exception;
			AdviceHost40.f.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Default:
			case FlowBehavior.RethrowException:
				throw;
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			case FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			}
		}
		finally
		{
			AdviceHost40.f.OnExit(methodExecutionArgs);
		}
	}

	protected void WriteText(string text, TextWriter writer)
	{
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, new Arguments<string, TextWriter> { Arg0 = text, Arg1 = writer });
		AdviceHost40.h.OnEntry(methodExecutionArgs);
		try
		{
			writer.Write(text);
			// Flushing after each write pushes the text to the stream at once, so a partial file
			// holds every call made before a failure.
			writer.Flush();
		}
		catch (Exception exception)
		{
			methodExecutionArgs.Exception = exception;
			AdviceHost40.h.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Default:
			case FlowBehavior.RethrowException:
				throw;
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			case FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			}
		}
		finally
		{
			AdviceHost40.h.OnExit(methodExecutionArgs);
		}
	}

	protected void WriteLine(string text, TextWriter writer)
	{
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, new Arguments<string, TextWriter> { Arg0 = text, Arg1 = writer });
		AdviceHost40.j.OnEntry(methodExecutionArgs);
		try
		{
			writer.WriteLine(text);
			// Flushing here works the same way as in WriteText.
			writer.Flush();
		}
		catch (Exception exception)
		{
			methodExecutionArgs.Exception = exception;
			AdviceHost40.j.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Default:
			case FlowBehavior.RethrowException:
				throw;
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			case FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			}
		}
		finally
		{
			AdviceHost40.j.OnExit(methodExecutionArgs);
		}
	}

	protected TextWriter CreateWriter(string path)
	{
		TextWriter result = default;
		MethodExecutionArgs methodExecutionArgs = new MethodExecutionArgs(null, new Arguments<string> { Arg0 = path });
		AdviceHost40.l.OnEntry(methodExecutionArgs);
		try
		{
			// UTF-8 is the fallback when the stored setting matches none of the names below. The
			// setting is compared with each encoding's EncodingName, not a code page. For example,
			// a setting equal to Encoding.Unicode.EncodingName selects UTF-16 little-endian.
			Encoding encoding = Encoding.UTF8;
			if (InsertStatementsSettings.Current().Encoding == Encoding.ASCII.EncodingName)
			{
				encoding = Encoding.ASCII;
			}
			else if (InsertStatementsSettings.Current().Encoding == Encoding.BigEndianUnicode.EncodingName)
			{
				encoding = Encoding.BigEndianUnicode;
			}
			else if (InsertStatementsSettings.Current().Encoding == Encoding.Unicode.EncodingName)
			{
				encoding = Encoding.Unicode;
			}
			else if (InsertStatementsSettings.Current().Encoding == Encoding.UTF32.EncodingName)
			{
				encoding = Encoding.UTF32;
			}
			else if (InsertStatementsSettings.Current().Encoding == Encoding.UTF7.EncodingName)
			{
				encoding = Encoding.UTF7;
			}
			// With append set to false, an existing file at the path is overwritten.
			result = new StreamWriter(path, append: false, encoding);
		}
		catch (Exception exception)
		{
			methodExecutionArgs.Exception = exception;
			AdviceHost40.l.OnException(methodExecutionArgs);
			switch (methodExecutionArgs.FlowBehavior)
			{
			case FlowBehavior.Default:
			case FlowBehavior.RethrowException:
				throw;
			case FlowBehavior.Continue:
			case FlowBehavior.Return:
				methodExecutionArgs.Exception = null;
				break;
			case FlowBehavior.ThrowException:
				throw methodExecutionArgs.Exception;
			}
		}
		finally
		{
			AdviceHost40.l.OnExit(methodExecutionArgs);
		}
		// If the StreamWriter constructor throws and FlowBehavior is Continue or Return, the
		// exception is cleared and result is still null, so callers get null back.
		return result;
	}

	[DebuggerAspectGeneratedCode]
	static ExportBase()
	{
		// A static constructor runs once, before the first instance is created or any static
		// member is used.
		AdviceHost40.Run();
	}
}
