/// <summary>
/// Holds six public, writable static doubles, read from FlagTable at indexes 1 to 6 when the class
/// is first used.
/// </summary>
public class LayoutMetrics
{          
    public static double MinWidth = FlagTable.GetDouble(1);
    public static double MaxWidth = FlagTable.GetDouble(2);
    public static double MinHeight = FlagTable.GetDouble(3);
    public static double MaxHeight = FlagTable.GetDouble(4);
    public static double PaddingX = FlagTable.GetDouble(5);
    public static double PaddingY = FlagTable.GetDouble(6);
}
