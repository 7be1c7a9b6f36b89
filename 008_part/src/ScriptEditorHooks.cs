/*
 * Hooks SQL script editor documents and fans their events out to registered callbacks. The
 * constructor hands HookDocument to the options page as a document event delegate. For each
 * SqlScriptEditorControl, HookDocument calls a reflected method on the control to get an inner
 * object. It then attaches to two of that object's events by name. One event reaches every
 * EditorLoadedHandler, and the other hands the event's IVsTextView to every TextViewHandler.
 */
using Microsoft.VisualStudio.TextManager.Interop;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

public class ScriptEditorHooks {
	private AddInConnector connector;
	private System.Collections.Generic.List<ScriptEditorHooks.EditorLoadedHandler> loadedHandlers;
	private System.Collections.Generic.List<ScriptEditorHooks.TextViewHandler> textViewHandlers;
	private System.Reflection.MethodInfo editorMethod;
	public delegate void EditorLoadedHandler();
	public delegate void TextViewHandler(Microsoft.VisualStudio.TextManager.Interop.IVsTextView textView);
	public ScriptEditorHooks(AddInConnector connector) {
		this.connector = connector;
		loadedHandlers = new System.Collections.Generic.List<ScriptEditorHooks.EditorLoadedHandler>();
		textViewHandlers = new System.Collections.Generic.List<ScriptEditorHooks.TextViewHandler>();
		// Looked up once here and reused for every document hooked.
		editorMethod = typeof(Microsoft.SqlServer.Management.UI.VSIntegration.Editors.SqlScriptEditorControl).GetMethod(StringVault.LookupString(7290), (System.Reflection.BindingFlags)IntDecoder.fi(25));
		this.connector.OptionsPage2.c(null, new DocumentEventSubscriber.DocumentEventDelegate(this.HookDocument), null, null);
	}

	/// <summary>
	/// Returns false for documents whose control is not a script editor, and true once the editor
	/// is hooked, even if neither event is found.
	/// </summary>
	private bool HookDocument(EnvDTE.Document document) {
		System.Windows.Forms.Control control = connector.OptionsPage2.p(document);
		if (!(control is Microsoft.SqlServer.Management.UI.VSIntegration.Editors.SqlScriptEditorControl)) {
			return false;
		}
		object target = editorMethod.Invoke((object)control, (object[])null);
		System.Reflection.EventInfo loadedEvent = target.GetType().GetEvent(StringVault.LookupString(7315), (System.Reflection.BindingFlags)IntDecoder.fi(14));
		if (loadedEvent != (System.Reflection.EventInfo)null) {
			// CreateDelegate rebinds this EventHandler-shaped method to the event's own delegate
			// type, which works when that type takes an object and an EventArgs-compatible
			// argument.
			System.Delegate loadedDelegate = System.Delegate.CreateDelegate(loadedEvent.EventHandlerType, (object)this, new System.EventHandler(this.OnEditorLoaded).Method);
			loadedEvent.AddEventHandler(target, loadedDelegate);
		}

		System.Reflection.EventInfo textViewEvent = target.GetType().GetEvent(StringVault.LookupString(7306), (System.Reflection.BindingFlags)IntDecoder.fi(14));
		if (textViewEvent != (System.Reflection.EventInfo)null) {
			System.Delegate textViewDelegate = System.Delegate.CreateDelegate(textViewEvent.EventHandlerType, (object)this, new System.EventHandler(this.OnTextViewEvent).Method);
			textViewEvent.AddEventHandler(target, textViewDelegate);
		}

		return true;
	}

	/// <summary>
	/// The handler list must not be changed from inside a callback, since List enumeration throws
	/// when modified.
	/// </summary>
	private void OnEditorLoaded(object sender, System.EventArgs e) {
		using (System.Collections.Generic.List<ScriptEditorHooks.EditorLoadedHandler>.Enumerator enumerator = loadedHandlers.GetEnumerator()) {
			while (enumerator.MoveNext()) {
				ScriptEditorHooks.EditorLoadedHandler handler = enumerator.Current;
				handler.Invoke();
			}
		}
	}

	private void OnTextViewEvent(object sender, System.EventArgs e) {
		// The span is read from a field on the sender found by name. Without a span or an
		// IVsTextView, no handler is called.
		Microsoft.SqlServer.Management.QueryExecution.ITextSpan span = sender.GetType().GetField(StringVault.LookupString(7331), (System.Reflection.BindingFlags)IntDecoder.fi(25)).GetValue(sender) as Microsoft.SqlServer.Management.QueryExecution.ITextSpan;
		if (span == null) {
			return;
		}
		IVsTextView textView = span.TextView as IVsTextView;
		if (textView == null) {
			return;
		}
		using (System.Collections.Generic.List<ScriptEditorHooks.TextViewHandler>.Enumerator enumerator = textViewHandlers.GetEnumerator()) {
			while (enumerator.MoveNext()) {
				ScriptEditorHooks.TextViewHandler handler = enumerator.Current;
				handler.Invoke(textView);
			}
		}
	}

	/// <summary>
	/// Duplicates are skipped by delegate equality, so a target and method pair is added only once.
	/// </summary>
	public void AddLoadedHandler(ScriptEditorHooks.EditorLoadedHandler handler) {
		if (!loadedHandlers.Contains(handler)) {
			loadedHandlers.Add(handler);
		}
	}

	public void AddTextViewHandler(ScriptEditorHooks.TextViewHandler handler) {
		if (!textViewHandlers.Contains(handler)) {
			textViewHandlers.Add(handler);
		}
	}
}
