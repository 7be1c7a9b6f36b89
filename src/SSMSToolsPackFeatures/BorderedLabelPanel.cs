/*
 * Draws a colored panel whose border shape depends on which edge it is docked to, and hosts one
 * label whose font size follows the label's height. The fill color is the custom color when one is
 * set, otherwise the fallback color. Both are plain fields, changed through setter methods and
 * read on every background paint. OnPaintBackground does all the drawing and also brings the
 * label's font and back color back in line, while any size change forces a full Refresh.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal sealed class BorderedLabelPanel : UserControl
{
    public BorderedLabelPanel()
    {
        InitializeComponent();

        // Set Control Styles //
        SetStyle(ControlStyles.ResizeRedraw, true);
        SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        SetStyle(ControlStyles.UserPaint, true);
        SetStyle(ControlStyles.AllPaintingInWmPaint, true);

        var labelHeight = l_DarkPanel.Height;
        // With the designer height of 23 this gives 23 * 1.16 = 26.68 in the font's default unit,
        // or 8 * 1.16 when the height is 0; the first paint replaces it with a pixel-sized font.
        l_DarkPanel.Font = new Font(l_DarkPanel.Font.Name, Convert.ToSingle(((labelHeight > 0) ? labelHeight : 8) * 1.16));

        // Field initializers have already run, so both colors are still empty here and the label
        // starts with Color.Empty.
        l_DarkPanel.BackColor = GetEffectiveColor();
    }


    #region "BackColorConstant Property"

    /// <summary>
    /// Fallback fill color, used only while the custom color is empty; ResetColors sets it to
    /// SystemColors.Control.
    /// </summary>
    private Color BackColorConstant = Color.Empty;

    /// <summary>
    /// Custom fill color; its default value equals Color.Empty, which means no custom color, so
    /// setting Color.Empty again returns to the fallback.
    /// </summary>
    private Color ForeColorConstant;

    public Color GetEffectiveColor()
    {
        if (GetCustomColor() == Color.Empty)
        {
            return BackColorConstant;
        }
        else
        {
            return GetCustomColor();
        }
    }

    public void SetFallbackColor(Color value)
    {
        BackColorConstant = value;
    }

    public Color GetCustomColor()
    {
        return ForeColorConstant;
    }

    public void SetCustomColor(Color value)
    {
        ForeColorConstant = value;
    }

    #endregion


    protected override void OnPaintBackground(PaintEventArgs e)
    {
        // Pixel size equals the label height with a floor of 8, e.g. height 23 gives 23 px.
        var darkPanelFontSize = Convert.ToSingle(Math.Max(8, l_DarkPanel.Height) * 1);

        // A new Font is built only when the unit or the size differs, so repeated paints reuse the
        // existing font.
        if (l_DarkPanel.Font.Unit != GraphicsUnit.Pixel || l_DarkPanel.Font.Unit == GraphicsUnit.Pixel && l_DarkPanel.Font.Size != darkPanelFontSize)
        {
            l_DarkPanel.Font = new Font(l_DarkPanel.Font.Name, darkPanelFontSize, GraphicsUnit.Pixel); // Dark panel font size is determined by panel height rather than control font size
        }

        if (l_DarkPanel.BackColor != GetEffectiveColor())
        {
            l_DarkPanel.BackColor = GetEffectiveColor();
        }

        // Top: the colored fill starts one pixel above the client area, so its top edge is
        // clipped; for a 24x25 client the fill is (0,-1,23,23).
        if (Dock == DockStyle.Top)
        {
            l_DarkPanel.Visible = true;

            var fill2 = new Rectangle(ClientRectangle.X, ClientRectangle.Y - 1, ClientRectangle.Width - 1, ClientRectangle.Height - 2);

            using (var g1 = new SolidBrush(SystemColors.Control)) { e.Graphics.FillRectangle(g1, ClientRectangle); }
            using (var g1 = new SolidBrush(GetEffectiveColor())) { e.Graphics.FillRectangle(g1, fill2); }
            using (var p = new Pen(SystemColors.ControlDark))
            {
                e.Graphics.DrawLine(p, ClientRectangle.Left, ClientRectangle.Bottom - 1, ClientRectangle.Right, ClientRectangle.Bottom - 1);
                e.Graphics.DrawRectangle(p, ClientRectangle.X, ClientRectangle.Y - 1, ClientRectangle.Width - 1, ClientRectangle.Height - 2);
            }
        }
        else if (Dock == DockStyle.Bottom)
        {
            // Bottom: the label is hidden, the fill starts one pixel down, and a white line is
            // drawn on the last row.
            l_DarkPanel.Visible = false;

            var fill2 = new Rectangle(ClientRectangle.X, ClientRectangle.Y + 1, ClientRectangle.Width - 1, ClientRectangle.Height);

            using (var g1 = new SolidBrush(SystemColors.Control)) { e.Graphics.FillRectangle(g1, ClientRectangle); }
            using (var g1 = new SolidBrush(GetEffectiveColor())) { e.Graphics.FillRectangle(g1, fill2); }
            using (var p = new Pen(SystemColors.ControlDark))
            {
                e.Graphics.DrawRectangle(p, ClientRectangle.X, ClientRectangle.Y + 1, ClientRectangle.Width - 2, ClientRectangle.Height - 1);
            }
            e.Graphics.DrawLine(Pens.White, ClientRectangle.X, ClientRectangle.Bottom - 1, ClientRectangle.Width - 2, ClientRectangle.Bottom - 1);
        }
        else if (Dock == DockStyle.Fill)
        {
            // Fill: the border is inset by 1 and the colored area by 2 on the top and left.
            l_DarkPanel.Visible = false;

            var fill2 = new Rectangle(ClientRectangle.X + 2, ClientRectangle.Y + 2, ClientRectangle.Width - 1, ClientRectangle.Height - 1);

            using (var g1 = new SolidBrush(SystemColors.Control)) { e.Graphics.FillRectangle(g1, ClientRectangle); }
            using (var g1 = new SolidBrush(GetEffectiveColor())) { e.Graphics.FillRectangle(g1, fill2); }
            using (var p = new Pen(SystemColors.ControlDark))
            {
                e.Graphics.DrawRectangle(p, ClientRectangle.X + 1, ClientRectangle.Y + 1, ClientRectangle.Width - 2, ClientRectangle.Height - 2);
            }
            e.Graphics.DrawLine(Pens.White, ClientRectangle.X + 1, ClientRectangle.Bottom - 1, ClientRectangle.Width - 1, ClientRectangle.Bottom - 1);
        }
        else
        {
            // Any other dock style: the label is shown and the whole client area is filled, with
            // no border.
            l_DarkPanel.Visible = true;

            using (var g1 = new SolidBrush(GetEffectiveColor())) { e.Graphics.FillRectangle(g1, ClientRectangle); }
        }
    }


    public void ResetColors()
    {
        // Only the fallback is reset, so a custom color set earlier still wins.
        SetFallbackColor(SystemColors.Control);
    }


    public void SetLabel(string message, Color color)
    {
        l_DarkPanel.Text = message;
        l_DarkPanel.ForeColor = color;
    }


    private void DoubledBuffered_Resized(object sender, EventArgs e)
    {
        // Refresh repaints at once, so the dock-dependent border is redrawn at the new size.
        Refresh();
    }


    #region internal class code

    private IContainer components;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }


    /// <summary>
    /// Builds the single label at (21,-1), size 22x23, inside a 24x25 control, anchors it to the
    /// top and hooks SizeChanged; ResumeLayout(false) skips an immediate layout pass.
    /// </summary>
    private void InitializeComponent()
    {
        SuspendLayout();

        l_DarkPanel = new Label();

        Controls.Add(l_DarkPanel);
        DoubleBuffered = true;
        l_DarkPanel.Anchor = AnchorStyles.Top;
        l_DarkPanel.FlatStyle = FlatStyle.Flat;
        l_DarkPanel.Location = new Point(21, -1);
        l_DarkPanel.Margin = new Padding(0);
        l_DarkPanel.Name = "l_DarkPanel";
        l_DarkPanel.Size = new Size(22, 23);
        l_DarkPanel.TabIndex = 1;
        Name = "DarkUserControl";
        Size = new Size(24, 25);
        SizeChanged += DoubledBuffered_Resized;

        ResumeLayout(false);
    }


    private Label l_DarkPanel;

    #endregion
}
