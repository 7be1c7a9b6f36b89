/*
 * Hooks SQL script editor documents and forwards two events from each editor's query execution
 * control to registered handler lists. For each document passed to HookDocument, the editor's
 * control is taken and its query execution UI control is fetched through a non-public method. The
 * code subscribes to that control's AddSpanEvent and ShowResultsControlEvent when they exist. A
 * span event resolves the span's IVsTextView and hands it to every text-view handler; a results
 * event calls every created handler. Handlers are added through the two Add methods, where
 * duplicates are ignored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Microsoft.SqlServer.Management.QueryExecution;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.Win32;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.TextManager.Interop;


public class ScriptEditorHooks
{
    public delegate void EditorCreatedHandler();
    public delegate void TextViewReadyHandler(IVsTextView textView);
    /* Vars */
    private AddInHost host;
    private List<EditorCreatedHandler> createdHandlers;
    private List<TextViewReadyHandler> textViewHandlers;
    private MethodInfo getQueryExecutionUIControlMethod;
    /* End Vars */

    public ScriptEditorHooks(AddInHost addInHost)
    {
        host = addInHost;
        host.y.c(null, new DocumentEventHandler.DocumentEventCallback(HookDocument), null, null);
        textViewHandlers = new List<TextViewReadyHandler>();
        getQueryExecutionUIControlMethod = typeof(SqlScriptEditorControl).GetMethod("GetQueryExecutionUIControl",
            BindingFlags.NonPublic | BindingFlags.Instance);
        createdHandlers = new List<EditorCreatedHandler>();
    }

    /// <summary>
    /// Returns false for documents whose control is not a SqlScriptEditorControl. Otherwise it
    /// returns true, even when neither event exists on the query execution control.
    /// </summary>
    private bool HookDocument(EnvDTE.Document document)
    {
        /* Get the control for the editor. */
        var ctrl = host.y.p(document);
        var sqlScriptEditorControl = ctrl as SqlScriptEditorControl;
        if (sqlScriptEditorControl == null)
        {
            return false;
        }
        var queryExecutionUIControl = getQueryExecutionUIControlMethod.Invoke(ctrl, null);
        var spanEvent = queryExecutionUIControl.GetType().GetEvent("AddSpanEvent",
            BindingFlags.Public | BindingFlags.Instance);
        if (spanEvent != null)
        {
            // The delegate is created with the event's own handler type, bound to this and reusing
            // OnSpanAdded's method. This lets a non-EventHandler event type be subscribed when its
            // signature is compatible with (object, EventArgs).
            var eventDelegate = Delegate.CreateDelegate(spanEvent.EventHandlerType, this,
                new EventHandler(OnSpanAdded).Method);
            spanEvent.AddEventHandler(queryExecutionUIControl, eventDelegate);
        }

        var showEvent = queryExecutionUIControl.GetType().GetEvent("ShowResultsControlEvent",
            BindingFlags.Public | BindingFlags.Instance);
        if (showEvent != null)
        {
            var delegateListener = Delegate.CreateDelegate(showEvent.EventHandlerType, this,
                new EventHandler(OnResultsShown).Method);
            showEvent.AddEventHandler(queryExecutionUIControl, delegateListener);
        }
        return true;
    }

    private void OnResultsShown(object sender, EventArgs eventArgs)
    {
        // Handlers run in registration order, and an exception in one stops the rest.
        foreach (var del in createdHandlers)
        {
            del();
        }
    }

    private void OnSpanAdded(object sender, EventArgs eventArgs)
    {
        // A non-public field of the sender is read through reflection and expected to hold the
        // ITextSpan; anything else makes the handler return without notifying.
        var span = sender.GetType().GetField("", BindingFlags.NonPublic | BindingFlags.Instance)
            .GetValue(sender) as ITextSpan;
        if (span == null)
        {
            return;
        }
        var textView = span.TextView as IVsTextView;
        if (textView == null)
        {
            return;
        }
        foreach (var del in textViewHandlers)
        {
            del(textView);
        }
    }

    public void AddCreatedHandler(EditorCreatedHandler handler)
    {
        // Contains relies on delegate equality, so the same method on the same target is
        // registered once.
        if (!createdHandlers.Contains(handler))
            createdHandlers.Add(handler);
    }

    public void AddTextViewHandler(TextViewReadyHandler handler)
    {
        if (!textViewHandlers.Contains(handler))
            textViewHandlers.Add(handler);
    }
}
