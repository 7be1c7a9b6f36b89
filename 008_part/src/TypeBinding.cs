/*
 * Mutable holder that pairs an h node with a target Type; both properties read and write their
 * fields with no checks.
 */
using System;

public class TypeBinding
{
    private h node;
    private Type targetType;

    public h Node
    {
        get
        {
            return node;
        }
        set
        {
            node = value;
        }
    }

    public Type TargetType
    {
        get
        {
            return targetType;
        }
        set
        {
            targetType = value;
        }
    }
}
