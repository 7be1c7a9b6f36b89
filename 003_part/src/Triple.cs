/*
 * Immutable three-value holder with value equality, for use as a composite key in dictionaries or
 * sets. Equals and GetHashCode both work through the default comparer of each component type, so
 * equal triples also hash alike. ToString fills a format string from StringTable with the three
 * component texts.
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
		return this.first;
	}

	public TSecond GetSecond()
	{
		return this.second;
	}

	public TThird GetThird()
	{
		return this.third;
	}

	public Triple(TFirst first, TSecond second, TThird third)
	{
		this.first = first;
		this.second = second;
		this.third = third;
	}

	public override bool Equals(object obj)
	{
		Triple<TFirst, TSecond, TThird> other = obj as Triple<TFirst, TSecond, TThird>;
		// A reference check comes first; a non-Triple argument leaves other null and returns false
		// below.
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
		if (!EqualityComparer<TSecond>.Default.Equals(this.second, other.second))
		{
			return false;
		}
		return EqualityComparer<TThird>.Default.Equals(this.third, other.third);
	}

	public override int GetHashCode()
	{
		// Folds the three component hashes in order with multipliers from ConstantTable, so
		// reordering the components usually changes the result.
		return ((ConstantTable.fi(2) * ConstantTable.fi(3) + EqualityComparer<TFirst>.Default.GetHashCode(first)) * ConstantTable.fi(3) + EqualityComparer<TSecond>.Default.GetHashCode(second)) * ConstantTable.fi(3) + EqualityComparer<TThird>.Default.GetHashCode(third);
	}

	public override string ToString()
	{
		string text = StringTable.fe(38261);
		object[] args = new object[3];
		// Null components become null arguments, which string.Format shows as empty text.
		args[0] = this.first != null ? this.first.ToString() : null;
		args[1] = this.second != null ? this.second.ToString() : null;
		args[2] = this.third != null ? this.third.ToString() : null;
		return string.Format((IFormatProvider)null, text, args);
	}
}
