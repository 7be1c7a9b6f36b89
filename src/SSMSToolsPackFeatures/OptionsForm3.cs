using SSMSToolsPackFeatures.TextFormat;

/// <summary>
/// The T-SQL formatting options as the format feature opens them. The feature builds its keyword
/// table anew on each format, so nothing has to run once the options are applied.
/// </summary>
public class OptionsForm3 : FormatOptionsDialog
{
    public OptionsForm3() : base(delegate { })
    {
    }
}
