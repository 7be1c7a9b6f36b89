using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// One news item of the what's-new dialog (no part declares it): its title, subtitle and text one
/// under the other, as high as they need at the dialog's width.
/// </summary>
internal sealed class InfoLinkPanel : UserControl
{
    public InfoLinkPanel(string title, string subtitle, string body)
    {
        Width = 398;
        int top = 6;
        foreach (Label label in new[]
        {
            new Label { Text = title, Font = new Font(Font, FontStyle.Bold) },
            new Label { Text = subtitle, ForeColor = Color.DimGray },
            new Label { Text = body }
        })
        {
            label.Location = new Point(12, top);
            label.Width = Width - 24;
            label.Height = TextRenderer.MeasureText(label.Text, label.Font, new Size(label.Width, 0), TextFormatFlags.WordBreak).Height + 2;
            Controls.Add(label);
            top = label.Bottom;
        }
        Height = top + 6;
    }
}
