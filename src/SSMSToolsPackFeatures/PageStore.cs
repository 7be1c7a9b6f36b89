/*
 * Holds a string-to-string dictionary, a long count and a label behind get/set pairs that store
 * values as given, without checks.
 */
using System.Collections.Generic;

internal sealed class PageStore
{
	private Dictionary<string, string> pages;

	private long count;

	private string label;

	public Dictionary<string, string> GetPages()
	{
		return this.pages;
	}

	/// <summary>
	/// Keeps the caller's dictionary reference, so later edits on either side are shared.
	/// </summary>
	public void SetPages(Dictionary<string, string> pages)
	{
		this.pages = pages;
	}

	public long GetCount()
	{
		return this.count;
	}

	public void SetCount(long count)
	{
		this.count = count;
	}

	public string GetLabel()
	{
		return this.label;
	}

	public void SetLabel(string label)
	{
		this.label = label;
	}

	public PageStore()
	{
	}
}
