/*
 * Scales a double by a looked-up factor, rounds to an integer, and appends a looked-up suffix.
 */
using System;

internal sealed class ScaleFormatter
{
	internal static string FormatScaled(double value)
	{
		int scaled = Convert.ToInt32(value * ConstantProvider.fq(9));
		return string.Concat(scaled.ToString(), StringTable.fj(32035));
	}

	public ScaleFormatter()
	{
	}
}
