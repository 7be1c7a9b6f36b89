/*
 * Subscribes to the text manager's COM event connection point as soon as it is constructed. It
 * then fans out view registration and unregistration events to handler lists that callers fill
 * through AddRegisterHandler and AddUnregisterHandler. Handlers added later still receive later
 * events, because the lists are read on each event. The cookie returned by Advise is kept in a
 * field. Marker-type and preference events are accepted but ignored.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using System.Runtime.InteropServices.ComTypes;

public class TextViewEventListener : IVsTextManagerEvents {

	private VsAddIn2 addIn;

	private int cookie;

	private List<ViewHandler> registerHandlers;

	private List<ViewHandler> unregisterHandlers;

	private IConnectionPoint connectionPoint;

	public TextViewEventListener(VsAddIn2 addIn) {
		this.addIn = addIn;

		if (this.connectionPoint == null) {
			this.unregisterHandlers = new List<ViewHandler>();
			this.connectionPoint = this.GetConnectionPoint();
			this.registerHandlers = new List<ViewHandler>();
		} else {
			throw new Exception(EmbeddedResourceLoader.GetDataValue(5988));
		}
		// This requires GetConnectionPoint to have found a connection point; a null result makes
		// this call throw.
		this.connectionPoint.Advise(this, out this.cookie);
	}

	private IConnectionPoint GetConnectionPoint() {
		// The result is null when the text manager service is missing or does not implement
		// IConnectionPointContainer.
		IConnectionPointContainer connectionPointContainer = this.addIn.GetServiceByType<IVsTextManager>(typeof(SVsTextManager), typeof(IVsTextManager)) as IConnectionPointContainer;
		if (connectionPointContainer == null) {
			return null;
		}
		Guid riid = typeof(IVsTextManagerEvents).GUID;
		connectionPointContainer.FindConnectionPoint(ref riid, out IConnectionPoint result);
		return result;
	}

	public void AddRegisterHandler(ViewHandler handler) {
		this.registerHandlers.Add(handler);
	}

	public void AddUnregisterHandler(ViewHandler handler) {
		this.unregisterHandlers.Add(handler);
	}

	public void OnRegisterMarkerType(int markerType) {
	}

	public void OnRegisterView(IVsTextView view) {
		if (view == null) {
			return;
		}
		// Handlers run in the order they were added, and their bool results are discarded. Adding
		// a handler from inside a callback changes the list during enumeration and makes MoveNext
		// throw.
		using (List<ViewHandler>.Enumerator enumerator = this.registerHandlers.GetEnumerator()) {
			while (enumerator.MoveNext()) {
				enumerator.Current(view);
			}
		}
	}

	public void OnUnregisterView(IVsTextView view) {
		// Null views are dropped before any handler sees them.
		if (view == null) {
			return;
		}
		using (List<ViewHandler>.Enumerator enumerator = this.unregisterHandlers.GetEnumerator()) {
			while (enumerator.MoveNext()) {
				enumerator.Current(view);
			}
		}
	}

	public void OnUserPreferencesChanged(VIEWPREFERENCES[] viewPrefs, FRAMEPREFERENCES[] framePrefs, LANGPREFERENCES[] langPrefs, FONTCOLORPREFERENCES[] colorPrefs) {
	}

	public delegate bool ViewHandler(IVsTextView view);
}
