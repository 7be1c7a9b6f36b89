using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms;

/// <summary>
/// Every field is set once in the constructor and is read-only.
/// </summary>
internal sealed class ThemeInfo
{
    private readonly string _primaryCode = null;

    /// <summary>
    /// Get first part of source, upper case.
    /// </summary>
    public string PrimaryCode() => _primaryCode;

    private readonly string _secondaryCode = null;

    /// <summary>
    /// Get second part of source, upper case, or empty if there is none.
    /// </summary>
    public string SecondaryCode() => _secondaryCode;

    private readonly bool _isEnabled = false;

    /// <summary>
    /// Get if enabled.
    /// </summary>
    public bool IsEnabled() => _isEnabled;

    private readonly DockStyle _dockSide;

    /// <summary>
    /// Get dock style.
    /// </summary>
    public DockStyle DockSide() => _dockSide;

    private readonly System.Drawing.Color _accentColor;

    /// <summary>
    /// Get accent color.
    /// </summary>
    public System.Drawing.Color AccentColor() => _accentColor;

    private readonly System.Windows.Media.Color _mediaColor;

    /// <summary>
    /// Get accent color as media color.
    /// </summary>
    public System.Windows.Media.Color MediaColor() => _mediaColor;

    private readonly bool _isDefault;

    /// <summary>
    /// Get if default.
    /// </summary>
    public bool IsDefault() => _isDefault;

    private readonly string _source = null;

    /// <summary>
    /// Get source text as given.
    /// </summary>
    public string Source() => _source;

    private readonly string _label = null;

    /// <summary>
    /// Get label.
    /// </summary>
    public string Label() => _label;

    private readonly System.Drawing.Color _highlightColor;

    /// <summary>
    /// Get highlight color.
    /// </summary>
    public System.Drawing.Color HighlightColor() => _highlightColor;

    /// <summary>
    /// Display settings.
    /// </summary>
    /// <param name="source">Source text, split into primary and secondary part.</param>
    /// <param name="isDefault">If default.</param>
    /// <param name="isEnabled">If enabled.</param>
    /// <param name="dockSide">Dock style value.</param>
    /// <param name="accentColor">Accent color.</param>
    /// <param name="label">Label.</param>
    /// <param name="highlightColor">Highlight color.</param>
    public ThemeInfo(string source, bool isDefault, bool isEnabled, int dockSide,
        System.Drawing.Color accentColor, string label, System.Drawing.Color highlightColor)
    {
        _source = source;
        // Splits on every single space with empty entries kept, so "ab  cd" gives "ab", "", "cd"
        // and the secondary part is empty; anything after the second part is dropped. A null
        // source throws here, after _source is already assigned.
        string[] parts = source.Split(new string[] { " " }, StringSplitOptions.None);
        _primaryCode = parts[0].ToUpper();
        // With no space in the source, the secondary part is the empty string rather than null.
        // ToUpper uses the current culture.
        _secondaryCode = (parts.Length > 1 ? parts[1] : "").ToUpper();
        _isDefault = isDefault;
        _isEnabled = isEnabled;
        // The int is cast without a range check, so a value outside the DockStyle members is
        // stored as is.
        _dockSide = (DockStyle)dockSide;
        _accentColor = accentColor;
        // Copies the same alpha, red, green and blue bytes into a WPF colour, e.g. ARGB
        // 255,0,120,215 stays 255,0,120,215.
        _mediaColor = System.Windows.Media.Color.FromArgb(accentColor.A, accentColor.R, accentColor.G, accentColor.B);
        _label = label;
        _highlightColor = highlightColor;
    }
}
