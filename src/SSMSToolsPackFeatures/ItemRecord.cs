/*
 * Collects distinct strings alongside a stored limit and label, and keeps an active flag that
 * becomes true once any newly added item is marked active.
 */
using System.Collections.Generic;

internal sealed class ItemRecord
{
	private List<string> items;
	private int limit;
	private string label;
	private bool active;

	public ItemRecord(int limit, string label)
	{
		this.items = new List<string>();
		this.SetLimit(limit);
		this.SetLabel(label);
	}

	public int GetLimit()
	{
		return this.limit;
	}

	private void SetLimit(int value)
	{
		this.limit = value;
	}

	public string GetLabel()
	{
		return this.label;
	}

	private void SetLabel(string value)
	{
		this.label = value;
	}

	public bool IsActive()
	{
		return this.active;
	}

	private void SetActive(bool value)
	{
		this.active = value;
	}

	public string JoinItems()
	{
		// The separator comes from StringTable.fh, so the result depends on that table entry.
		return string.Join(StringTable.fh(53107), this.items);
	}

	public void AddItem(string item, bool isActive)
	{
		// A duplicate returns before the flag check, so repeating an item with isActive true
		// cannot activate the record.
		if (this.items.Contains(item))
		{
			return;
		}
		this.items.Add(item);
		// The flag is only ever raised here, so a later false leaves it true.
		if (!this.IsActive())
		{
			this.SetActive(isActive);
		}
	}
}
