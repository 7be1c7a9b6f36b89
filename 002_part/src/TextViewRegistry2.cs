/*
 * Keeps one TextViewCommandFilter per text view, keyed by the view's COM pointer value.
 * Registering a view already present returns false and creates no second filter. Unregistering
 * removes the entry and then detaches its filter, and returns false for a view that is not
 * registered.
 */
using global::System.Collections.Generic;
using Microsoft.VisualStudio.TextManager.Interop;

public class TextViewRegistry2
{
	private HostContext m_host;

	private Dictionary<int, TextViewCommandFilter> m_regAsTextMan;

	public TextViewRegistry2(HostContext host)
	{
		m_host = host;
		m_regAsTextMan = new Dictionary<int, TextViewCommandFilter>();
	}

	public bool RegisterTextView(IVsTextView newVsTextView)
	{
		int num = Utilities.GetComPointerValue(newVsTextView);
		if (m_regAsTextMan.ContainsKey(num))
		{
			return false;
		}
		var textManager = new TextViewCommandFilter(newVsTextView);
		m_regAsTextMan.Add(num, textManager);
		return true;
	}

	public bool UnregisterTextView(IVsTextView vsTextView)
	{
		int key = Utilities.GetComPointerValue(vsTextView);
		if (!m_regAsTextMan.ContainsKey(key))
		{
			return false;
		}
		TextViewCommandFilter textManager = m_regAsTextMan[key];
		m_regAsTextMan.Remove(key);
		textManager.Detach();
		return true;
	}
}
