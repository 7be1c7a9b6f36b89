/*
 * Holds two pairs of longs and two doubles as plain get/set properties on top of TallyMap<string>,
 * and overrides Describe to append them as labelled text lines.
 */
using System;
using System.Collections.Generic;

public class RangeCache : TallyMap<string>
{
  private KeyValuePair<long, long> _Second;
  private KeyValuePair<long, long> _Entries;
  private double _High;
  private double _Offset;

  public KeyValuePair<long, long> Second
  {
    get
    {
      return this._Second;
    }
    set
    {
      this._Second = value;
    }
  }

  public KeyValuePair<long, long> Entries
  {
    get
    {
      return this._Entries;
    }
    set
    {
      this._Entries = value;
    }
  }

  public double High
  {
    get
    {
      return this._High;
    }
    set
    {
      this._High = value;
    }
  }

  public double Offset
  {
    get
    {
      return this._Offset;
    }
    set
    {
      this._Offset = value;
    }
  }

  public override string Describe()
  {
    // The base Describe text comes first and DefaultToString comes last, with a newline after each
    // labelled value. In the two pair lines the format puts Value before Key, so Entries of (4096,
    // 10) prints as "Top Pages Memory Size: 10: 4096".
    return base.Describe() + string.Format("PageReads: {0}", (object) this.High) + Environment.NewLine + string.Format("PageLooks: {0}", (object) this.Offset) + Environment.NewLine + string.Format("Top Pages Memory Size: {1}: {0}", (object) this.Entries.Key, (object) this.Entries.Value) + Environment.NewLine + string.Format("Bottom Pages Memory Size: {1}: {0}", (object) this.Second.Key, (object) this.Second.Value) + Environment.NewLine + this.DefaultToString();
  }
}
