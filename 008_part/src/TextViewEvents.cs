#region using...

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices.ComTypes;

using Microsoft.VisualStudio.TextManager.Interop;

#endregion

/// <summary>
/// Listens to the text manager for views being registered and unregistered and fans each view out
/// to the handler lists.
/// </summary>
public class TextViewEvents : IVsTextManagerEvents
{
	private AddInConnector m_oEnvironment;
	private int m_nTextManagerEventsCookie;
	private List<ViewEventHandler> listTextView_Register;
	private List<ViewEventHandler> listTextView_Unregister;
	private IConnectionPoint m_MyTextManagerConnectionPoint;

	public TextViewEvents(AddInConnector envSensitive)
	{
		m_oEnvironment = envSensitive;
		listTextView_Register = new List<ViewEventHandler>();
		listTextView_Unregister = new List<ViewEventHandler>();

		// The constructor subscribes right away and throws if the text manager offers no
		// connection point, so no instance exists without a live subscription.
		m_MyTextManagerConnectionPoint = getConnectionPoint();
		if (m_MyTextManagerConnectionPoint is null) throw new Exception("cannot cast object IConnectionPoint");

		// The cookie is what the connection point needs to end this subscription later.
		m_MyTextManagerConnectionPoint.Advise(this, out m_nTextManagerEventsCookie);

	}

	/// TEXT MANAGER EVENT IMPLEMENTATION BELOW /// 

	IConnectionPoint getConnectionPoint()
	{
		IConnectionPointContainer container;
		IConnectionPoint connectionPoint;

		// The text manager service must also be a connection point container; otherwise null comes
		// back and the constructor throws.
		container = m_oEnvironment.GetService<IVsTextManager>(typeof(SVsTextManager), typeof(IVsTextManager)) as IConnectionPointContainer;
		if (container == null)
		{
			return null;
		}
		Guid guid = typeof(IVsTextManagerEvents).GUID;
		container.FindConnectionPoint(ref guid, out connectionPoint);

		return connectionPoint;
	}

	/// <summary>
	/// Handlers are called in the order added, and the same handler added twice runs twice.
	/// </summary>
	public void AddOpenHandler(ViewEventHandler p)
	{
		listTextView_Register.Add(p);
	}

	public void AddCloseHandler(ViewEventHandler p)
	{
		listTextView_Unregister.Add(p);
	}

	/// <summary>Notifies clients of new marker types</summary>
	/// <param name="iMarkerType">[in] Marker ID for this marker type. The value must be &gt;= MARKER_USER_MIN.</param>
	public void OnRegisterMarkerType(int iMarkerType)
	{
	}

	/// <summary>Notifies clients when a view has been registered.</summary>
	/// <param name="oIVsTextView">[in] Pointer to an <see cref="T:Microsoft.VisualStudio.TextManager.Interop.IVsTextView"></see> interface that identifies the view being registered.</param>
	public void OnRegisterView(IVsTextView oIVsTextView)
	{
		// Null views are skipped so handlers never receive null; handler return values are
		// ignored.
		if ((object)oIVsTextView != null)
		{
			foreach (ViewEventHandler m in listTextView_Register)
			{
				m(oIVsTextView);
			}
		}
	}

	/// <summary>Notifies clients when a view has been unregistered.</summary>
	/// <param name="oIVsTextView">[in] Pointer to an <see cref="T:Microsoft.VisualStudio.TextManager.Interop.IVsTextView"></see> interface on the text view being unregistered.</param>
	public void OnUnregisterView(IVsTextView oIVsTextView)
	{
		if ((object)oIVsTextView != null)
		{
			// Close handlers get the view before it goes away, in registration order.
			foreach (ViewEventHandler m in listTextView_Unregister)
			{
				m(oIVsTextView);
			}
		}

	}

	/// <summary>Notifies clients when the text manager's user preferences change.</summary>
	/// <param name="viewPrefs">[in] Pointer to an array of <see cref="T:Microsoft.VisualStudio.TextManager.Interop.VIEWPREFERENCES"></see> structures. </param>
	/// <param name="framePrefs">[in] Pointer to an array of <see cref="T:Microsoft.VisualStudio.TextManager.Interop.FRAMEPREFERENCES"></see> structures. </param>
	/// <param name="langPrefs">[in] Pointer to an array of <see cref="T:Microsoft.VisualStudio.TextManager.Interop.LANGPREFERENCES"></see> structures.</param>
	/// <param name="colorPrefs">[in] Pointer to an array of <see cref="T:Microsoft.VisualStudio.TextManager.Interop.FONTCOLORPREFERENCES"></see> structures. </param>
	public void OnUserPreferencesChanged(VIEWPREFERENCES[] viewPrefs, FRAMEPREFERENCES[] framePrefs, LANGPREFERENCES[] langPrefs, FONTCOLORPREFERENCES[] colorPrefs)
	{
	}



	/// END TEXT MANAGER EVENT IMPLEMENTATION ABOVE ///

	public delegate bool ViewEventHandler(IVsTextView oIVsTextView);
}
