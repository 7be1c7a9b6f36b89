/*
 * Registers itself on the text manager's IVsTextManagerEvents connection point while constructing.
 * It then passes each registered or unregistered text view to two lists of callbacks. The
 * constructor throws if the service gives no connection point container or no matching point.
 * Callbacks added later only see events that arrive after they are added.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;
using Microsoft.VisualStudio.TextManager.Interop;

public class TextViewWatcher : IVsTextManagerEvents
{
	private DteConnector m_Connector;

	private int m_Cookie;

	private List<ViewCallback> m_OpenedHandlers;

	private List<ViewCallback> m_ClosedHandlers;

	private IConnectionPoint m_ConnectionPoint;

	public TextViewWatcher(DteConnector connector)
	{
		m_Connector = connector;
		m_OpenedHandlers = new List<ViewCallback>();
		m_ClosedHandlers = new List<ViewCallback>();
		m_ConnectionPoint = FindConnectionPoint();
		if (m_ConnectionPoint == null)
		{
			throw new Exception(StringTable.fe(4057));
		}
		// The cookie from Advise identifies this subscription. Events can arrive at once, before
		// any callback is added, and then reach empty lists.
		m_ConnectionPoint.Advise(this, out m_Cookie);
	}

	private IConnectionPoint FindConnectionPoint()
	{
		IConnectionPointContainer container = m_Connector.GetServiceByType<IVsTextManager>(typeof(SVsTextManager), typeof(IVsTextManager)) as IConnectionPointContainer;
		if (container == null)
		{
			return null;
		}
		// The event interface's GUID selects which connection point the container returns.
		Guid guid = typeof(IVsTextManagerEvents).GUID;
		IConnectionPoint connectionPoint;
		container.FindConnectionPoint(ref guid, out connectionPoint);
		return connectionPoint;
	}

	public void AddOpenedHandler(ViewCallback handler)
	{
		m_OpenedHandlers.Add(handler);
	}

	public void AddClosedHandler(ViewCallback handler)
	{
		m_ClosedHandlers.Add(handler);
	}

	public void OnRegisterMarkerType(int iMarkerType)
	{
	}

	public void OnRegisterView(IVsTextView pView)
	{
		// A null view is dropped before any callback sees it.
		if (pView == null)
		{
			return;
		}
		foreach (ViewCallback handler in m_OpenedHandlers)
		{
			// Callbacks run in the order they were added. Their bool results are ignored.
			handler(pView);
		}
	}

	public void OnUnregisterView(IVsTextView pView)
	{
		if (pView == null)
		{
			return;
		}
		foreach (ViewCallback handler in m_ClosedHandlers)
		{
			handler(pView);
		}
	}

	public void OnUserPreferencesChanged(VIEWPREFERENCES[] pViewPrefs, FRAMEPREFERENCES[] pFramePrefs, LANGPREFERENCES[] pLangPrefs, FONTCOLORPREFERENCES[] pColorPrefs)
	{
	}

	public delegate bool ViewCallback(IVsTextView view);
}
