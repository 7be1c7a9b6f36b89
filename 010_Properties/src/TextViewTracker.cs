/*
 * Attaches one CommandFilter to each open text view and detaches it when the view closes. Views
 * are keyed by the value from AppInfo.m.
 */
using Microsoft.VisualStudio.TextManager.Interop;
using System.Collections.Generic;

public class TextViewTracker
{
	#region fields

	private readonly PackageHost _package;

	private readonly Dictionary<long, CommandFilter> _textViewFilters;

	#endregion

	#region constructor

	public TextViewTracker(PackageHost package)
	{
		_package = package;
		_textViewFilters = new Dictionary<long, CommandFilter>();
	}

	#endregion

	#region methods

	public bool OnViewCreated(IVsTextView pView)
	{
		if (null == pView) return false;

		var hash = AppInfo.m(pView);

		// A repeated or null open notification returns false without attaching a second filter.
		if (_textViewFilters.ContainsKey(hash)) return false;

		var tvh = new CommandFilter(pView);
		_textViewFilters.Add(hash, tvh);

		return true;
	}

	public bool OnViewClosed(IVsTextView pView)
	{
		if (null == pView) return false;

		var hash = AppInfo.m(pView);

		if (!_textViewFilters.ContainsKey(hash)) return false;

		var vwFilter = _textViewFilters[hash];
		// The entry is dropped before RemoveFilter, so the view is untracked even if that call
		// throws.
		_textViewFilters.Remove(hash);
		vwFilter.RemoveFilter();

		return true;
	}

	#endregion
}
