/*
 * An immutable pair of values with value semantics. Equals compares both parts with their default
 * comparers, GetHashCode combines both parts' hash codes, and ToString fills a loaded format
 * string with the two parts' text.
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
		// A null argument or an object of another type makes other null, so the expression below
		// returns false.
		if (object.ReferenceEquals(this, other))
		{
			return true;
		}
		return other != null
			&& EqualityComparer<TFirst>.Default.Equals(this.first, other.first)
			&& EqualityComparer<TSecond>.Default.Equals(this.second, other.second);
	}

	public override int GetHashCode()
	{
		// The first part's hash is added to a seed product, the sum is scaled, and the second
		// part's hash is added, so pairs that are equal under Equals get equal hashes.
		return (ConstantTable.fk(6) * ConstantTable.fk(3) + EqualityComparer<TFirst>.Default.GetHashCode(this.first)) * ConstantTable.fk(3) + EqualityComparer<TSecond>.Default.GetHashCode(this.second);
	}

	public override string ToString()
	{
		string format = ResourceStringLoader.GetString(30474);
		object[] array = new object[2];
		TFirst t = this.first;
		// A null part is passed as null, which string.Format renders as empty text.
		array[0] = (t != null) ? t.ToString() : null;
		TSecond t2 = this.second;
		array[1] = (t2 != null) ? t2.ToString() : null;
		return string.Format(null, format, array);
	}
}
