using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using Microsoft.VisualStudio.TextManager.Interop;

/// <summary>
/// Receives text manager view events over a COM connection point and fans them out to registered
/// handlers.
/// </summary>
public class TextViewRegistry : IVsTextManagerEvents
{
    private HostContext dteHelper;
    private int cookie;
    private List<ViewHandler> onViewRegisterEvents;
    private List<ViewHandler> onViewUnregisterEvents;
    private IConnectionPoint connectionPoint;

    public TextViewRegistry(HostContext helper)
    {
        dteHelper = helper;
        onViewRegisterEvents = new List<ViewHandler>();
        onViewUnregisterEvents = new List<ViewHandler>();
        // The connection point must be found before Advise; without a text manager service that
        // exposes one, construction fails.
        connectionPoint = GetConnectionPoint();

        // Ensure we have the text connector available
        if (connectionPoint == null)
            throw new Exception(StringConstants.Get(21162));

        // Attach the VIs register/unregister manager event handlers
        connectionPoint.Advise(this, out cookie);
    }

    /// <summary>
    /// This will spit the text manager events and return it to be attached for appropriate results
    /// </summary>
    /// <returns></returns>
    private IConnectionPoint GetConnectionPoint()
    {
        IConnectionPoint connectionPoint;
        IConnectionPointContainer point = dteHelper.GetService<IVsTextManager>(typeof (SVsTextManager),
            typeof (IVsTextManager)) as IConnectionPointContainer;

        // Can't get the text manager we can't wire up events
        if (point == null)
            return null;

        IEnumConnectionPoints points;
        // The enumerator is fetched but never used; only FindConnectionPoint decides the result.
        point.EnumConnectionPoints(out points);

        Guid iid = typeof (IVsTextManagerEvents).GUID;
        // Finds the connection point by the interface id of IVsTextManagerEvents, the interface
        // this class implements.
        point.FindConnectionPoint(ref iid, out connectionPoint);
        return connectionPoint;
    }

    public void AddRegisterHandler(ViewHandler onView)
    {
        onViewRegisterEvents.Add(onView);
    }

    public void AddUnregisterHandler(ViewHandler onView)
    {
        onViewUnregisterEvents.Add(onView);
    }

    public void OnRegisterMarkerType(int iMarkerType)
    {
    }

    /// <summary>
    /// This is the event that allows us to capture the correct text view for many many operations
    /// </summary>
    /// <param name="textView"></param>
    public void OnRegisterView(IVsTextView textView)
    {
        // Nothing was found do nothing
        if (textView == null)
            return;

        // Otherwise fire all the events that we've attached this too
        foreach (ViewHandler events in onViewRegisterEvents)
            events(textView);
    }

    public void OnUnregisterView(IVsTextView textView)
    {
        if (textView == null)
            return;

        // Unregister handlers follow the same rules as register handlers: order of addition,
        // results ignored.
        foreach (ViewHandler events in onViewUnregisterEvents)
            events(textView);
    }

    public void OnUserPreferencesChanged(VIEWPREFERENCES[] viewPrefs, FRAMEPREFERENCES[] framePrefs, LANGPREFERENCES[] langPrefs, FONTCOLORPREFERENCES[] fontColorPrefs)
    {
    }

    public delegate bool ViewHandler(IVsTextView view);
}
