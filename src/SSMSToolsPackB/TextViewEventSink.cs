/*
 * Listens for text manager events through a COM connection point and passes view registration and
 * unregistration on to callback lists. The constructor finds the connection point on the
 * IVsTextManager service, creates both handler lists and then calls Advise. After that,
 * OnRegisterView and OnUnregisterView run every matching handler in the order it was added. Marker
 * and preference events are accepted and ignored.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using Microsoft.VisualStudio.TextManager.Interop;

public class TextViewEventSink : IVsTextManagerEvents
{
    public TextViewEventSink(AddInConnector connector)
    {
        this.connector = connector;

        if (this.connectionPoint == null) this.connectionPoint = this.GetConnectionPoint();
        if (this.connectionPoint == null) throw new Exception("Found IConnectionPointContainer for IVsTextManagerEvents couldn't find IVsTextManagerEvents connection point.");
        // Both lists are created before Advise, so a view event that arrives as soon as the sink
        // is advised finds them ready.
        this.registerHandlers = new List<TextViewHandler>();
        this.unregisterHandlers = new List<TextViewHandler>();
        // Advise returns a cookie that names this subscription on the connection point.
        this.connectionPoint.Advise(this, out this.cookie);

    }


    private AddInConnector connector;
    private int cookie;

    /// <summary>
    /// Returns null when the service can't be cast to IConnectionPointContainer. The constructor
    /// then throws.
    /// </summary>
    private IConnectionPoint GetConnectionPoint()
    {
        var container = this.connector.GetServiceByTypes<IVsTextManager>(typeof(SVsTextManager), typeof(IVsTextManager)) as IConnectionPointContainer;
        if (container == null) return null;

        var eventsGuid = typeof(IVsTextManagerEvents).GUID;
        IConnectionPoint point;
        container.FindConnectionPoint(ref eventsGuid, out point);
        return point;
    }

    public delegate bool TextViewHandler(IVsTextView view);

    private List<TextViewHandler> registerHandlers;

    public void AddOnRegisterHandler(TextViewHandler handler)
    {
        this.registerHandlers.Add(handler);
    }

    private List<TextViewHandler> unregisterHandlers;

    public void AddOnUnregisterHandler(TextViewHandler handler)
    {
        this.unregisterHandlers.Add(handler);
    }

    public void OnRegisterMarkerType(int markerType)
    {
    }

    /// <summary>
    /// A null view is dropped. The value each handler returns is ignored, so every handler runs.
    /// </summary>
    public void OnRegisterView(IVsTextView view)
    {
        if (view == null) return;

        foreach (var handler in this.registerHandlers) handler(view);
    }

    /// <summary>
    /// Same as OnRegisterView, but for views that are going away.
    /// </summary>
    public void OnUnregisterView(IVsTextView view)
    {
        if (view == null) return;

        foreach (var handler in this.unregisterHandlers) handler(view);
    }

    public void OnUserPreferencesChanged(VIEWPREFERENCES[] viewPrefs, FRAMEPREFERENCES[] framePrefs, LANGPREFERENCES[] langPrefs, FONTCOLORPREFERENCES[] colorPrefs)
    {
    }


    private IConnectionPoint connectionPoint;
}
