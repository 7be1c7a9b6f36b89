/*
 * Subscribes to the text manager's view registration events through a COM connection point and
 * passes each view that opens or closes to listener delegates. The constructor gets the text
 * manager service, finds the connection point for the events interface and calls Advise, keeping
 * the returned cookie. Listeners added afterwards are called in the order they were added, and
 * their bool results are ignored. Marker-type and preference notifications are accepted but do
 * nothing.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.TextManager.Interop;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

public class TextManagerEventSink : IVsTextManagerEvents
{
    public delegate bool ViewHandler(IVsTextView view);

    private readonly PackageHost _applicationObject;
    /// <summary>
    /// Cookie returned by Advise, which identifies this subscription on the connection point.
    /// </summary>
    private int _cookie;
    private List<ViewHandler> _openListeners;
    private List<ViewHandler> _closeListeners;

    private IConnectionPoint _connectionPoint;

    public TextManagerEventSink(PackageHost applicationObject)
    {
        _applicationObject = applicationObject;
        _closeListeners = new List<ViewHandler>();
        _openListeners = new List<ViewHandler>();

        // get connection point
        this._connectionPoint = GetConnectionPoint();
        // Construction fails outright when the service is not a connection point container or has
        // no point for these events.
        if (this._connectionPoint == null)
        {
            throw new Exception("PublicTextViewCreationListener ConnectionPoint is null");
        }
        this._connectionPoint.Advise(this as IVsTextManagerEvents, out _cookie);
    }

    private IConnectionPoint GetConnectionPoint()
    {
        var textManagerConnectionPointContainer =
            _applicationObject.GetService<IVsTextManager>(typeof(SVsTextManager), typeof(IVsTextManager)) as IConnectionPointContainer;

        if (textManagerConnectionPointContainer == null)
        {
            return null;
        }

        // The events interface's GUID selects which connection point the container returns.
        Guid eventsGuid = typeof(IVsTextManagerEvents).GUID;
        IConnectionPoint connectionPoint;
        textManagerConnectionPointContainer.FindConnectionPoint(ref eventsGuid, out connectionPoint);

        return connectionPoint;
    }

    public void AddViewOpenedHandler(ViewHandler listener)
    {
        _openListeners.Add(listener);
    }

    public void AddViewClosedHandler(ViewHandler listener)
    {
        _closeListeners.Add(listener);
    }

    public void OnRegisterMarkerType(int markerType)
    {
    }

    public void OnRegisterView(IVsTextView view)
    {
        // Null views are skipped, so listeners never receive null.
        if (view == null) { return; }

        foreach (ViewHandler listener in _openListeners)
        {
            listener(view);
        }
    }

    public void OnUnregisterView(IVsTextView view)
    {
        if (view == null) { return; }
        foreach (ViewHandler listener in _closeListeners)
        {
            listener(view);
        }
    }

    public void OnUserPreferencesChanged(VIEWPREFERENCES[] viewPrefererces,
        FRAMEPREFERENCES[] framePreferences,
        LANGPREFERENCES[] languagePreferences,
        FONTCOLORPREFERENCES[] fontColorPreferences)
    {
    }
}
