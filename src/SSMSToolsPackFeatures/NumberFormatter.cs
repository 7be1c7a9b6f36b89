/// <summary>
/// The statistics' number format, under the name part 016's records call it (the class is in no
/// part): the feature's format with the settings' number of decimal places.
/// </summary>
internal sealed partial class NumberFormatter
{
    internal static string Format(double value)
    {
        return GridWindowController.FormatDecimal(value);
    }
}
