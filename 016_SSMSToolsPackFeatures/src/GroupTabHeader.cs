/*
 * A WinForms user control that draws a tab header strip whose shape depends on its Dock setting
 * and shows text in a child label. The fill color comes from GetDisplayColor, which prefers the
 * override color over the default. Both the constructor and OnPaintBackground apply that color to
 * the label. The selected tab item and the active flag are only stored for callers to read back. A
 * size change forces an immediate repaint, and that repaint recomputes the label font from the
 * label height.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualStudio.PlatformUI.Shell.Controls;

internal sealed partial class GroupTabHeader : UserControl
{
    /// <summary>
    /// Default fill color, used only while no override is set; it stays Color.Empty until
    /// SetDefaultColor is called.
    /// </summary>
    private Color tabBackColor = Color.Empty;

    /// <summary>
    /// When true, the top-docked layout fills the full width and skips the border lines.
    /// </summary>
    private bool displayTabLabel = false;

    /// <summary>
    /// Stored and returned through the get/set pair only; painting never reads it.
    /// </summary>
    private GroupControlTabItem selectedTabItem = null;

    /// <summary>
    /// Read and written only through GetActive and SetActive; nothing in this class uses it for
    /// drawing.
    /// </summary>
    private bool isTabItemSelected = false;

    /// <summary>
    /// Override color; any value other than Color.Empty wins over tabBackColor in GetDisplayColor.
    /// </summary>
    private Color tabItemBackColor = Color.Empty;

    //UserControl override the Dispose method to clean up the component list
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    public GroupControlTabItem GetSelectedTab()
    {
        return selectedTabItem;
    }

    public void SetSelectedTab(GroupControlTabItem value)
    {
        selectedTabItem = value;
    }

    public bool GetActive()
    {
        return isTabItemSelected;
    }

    public void SetActive(bool value)
    {
        isTabItemSelected = value;
    }

    public GroupTabHeader(bool displaylabel)
    {
        // This call is required by the designer.
        InitializeComponent();
        // User painting with optimized double buffering, and all painting done in WM_PAINT, let
        // OnPaintBackground draw the whole header itself.
        SetStyle(ControlStyles.UserPaint, true);
        SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        displayTabLabel = displaylabel;
        // Both color fields are still Color.Empty at this point, so the label gets its real color
        // on the first background paint.
        tabLabel.BackColor = this.GetDisplayColor();
        // The font size is three quarters of the label height: the designer height of 38 gives
        // 28.5, and a non-positive height falls back to 20, giving 15.
        int fontSize = tabLabel.Height;
        if (fontSize <= 0)
        {
            fontSize = 20;
        }
        tabLabel.Font = new Font(tabLabel.Font.Name, Convert.ToSingle(fontSize * 0.75f));
    }

    public Color GetDisplayColor()
    {
        if (this.tabItemBackColor != Color.Empty)
        {
            return this.tabItemBackColor;
        }
        return this.tabBackColor;
    }

    public void SetDefaultColor(Color value)
    {
        tabBackColor = value;
    }

    public Color GetOverrideColor()
    {
        return tabItemBackColor;
    }

    public void SetOverrideColor(Color value)
    {
        tabItemBackColor = value;
    }

    /// <summary>
    /// Override the OnPaintBackground event in order to draw the outside shadow and the tab header
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
        // This uses the same three-quarter rule as the constructor, but with a floor of 20, so a
        // height of 12 gives 15. The font is recreated only when its unit isn't Point or its size
        // differs, so repeated paints don't keep allocating fonts.
        var fontSize = Convert.ToSingle(Math.Max(20, tabLabel.Height) * 0.75f);
        if (tabLabel.Font.Unit != GraphicsUnit.Point || (tabLabel.Font.Unit == GraphicsUnit.Point && tabLabel.Font.Size != fontSize))
        {
            tabLabel.Font = new Font(tabLabel.Font.Name, fontSize, GraphicsUnit.Point);
        }
        // Keeps the label background in step with color changes from SetDefaultColor or
        // SetOverrideColor, since those setters don't repaint.
        if (tabLabel.BackColor != this.GetDisplayColor())
        {
            tabLabel.BackColor = this.GetDisplayColor();
        }
        // Each docked branch first fills the client area with the system control color, then an
        // offset rectangle with the display color, so the strip left uncovered forms the tab's
        // edge.
        if (this.Dock == DockStyle.Top)
        {
            tabLabel.Visible = true;
            if (displayTabLabel)
            {
                // The fill starts 2 pixels above the top and is 5 pixels shorter, so at height 40
                // only rows 0 to 32 are colored.
                Rectangle shrunkArea = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y - 2, this.ClientRectangle.Width, this.ClientRectangle.Height - 5);
                using (Brush back = new SolidBrush(SystemColors.Control))
                    e.Graphics.FillRectangle(back, this.ClientRectangle);
                using (Brush shrunkBack = new SolidBrush(GetDisplayColor()))
                    e.Graphics.FillRectangle(shrunkBack, shrunkArea);
            }
            else
            {
                Rectangle shrunkArea = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y - 2, this.ClientRectangle.Width - 2, this.ClientRectangle.Height - 5);
                using (Brush back = new SolidBrush(SystemColors.Control))
                    e.Graphics.FillRectangle(back, this.ClientRectangle);
                using (Brush shrunkBack = new SolidBrush(GetDisplayColor()))
                    e.Graphics.FillRectangle(shrunkBack, shrunkArea);
                using (Pen borderPen = new Pen(SystemColors.ControlDark))
                {
                    e.Graphics.DrawLine(borderPen, this.ClientRectangle.Left, this.ClientRectangle.Bottom - 2, this.ClientRectangle.Right, this.ClientRectangle.Bottom - 2);
                    e.Graphics.DrawRectangle(borderPen, this.ClientRectangle.X, this.ClientRectangle.Y - 2, this.ClientRectangle.Width - 2, this.ClientRectangle.Height - 7);
                }
            }
        }
        else if (this.Dock == DockStyle.Bottom)
        {
            tabLabel.Visible = false;
            // This mirrors the top case: the colored area starts 2 pixels down, leaving a
            // control-colored band along the top edge.
            Rectangle shrunkArea = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y + 2, this.ClientRectangle.Width - 2, this.ClientRectangle.Height);
            using (Brush back = new SolidBrush(SystemColors.Control))
                e.Graphics.FillRectangle(back, this.ClientRectangle);
            using (Brush shrunkBack = new SolidBrush(GetDisplayColor()))
                e.Graphics.FillRectangle(shrunkBack, shrunkArea);
            using (Pen borderPen = new Pen(SystemColors.ControlDark))
                e.Graphics.DrawRectangle(borderPen, this.ClientRectangle.X, this.ClientRectangle.Y + 2, this.ClientRectangle.Width - 4, this.ClientRectangle.Height - 2);

            e.Graphics.DrawLine(Pens.White, this.ClientRectangle.X, this.ClientRectangle.Bottom - 2, this.ClientRectangle.Width - 4, this.ClientRectangle.Bottom - 2);
        }

        else if (this.Dock == DockStyle.Left)
        {
            tabLabel.Visible = false;
            // The fill is offset 4 pixels right and down but is only 2 pixels smaller, so it runs
            // past the right and bottom edges and is clipped there.
            Rectangle shrunkArea = new Rectangle(this.ClientRectangle.X + 4, this.ClientRectangle.Y + 4, this.ClientRectangle.Width - 2, this.ClientRectangle.Height - 2);
            using (Brush back = new SolidBrush(SystemColors.Control))
                e.Graphics.FillRectangle(back, this.ClientRectangle);

            using (Brush shrunkBack = new SolidBrush(GetDisplayColor()))
                e.Graphics.FillRectangle(shrunkBack, shrunkArea);
            using (Pen borderPen = new Pen(SystemColors.ControlDark))
            {
                e.Graphics.DrawRectangle(borderPen, this.ClientRectangle.X + 1, this.ClientRectangle.Y + 1, this.ClientRectangle.Width - 4, this.ClientRectangle.Height - 4);
            }
            e.Graphics.DrawLine(Pens.White, this.ClientRectangle.X + 1, this.ClientRectangle.Bottom - 1, this.ClientRectangle.Width - 1, this.ClientRectangle.Bottom - 1);
        }

        else
        {
            // The remaining dock values (None, Right, Fill) fill the whole area with the display
            // color and draw no border.
            tabLabel.Visible = true;
            using (Brush back = new SolidBrush(GetDisplayColor()))
                e.Graphics.FillRectangle(back, this.ClientRectangle);
        }
    }

    private void GroupTabHeader_SizeChanged(object sender, EventArgs e)
    {
        // Refresh invalidates and repaints at once, so the font and fills follow the new size
        // immediately.
        this.Refresh();
    }

    /// <summary>
    /// Updates the label text and color
    /// </summary>
    /// <param name="text"></param>
    /// <param name="color"></param>
    public void SetLabelText(string text, Color color)
    {
        // Only the label's text and color change here; no repaint of the header itself is
        // requested.
        tabLabel.Text = text;
        tabLabel.ForeColor = color;
    }
}
