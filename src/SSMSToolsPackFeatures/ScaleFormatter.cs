using System;

internal sealed class ScaleFormatter
{
	internal static string FormatScaled(double a)
	{
		// Convert.ToInt32 rounds half to even, so 2.5 becomes 2 and 3.5 becomes 4.
		int num = Convert.ToInt32(a * ConstantProvider.fq(9));
		return string.Concat(num.ToString(), StringTable.fj(32035));
	}

	public ScaleFormatter()
	{
	}
}
