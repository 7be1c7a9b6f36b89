/*
 * Holds an immutable set of display settings built from a pipe-delimited string, two flags, an
 * integer dock value and two colors. The constructor splits and uppercases the string and derives
 * a second color, and every getter then returns a stored value unchanged.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed class ThemeOption
{
    private readonly string _jobLabelRegex;
    private readonly string _jobTextRegex;
    private readonly bool _alertHighlight;
    private readonly DockStyle _alertPopupPosition;
    private readonly Color _jobHighlightColor;
    private readonly System.Windows.Media.Color _connectionAlertColor;
    private readonly bool _connectionAlertUnderline;
    private readonly string _logFilterRegex;
    private readonly string _jobPopupText;
    private readonly Color _jobSeedColor;

    public string GetCode()
    {
        return _jobLabelRegex;
    }

    public string GetLabel()
    {
        return _jobTextRegex;
    }

    public bool IsEnabled()
    {
        return _alertHighlight;
    }

    public DockStyle GetDock()
    {
        return _alertPopupPosition;
    }

    public Color GetBorderColor()
    {
        return _jobHighlightColor;
    }

    public System.Windows.Media.Color GetAccentColor()
    {
        return _connectionAlertColor;
    }

    public bool IsVisible()
    {
        return _connectionAlertUnderline;
    }

    public string GetTitle()
    {
        return _logFilterRegex;
    }

    public string GetTooltip()
    {
        return _jobPopupText;
    }

    public Color GetHighlightColor()
    {
        return _jobSeedColor;
    }

    /// <summary>
    /// jobLabelRegex must not be null, since Split is called on it. For example, "ab|cd|ef" gives
    /// GetCode "AB" and GetLabel "CD", while GetTitle keeps the raw "ab|cd|ef" and the third
    /// segment is dropped.
    /// </summary>
    public ThemeOption(string jobLabelRegex, bool alertHighlight, bool alertPopupPosition, int colorInt, Color jobHighlightColor, string logFilterRegex, Color jobSeedColor)
    {
        _logFilterRegex = jobLabelRegex;

        string[] split = jobLabelRegex.Split(new[] { '|' });

        _jobLabelRegex = split[0].ToUpper();
        // With no pipe present, GetLabel returns an empty string. ToUpper uses the current
        // culture.
        _jobTextRegex = (split.Length > 1 ? split[1] : "").ToUpper();

        // The third parameter feeds IsEnabled, while the second one (below) feeds IsVisible.
        _alertHighlight = alertPopupPosition;
        // The cast does not check its input, so an int outside the defined DockStyle values is
        // stored as is.
        _alertPopupPosition = (DockStyle)colorInt;
        _jobHighlightColor = jobHighlightColor;
        // Copies the same ARGB channels into a WPF color, so GetBorderColor and GetAccentColor
        // describe one color.
        _connectionAlertColor = System.Windows.Media.Color.FromArgb(jobHighlightColor.A, jobHighlightColor.R, jobHighlightColor.G, jobHighlightColor.B);
        _connectionAlertUnderline = alertHighlight;
        _jobPopupText = logFilterRegex;
        _jobSeedColor = jobSeedColor;
    }
}
