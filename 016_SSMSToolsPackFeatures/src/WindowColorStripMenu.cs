/*
 * Provides a context menu for a server's colored window strip. It finds the server's slot in the
 * saved WindowColoringSettings lists by name, then lets the user dock the strip on one side, pick
 * and save a strip color, or set and clear a color override that is held only by the
 * GroupTabHeader that opened the menu. Saved changes call Save and then the refresh delegate with
 * false, while setting an override calls it with true. SetServerIndex must run first, since the
 * index-based handlers read the stored index.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SSMSToolsPackFeatures.WindowColoring;

internal sealed partial class WindowColorStripMenu : ContextMenuStrip
{
    /// <summary>
    /// Signature of the refresh callback; withColors is true only after an override is set, and
    /// false after saved changes or after the override is removed.
    /// </summary>
    public delegate void StateChangedHandler(bool withColors);

    /// <summary>
    /// Store the index of the server the color is for
    /// </summary>
    private int _InstanceIndex;
    private StateChangedHandler _refreshEvent = null;

    /// <summary>
    /// Store the index of the server the color is for 
    /// </summary>
    public void SetServerIndex(string serverName)
    {
        // IndexOf gives -1 for a name not in the list, and every method that uses the index then
        // returns at once, so nothing is written.
        _InstanceIndex = WindowColoringSettings.Default.ServerName.IndexOf(serverName);

        UpdateContextMenu();
    }

    #region Events
    #region Panel Locations
    private void TopToolStripMenuItem_Click(object sender, EventArgs e)
    {
        ApplyPanelLocation(DockStyle.Top);
    }

    private void BottomToolStripMenuItem_Click(object sender, EventArgs e)
    {
        ApplyPanelLocation(DockStyle.Bottom);
    }

    private void LeftToolStripMenuItem_Click(object sender, EventArgs e)
    {
        ApplyPanelLocation(DockStyle.Left);
    }

    private void RightToolStripMenuItem_Click(object sender, EventArgs e)
    {
        ApplyPanelLocation(DockStyle.Right);
    }

    private void ApplyPanelLocation(DockStyle style)
    {
        if (_InstanceIndex < 0) return;
        // DockStyle is stored as its number in text, so Top is saved as "1" and Right as "4".
        WindowColoringSettings.Default.StripDock[_InstanceIndex] = ((int) style).ToString();

        UpdatePanelFromSettings();
    }

    private void UpdatePanelFromSettings()
    {
        // Saves first, so the settings are written before the refresh delegate is called.
        WindowColoringSettings.Default.Save();

        _refreshEvent(false);
    }
    #endregion
    #region Color Events
    private void ChooseColorToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (_InstanceIndex < 0) return;
        using (ColorDialog colorDialog = new ColorDialog
        {
            AllowFullOpen = true,
            AnyColor = true,
            Color = Color.FromArgb(Convert.ToInt32(WindowColoringSettings.Default.StripColor[_InstanceIndex])),
            FullOpen = true,
            SolidColorOnly = false
        })
        {
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                // Colors are kept as the signed ARGB integer in text: opaque red, 0xFFFF0000, is
                // stored as "-65536", which Convert.ToInt32 and Color.FromArgb turn back into the
                // same color.
                WindowColoringSettings.Default.StripColor[_InstanceIndex] = colorDialog.Color.ToArgb().ToString();

                (SourceControl as GroupTabHeader).SetOverrideColor(Color.Empty);
                // The override was cleared just before, so the header redraws with the newly saved
                // color rather than an old override.
                SourceControl.Refresh();
                UpdatePanelFromSettings();
                UpdateContextMenu();
            }
        }
    }

    private void OverrideColorToolStripMenuItem_Click(object sender, EventArgs e)
    {
        if (_InstanceIndex < 0) return;
        using (ColorDialog colorDialog = new ColorDialog
        {
            AllowFullOpen = true,
            AnyColor = true,
            Color = Color.FromArgb(Convert.ToInt32(WindowColoringSettings.Default.StripColor[this._InstanceIndex])),
            FullOpen = true,
            SolidColorOnly = false
        })
        {
            // The chosen color goes only to the header and is never written to the settings; the
            // dialog still opens at the saved color, not at a current override.
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                (SourceControl as GroupTabHeader).SetOverrideColor(colorDialog.Color);
                SourceControl.Refresh();
                _refreshEvent(true);
                UpdateContextMenu();
            }
        }
    }

    private void RemoveColorToolStripMenuItem_Click(object sender, EventArgs e)
    {
        (this.SourceControl as GroupTabHeader).SetOverrideColor(Color.Empty);
        SourceControl.Refresh();
        UpdateContextMenu();
        // Needs no server index, since it only clears the header's override and leaves the saved
        // color as it is.
        _refreshEvent(false);
    }
    #endregion
    #endregion

    #region Setup
    private System.Drawing.Bitmap GetImage(Color withColor)
    {
        Bitmap b;
        // A 43 by 43 icon is white with a black border and has a color band 39 wide and 38 high
        // from (1,1), which leaves white margins on the right and bottom that the flips move to
        // other sides.
        Bitmap bmp = new Bitmap(43, 43);
        ////resets the drawing on the bitmap back to defaults
        using (Graphics g = Graphics.FromImage(bmp))
        {
            g.FillRectangle(Brushes.White, 0, 0, bmp.Width - 1, bmp.Height - 1);
            g.DrawRectangle(Pens.Black, 0, 0, bmp.Width - 1, bmp.Height - 1);

            using (Brush brush = new SolidBrush(withColor))
                g.FillRectangle(brush, 1, 1, bmp.Width - 4, 38);

            // Only the Graphics is disposed; the bitmap is returned live and the caller owns it.
            b = bmp;
        }

        return b;
    }

    /// <summary>
    /// Setup the menu panel
    /// </summary>
    private void UpdateContextMenu()
    {
        if (_InstanceIndex < 0) return; //// Bail if out of range

        Bitmap backgroundArrow;
        Color setColor;

        //// Set to previous value
        setColor = Color.FromArgb(Convert.ToInt32(WindowColoringSettings.Default.StripColor[this._InstanceIndex]));

        //// Apply image and direction
        using (Bitmap image = GetImage(setColor))
        {
            // Each item gets its own clone, because RotateFlip changes a bitmap in place and the
            // source image is disposed when this block ends.
            topToolStripMenuItem.Image = (Bitmap)image.Clone();

            backgroundArrow = (Bitmap)image.Clone();
            backgroundArrow.RotateFlip(RotateFlipType.RotateNoneFlipX);
            bottomToolStripMenuItem.Image = backgroundArrow;

            backgroundArrow = (Bitmap)image.Clone();
            backgroundArrow.RotateFlip(RotateFlipType.RotateNoneFlipY);
            leftToolStripMenuItem.Image = backgroundArrow;

            backgroundArrow = (Bitmap)image.Clone();
            backgroundArrow.RotateFlip(RotateFlipType.Rotate90FlipXY);
            rightToolStripMenuItem.Image = backgroundArrow;
        }
    }

    /// <summary>
    /// Only suspends and resumes layout; passing false means no layout pass is forced.
    /// </summary>
    private void InitializeComponent()
    {
        SuspendLayout();
        ResumeLayout(false);
    }
    #endregion
}
