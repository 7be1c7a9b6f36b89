/*
 * Relays Visual Studio command events from EnvDTE CommandEvents objects to caller-supplied
 * handlers whose custom arguments are ref parameters. Each Subscribe call builds a Subscription
 * that hooks BeforeExecute, AfterExecute or both, depending on which handlers are non-null.
 */
using System.Collections.Generic;

[System.Runtime.InteropServices.ComVisible(false)]
public class CommandEventRelay
{
    public delegate void BeforeCommandHandler(string guid, int id, ref object customIn, ref object customOut, ref bool cancelDefault);

    public delegate void AfterCommandHandler(string guid, int id, ref object customIn, ref object customOut);

    private class Subscription
    {
        private EnvDTE.CommandEvents commandEvents;

        private BeforeCommandHandler beforeHandler;

        private AfterCommandHandler afterHandler;

        public Subscription(EnvDTE.CommandEvents events, BeforeCommandHandler before, AfterCommandHandler after)
        {
            commandEvents = events;
            beforeHandler = before;
            afterHandler = after;
            // A null handler leaves its matching event unhooked, so a subscription may listen to
            // one event, both or neither.
            if (before != null)
            {
                ((EnvDTE._dispCommandEvents_Event)commandEvents).BeforeExecute += new EnvDTE._dispCommandEvents_BeforeExecuteEventHandler(this.OnBeforeExecute);
            }

            if (after != null)
            {
                ((EnvDTE._dispCommandEvents_Event)commandEvents).AfterExecute += new EnvDTE._dispCommandEvents_AfterExecuteEventHandler(this.OnAfterExecute);
            }
        }

        private void OnBeforeExecute(string guid, int id, object customIn, object customOut, ref bool cancelDefault)
        {
            if (beforeHandler != null)
            {
                // Reassignments the handler makes to customIn or customOut change only this
                // method's parameters, while cancelDefault is passed by reference back to the
                // event source.
                beforeHandler.Invoke(guid, id, ref customIn, ref customOut, ref cancelDefault);
            }
        }

        private void OnAfterExecute(string guid, int id, object customIn, object customOut)
        {
            if (afterHandler != null)
            {
                afterHandler.Invoke(guid, id, ref customIn, ref customOut);
            }
        }
    }

    /// <summary>
    /// Holds every Subscription, and through it each hooked events object, for as long as this
    /// relay lives.
    /// </summary>
    private List<Subscription> subscriptions;

    public CommandEventRelay()
    {
        subscriptions = new List<Subscription>();
    }

    public void Subscribe(EnvDTE.CommandEvents events, BeforeCommandHandler before, AfterCommandHandler after)
    {
        var subscription = new Subscription(events, before, after);
        subscriptions.Add(subscription);
    }
}
