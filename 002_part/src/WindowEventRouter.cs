/*
 * Collects window-event hookups. wireUpWindowEvents stores a window events object with two window
 * predicates and a selection-changed handler in a WindowHandlerEntry, which a list owned by the
 * router keeps. The entry's forwarding methods call their callback only when it is non-null, so
 * any callback may be passed as null.
 */
using System.Collections.Generic;
using EnvDTE;

[global::System.Runtime.InteropServices.ComVisible(false)]
public partial class WindowEventRouter {
    public delegate bool WindowPredicate(Window window);
    public delegate void WindowSelectionChangedHandler(Window gotFocus, Window lostFocus);

    /// <summary>
    /// Entries are only ever added, which keeps each one reachable while the router lives; wiring
    /// the same events again adds a second entry.
    /// </summary>
    private List<WindowHandlerEntry> m_MyAppWindowEvents;
    public WindowEventRouter() {
        m_MyAppWindowEvents = new List<WindowHandlerEntry>();
    }

    //Wrap the application Event
    /// <summary>
    /// Wire up the Window Events to be handeled.
    /// </summary>
    public void wireUpWindowEvents(

          EnvDTE.WindowEvents windowEvents,
          WindowPredicate cbOnQueryWindowclosed,
          WindowPredicate cbOnQueryWindowactivatewd,
          WindowSelectionChangedHandler cbOnWindowactivatewd
      ) {

        WindowHandlerEntry appWindowq = new WindowHandlerEntry(
                                           windowEvents,
                                           cbOnQueryWindowclosed,
                                           cbOnQueryWindowactivatewd,
                                           cbOnWindowactivatewd);

        m_MyAppWindowEvents.Add(appWindowq);
    }

    private partial class WindowHandlerEntry {
        WindowEvents _my_window_events;
        private WindowPredicate _cb_onQueryactivatewWindow;
        private WindowPredicate _cb_onQueryWindowclosed;
        private WindowSelectionChangedHandler _cb_onWindowactivatewd;

        /// <summary>
        /// Passes the got-focus and lost-focus windows through in that order;
        /// ScriptWindowManager.setUpMenuItems treats the first as the window that gained focus.
        /// </summary>
        private void onQueryWindowActivated(Window gotFocus, Window lostFocus) {
            if (_cb_onWindowactivatewd != null)
                _cb_onWindowactivatewd(gotFocus, lostFocus);
        }

        private void onCloseWindow(Window Window) {
            if (_cb_onQueryactivatewWindow != null)
                _cb_onQueryactivatewWindow(Window);
        }
        /// <summary>
        /// The predicate's bool result is ignored, so it cannot affect the close.
        /// </summary>
        private void onQueryWindowclosed(Window Window) {
            if (_cb_onQueryWindowclosed != null)
                _cb_onQueryWindowclosed(Window);
        }
    }
}
