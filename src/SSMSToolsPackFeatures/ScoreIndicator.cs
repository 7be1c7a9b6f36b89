/*
 * Shows the title and content in a read-only text box, and colours the right border strip and the
 * top stripe by a priority value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

internal sealed partial class ScoreIndicator : UserControl
{
    /// <summary>
    /// Defaults to priority 2, which gives empty text and a dark red border.
    /// </summary>
    public ScoreIndicator()
        : this(2, "", "")
    {

    }

    public ScoreIndicator( double priority,  string title,  string content)
    {
        InitializeComponent();
        Color P;
        _txtTip.Text = title + Environment.NewLine + Environment.NewLine + content;
        // Priority 3 falls in the middle band and gives dark orange.
        if ((priority < 2.5d))
        {
            P = Color.DarkRed;
        }
        else if ((priority >= 2.5d) && (priority < 3.5d))
        {
            P = Color.DarkOrange;
        }
        else
        {
            P = Color.DarkGreen;
        }
        // Priority 3 shows as "300% Complexidade".
        _ssmsTips.SetToolTip(_borderPanel, priority * 100 + "% Complexidade");
        _borderPanel.BackColor = P;
        _painelFundoBranco.BackColor = P;
    }
}
