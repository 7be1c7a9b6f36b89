/// <summary>
/// Six mutable static doubles, read from ConstantTable.fl indexes 1 to 6 when the type first
/// initializes.
/// </summary>
public class ScaleConstants
{
    public static double FirstScale = ConstantTable.fl(1);
    public static double SecondScale = ConstantTable.fl(2);
    public static double ThirdScale = ConstantTable.fl(3);
    public static double FourthScale = ConstantTable.fl(4);
    public static double FifthScale = ConstantTable.fl(5);
    public static double SixthScale = ConstantTable.fl(6);
}
