/*
 * Immutable two-value tuple whose equality and hash cover both components, so equal pairs work as
 * the same dictionary key.
 */
using System;
using System.Collections.Generic;

internal sealed class Pair<TFirst, TSecond>
{
	private readonly TFirst first;
	private readonly TSecond second;

	public TFirst GetFirst()
	{
		return first;
	}

	public TSecond GetSecond()
	{
		return second;
	}

	public Pair(TFirst first, TSecond second)
	{
		this.first = first;
		this.second = second;
	}

	public override bool Equals(object obj)
	{
		Pair<TFirst, TSecond> other = obj as Pair<TFirst, TSecond>;
		// An object of any other type casts to null, so ReferenceEquals fails and the null check
		// below returns false.
		if (ReferenceEquals(this, other))
		{
			return true;
		}
		if (other == null)
		{
			return false;
		}
		return EqualityComparer<TFirst>.Default.Equals(first, other.first)
			&& EqualityComparer<TSecond>.Default.Equals(second, other.second);
	}

	public override int GetHashCode()
	{
		int hash = 23;
		// Multiplication wraps in the default unchecked context: 23 * -1521134295 becomes
		// -626350417 before the first component's hash is added.
		hash = hash * -1521134295 + EqualityComparer<TFirst>.Default.GetHashCode(first);
		hash = hash * -1521134295 + EqualityComparer<TSecond>.Default.GetHashCode(second);
		return hash;
	}

	public override string ToString()
	{
		object[] values = new object[2];
		// Components are turned into strings first, and a null component is passed as null.
		values[0] = first != null ? first.ToString() : null;
		values[1] = second != null ? second.ToString() : null;
		return string.Format((IFormatProvider)null, StringVault.LookupString(13674), values);
	}
}
