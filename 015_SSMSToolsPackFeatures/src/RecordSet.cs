/*
 * Holds a title, four settings and a bindable list of FolderFilter items, and turns them into one
 * text record. ToXml writes the settings as ampersand-separated key=value pairs ending in CRLF,
 * appends each item's GetSortKey text in list order, and closes with a "!" line. HasMatchingItem
 * passes the IsDirty flag into each item's Matches call.
 */
using System;
using System.ComponentModel;
using System.Security;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

internal sealed class RecordSet
{
	private BindingList<FolderFilter> liOutput;
	private string sScaryServerName;
	private int iScaryWidth;
	private string sScaryFields;
	private int iDependenciesCount;
	private int iExplorerObjectsCount;
	private bool bRemoveSystemObjects;

	public string GetTitle()
	{
		return this.sScaryServerName;
	}

	public void SetTitle(string value)
	{
		this.sScaryServerName = value;
	}

	public int GetRowCount()
	{
		return this.iScaryWidth;
	}

	public void SetRowCount(int value)
	{
		this.iScaryWidth = value;
	}

	public string GetPath()
	{
		return this.sScaryFields;
	}

	private void SetPath(string value)
	{
		this.sScaryFields = value;
	}

	public int GetPageSize()
	{
		return this.iDependenciesCount;
	}

	public void SetPageSize(int value)
	{
		this.iDependenciesCount = value;
	}

	public int GetPageIndex()
	{
		return this.iExplorerObjectsCount;
	}

	public void SetPageIndex(int value)
	{
		this.iExplorerObjectsCount = value;
	}

	public bool IsDirty()
	{
		return this.bRemoveSystemObjects;
	}

	public void SetDirty(bool value)
	{
		this.bRemoveSystemObjects = value;
	}

	public BindingList<FolderFilter> GetItems()
	{
		return this.liOutput;
	}

	public void AddItem(FolderFilter item)
	{
		// Null items are ignored without error.
		if (item != null)
			this.liOutput.Add(item);
	}

	public void RemoveItem(FolderFilter item)
	{
		this.liOutput.Remove(item);
	}

	public void ClearItems()
	{
		this.liOutput.Clear();
	}

	public string ToXml()
	{
		// The title goes through SecurityElement.Escape, so a title of "A&B" is written as
		// "A&amp;B". With row count 5, page size 2, page index 0 and dirty false, the header is
		// "&T=A&amp;B&W=5&D=2&O=0&R=0" followed by CRLF.
		string sOutput = "&T=" + SecurityElement.Escape(this.GetTitle()) + "&W=" + this.GetRowCount() + "&D=" + this.GetPageSize() + "&O=" + this.GetPageIndex() + (IsDirty() ? "&R=1\r\n" : "&R=0\r\n");
		foreach (FolderFilter item in this.liOutput)
			sOutput += item.GetSortKey();
		// The "!" line closes the record after all item keys.
		return sOutput + "!\r\n";
	}

	public bool HasMatchingItem(INavigableItem selectedItem)
	{
		foreach (FolderFilter hifOutput in this.liOutput)
		{
			// Items flagged ToBeDeleted are skipped. The method returns true at the first match
			// and false for an empty list.
			if (!hifOutput.ToBeDeleted && hifOutput.Matches(selectedItem, this.IsDirty()))
				return true;
		}
		return false;
	}

	public string JoinItemNames()
	{
		string sScaryOut = "";
		// Every name is followed by Environment.NewLine, so output that is not empty ends with a
		// newline.
		foreach (FolderFilter item in this.liOutput)
			sScaryOut += item.DisplayName + Environment.NewLine;
		return sScaryOut;
	}
}
