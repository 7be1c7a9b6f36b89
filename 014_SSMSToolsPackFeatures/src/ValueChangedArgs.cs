/*
 * Event data holding a step count and an amount rounded at construction to a digit count from
 * ResourceLookup; neither can change afterward.
 */
using System;

internal sealed class ValueChangedArgs : EventArgs
{
	private double amount;

	private int steps;

	internal ValueChangedArgs(double amount, int steps)
	{
		SetAmount(Math.Round(amount, ResourceLookup.GetIntAt(4)));
		SetSteps(steps);
	}

	internal double GetAmount()
	{
		return amount;
	}

	private void SetAmount(double value)
	{
		amount = value;
	}

	internal int GetSteps()
	{
		return steps;
	}

	private void SetSteps(int value)
	{
		steps = value;
	}
}
