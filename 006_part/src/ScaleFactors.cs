/*
 * Holds six public static ratio values, each loaded by the static constructor from
 * ConstantReader.fk with keys 1 through 6; the fields stay writable afterwards.
 */
using System.Windows.Forms;

public class ScaleFactors
{
    public static double MinimumRatio;
    public static double MaximumRatio;
    public static double DefaultRatio;
    public static double ScaleStep;
    public static double ZoomRatio;
    public static double OffsetRatio;

    static ScaleFactors()
    {
        MinimumRatio = ConstantReader.fk(1);
        MaximumRatio = ConstantReader.fk(2);
        DefaultRatio = ConstantReader.fk(3);
        ScaleStep = ConstantReader.fk(4);
        ZoomRatio = ConstantReader.fk(5);
        OffsetRatio = ConstantReader.fk(6);
    }
}
