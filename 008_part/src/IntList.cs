using System;

/// <summary>
/// Growable list of integers.
/// </summary>
internal sealed class IntList
{
    private int[] items;
    private int count;

    /// <summary>
    /// Gets the number of stored values.
    /// </summary>
    /// <returns>number of values</returns>
    public int GetCount() => count;

    /// <summary>
    /// Gets the value at the given position.
    /// </summary>
    /// <param name="index">position</param>
    /// <returns>stored value</returns>
    public int GetItem(int index) => items[index];

    /// <summary>
    /// Creates an empty list.
    /// </summary>
    public IntList() => items = new int[16];

    /// <summary>
    /// Appends a value, growing the storage when full.
    /// </summary>
    /// <param name="value">value to add</param>
    /// <returns>index of the added value</returns>
    public int Add(int value)
    {
        if (count == items.Length)
        {
            // Capacity doubles, starting from 16, so appends cost amortized constant time. Count
            // is never zero here because the constructor always allocates 16 slots.
            int[] grown = new int[count * 2];
            global::System.Array.Copy(items, 0, grown, 0, count);
            items = grown;
        }
        items[count] = value;
        // Post-increment returns the slot just written, so the first Add returns 0.
        return count++;
    }

    /// <summary>
    /// Copies the stored values into a new array.
    /// </summary>
    /// <returns>stored values</returns>
    public int[] ToArray()
    {
        // Only the first count slots are copied and spare capacity is dropped. An empty list
        // yields a zero-length array, and later Adds do not affect the returned copy.
        int[] copy = new int[count];
        global::System.Array.Copy(items, 0, copy, 0, count);

        return copy;
    }
}

/// <summary>
/// Linked node with a flag and a code.
/// </summary>
internal sealed class ChainNode
{
    internal bool Flag;
    internal ushort Code;
    internal ChainNode Left;
    internal ChainNode Right;

    public ChainNode()
    {
    }

    /// <summary>
    /// Maps a number to a fixed code.
    /// </summary>
    /// <param name="value">input number</param>
    /// <returns>mapped code</returns>
    internal static int ComputeCode(int value)
    {
        int input = value;

        // The switch matches the input minus a fixed offset, so each case stands for one specific
        // input; any other input, including negative differences, takes the default branch.
        switch (input - unchecked(-1422577847 + 153788291 - -643004309 + 625785309))
        {
            case 7:
                return unchecked(-(~(-(-1170096840) + -543119304) - -626977660));
            case 9:
                return unchecked((223938625 + 438807040 ^ 609564770) - 64326306);
            case 0:
                return ~(unchecked(-(170231984)) >> 3) ^ -21278995;
            case 5:
                return ~unchecked(141779194 + -141779190);
            case 3:
                return unchecked(-((-(244434815) ^ -244434943) >> 6));
            case 2:
                return unchecked(~(~778289391 - -174785507) - 603504009);
            case 8:
                return unchecked(-(502065307) - -502065181);
            case 4:
                return unchecked(-~(548261159 - 548268904)) >> 6;
            case 13:
                return unchecked(~66239049 + 653907592 - 587668546);
            // Every input not listed above gets this single fallback code.
            default:
                return unchecked(-(409265088 >> 1)) ^ 204632543;
        }
    }
}

/// <summary>
/// Pair of linked nodes.
/// </summary>
internal sealed class ChainPair
{
    internal ChainNode First;
    internal ChainNode Second;

    public ChainPair()
    {
    }

    /// <summary>
    /// Maps a number to a fixed key.
    /// </summary>
    /// <param name="value">input number</param>
    /// <returns>mapped key</returns>
    internal static int ComputeKey(int value)
    {
        int input = value;

        // Cases are keyed on the input minus a fixed offset, so only a small run of consecutive
        // inputs gets a dedicated key.
        switch (input - unchecked(-(967245680 + -619672265) - -347573499))
        {
            default:
                // The default branch still singles out one more specific input before giving the
                // shared fallback key.
                if (input != ~(unchecked((563205840 >> 2) - 140801664) >> 1))
                {
                    return ~unchecked(-(-508215398)) ^ 508215398;
                }
                return unchecked(-(~-505948666 + -505948645));
            case 0:
                return unchecked(-(292753676)) ^ 292753686;
            case 6:
                return ~unchecked(257393029 + -257393029);
            case 5:
                return 334400298 ^ -334400290;
            case 7:
                return unchecked(-~-(29));
            case 4:
                return ~(320740672 ^ 233907976) ^ 518994502;
            case 1:
                return unchecked(-~-18);
            case 11:
                return unchecked(-(151668460) + 151668438) << 3 >> 4;
            case 12:
                return unchecked(~(-257116152 - 213419828) - 470536042);
            // These offsets return the same expression as the default fallback, so they behave
            // like unlisted inputs.
            case 2:
            case 3:
            case 8:
            case 9:
            case 10:
                return ~unchecked(-(-508215398)) ^ 508215398;
        }
    }
}
