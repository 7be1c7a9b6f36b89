/*
 * Scales a number by a thousand and formats it as whole "ms" text.
 */
using System;

internal sealed partial class ValueFormatter
{
    public static string FormatScaled(double GridControlTimeElapsed)
    {
        // Rounds to the nearest integer, so 1.5 gives "1500ms".
        var GridControlTimeFormat = Convert.ToInt32(GridControlTimeElapsed*1000) + "ms";
        return GridControlTimeFormat;
    }
}
