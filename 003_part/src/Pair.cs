/*
 * Immutable two-value holder with value equality, so instances can serve as composite dictionary
 * or set keys. Both Equals and GetHashCode compare the components through the default equality
 * comparers, so pairs that are equal also hash alike.
 */
using System;
using System.Collections.Generic;

internal sealed class Pair<TFirst, TSecond>
{
	private readonly TFirst first;

	private readonly TSecond second;

	public TFirst GetFirst()
	{
		return this.first;
	}

	public TSecond GetSecond()
	{
		return this.second;
	}

	public Pair(TFirst first, TSecond second)
	{
		this.first = first;
		this.second = second;
	}

	public override bool Equals(object obj)
	{
		Pair<TFirst, TSecond> other = obj as Pair<TFirst, TSecond>;
		// Catches the same instance before any comparer runs; a non-Pair argument makes other null
		// and fails the next check.
		if ((object)this == (object)other)
		{
			return true;
		}
		if (other == null)
		{
			return false;
		}
		if (!EqualityComparer<TFirst>.Default.Equals(this.first, other.first))
		{
			return false;
		}
		return EqualityComparer<TSecond>.Default.Equals(this.second, other.second);
	}

	public override int GetHashCode()
	{
		// Mixes the two component hashes with multipliers from ConstantTable, so swapping the
		// components usually changes the hash.
		return (ConstantTable.fi(6) * ConstantTable.fi(3) + EqualityComparer<TFirst>.Default.GetHashCode(first)) * ConstantTable.fi(3) + EqualityComparer<TSecond>.Default.GetHashCode(second);
	}

	public override string ToString()
	{
		string text = StringTable.fe(38329);
		object[] args = new object[2];
		// Null components are passed as null arguments, which string.Format renders as empty text.
		args[0] = this.first != null ? this.first.ToString() : null;
		args[1] = this.second != null ? this.second.ToString() : null;
		return string.Format((IFormatProvider)null, text, args);
	}
}
