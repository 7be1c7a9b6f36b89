/// <summary>
/// Holds six static double fields, each set once by the static constructor from
/// IntConstants.GetDouble; the fields stay writable, so any code can change them later.
/// </summary>
public class ScaleFactors
{
    public static double Factor1;
    public static double Factor2;
    public static double Factor3;
    public static double Factor4;
    public static double Factor5;
    public static double Factor6;

    static ScaleFactors()
    {
        ScaleFactors.Factor1 = IntConstants.GetDouble(1);
        ScaleFactors.Factor2 = IntConstants.GetDouble(2);
        ScaleFactors.Factor6 = IntConstants.GetDouble(6);
        ScaleFactors.Factor5 = IntConstants.GetDouble(5);
        ScaleFactors.Factor4 = IntConstants.GetDouble(4);
        ScaleFactors.Factor3 = IntConstants.GetDouble(3);
    }
}
