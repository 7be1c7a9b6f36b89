using System.Drawing;

/// <summary>The summary indicator's other half, not in the first commit.</summary>
internal sealed partial class StatusIndicatorPanel
{
    /// <summary>Colours the indicator by the level in the bands of ItemCard's strip: up to 4 green, up to 5 orange, above red.</summary>
    private void UpdateColor()
    {
        this.panel.BackColor = this.level <= 4 ? Color.DarkGreen : this.level <= 5 ? Color.DarkOrange : Color.DarkRed;
    }
}
