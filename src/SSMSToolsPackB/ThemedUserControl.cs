/*
 * Base control that forwards the shell's static theme-changed event to an overridable hook and
 * offers a helper for coloring data grids. It unsubscribes when disposed, because the static event
 * would otherwise keep holding a reference to the control.
 */
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualStudio.PlatformUI;

public class ThemedUserControl : UserControl
{
    public ThemedUserControl()
    {
        VSColorTheme.ThemeChanged += VSColorTheme_ThemeChanged;
    }

    private void VSColorTheme_ThemeChanged(ThemeChangedEventArgs e)
    {
        OnThemeChanged();
    }

    protected virtual void OnThemeChanged()
    {
    }

    protected virtual void ApplyGridColors(DataGridView grid, Color foreColor, Color backColor)
    {
        Color borderColor = VSColorTheme.GetThemedColor(EnvironmentColors.ToolWindowBorderColorKey);
        grid.BorderStyle = BorderStyle.None;
        grid.BackgroundColor = backColor;
        grid.ForeColor = foreColor;
        grid.GridColor = borderColor;
        // While visual styles are enabled, headers ignore custom colors, so this must be false for
        // the header colors below to show.
        grid.EnableHeadersVisualStyles = false;
        grid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
        grid.ColumnHeadersDefaultCellStyle.BackColor = backColor;
        grid.ColumnHeadersDefaultCellStyle.ForeColor = foreColor;
        // Selection colors match the normal ones, so a selected header looks the same as an
        // unselected one.
        grid.ColumnHeadersDefaultCellStyle.SelectionBackColor = backColor;
        grid.ColumnHeadersDefaultCellStyle.SelectionForeColor = foreColor;
        grid.DefaultCellStyle.BackColor = backColor;
        grid.DefaultCellStyle.ForeColor = foreColor;
    }

    protected override void Dispose(bool disposing)
    {
        if(disposing)
            VSColorTheme.ThemeChanged -= VSColorTheme_ThemeChanged;
        
        base.Dispose(disposing);
    }
}
