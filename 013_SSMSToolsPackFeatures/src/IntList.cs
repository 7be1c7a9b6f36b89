/*
 * Growable int array that starts with 16 slots; Add appends a value and returns its index, and
 * ToArray copies out only the used slots.
 */
using System;

internal sealed class IntList
{
	private int[] items;
	private int count;

	public IntList()
	{
		this.items = new int[16];
	}

	public int GetCount()
	{
		return this.count;
	}

	public int GetAt(int index)
	{
		return this.items[index];
	}

	public int Add(int value)
	{
		if (this.count == this.items.Length)
		{
			// When full, capacity doubles, so 16 slots become 32 on the 17th Add.
			int[] grown = new int[this.count * 2];
			Array.Copy(this.items, 0, grown, 0, this.count);
			this.items = grown;
		}
		this.items[this.count] = value;
		return this.count++;
	}

	public int[] ToArray()
	{
		int[] result = new int[this.count];
		Array.Copy(this.items, 0, result, 0, this.count);
		return result;
	}
}
