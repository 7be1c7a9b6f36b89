/*
 * Keeps one TextViewAdapter per open text view, keyed by AppInfo.m of the view.
 */
using System.Collections.Generic;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;

/// <summary>Registry of text view adapters keyed by view.</summary>
public class TextViewTracker
{
	private HostContext context;

	private Dictionary<long, TextViewAdapter> adapters = new Dictionary<long, TextViewAdapter>();

	public TextViewTracker(HostContext context)
	{
		this.context = context;
	}

	/// <summary>
	/// Returns false for null or an already registered key, so a view is wrapped only once; true
	/// means a new adapter was added.
	/// </summary>
	public bool OnTextViewOpened(Microsoft.VisualStudio.TextManager.Interop.IVsTextView textView)
	{
		if (textView == null)
		{
			return false;
		}
		long num = AppInfo.m(textView);
		if (this.adapters.ContainsKey(num))
		{
			return false;
		}
		TextViewAdapter wsCmdTarget = new TextViewAdapter(textView);
		this.adapters.Add(num, wsCmdTarget);
		return true;
	}

	/// <summary>
	/// Returns false for null or an unknown key; otherwise removes the entry before calling a() on
	/// the adapter.
	/// </summary>
	public bool OnTextViewClosed(Microsoft.VisualStudio.TextManager.Interop.IVsTextView textView)
	{
		if (textView == null)
		{
			return false;
		}
		long num = AppInfo.m(textView);
		if (!this.adapters.ContainsKey(num))
		{
			return false;
		}
		TextViewAdapter wsCmdTarget = this.adapters[num];
		this.adapters.Remove(num);
		wsCmdTarget.a();
		return true;
	}
}
