/*
 * Immutable Pair and Triple holders with value equality, usable as dictionary or set keys. Each
 * compares and hashes its fields through EqualityComparer<T>.Default, so null fields equal null
 * and hash as 0.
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
        return first;
    }

    public T1 GetSecond()
    {
        return second;
    }

    public T2 GetThird()
    {
        return third;
    }

    public Triple(T0 t0, T1 t1, T2 t2)
    {
        first = t0;
        second = t1;
        third = t2;
    }

    public override bool Equals(object obj)
    {
        // The as-cast yields null for any other type, including a Triple with different type
        // arguments, so those are never equal.
        var t = obj as Triple<T0, T1, T2>;
        if (t == null)
            return false;

        if (!EqualityComparer<T0>.Default.Equals(first, t.first))
            return false;

        if (!EqualityComparer<T1>.Default.Equals(second, t.second))
            return false;

        return EqualityComparer<T2>.Default.Equals(third, t.third);
    }

    public override int GetHashCode()
    {
        // Multiplies the running hash by -1521134295 before adding each next field, so field order
        // matters; unchecked lets overflow wrap instead of throwing.
        return unchecked((((EqualityComparer<T0>.Default.GetHashCode(first) * -1521134295) + EqualityComparer<T1>.Default.GetHashCode(second)) * -1521134295) + EqualityComparer<T2>.Default.GetHashCode(third));
    }

    public override string ToString()
    {
        // String.Format prints null arguments as empty text, e.g. "(1, , x)".
        return String.Format("({0}, {1}, {2})", first == null ? null : first.ToString(), second == null ? null : second.ToString(), third == null ? null : third.ToString());

    }
}

internal sealed class Pair<T0, T1>
{
    private readonly T0 first;
    private readonly T1 second;

    public T0 GetFirst()
    {
        return first;
    }

    public T1 GetSecond()
    {
        return second;
    }

    public Pair(T0 t0, T1 t1)
    {
        first = t0;
        second = t1;
    }

    public override bool Equals(object obj)
    {
        var t = obj as Pair<T0, T1>;
        if (t == null)
            return false;

        if (!EqualityComparer<T0>.Default.Equals(first, t.first))
            return false;

        return EqualityComparer<T1>.Default.Equals(second, t.second);
    }

    public override int GetHashCode()
    {
        // Field hashes 1 and 2 give -1521134295 + 2 = -1521134293.
        return unchecked(-1521134295 * EqualityComparer<T0>.Default.GetHashCode(first) + EqualityComparer<T1>.Default.GetHashCode(second));
    }

    public override string ToString()
    {
        return String.Format("({0}, {1})", first == null ? null : first.ToString(), second == null ? null : second.ToString());

    }
}
