/*
 * Scales a double by a factor read from a shared array, rounds it to an int and appends a suffix
 * from the string table.
 */
using System;

internal sealed class ScaledNumberFormatter
{
    internal static string FormatScaled(double value)
    {
        // Convert.ToInt32 rounds half to even, so 2.5 gives 2, and it throws OverflowException
        // outside the Int32 range.
        int scaled = Convert.ToInt32(value * ArrayDataAccess.GetDoubleElement(8));
        return string.Concat(scaled.ToString(), StringTable.GetString(10672));
    }
}
