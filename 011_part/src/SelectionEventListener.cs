/*
 * Receives Visual Studio selection events and passes the affected window frame to registered
 * callbacks, ignoring their bool results. Selection changes go to every selection handler. Element
 * id 2 goes to every element handler, and element id 1 goes only to handlers registered under the
 * new frame's persistence slot. The constructor subscribes itself to the monitor-selection service
 * and keeps the returned cookie in AdviseCookie.
 */
using System;
using System.Collections.Generic;
using Microsoft.VisualStudio.Shell.Interop;

public class SelectionEventListener : IVsSelectionEvents
{
	public delegate bool FrameSelectedHandler(IVsWindowFrame frame);

	public delegate bool FrameSlotHandler(IVsWindowFrame frame);

	public delegate bool FrameElementHandler(IVsWindowFrame frame);

	private HostContext context;

	private List<FrameSelectedHandler> selectionHandlers;

	private Dictionary<Guid, List<FrameSlotHandler>> persistenceHandlers;

	private List<FrameElementHandler> elementHandlers;

	public uint AdviseCookie;

	public SelectionEventListener(HostContext context)
	{
		this.context = context;

		ServiceLocator.MonitorSelection.AdviseSelectionEvents(this, out AdviseCookie);

		elementHandlers = new List<FrameElementHandler>();
		selectionHandlers = new List<FrameSelectedHandler>();
		persistenceHandlers = new Dictionary<Guid, List<FrameSlotHandler>>();
	}

	public int OnCmdUIContextChanged(uint dwCmdUICookie, int fActive)
	{
		return 0;
	}

	public int OnElementValueChanged(uint elementid, object varValueOld, object varValueNew)
	{
		Guid key;

		// Only element ids 1 and 2 are handled. Any other id returns without notifying anyone.
		if (elementid != 1)
		{
			if (elementid != 2)
			{
				return 0;
			}

			IVsWindowFrame vsWindowFrame = varValueNew as IVsWindowFrame;

			if (vsWindowFrame == null)
			{
				return 0;
			}

			using (List<FrameElementHandler>.Enumerator enumerator = elementHandlers.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					enumerator.Current(vsWindowFrame);
				}
			}

			return 0;
		}

		// For element id 1, a frame that is not a platform WindowFrame maps to Guid.Empty, so it
		// reaches only handlers registered under Guid.Empty.
		IVsWindowFrame vsWindowFrame2 = varValueNew as IVsWindowFrame;

		if (vsWindowFrame2 != null)
		{
			key = GetPersistenceSlot(vsWindowFrame2);

			if (persistenceHandlers.ContainsKey(key))
			{
				using (List<FrameSlotHandler>.Enumerator enumerator2 = persistenceHandlers[key].GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						enumerator2.Current(vsWindowFrame2);
					}
				}
			}
		}

		return 0;
	}

	/// <summary>
	/// Returns PersistenceSlot only when the frame is the platform WindowFrame type, and Guid.Empty
	/// otherwise.
	/// </summary>
	private Guid GetPersistenceSlot(IVsWindowFrame frame)
	{
		Microsoft.VisualStudio.Platform.WindowManagement.WindowFrame presenter = frame as Microsoft.VisualStudio.Platform.WindowManagement.WindowFrame;

		if (presenter != null)
		{
			return presenter.PersistenceSlot;
		}

		return Guid.Empty;
	}

	public int OnSelectionChanged(IVsHierarchy pHierOld, uint itemidOld, IVsMultiItemSelect pMISOld, ISelectionContainer pSCOld, IVsHierarchy pHierNew, uint itemidNew, IVsMultiItemSelect pMISNew, ISelectionContainer pSCNew)
	{
		if (pSCNew == null)
		{
			return 0;
		}

		// The frame passed on comes from context.ab.d, not from the event arguments, and nothing
		// is raised when that frame is null.
		IVsWindowFrame vsWindowFrame = context.ab.d;

		if (vsWindowFrame != null)
		{
			using (List<FrameSelectedHandler>.Enumerator enumerator = selectionHandlers.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					enumerator.Current(vsWindowFrame);
				}
			}
		}

		return 0;
	}

	/// <summary>
	/// Adding a handler that is already in the list does nothing.
	/// </summary>
	public void AddSelectionHandler(FrameSelectedHandler handler)
	{
		if (!selectionHandlers.Contains(handler))
		{
			selectionHandlers.Add(handler);
		}
	}

	public void AddPersistenceHandler(Guid slot, FrameSlotHandler handler)
	{
		if (!persistenceHandlers.ContainsKey(slot))
		{
			persistenceHandlers[slot] = new List<FrameSlotHandler>();
		}

		// This method does not check for duplicates, so adding the same handler twice for a slot
		// makes it run twice per event.
		persistenceHandlers[slot].Add(handler);
	}

	public void AddElementHandler(FrameElementHandler handler)
	{
		if (!elementHandlers.Contains(handler))
		{
			elementHandlers.Add(handler);
		}
	}
}
