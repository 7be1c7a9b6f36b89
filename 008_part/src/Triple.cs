/*
 * Immutable three-value tuple with value equality over all three components. It uses the same
 * equality, hashing and formatting scheme as Pair, with a seed of 17.
 */
using System;
using System.Collections.Generic;

internal sealed class Triple<TFirst, TSecond, TThird>
{
	private readonly TFirst first;
	private readonly TSecond second;
	private readonly TThird third;

	public TFirst GetFirst()
	{
		return first;
	}

	public TSecond GetSecond()
	{
		return second;
	}

	public TThird GetThird()
	{
		return third;
	}

	public Triple(TFirst first, TSecond second, TThird third)
	{
		this.first = first;
		this.second = second;
		this.third = third;
	}

	public override bool Equals(object obj)
	{
		// The as cast yields null for any other type, including a Pair or a Triple with different
		// type arguments, so those compare unequal.
		Triple<TFirst, TSecond, TThird> other = obj as Triple<TFirst, TSecond, TThird>;
		if (ReferenceEquals(this, other))
		{
			return true;
		}
		if (other == null)
		{
			return false;
		}
		return EqualityComparer<TFirst>.Default.Equals(first, other.first)
			&& EqualityComparer<TSecond>.Default.Equals(second, other.second)
			&& EqualityComparer<TThird>.Default.Equals(third, other.third);
	}

	public override int GetHashCode()
	{
		int hash = 17;
		// Each step multiplies by the same constant with unchecked wrap-around: 17 * -1521134295
		// wraps to -89479239 before the first component's hash is added.
		hash = hash * -1521134295 + EqualityComparer<TFirst>.Default.GetHashCode(first);
		hash = hash * -1521134295 + EqualityComparer<TSecond>.Default.GetHashCode(second);
		hash = hash * -1521134295 + EqualityComparer<TThird>.Default.GetHashCode(third);
		return hash;
	}

	public override string ToString()
	{
		object[] values = new object[3];
		// Each component is converted to a string before formatting, and a null component is
		// passed as null.
		values[0] = first != null ? first.ToString() : null;
		values[1] = second != null ? second.ToString() : null;
		values[2] = third != null ? third.ToString() : null;
		return string.Format((IFormatProvider)null, StringVault.LookupString(13654), values);
	}
}
