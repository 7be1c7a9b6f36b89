/*
 * Keeps one CommandFilter per text view, keyed by the value ArgumentPacker.GetComPointerValue
 * gives for the view, so a view reached again is not filtered twice. OpenSession creates and
 * stores a filter, and CloseSession removes it and calls RemoveFilter. Both return false for a
 * null view, and also when the key is already present or is absent.
 */
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

public class TextViewTracker
{
	private AddInConnector								connector;

	private Dictionary<long, CommandFilter>				filters;

	public TextViewTracker(AddInConnector connector)
	{
		this.connector = connector;
		filters = new Dictionary<long, CommandFilter>();
	}

	public bool OpenSession(IVsTextView view)
	{
		long				key;
		CommandFilter		filter;

		if (view == null)
		{
			return false;
		}
		key = ArgumentPacker.GetComPointerValue(view);
		if (filters.ContainsKey(key))
		{
			return false;
		}
		filter = new CommandFilter(view);
		filters.Add(key, filter);
		return true;
	}

	public bool CloseSession(IVsTextView view)
	{
		long				key;
		CommandFilter		filter;

		if (view == null)
		{
			return false;
		}
		key = ArgumentPacker.GetComPointerValue(view);
		if (!filters.ContainsKey(key))
		{
			return false;
		}
		// The entry is dropped before RemoveFilter runs, so the view counts as closed even if
		// RemoveFilter throws.
		filter = filters[key];
		filters.Remove(key);
		filter.RemoveFilter();
		return true;
	}

	/// <summary>
	/// Called when a document window gets the focus: its view gets a filter unless it has one.
	/// </summary>
	public bool RepairToolbarForActiveEditor(IVsTextView view)
	{
		return OpenSession(view);
	}
}
