/*
 * Scales a double by a table factor and renders it as a suffixed integer.
 */
using System;
using PostSharp.Aspects;

[Debug]
internal sealed class DoubleFormatter
{
    internal static string FormatDouble(double value)
    {
        // Rounding goes half to even (2.5 gives 2), and a product outside int range throws
        // OverflowException.
        int amount = Convert.ToInt32(value * ResourceTables.GetDouble(8));
        return amount.ToString() + StringTable.fh(18557);
    }
}
