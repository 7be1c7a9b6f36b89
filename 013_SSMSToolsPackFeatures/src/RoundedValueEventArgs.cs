/*
 * Carries a value rounded to four decimals together with an index, both fixed at construction.
 */
using System;

internal sealed class RoundedValueEventArgs : EventArgs
{
	private double roundedValue;

	private int storedIndex;

	internal RoundedValueEventArgs(double value, int index)
	{
		// For example, 2.123456 is stored as 2.1235.
		SetRoundedValue(Math.Round(value, 4));
		SetStoredIndex(index);
	}

	internal double GetRoundedValue()
	{
		return roundedValue;
	}

	private void SetRoundedValue(double value)
	{
		roundedValue = value;
	}

	internal int GetStoredIndex()
	{
		return storedIndex;
	}

	private void SetStoredIndex(int index)
	{
		storedIndex = index;
	}
}
