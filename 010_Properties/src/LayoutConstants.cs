/// <summary>
/// Holds layout numbers in public static fields. The static constructor assigns them before first
/// use, but any code can overwrite them afterwards.
/// </summary>
public class LayoutConstants
{
    public static double BaseScale;
    public static double LineWeight;
    public static double MarginWidth;
    public static double PaddingHeight;
    public static double GapSize;
    public static double ZoomFactor;

    static LayoutConstants()
    {
        BaseScale = 0.1;
        LineWeight = 0.01;
        MarginWidth = 0.001;
        PaddingHeight = 56.0;
        GapSize = 28.0;
        ZoomFactor = 14.0;
    }
}
