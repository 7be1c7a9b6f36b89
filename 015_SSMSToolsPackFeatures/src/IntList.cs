/*
 * Stores ints in a backing array that starts at 16 slots and doubles when full, copying existing
 * values across. Add returns the index where each value landed, and ToArray copies out only the
 * used part.
 */
using System;

/// <summary>
/// 可自动扩容的整数列表
/// </summary>
[System.Reflection.DefaultMember("Item")]
internal sealed class IntList
{
    private int[] items;
    private int count;
    public IntList()
    {
        this.items = new int[16];
    }
    public int Add(int value)
    {
        if (this.count == this.items.Length)
        {
            int[] grown = new int[this.count * 2];
            System.Array.Copy(this.items, 0, grown, 0, this.count);
            this.items = grown;
        }
        this.items[this.count] = value;
        // Returns the count before incrementing, so the first Add returns 0.
        return this.count++;
    }
    public int[] ToArray()
    {
        int[] result = new int[this.count];
        System.Array.Copy(this.items, 0, result, 0, this.count);
        return result;
    }
        public int GetCount()
        {
            return this.count;
        }
    public int GetItem(int index)
    {
        return this.items[index];
    }
}
