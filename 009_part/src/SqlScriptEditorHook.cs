/*
 * Listens for documents and, for each document whose control is a SqlScriptEditorControl, gets an
 * internal object through a reflected method. It subscribes to two events of that object found by
 * name. Those events fan out to the registered ReadyHandler and TextViewHandler callbacks, and
 * registration skips duplicates.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.Management.QueryExecution;

public class SqlScriptEditorHook
{
	private DteConnector package;

	private List<ReadyHandler> readyHandlers;

	private List<TextViewHandler> textViewHandlers;

	/// <summary>
	/// Looked up on SqlScriptEditorControl in the constructor and invoked without arguments for
	/// each hooked document.
	/// </summary>
	private MethodInfo editorMethod;

	public SqlScriptEditorHook(DteConnector package)
	{
		this.package = package;
		readyHandlers = new List<ReadyHandler>();
		textViewHandlers = new List<TextViewHandler>();
		editorMethod = typeof(SqlScriptEditorControl).GetMethod(StringTable.fe(1303), (BindingFlags)ConstantTable.fi(25));
		package.Buttons.c(null, new DocumentEventSink.DocumentHandler(this.HookDocument), null, null);
	}

	private bool HookDocument(Document document)
	{
		Control control = package.Buttons.p(document);
		SqlScriptEditorControl editorControl = control as SqlScriptEditorControl;
		// Documents whose control is not a script editor are left unhooked and reported with the
		// false result.
		if (editorControl == null)
		{
			return ConstantTable.fi(0) != 0;
		}
		object target = editorMethod.Invoke(control, null);
		EventInfo readyEvent = target.GetType().GetEvent(StringTable.fe(1342), (BindingFlags)ConstantTable.fi(14));
		if (readyEvent != null)
		{
			// CreateDelegate converts OnReady into the event's own handler type, which requires a
			// compatible signature; an event that is not found is skipped.
			Delegate readyDelegate = Delegate.CreateDelegate(readyEvent.EventHandlerType, this, new EventHandler(this.OnReady).Method);
			readyEvent.AddEventHandler(target, readyDelegate);
		}
		EventInfo textViewEvent = target.GetType().GetEvent(StringTable.fe(1479), (BindingFlags)ConstantTable.fi(14));
		if (textViewEvent != null)
		{
			Delegate textViewDelegate = Delegate.CreateDelegate(textViewEvent.EventHandlerType, this, new EventHandler(this.OnTextViewEvent).Method);
			textViewEvent.AddEventHandler(target, textViewDelegate);
		}
		return ConstantTable.fi(1) != 0;
	}

	private void OnReady(object sender, EventArgs e)
	{
		foreach (ReadyHandler handler in readyHandlers)
		{
			handler();
		}
	}

	private void OnTextViewEvent(object sender, EventArgs e)
	{
		// Reads a field of the sender by reflection to reach the span whose TextView is passed on;
		// it returns silently if the span or view is absent or of another type.
		ITextSpan textSpan = sender.GetType().GetField(StringTable.fe(1518), (BindingFlags)ConstantTable.fi(25)).GetValue(sender) as ITextSpan;
		if (textSpan == null)
		{
			return;
		}
		IVsTextView textView = textSpan.TextView as IVsTextView;
		if (textView == null)
		{
			return;
		}
		foreach (TextViewHandler handler in textViewHandlers)
		{
			handler(textView);
		}
	}

	public void AddReadyHandler(ReadyHandler a)
	{
		// Contains relies on delegate equality, so the same method on the same target is
		// registered only once.
		if ((!readyHandlers.Contains(a) ? 0 : 1) == 0)
		{
			readyHandlers.Add(a);
		}
	}

	public void AddTextViewHandler(TextViewHandler A_0)
	{
		if ((!textViewHandlers.Contains(A_0) ? 0 : 1) == 0)
		{
			textViewHandlers.Add(A_0);
		}
	}

	public delegate void ReadyHandler();

	public delegate void TextViewHandler(IVsTextView textView);
}
