/*
 * Attaches to each SQL script editor window as it opens and passes its script-execution events on
 * to registered callbacks. The constructor registers Hook with the host's window-opened
 * notification. Hook keeps only frames whose control is a SqlScriptEditorControl, gets the
 * control's execution handler through reflection, and subscribes to its ExecutionBegin and
 * ExecutionInformation events. ExecutionBegin calls every ActionHandler added through AddAction.
 * ExecutionInformation finds the window frame of the executed batch's text view and passes it to
 * every FrameHandler added through AddFrameHandler. Each event walks the callback lists as they
 * are at that moment, so a callback added later only sees later runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio.Text;
using Microsoft.VisualStudio.Text.Editor;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.VisualStudio.Text.Operations;
using Microsoft.SqlServer.Management.QueryExecution;

/// <summary>
/// Handles attaching to editing window events
/// </summary>
public class EditorEventHooks
{

    #region Constructors ////////////////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Initializes a new instance of the <see cref="EditorEventHooks"/> class.
    /// </summary>
    /// <param name="Vsh">The VSH.</param>
    public EditorEventHooks(PackageHost Vsh)
    {
        _vsh = Vsh;

        // The host must be stored first, because Hook reads _vsh.PkgService each time a window
        // opens.
        _vsh.Editors.AddWindowOpenedHandler(
            new ShellEventHub.DelegateRegistration(this.Hook));
    }

    #endregion Constructors /////////////////////////////////////////////////////////////////////////////////////////////////



    /// <summary>
    /// Hooks the specified editor.
    /// </summary>
    /// <param name="frame">The frame.</param>
    /// <returns></returns>
    private bool Hook(Microsoft.VisualStudio.Shell.Interop.IVsWindowFrame frame)
    {


        // Get underlying control
        System.Windows.Forms.Control _control =
            _vsh.PkgService.GetControl(frame);


        // Filter out
        SqlScriptEditorControl _sqlCtrl =
            _control as SqlScriptEditorControl;


        // Windows holding any other kind of control are left unhooked and reported with false.
        if (_sqlCtrl == null)
            return false;


        /*
         * Found new SQLServer Editor: let's attach to it
         */

        object _scriptExecutionHandler =
            _executionHandlerMethodInfo.Invoke(_control, null);

        // hook on ExecutionBeginEvent
        EventInfo _execBeginEvent =
            _scriptExecutionHandler.GetType().GetEvent(
                "ExecutionBegin",
                BindingFlags.Public | BindingFlags.Instance);


        // GetEvent returns null when the handler type has no public instance event of this name,
        // so that hook is skipped instead of failing.
        if (_execBeginEvent != null)
        {
            // A delegate of the event's own handler type is built over script_ExecutionBegin,
            // whose (object, EventArgs) shape lets it attach without naming that event type at
            // compile time.
            Delegate _execBeginDelegate =
                Delegate.CreateDelegate(
                    _execBeginEvent.EventHandlerType,
                    this,
                    new EventHandler(this.script_ExecutionBegin).Method);


            _execBeginEvent.AddEventHandler(
                _scriptExecutionHandler, _execBeginDelegate);
        }

        // hook on exectime results
        EventInfo _execInfo =
            _scriptExecutionHandler.GetType().GetEvent(
                "ExecutionInformation",
                BindingFlags.Public | BindingFlags.Instance);

        // Same pattern as ExecutionBegin, applied to the ExecutionInformation event.
        if (_execInfo != null)
        {
            Delegate _execInfoDelegate =
                Delegate.CreateDelegate(
                    _execInfo.EventHandlerType,
                    this,
                    new EventHandler(this.script_ExecutionInformation).Method);

            _execInfo.AddEventHandler(
                _scriptExecutionHandler, _execInfoDelegate);
        }

        // True is returned once a SQL editor is found, even if neither event existed on its
        // handler.
        return true;

    }

    /// <summary>
    /// Scripts the execution begin.
    /// </summary>
    private void script_ExecutionBegin(object sender, EventArgs e)
    {
        // Callbacks run in the order they were added, and an exception from one stops the ones
        // after it.
        foreach (ActionHandler ebd in _ExecutionBegin)
        {
            ebd();
        }
    }

    /// <summary>
    /// Script_s the execution information.
    /// </summary>
    private void script_ExecutionInformation(object sender, EventArgs e)
    {
        // The sender's non-public BatchSpan field holds the span of the batch that ran; the as
        // cast yields null if its value is not an ITextSpan.
        ITextSpan _textSpan =
            sender.GetType().GetField(
                "BatchSpan",
                BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sender) as ITextSpan;

        if (_textSpan == null)
            return;

        IVsTextView _tv =
            _textSpan.TextView as IVsTextView;

        if (_tv == null)
            return;

        // The native text view is mapped back to its window frame, so handlers receive the same
        // kind of frame that Hook was given.
        IVsWindowFrame _frame =
            _vsh.PkgService.GetWindowFrame(_tv);

        foreach (FrameHandler _del in _ExecutionInformation)
        {

            _del(_frame);

        }


    }




    #region Methods /////////////////////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// Reads the parse SQLCMD flag of the editor
    /// </summary>
    /// <param name="ssec"></param>
    /// <returns></returns>
    public bool ReadEditorFlag(
        SqlScriptEditorControl ssec)
    {
        if (ssec == null) return false;

        // If the field lookup found nothing on ScriptAndResultsEditorControl, the flag cannot be
        // read and is reported as off.
        if (_getParseSqlCmdFieldInfo == null)
            return false;

        try
        {

            // The field holds a toggle button, and its Checked property is read through reflection
            // and converted to bool.
            object _button = _getParseSqlCmdFieldInfo.GetValue(ssec);
            return Convert.ToBoolean(_button.GetType().GetProperty("Checked").GetValue(_button, null));

        }
        catch
        {
            // Any failure along the reflection path is treated as the flag being off.
            return false;
        }

    }

    /// <summary>
    /// Adds the execution begin event hook.
    /// </summary>
    public void AddAction(ActionHandler execBeginDelegate)
    {
        // Contains compares delegates by target and method, so adding the same callback twice has
        // no effect.
        if (!(_ExecutionBegin.Contains(execBeginDelegate))) { _ExecutionBegin.Add(execBeginDelegate); }
    }

    /// <summary>
    /// Adds the exec information event hook.
    /// </summary>
    public void AddFrameHandler(FrameHandler execInformationDelegate)
    {
        // As with AddAction, a duplicate delegate is ignored and each handler runs once per event.
        if (!(_ExecutionInformation.Contains(execInformationDelegate)))
        {
            _ExecutionInformation.Add(execInformationDelegate);
        }
    }

    #endregion Methods //////////////////////////////////////////////////////////////////////////////////////////////////////



    #region Fields //////////////////////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// The vs h
    /// </summary>
    private PackageHost _vsh;

    /// <summary>
    /// The method that returns the script execution handler
    /// </summary>
    MethodInfo _executionHandlerMethodInfo =
        typeof(SqlScriptEditorControl).GetMethod(
            "b",
            BindingFlags.NonPublic | BindingFlags.Instance);

    /// <summary>
    /// The info
    /// </summary>
    FieldInfo _getParseSqlCmdFieldInfo =
        typeof(ScriptAndResultsEditorControl).GetField("parseSqlCmdToggleButton", BindingFlags.Instance | BindingFlags.NonPublic);

    public delegate void ActionHandler();

    public delegate void FrameHandler(IVsWindowFrame frame);

    /// <summary>
    /// The _execute begin
    /// </summary>
    private List<ActionHandler> _ExecutionBegin =
        new List<ActionHandler>();

    /// <summary>
    /// The _execution information
    /// </summary>
    private List<FrameHandler> _ExecutionInformation =
        new List<FrameHandler>();
    #endregion Fields ///////////////////////////////////////////////////////////////////////////////////////////////////////
}
