/*
 * Writes a sample's two values into labels and keeps the second label right-aligned in the panel.
 */
using System.Drawing;
using System.Windows.Forms;

public partial class ReadoutControl : UserControl
{
    public ReadoutControl()
    {
        InitializeComponent();
        Dock = DockStyle.Fill;
    }

    /// <summary>
    ///     Update the controls
    /// </summary>
    public void UpdateReadings(TextSummary sample)
    {
        panelBar.BackColor = Color.FromArgb(-3355444);
        stBytesSent.Text = "" + sample.Primary.ToString();
        stBytesReceived.Text = ("" + sample.Secondary.ToString());
        // Runs after the text is set so that the auto-sized label's new width is used, leaving a
        // 19-pixel gap on the right.
        stBytesReceived.Left = panelWorkers.Width - stBytesReceived.Width - 19;
    }
}
