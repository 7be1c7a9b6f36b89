/*
 * Collects command-event hookups. Each call to wireUpCommandEvents pairs an events object with a
 * before callback and an after callback in a CommandHandlerEntry, and the router's list keeps that
 * entry. The entry's BeforeExecute and AfterExecute forward to the stored callbacks and do nothing
 * when a callback is null.
 */
using System;
using System.Collections.Generic;
using EnvDTE;

[global::System.Runtime.InteropServices.ComVisible(false)]
public partial class CommandEventRouter {
    public delegate void CommandBeforeHandler(string Guid, int id, ref object customIn, ref object customOut, ref bool cancelDefault);
    public delegate void CommandAfterHandler(string Guid, int id, ref object customIn, ref object customOut);

    /// <summary>
    /// Holding every entry here keeps it reachable for as long as the router lives; entries are
    /// only ever added, so wiring the same events twice stores two entries.
    /// </summary>
    private List<CommandHandlerEntry> m_MyAppCommandEventsWrappers;

    public CommandEventRouter() {
        m_MyAppCommandEventsWrappers = new List<CommandHandlerEntry>();
    }

    //Wrap the application Event
    /// <summary>
    /// Wire up the Command Events to be handeled.
    /// </summary>
    public void wireUpCommandEvents(
          CommandEvents windowEvents,
          CommandEventRouter.CommandBeforeHandler onBeforeMyCommand,
          CommandEventRouter.CommandAfterHandler onAfterMyCommand
      ) {

        CommandHandlerEntry appDocumentEvents = new CommandHandlerEntry(
                                                     windowEvents,
                                                     onBeforeMyCommand,
                                                     onAfterMyCommand);
        m_MyAppCommandEventsWrappers.Add(appDocumentEvents);
    }

    private partial class CommandHandlerEntry {
        CommandEvents m_CommandEvents;
        private CommandBeforeHandler _eventHandler;
        private CommandAfterHandler _afterEventHandler;

        /// <summary>
        /// CancelDefault goes by reference straight to the handler, so a handler that sets it is
        /// seen by the caller; CustomIn and CustomOut are this method's own copies, so a handler
        /// that reassigns them changes nothing outside.
        /// </summary>
        private void BeforeExecute(string Guid, int ID, object CustomIn, object CustomOut, ref bool CancelDefault) {
            if (_eventHandler != null)
                _eventHandler(Guid, ID, ref CustomIn, ref CustomOut, ref CancelDefault);
        }
        private void AfterExecute(string Guid, int ID, object CustomIn, object CustomOut) {
            if (_afterEventHandler != null)
                _afterEventHandler(Guid, ID, ref CustomIn, ref CustomOut);
        }
    }
}
