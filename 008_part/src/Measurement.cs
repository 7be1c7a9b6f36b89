/*
 * Pairs a long position with a percentage, which is rounded at construction to the configured
 * PercentDecimals places; both remain settable.
 */
using System;

public class Measurement
{
  private long _position;
  private double _value;

  public Measurement(long val, double pct)
  {
    Position = val;
    Value = Math.Round(pct, SsmsToolExtension.OPTIONS.PercentDecimals);
  }

  public long Position
  {
    get { return _position; }
    set { _position = value; }
  }

  public double Value
  {
    get { return _value; }
    set { _value = value; }
  }
}
