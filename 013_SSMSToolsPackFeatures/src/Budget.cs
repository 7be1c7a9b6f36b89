/*
 * Holds three settable long values and derives Balance from two of them; Describe renders all four
 * as labelled lines for subclasses to extend.
 */
using System;
using System.Collections.Generic;

public abstract class Budget
{
    public long Total
    {
        get => total;
        set => total = value;
    }
    public long Offset
    {
        get => offset;
        set => offset = value;
    }
    public long Limit
    {
        get => limit;
        set => limit = value;
    }
    /// <summary>
    /// Recomputed on each read, so Total 100 and Offset 30 give 70; a larger Offset makes it
    /// negative.
    /// </summary>
    public long Balance => Total - Offset;
    public Budget()
    {
    }
    public virtual string Describe()
    {
        return $"TransferedBytes = {Total}{Environment.NewLine}FileSize = {Offset}{Environment.NewLine}TransferSpeedBps = {Limit}{Environment.NewLine}TransferPercent = {Balance}{Environment.NewLine}";
    }
    /// <summary>
    /// Returns a new empty dictionary per call unless overridden.
    /// </summary>
    public virtual Dictionary<string, object> AsDictionary()
    {
        return new Dictionary<string, object>();
    }
    private long total;
    private long offset;
    private long limit;

}
