/*
 * Wraps EnvDTE command events so callers can run handlers before and after a command executes,
 * using handlers that take their arguments by ref. Subscribe creates one subscriber per call and
 * keeps it in a list, so it stays referenced for as long as the bridge does. Each subscriber
 * attaches its own methods to the event source, but only for handlers that are not null. On each
 * event it forwards the arguments to the stored handler.
 */
using System;
using EnvDTE;
using System.Security.Permissions;

[System.Runtime.InteropServices.ComVisible(false)]
public class CommandEventBridge
{
    /// <summary>
    /// Entries are only ever added, never removed.
    /// </summary>
    private System.Collections.Generic.List<CommandEventSubscriber> CommandEventList;

    public CommandEventBridge()
    {
        CommandEventList = new System.Collections.Generic.List<CommandEventSubscriber>();
    }

    /// <summary>
    /// Calling this twice with the same source adds two subscribers, so the handlers then run twice
    /// per event.
    /// </summary>
    public void Subscribe(CommandEvents sourceCommandEvent, BeforeExecuteHandler beforeExecEventAction, AfterExecuteHandler afterExecuteEvent)
    {
        CommandEventSubscriber newcommandEvent = new CommandEventSubscriber(sourceCommandEvent, beforeExecEventAction, afterExecuteEvent);
        CommandEventList.Add(newcommandEvent);
    }

    class CommandEventSubscriber
    {
        CommandEvents _CommandEvents;
        BeforeExecuteHandler _BeforeExecuteEvent;
        AfterExecuteHandler _AfterExecuteEvent;

        public CommandEventSubscriber(CommandEvents sourceCommandEvent, BeforeExecuteHandler beforeExecEventAction, AfterExecuteHandler afterEvent)
        {
            _CommandEvents = sourceCommandEvent;
            _BeforeExecuteEvent = beforeExecEventAction;
            _AfterExecuteEvent = afterEvent;

            // A null handler adds no event hook at all.
            if (beforeExecEventAction != null)
                _CommandEvents.BeforeExecute += new _dispCommandEvents_BeforeExecuteEventHandler(BeforeExecute);

            if (afterEvent != null)
                _CommandEvents.AfterExecute += new _dispCommandEvents_AfterExecuteEventHandler(AfterExecute);
        }

        void BeforeExecute(string Guid, int ID, object CustomIn, object CustomOut, ref bool CancelDefault)
        {
            if (_BeforeExecuteEvent != null)
                _BeforeExecuteEvent(Guid, ID, ref CustomIn, ref CustomOut, ref CancelDefault);
        }

        void AfterExecute(string Guid, int ID, object CustomIn, object CustomOut)
        {
            if (_AfterExecuteEvent != null)
                _AfterExecuteEvent(Guid, ID, ref CustomIn, ref CustomOut);
        }
    }// END OF: class CommandEventSubscriber

    public delegate void BeforeExecuteHandler(string guid, int ID, ref object CustomIn, ref object CustomOut, ref bool cancelDefault);

    public delegate void AfterExecuteHandler(string guid, int ID, ref object CustomIn, ref object CustomOut);        // END OF : delegate AfterExecuteHandler
}
