/*
 * Attaches to the query executor of every SQL script editor document and forwards two of its
 * events to registered handler lists. A document callback obtains the editor control, calls its
 * non-public GetQueryExecutor, and binds SqlExecutionComplete and QueryExecTextActivated by
 * reflection. Completion runs every closing handler; text activation passes the span's IVsTextView
 * to every text-view handler.
 */
using System;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.Management.QueryExecution;
using EnvDTE;
using Microsoft.VisualStudio.TextManager.Interop;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Forms;

public class SqlScriptEditorHooks
{
    private VsAddIn2 _package;

    public delegate void EditorClosingHandler();
    public delegate void TextViewHandler(IVsTextView view);
    private List<EditorClosingHandler> _eventHandlers;
    private List<TextViewHandler> _eventHandlersForQueryExec;
    MethodInfo _queryExecMethod;

    public SqlScriptEditorHooks(VsAddIn2 package)
    {
        _package = package;

        _eventHandlers = new List<EditorClosingHandler>();
        _eventHandlersForQueryExec = new List<TextViewHandler>();

        // Looked up once here and reused for each document handled by IsQueryExecSetup.
        _queryExecMethod = typeof(SqlScriptEditorControl).GetMethod("GetQueryExecutor", BindingFlags.NonPublic | BindingFlags.Instance);

        _package.Settings.c(null, new DocumentEventSink.DocumentEventCallback(IsQueryExecSetup), null, null);
    } 

    private bool IsQueryExecSetup(Document document)
    {
        Control control = _package.Settings.p(document);

        // Returning false tells the callback that documents other than SQL script editors were not
        // set up.
        if (!(control is SqlScriptEditorControl)) return false;

        var controlObj = _queryExecMethod.Invoke(control, null);

        var eventInfo = controlObj.GetType().GetEvent("SqlExecutionComplete", BindingFlags.Instance | BindingFlags.Public);
        if (eventInfo != null)
        {
            // CreateDelegate converts this (object, EventArgs) method to the event's own delegate
            // type; an event that is absent is skipped.
            var dele = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, new EventHandler(QueryExecutorEventHandler).Method);
            eventInfo.AddEventHandler(controlObj, dele);
        }

        var eventInfo2 = controlObj.GetType().GetEvent("QueryExecTextActivated", BindingFlags.Instance | BindingFlags.Public);
        if (eventInfo2 != null)
        {
            var dele = Delegate.CreateDelegate(eventInfo2.EventHandlerType, this, new EventHandler(HandleQueryExecutorEvent).Method);
            eventInfo2.AddEventHandler(controlObj, dele);
        }

        return true;
    }

    private void QueryExecutorEventHandler(object sender, EventArgs e)
    {
        foreach (var eventHandler in _eventHandlers)
        {
            eventHandler();
        }
    }

    private void HandleQueryExecutorEvent(object sender, EventArgs e)
    {
        // The span is read from the sender's non-public m_span field; a missing span or text view
        // ends the call with no handler run.
        if (!(sender.GetType().GetField("m_span", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sender) is ITextSpan textSpan)) { return; }

        if (!(textSpan.TextView is IVsTextView activeTextView)) { return; }

        foreach (var queryExecutorEventHandler in _eventHandlersForQueryExec)
        {
            queryExecutorEventHandler(activeTextView);
        }
    }

    /// <summary>
    /// Adding the same delegate twice has no effect, so each handler runs at most once per
    /// completed execution.
    /// </summary>
    public void AddClosingHandler(EditorClosingHandler handler)
    {
        if (!_eventHandlers.Contains(handler))
        {
            _eventHandlers.Add(handler);
        }
    }

    public void AddTextViewHandler(TextViewHandler handler)
    {
        if (!_eventHandlersForQueryExec.Contains(handler))
        {
            _eventHandlersForQueryExec.Add(handler);
        }
    }
}
