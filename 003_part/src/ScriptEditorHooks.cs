/*
 * Forwards events from SQL script editors to registered callbacks. The constructor resolves
 * SqlScriptEditorControl's non-public TextViewHost getter and passes HookEditor to
 * host.SqlEditor.c. HookEditor attaches to the FocusChanged and ShowTSqlError events of the
 * editor's text-view host. Focus changes run every open handler. T-SQL error display pulls the
 * IVsTextView out of the sender's private errorSpan and runs every text view handler with it.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using EnvDTE;
using Microsoft.SqlServer.Management.QueryExecution;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.VisualStudio.TextManager.Interop;

public class ScriptEditorHooks
{
    private AddInHost host;
    private List<ScriptEditorHooks.OpenHandler> openHandlers;

    private List<ScriptEditorHooks.TextViewHandler> textViewHandlers;
    public delegate void OpenHandler();
    public delegate void TextViewHandler(IVsTextView textView);
    private MethodInfo textViewHostGetter;

    public ScriptEditorHooks(AddInHost host)
    {
        this.host = host;
        this.textViewHostGetter = typeof(SqlScriptEditorControl).GetMethod("get_TextViewHost", BindingFlags.Instance | BindingFlags.NonPublic);
        this.textViewHandlers = new List<ScriptEditorHooks.TextViewHandler>();
        this.openHandlers = new List<ScriptEditorHooks.OpenHandler>();
        this.host.SqlEditor.c(null, new ca.ju(this.HookEditor), null, null);
    }

    /// <summary>
    /// Returns false for controls that are not SqlScriptEditorControl. Otherwise returns true, even
    /// if neither event was found.
    /// </summary>
    private bool HookEditor(Document document)
    {
        Control control = this.host.SqlEditor.p(document);
        SqlScriptEditorControl editor = control as SqlScriptEditorControl;
        if (editor == null)
        {
            return false;
        }
        object textViewHost = this.textViewHostGetter.Invoke(control, null);
        // Events are looked up by name on the host's runtime type. Delegate.CreateDelegate rebinds
        // this (object, EventArgs) method to whatever handler type the event declares.
        EventInfo focusEvent = textViewHost.GetType().GetEvent("FocusChanged", BindingFlags.Instance | BindingFlags.Public);
        if (focusEvent != null)
        {
            MethodInfo focusMethod = new EventHandler(this.OnFocusChanged).Method;
            Delegate focusDelegate = Delegate.CreateDelegate(focusEvent.EventHandlerType, this, focusMethod);
            focusEvent.AddEventHandler(textViewHost, focusDelegate);
        }
        EventInfo errorEvent = textViewHost.GetType().GetEvent("ShowTSqlError", BindingFlags.Instance | BindingFlags.Public);
        if (errorEvent != null)
        {
            MethodInfo errorMethod = new EventHandler(this.OnShowTSqlError).Method;
            Delegate errorDelegate = Delegate.CreateDelegate(errorEvent.EventHandlerType, this, errorMethod);
            errorEvent.AddEventHandler(textViewHost, errorDelegate);
        }
        return true;
    }

    private void OnFocusChanged(object sender, EventArgs e)
    {
        foreach (ScriptEditorHooks.OpenHandler handler in this.openHandlers)
        {
            handler();
        }
    }

    private void OnShowTSqlError(object sender, EventArgs e)
    {
        // Reads the sender's private errorSpan field. The handlers run only when that value is an
        // ITextSpan whose TextView is an IVsTextView.
        object errorSpan = sender.GetType().GetField("errorSpan", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(sender);
        ITextSpan textSpan = errorSpan as ITextSpan;
        if (textSpan == null)
        {
            return;
        }
        IVsTextView textView = textSpan.TextView as IVsTextView;
        if (textView == null)
        {
            return;
        }
        foreach (ScriptEditorHooks.TextViewHandler handler in this.textViewHandlers)
        {
            handler(textView);
        }
    }

    public void AddOpenHandler(ScriptEditorHooks.OpenHandler handler)
    {
        // Delegate equality compares target and method, so registering the same method of the same
        // object again is ignored.
        if (!this.openHandlers.Contains(handler))
        {
            this.openHandlers.Add(handler);
        }
    }

    public void AddTextViewHandler(ScriptEditorHooks.TextViewHandler handler)
    {
        if (!this.textViewHandlers.Contains(handler))
        {
            this.textViewHandlers.Add(handler);
        }
    }
}
