/*
 * Subscribes to the text manager's view events and passes each registered or unregistered text
 * view to handlers added by callers. The constructor gets the text manager through HostContext and
 * finds its IVsTextManagerEvents connection point. It then advises itself there, so events can
 * arrive as soon as construction ends. Handlers run in the order added, and their bool results are
 * ignored. Marker-type and preference notifications do nothing.
 */
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using System;
using System.Collections.Generic;

public class ViewRegistrationSink : IVsTextManagerEvents
{
	public delegate bool ViewHandler(IVsTextView pView);

	private HostContext package;

	/// <summary>
	/// Cookie from Advise that identifies this subscription at the connection point.
	/// </summary>
	private int _cookie;
	
	private List<ViewHandler> _onRegistered;

	private List<ViewHandler> _onUnregistered;

	private System.Runtime.InteropServices.ComTypes.IConnectionPoint _cp;
	
	public ViewRegistrationSink(HostContext package)
	{
		this.package = package;
		_onRegistered = new List<ViewHandler>();
		_onUnregistered = new List<ViewHandler>();
		_cp = GetCp();
		if (_cp == null)
		{
			throw new Exception("Unable to obtain connection point for IVsTextManagerEvents. Like CM markers feature will not work.");
		}
		_cp.Advise(this, out _cookie);
	}

	private System.Runtime.InteropServices.ComTypes.IConnectionPoint GetCp()
	{
		// Null when the service is missing or lacks IConnectionPointContainer, which makes the
		// constructor throw.
		System.Runtime.InteropServices.ComTypes.IConnectionPointContainer connectionPointContainer = package.GetService<IVsTextManager>(typeof(SVsTextManager), typeof(IVsTextManager)) as System.Runtime.InteropServices.ComTypes.IConnectionPointContainer;
		if (connectionPointContainer == null)
		{
			return null;
		}
		Guid riid = typeof(IVsTextManagerEvents).GUID;
		System.Runtime.InteropServices.ComTypes.IConnectionPoint pCP;
		connectionPointContainer.FindConnectionPoint(ref riid, out pCP);
		return pCP;
	}
	
	public void AddRegisterViewHandler(ViewHandler handler)
	{
		_onRegistered.Add(handler);
	}
	
	public void AddUnregisterViewHandler(ViewHandler handler)
	{
		_onUnregistered.Add(handler);
	}

	public void OnRegisterMarkerType(int iMarkerType)
	{
	}

	public void OnRegisterView(IVsTextView pView)
	{
		// Null views are dropped, so handlers never receive null.
		if (pView == null)
		{
			return;
		}
		// An exception from one handler stops the handlers after it.
		foreach (ViewHandler item in _onRegistered)
		{
			item(pView);
		}
	}

	public void OnUnregisterView(IVsTextView pView)
	{
		if (pView == null)
		{
			return;
		}
		foreach (ViewHandler item in _onUnregistered)
		{
			item(pView);
		}
	}

	public void OnUserPreferencesChanged(VIEWPREFERENCES[] pViewPrefs, FRAMEPREFERENCES[] pFramePrefs, LANGPREFERENCES[] pLangPrefs, FONTCOLORPREFERENCES[] pFontColorPrefs)
	{
	}
}
