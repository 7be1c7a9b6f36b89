/*
 * Holds three or two values that never change and compares them by value, so instances can serve
 * as dictionary keys or set members. Both types compare item by item with the default equality
 * comparers. They hash with a seeded multiply-and-add chain and format their items through a fixed
 * format string.
 */
using System;
using System.Collections.Generic;

internal sealed class Triple<T0, T1, T2>
{
	private readonly T0 item1;

	private readonly T1 item2;

	private readonly T2 item3;

	public T0 GetItem1()
	{
		return item1;
	}

	public T1 GetItem2()
	{
		return item2;
	}

	public T2 GetItem3()
	{
		return item3;
	}

	public Triple(T0 item1, T1 item2, T2 item3)
	{
		this.item1 = item1;
		this.item2 = item2;
		this.item3 = item3;
	}

	public override bool Equals(object obj)
	{
		Triple<T0, T1, T2> other = obj as Triple<T0, T1, T2>;
		// Reference shortcut; a different type or null makes other null and the result false.
		if ((object)this == (object)other)
		{
			return true;
		}
		return other != null
			&& EqualityComparer<T0>.Default.Equals(item1, other.item1)
			&& EqualityComparer<T1>.Default.Equals(item2, other.item2)
			&& EqualityComparer<T2>.Default.Equals(item3, other.item3);
	}

	public override int GetHashCode()
	{
		// Computed as ((s*m + h1)*m + h2)*m + h3 with seed s = IntTable.fh(2) and multiplier m =
		// IntTable.fh(3); a null item adds 0, and equal triples hash alike because Equals uses the
		// same comparers.
		return ((IntTable.fh(2) * IntTable.fh(3) + EqualityComparer<T0>.Default.GetHashCode(item1)) * IntTable.fh(3) + EqualityComparer<T1>.Default.GetHashCode(item2)) * IntTable.fh(3) + EqualityComparer<T2>.Default.GetHashCode(item3);
	}

	public override string ToString()
	{
		string format = StringTable.fd(8232);
		object[] values = new object[3];
		// Null items are passed as null, which string.Format renders as empty text; the null
		// provider means the current culture is used.
		values[0] = item1 != null ? item1.ToString() : null;
		values[1] = item2 != null ? item2.ToString() : null;
		values[2] = item3 != null ? item3.ToString() : null;
		return string.Format((IFormatProvider)null, format, values);
	}
}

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
		if ((object)this == (object)other)
		{
			return true;
		}
		return other != null
			&& EqualityComparer<TFirst>.Default.Equals(first, other.first)
			&& EqualityComparer<TSecond>.Default.Equals(second, other.second);
	}

	public override int GetHashCode()
	{
		// Same chain with two items: (s*m + h1)*m + h2, seeded with IntTable.fh(6).
		return (IntTable.fh(6) * IntTable.fh(3) + EqualityComparer<TFirst>.Default.GetHashCode(first)) * IntTable.fh(3) + EqualityComparer<TSecond>.Default.GetHashCode(second);
	}

	public override string ToString()
	{
		string format = StringTable.fd(8316);
		object[] values = new object[2];
		values[0] = first != null ? first.ToString() : null;
		values[1] = second != null ? second.ToString() : null;
		return string.Format((IFormatProvider)null, format, values);
	}
}
