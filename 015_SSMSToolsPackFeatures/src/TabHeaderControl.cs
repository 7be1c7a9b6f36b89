/*
 * Draws a header strip for a tab-like group, painting its own background according to how it is
 * docked and showing a caption in a child label. The fill uses the color set through MethodAspects
 * whenever it is not Color.Empty, and otherwise the default color from SetDefaultColor.
 * OnPaintBackground also keeps the label's font sized to the control's height and its back color
 * in step with that fill. The active tab item and selected flag are only stored for callers.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.VisualStudio.PlatformUI.Shell.Controls;
using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Diagnostics.Recording;

internal sealed class TabHeaderControl : UserControl
{        
    #region Fields

    /// <summary>
    /// Fallback fill color, used only while headerBackColor is Color.Empty; it starts empty, so
    /// with neither color set the strip is filled with Color.Empty.
    /// </summary>
    private Color backColor = Color.Empty;
    /// <summary>
    /// Fixed at construction; it matters only when docked Top, where true draws the strip without
    /// the dark border.
    /// </summary>
    private bool downBar;
    private GroupControlTabItem groupItem;
    private bool isSelected;
    private Color headerBackColor;
    private IContainer components;
    private Label label;

    #endregion
    #region Public Methods
    [Log]
    public GroupControlTabItem GetActiveTab()
    {
        return groupItem;
    }

    [Log]
    public void SetActiveTab(GroupControlTabItem a)
    {
        groupItem = a;
    }

    [Log]
    public bool GetIsSelected()
    {
        return isSelected;
    }

    [Log]
    public void SetIsSelected(bool a)
    {
        isSelected = a;
    }

    [Log]
    public TabHeaderControl(bool a)
    {
        backColor = Color.Empty;
        InitializeComponent();

        // The control paints its whole background itself inside WM_PAINT, double-buffered, and
        // repaints on every resize.
        SetStyle(ControlStyles.UserPaint, true);
        SetStyle(ControlStyles.AllPaintingInWmPaint, true);
        SetStyle(ControlStyles.ResizeRedraw, true);
        SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
        downBar = a;
        // The label height (33 from InitializeComponent unless layout changed it) sets the
        // starting font size, and a non-positive height falls back to 25. This font uses the
        // default unit, so the first background paint replaces it.
        int height = label.Height;
        if (height <= 0)
            height = 25;
        label.Font = new Font(label.Font.Name, Convert.ToSingle(height * ResourceTables.GetDouble(0)));
        label.BackColor = GetEffectiveColor();
    }

    [Log]
    public Color GetEffectiveColor()
    {
        // Color.Empty means "not set": after MethodAspects(Color.Empty) and
        // SetDefaultColor(Color.Gray), this returns Gray.
        if (GetForeColor() == Color.Empty)
            return backColor;
        return GetForeColor();
    }

    [Log]
    public void SetDefaultColor(Color a)
    {
        backColor = a;
    }

    [Log]
    public Color GetForeColor()
    {
        return headerBackColor;
    }

    [Log]
    public void MethodAspects(Color a)
    {
        headerBackColor = a;
    }

    [Log]
    protected override void OnPaintBackground(PaintEventArgs a)
    {
        // The size is the label height, never below 25, times a factor from ResourceTables, in
        // World units.
        float height = Convert.ToSingle(Math.Max(25, label.Height) * ResourceTables.GetDouble(1));
        // Font and back color are replaced only when they differ, since assigning them on every
        // paint would invalidate the label again.
        if (label.Font.Unit != GraphicsUnit.World || (label.Font.Unit == GraphicsUnit.World && label.Font.Size != height))
        {
            label.Font = new Font(label.Font.Name, height, GraphicsUnit.World);
        }
        if (label.BackColor != this.GetEffectiveColor())
        {
            label.BackColor = this.GetEffectiveColor();
        }
        if (Dock == DockStyle.Top)
        {
            label.Visible = true;
            // Fills the strip one pixel higher and four pixels short, leaving a band of the system
            // Control color at the bottom and drawing no border.
            if (downBar)
            {
                var rect = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y - 1, this.ClientRectangle.Width, this.ClientRectangle.Height - 4);
                using (Brush brush = new SolidBrush(System.Drawing.SystemColors.Control))
                    a.Graphics.FillRectangle(brush, this.ClientRectangle);
                using (Brush brush = new SolidBrush(this.GetEffectiveColor()))
                    a.Graphics.FillRectangle(brush, rect);
            }
            else
            {
                // Same fill one pixel narrower, then a ControlDark line along the bottom edge and
                // an outline ending 8 pixels above the bottom.
                var rect = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y - 1, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 4);
                using (Brush brush = new SolidBrush(System.Drawing.SystemColors.Control))
                    a.Graphics.FillRectangle(brush, this.ClientRectangle);
                using (Brush brush = new SolidBrush(this.GetEffectiveColor()))
                    a.Graphics.FillRectangle(brush, rect);
                using (Pen pen = new Pen(System.Drawing.SystemColors.ControlDark))
                {
                    a.Graphics.DrawLine(pen, this.ClientRectangle.Left, this.ClientRectangle.Bottom - 1, this.ClientRectangle.Right, this.ClientRectangle.Bottom - 1);
                    a.Graphics.DrawRectangle(pen, this.ClientRectangle.X, this.ClientRectangle.Y - 1, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 8);
                }
            }
        }
        else if (Dock == DockStyle.Bottom)
        {
            // Docked Bottom, the caption is hidden and only a framed fill with a white line along
            // the bottom pixel row is drawn.
            label.Visible = false;
            var rectangle = new Rectangle(this.ClientRectangle.X, this.ClientRectangle.Y + 1, this.ClientRectangle.Width - 1, this.ClientRectangle.Height);
            using (Brush brush = new SolidBrush(System.Drawing.SystemColors.Control))
                a.Graphics.FillRectangle(brush, this.ClientRectangle);
            using (Brush brush = new SolidBrush(this.GetEffectiveColor()))
                a.Graphics.FillRectangle(brush, rectangle);
            using (Pen pen = new Pen(System.Drawing.SystemColors.ControlDark))
                a.Graphics.DrawRectangle(pen, this.ClientRectangle.X, this.ClientRectangle.Y + 1, this.ClientRectangle.Width - 4, this.ClientRectangle.Height - 1);
            a.Graphics.DrawLine(Pens.White, this.ClientRectangle.X, this.ClientRectangle.Bottom - 1, this.ClientRectangle.Width - 4, this.ClientRectangle.Bottom - 1);
        }
        else if (Dock == DockStyle.Fill)
        {
            label.Visible = false;
            // Inset four pixels from the top-left but keeping nearly full size, so the fill is
            // clipped at the right and bottom edges.
            var fillRect = new Rectangle(this.ClientRectangle.X + 4, this.ClientRectangle.Y + 4, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);
            using (Brush brush = new SolidBrush(System.Drawing.SystemColors.Control))
                a.Graphics.FillRectangle(brush, this.ClientRectangle);
            using (Brush brush = new SolidBrush(this.GetEffectiveColor()))
                a.Graphics.FillRectangle(brush, fillRect);
            using (Pen pen = new Pen(System.Drawing.SystemColors.ControlDark))
                a.Graphics.DrawRectangle(pen, this.ClientRectangle.X + 1, this.ClientRectangle.Y + 1, this.ClientRectangle.Width - 4, this.ClientRectangle.Height - 4);
            a.Graphics.DrawLine(Pens.White, this.ClientRectangle.X + 1, this.ClientRectangle.Bottom - 1, this.ClientRectangle.Width - 1, this.ClientRectangle.Bottom - 1);
        }
        else
        {
            // Any other docking shows the label and fills the whole client area with no border.
            label.Visible = true;
            using (Brush brush = new SolidBrush(this.GetEffectiveColor()))
                a.Graphics.FillRectangle(brush, this.ClientRectangle);
        }
    }
    [Log]
    public void SetLabel(string a, Color c)
    {
        // The label's back color is not set here; painting keeps it equal to the effective color.
        label.Text = a;
        label.ForeColor = c;
    }

    [Log]
    private void OnSizeChanged(object a, EventArgs e)
    {
        // Repaints at once so the dock-dependent geometry matches the new size.
        Refresh();
    }

    /// <summary>
    /// Disposes the component container only on explicit disposal (a is true), not from a
    /// finalizer.
    /// </summary>
    protected override void Dispose(bool a)
    {
        if (a)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(a);
    }

    [Log]
    private void InitializeComponent()
    {
        label = new Label();
        this.SuspendLayout();
        label.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
        label.FlatStyle = FlatStyle.Flat;
        label.Location = new Point(31, -1);
        label.Margin = new Padding(0);
        label.Name = "label";
        label.Size = new Size(32, 33);
        label.TabIndex = 0;
        this.Controls.Add(label);
        this.DoubleBuffered = true;
        this.Name = "HeaderBar";
        this.Size = new Size(34, 35);
        this.SizeChanged += new EventHandler(this.OnSizeChanged);
        this.ResumeLayout(false);
    }
    #endregion
}
