using System.Collections.Generic;
using EnvDTE;

/// <summary>
/// Forwards the host's window events to the given delegates. Each events object is kept, because
/// the host stops raising its events once it is collected.
/// </summary>
public class WindowEventHandler
{
    public delegate bool WindowEventAction(Window window);

    public delegate void WindowEventCallback(Window gotFocus, Window lostFocus);

    private List<WindowEvents> advised = new List<WindowEvents>();

    /// <summary>
    /// A null delegate leaves its event unhooked.
    /// </summary>
    public void Advise(WindowEvents windowEvents, WindowEventAction created, WindowEventAction closing, WindowEventCallback activated)
    {
        if (created != null)
            windowEvents.WindowCreated += window => created(window);
        if (closing != null)
            windowEvents.WindowClosing += window => closing(window);
        if (activated != null)
            windowEvents.WindowActivated += (gotFocus, lostFocus) => activated(gotFocus, lostFocus);
        advised.Add(windowEvents);
    }
}
