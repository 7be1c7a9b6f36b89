/// <summary>
/// Holds a fixed set of panel display settings, set once in the constructor and read back through
/// getter methods. The constructor derives two upper-cased tokens from the dot-separated source
/// string and a WPF color copied from the WinForms border color.
/// </summary>
internal sealed class PanelStyle
{

    private readonly string primaryToken;

    private readonly string secondaryToken;

    private readonly bool isVisible;

    private readonly System.Windows.Forms.DockStyle dock;

    private readonly System.Drawing.Color borderColor;

    private readonly System.Windows.Media.Color mediaColor;

    private readonly bool isEnabled;

    private readonly string source;

    private readonly string label;

    private readonly System.Drawing.Color backColor;

    public string PrimaryToken()
    {
        return this.primaryToken;
    }

    public string SecondaryToken()
    {
        return this.secondaryToken;
    }

    public bool IsVisible()
    {
        return this.isVisible;
    }

    public System.Windows.Forms.DockStyle Dock()
    {
        return this.dock;
    }

    public System.Drawing.Color BorderColor()
    {
        return this.borderColor;
    }

    public System.Windows.Media.Color MediaColor()
    {
        return this.mediaColor;
    }

    public bool IsEnabled()
    {
        return this.isEnabled;
    }

    public string Source()
    {
        return this.source;
    }

    public string Label()
    {
        return this.label;
    }

    public System.Drawing.Color BackColor()
    {
        return this.backColor;
    }

    public PanelStyle(string source, bool isEnabled, bool isVisible, int dock, System.Drawing.Color borderColor, string label, System.Drawing.Color backColor)
    {
        this.source = source;
        // Split is called on source, so source must not be null; an empty source yields one empty
        // part, which leaves the primary token empty.
        string[] parts = source.Split(new string[]
        {
            ".",
        }, System.StringSplitOptions.None);
        this.primaryToken = parts[0].ToUpper();
        // For "ab.cd.ef" the tokens become "AB" and "CD"; parts after the second are ignored, and
        // a source with no dot gets an empty secondary token.
        this.secondaryToken = (parts.Length > 1 ? parts[1] : "").ToUpper();
        this.isVisible = isVisible;
        // The integer is cast without a range check, so callers must pass a DockStyle member
        // value.
        this.dock = (System.Windows.Forms.DockStyle)dock;
        this.borderColor = borderColor;
        // Alpha and RGB channels are copied one-to-one.
        this.mediaColor = System.Windows.Media.Color.FromArgb(borderColor.A, borderColor.R, borderColor.G, borderColor.B);
        this.isEnabled = isEnabled;
        this.label = label;
        this.backColor = backColor;
    }
}
