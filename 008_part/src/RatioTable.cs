/// <summary>
/// Holds six public static ratios, each set to 0.75 by the static constructor; any code may
/// reassign them.
/// </summary>
public class RatioTable
{
  public static double BaseRatio;
  public static double LowRatio;
  public static double MidRatio;
  public static double HighRatio;
  public static double PeakRatio;
  public static double MaxRatio;

  public RatioTable()
  {
  }

  static RatioTable()
  {
    BaseRatio = 0.75;
    LowRatio = 0.75;
    MidRatio = 0.75;
    HighRatio = 0.75;
    PeakRatio = 0.75;
    MaxRatio = 0.75;
  }
}
