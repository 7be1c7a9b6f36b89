/*
 * Listens to shell selection changes and, when the new selection has a container and the active
 * editor control is a code window, passes that window's last active text view to each registered
 * handler in the order added. The constructor subscribes through the monitor-selection service and
 * keeps the returned cookie. AddHandler appends to the list and accepts duplicates.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EnvDTE;
using EnvDTE80;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

public class SelectionWatcher : IVsSelectionEvents
{
	private AddInConnector						connector;

	private List<TextViewHandler>				handlers;

	public uint									adviseCookie;

	public SelectionWatcher(AddInConnector connector)
	{
		this.connector = connector;
		adviseCookie = ServiceLocator.MonitorSelection.AdviseSelectionEvents(this);
		handlers = new List<TextViewHandler>();
	}

	public int OnCmdUIContextChanged(uint cookie, int active)
	{
		return VSConstants.S_OK;
	}

	public int OnElementValueChanged(uint elementId, object oldValue, object newValue)
	{
		return VSConstants.S_OK;
	}

	public int OnSelectionChanged(IVsHierarchy oldHierarchy, uint oldItemId, IVsMultiItemSelect oldMultiSelect, ISelectionContainer oldContainer, IVsHierarchy newHierarchy, uint newItemId, IVsMultiItemSelect newMultiSelect, ISelectionContainer newContainer)
	{
		Control					control;
		IVsTextView				view;

		if (newContainer == null)
		{
			return VSConstants.S_OK;
		}
		control = connector.ScriptWindows.ActiveEditorControl;
		if (control is IVsCodeWindow)
		{
			(control as IVsCodeWindow).GetLastActiveView(out view);
			if (view != null)
			{
				foreach (TextViewHandler handler in handlers)
				{
					// Handler return values are ignored, so a false result does not stop the
					// handlers after it.
					handler(view);
				}
			}
		}
		return VSConstants.S_OK;
	}

	public void AddHandler(TextViewHandler handler)
	{
		handlers.Add(handler);
	}

	public delegate bool TextViewHandler(IVsTextView view);
}
