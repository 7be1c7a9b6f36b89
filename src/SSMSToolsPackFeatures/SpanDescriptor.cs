/*
 * Abstract base holding two settable bounds and an independent offset, deriving their difference
 * on demand, with overridable text and dictionary forms.
 */
using System;
using System.Collections.Generic;

public abstract class SpanDescriptor
{
    private long upper;
    private long lower;
    private long offset;
    public long Upper
    {
        get
        {
            return upper;
        }
        set
        {
            upper = value;
        }
    }
    public long Lower
    {
        get
        {
            return lower;
        }
        set
        {
            lower = value;
        }
    }
    /// <summary>
    /// Recomputed on each read as Upper minus Lower, so it is negative when Lower exceeds Upper;
    /// for example, Upper 10 and Lower 4 give 6.
    /// </summary>
    public long Range
    {
        get
        {
            return Upper - Lower;
        }
    }
    public long Offset
    {
        get
        {
            return offset;
        }
        set
        {
            offset = value;
        }
    }

    public SpanDescriptor()
    {
    }
    /// <summary>
    /// Emits four labelled lines, each ending in Environment.NewLine.
    /// </summary>
    public virtual string Describe()
    {
        return $@"TicksStart: {Upper}{Environment.NewLine}" +
    $@"TicksStop: {Lower}{Environment.NewLine}" +
    $@"TicksDuration: {Offset}{Environment.NewLine}" +
    $@"TicksTotalCount: {Range}{Environment.NewLine}";
    }
    /// <summary>
    /// The base version returns a new empty dictionary on every call.
    /// </summary>
    public virtual Dictionary<string, object> ToDictionary()
    {
        return new Dictionary<string, object>();
    }
}
