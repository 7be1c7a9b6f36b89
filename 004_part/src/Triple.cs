/*
 * An immutable triple of values with value semantics, built like Pair: Equals compares all three
 * parts with their default comparers, GetHashCode folds their hash codes in order, and ToString
 * fills a loaded format string with the parts' text.
 */
using System;
using System.Collections.Generic;

internal sealed class Triple<T0, T1, T2>
{
	private readonly T0 first;

	private readonly T1 second;

	private readonly T2 third;

	public T0 GetFirst()
	{
		return this.first;
	}

	public T1 GetSecond()
	{
		return this.second;
	}

	public T2 GetThird()
	{
		return this.third;
	}

	public Triple(T0 first, T1 second, T2 third)
	{
		this.first = first;
		this.second = second;
		this.third = third;
	}

	public override bool Equals(object obj)
	{
		Triple<T0, T1, T2> other = obj as Triple<T0, T1, T2>;
		if (object.ReferenceEquals(this, other))
		{
			return true;
		}
		// The && chain stops at the first part that differs, so later parts are not compared.
		return other != null
			&& EqualityComparer<T0>.Default.Equals(this.first, other.first)
			&& EqualityComparer<T1>.Default.Equals(this.second, other.second)
			&& EqualityComparer<T2>.Default.Equals(this.third, other.third);
	}

	public override int GetHashCode()
	{
		// Each part's hash is folded in turn as ((seed + h0) scaled + h1) scaled + h2, so the
		// result depends on order and triples with swapped parts usually hash differently.
		return ((ConstantTable.fk(2) * ConstantTable.fk(3) + EqualityComparer<T0>.Default.GetHashCode(this.first)) * ConstantTable.fk(3) + EqualityComparer<T1>.Default.GetHashCode(this.second)) * ConstantTable.fk(3) + EqualityComparer<T2>.Default.GetHashCode(this.third);
	}

	public override string ToString()
	{
		string format = ResourceStringLoader.GetString(30558);
		object[] array = new object[3];
		T0 t = this.first;
		// Null parts are passed as null, which string.Format renders as empty text.
		array[0] = (t != null) ? t.ToString() : null;
		T1 t2 = this.second;
		array[1] = (t2 != null) ? t2.ToString() : null;
		T2 t3 = this.third;
		array[2] = (t3 != null) ? t3.ToString() : null;
		return string.Format(null, format, array);
	}
}
