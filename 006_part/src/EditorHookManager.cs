/*
 * Watches SQL script editor windows and passes two of their query events on to registered
 * callbacks. The constructor passes MonitormorDocument, wrapped in an EditorEvents.EventAdapter,
 * to _parent.z.c. For each document that reaches it and resolves to a SqlScriptEditorControl,
 * MonitormorDocument fetches the control's text view object through a non-public method. It then
 * uses reflection to attach S to that object's QueryExecution event and E to its QueryFinished
 * event. S calls every CloseHandler, and E calls every TextViewHandler with the IVsTextView of the
 * finished query; callers register both kinds through the two Add methods, and the lists only ever
 * grow.
 */
using EnvDTE;
using IVsTextView = Microsoft.VisualStudio.TextManager.Interop.IVsTextView;
using Microsoft.SqlServer.Management.QueryExecution;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using System;
using System.Collections.Generic;
using System.Reflection;

public class EditorHookManager
{
    public delegate void CloseHandler();

    public delegate void TextViewHandler(IVsTextView textView);

    private ExplorerContext _parent;
    private List<CloseHandler> EditorCloseMonitormorList;
    private List<TextViewHandler> EditorMonitormorList;
    /// <summary>
    /// Resolved once per instance; the target method is non-public and its name comes from
    /// StringLookup, so each editor control is queried through Invoke.
    /// </summary>
    private MethodInfo fullTextView = typeof(SqlScriptEditorControl).GetMethod(StringLookup.fd(43254), BindingFlags.NonPublic | BindingFlags.Instance);


    public EditorHookManager(ExplorerContext parent)
    {
        _parent = parent;
        EditorMonitormorList = new List<TextViewHandler>();
        EditorCloseMonitormorList = new List<CloseHandler>();
        _parent.z.c(null, new EditorEvents.EventAdapter(MonitormorDocument), null, null);
    }

    private bool MonitormorDocument(Document dteDocument)
    {
        var document = _parent.z.p(dteDocument);
        var sqlScript = document as SqlScriptEditorControl;
        if (sqlScript == null) return false;

        var textView = fullTextView.Invoke(sqlScript, null);

        var queryExecutionService = textView.GetType().GetEvent("QueryExecution", BindingFlags.Public | BindingFlags.Instance);
        if (queryExecutionService != null)
        {
            // The event's delegate type is not known at compile time, so S's method is rebound to
            // that type with this as target, which requires the event to accept (object,
            // EventArgs).
            Delegate dStart = Delegate.CreateDelegate(queryExecutionService.EventHandlerType, this, new EventHandler(this.S).Method);
            queryExecutionService.AddEventHandler(textView, dStart);
        }

        var queryFinished = textView.GetType().GetEvent("QueryFinished", BindingFlags.Public | BindingFlags.Instance);
        // A missing QueryFinished event still counts as a handled SQL document, so true is
        // returned either way once the type check has passed.
        if (queryFinished == null) return true;
        Delegate dEnd = Delegate.CreateDelegate(queryFinished.EventHandlerType, this, new EventHandler(this.E).Method);
        queryFinished.AddEventHandler(textView, dEnd);

        return true;
    }

    private void S(object sender, EventArgs e)
    {
        foreach (CloseHandler handler in EditorCloseMonitormorList)
        {
            handler();
        }
    }

    private void E(object sender, EventArgs e)
    {
        // The span is read from a non-public field of the sender; a null span, or a view that is
        // not an IVsTextView, ends the call without notifying any handler.
        ITextSpan textSpan = sender.GetType().GetField(StringLookup.fd(43049), BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sender) as ITextSpan;
        if (textSpan == null) return;
        var affectedView = textSpan.TextView as IVsTextView;
        if (affectedView == null) return;
        foreach (TextViewHandler eventHandler in EditorMonitormorList)
        {
            eventHandler(affectedView);
        }
    }

    public void AddCloseHandler(CloseHandler editorEventHandler)
    {
        // Contains compares delegates by target and method, so registering the same method on the
        // same object twice has no effect.
        if (!EditorCloseMonitormorList.Contains(editorEventHandler))
        {
            EditorCloseMonitormorList.Add(editorEventHandler);
        }
    }

    public void AddTextViewHandler(TextViewHandler editorEventHandler)
    {
        if (!EditorMonitormorList.Contains(editorEventHandler))
        {
            EditorMonitormorList.Add(editorEventHandler);
        }
    }
}
