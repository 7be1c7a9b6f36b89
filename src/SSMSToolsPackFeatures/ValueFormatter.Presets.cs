using System.Drawing;

/// <summary>The slider's preset texts and images (ImageSlider, mode 2), not in the first commit.</summary>
internal sealed partial class ValueFormatter
{
    /// <summary>A preset as a percentage, e.g. 0.25 gives "25%".</summary>
    public static string FormatPreset(double value)
    {
        return (value * 100) + "%";
    }

    /// <summary>The preset's picture; its art is not in the first commit, so a blank placeholder of the slider's size.</summary>
    public static Image GetPresetImage(double value)
    {
        return new Bitmap(85, 8);
    }
}
