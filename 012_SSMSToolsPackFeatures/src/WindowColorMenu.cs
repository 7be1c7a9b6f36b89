/*
 * Builds the context menu for one server's colored window panel, letting the user change the strip
 * color, set a color on the panel alone, clear the panel's coloring, or move the strip to another
 * side. The constructor creates seven fixed-size items and calls SelectServer, which finds the
 * server's index in the shared WindowColoringSettings lists. That index addresses the parallel
 * StripColor and StripDock lists, and each handler that reads those lists returns early when the
 * index is -1. Stored changes go through SaveSettings, which saves and then runs the owner's
 * callback. SetImage then redraws the four arrow icons from the stored color.
 */
using System;
using PostSharp.Aspects;

#region Using Directives

using System.Drawing;
using System.Windows.Forms;

using SSMSToolsPackFeatures.Properties;

using SSMSToolsPackFeatures.WindowColoring;

#endregion

[DebuggerAspect("Imposes the debugger's behavior for throws in windows forms deletegates")]
internal sealed class WindowColorMenu : ContextMenuStrip
{
    private ToolStripMenuItem _setColour;
    private ToolStripMenuItem _setCustomColour;
    private ToolStripMenuItem _remove;
    private ToolStripMenuItem _up;
    private ToolStripMenuItem _down;
    private ToolStripMenuItem _left;
    private ToolStripMenuItem _right;

    /// <summary>
    /// Result of IndexOf on ServerName, used to index StripColor and StripDock; -1 means the server
    /// was not found and the menu leaves the settings alone.
    /// </summary>
    private int _colourIndex = -1;

    /// <summary>
    /// Supplied by the owner and run after each saved change and after removing coloring, so the
    /// owner can redraw the strips.
    /// </summary>
    private RefreshCallback _stripItemOrderChanged;

    public WindowColorMenu(RefreshCallback stripItemOrderChanged, string serverName)
    {
        _stripItemOrderChanged = stripItemOrderChanged;

        #region Design

        // Each item is fixed at 29x31 with AutoSize off; the four arrow items get no image here
        // because SetImage draws theirs from the stored color.
        this._up = new ToolStripMenuItem(LanguageProvider.GetString("UP"));
        this._up.AutoSize = false;
        this._up.Size = new Size(29, 31);
        this._up.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
        this._up.ImageAlign = ContentAlignment.MiddleRight;
        this._up.Click += this.UpClick;

        this._down = new ToolStripMenuItem(LanguageProvider.GetString("DOWN"));
        this._down.AutoSize = false;
        this._down.Size = new Size(29, 31);
        this._down.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
        this._down.ImageAlign = ContentAlignment.MiddleRight;
        this._down.Click += this.DownClick;

        this._left = new ToolStripMenuItem(LanguageProvider.GetString("LEFT"));
        this._left.AutoSize = false;
        this._left.Size = new Size(29, 31);
        this._left.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
        this._left.ImageAlign = ContentAlignment.MiddleRight;
        this._left.Click += this.LeftClick;

        this._right = new ToolStripMenuItem(LanguageProvider.GetString("RIGHT"));
        this._right.AutoSize = false;
        this._right.Size = new Size(29, 31);
        this._right.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
        this._right.ImageAlign = ContentAlignment.MiddleRight;
        this._right.Click += this.RightClick;

        _setColour = new ToolStripMenuItem(LanguageProvider.GetString("SETCOLOR"));
        _setColour.AutoSize = false;
        _setColour.Size = new Size(29, 31);
        _setColour.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
        _setColour.Image = Resources.blank;
        _setColour.ImageAlign = ContentAlignment.MiddleRight;
        _setColour.Click += this.OpenColourPicker;

        this._setCustomColour = new ToolStripMenuItem(LanguageProvider.GetString("SETCUSTOMCOLOR"));
        this._setCustomColour.AutoSize = false;
        this._setCustomColour.Size = new Size(29, 31);
        this._setCustomColour.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
        this._setCustomColour.Image = Resources.blank;
        this._setCustomColour.ImageAlign = ContentAlignment.MiddleRight;
        this._setCustomColour.Click += this.OpenCustomColourPicker;

        this._remove = new ToolStripMenuItem(LanguageProvider.GetString("DELETESERVERLISTBOX"));
        this._remove.AutoSize = false;
        this._remove.Size = new Size(29, 31);
        this._remove.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
        this._remove.Image = Resources.blank;
        this._remove.ImageAlign = ContentAlignment.MiddleRight;
        this._remove.Click += this.RemoveWindowColouring;

        // Runs after the items exist, because SetImage assigns images to them.
        this.SelectServer(serverName);

        this.Items.Add(this._setColour);
        this.Items.Add(this._setCustomColour);
        this.Items.Add(this._remove);
        this.Items.Add(this._up);
        this.Items.Add(this._down);
        this.Items.Add(this._left);
        this.Items.Add(this._right);
        this.AutoSize = false;
        this.Width = 29;
        this.Height = 30;

        #endregion
    }

    public delegate void RefreshCallback();

    /// <summary>
    /// Public so the owner can point the menu at another server; when the name is not found, the
    /// index becomes -1 and the arrow icons keep their previous images.
    /// </summary>
    public void SelectServer(string serverName)
    {
        this._colourIndex = WindowColoringSettings.Current.ServerName.IndexOf(serverName);

        this.SetImage();
    }

    private void UpClick(object sender, EventArgs e)
    {
        this.ChangeStripOrder(DockStyle.Top);
    }

    private void DownClick(object sender, EventArgs e)
    {
        this.ChangeStripOrder(DockStyle.Bottom);
    }

    private void LeftClick(object sender, EventArgs e)
    {
        this.ChangeStripOrder(DockStyle.Left);
    }

    private void RightClick(object sender, EventArgs e)
    {
        this.ChangeStripOrder(DockStyle.Right);
    }

    /// <summary>
    /// Stores the DockStyle's integer value as a string, so Left is saved as "3" and Right as "4".
    /// </summary>
    private void ChangeStripOrder(DockStyle direction)
    {
        if (this._colourIndex < 0)
        {
            return;
        }
        WindowColoringSettings.Current.StripDock[this._colourIndex] = ((int)direction).ToString();
        this.SaveSettings();
    }

    /// <summary>
    /// Saves first, then notifies, so the callback runs only after Save has returned.
    /// </summary>
    private void SaveSettings()
    {
        //save
        WindowColoringSettings.Current.Save();

        this._stripItemOrderChanged();
    }

    private void OpenColourPicker(object sender, EventArgs e)
    {
        if (this._colourIndex < 0)
        {
            return;
        }
        using (var dlg = new ColorDialog())
        {
            // Allows the user to define custom colors.
            dlg.AllowFullOpen = true;

            // Shows the custom colors section when the dialog opens.
            dlg.FullOpen = true;

            // Enables the user to pick any color from the dialog.
            dlg.AnyColor = true;

            // Allows dithered colors.
            dlg.SolidColorOnly = false;

            // The stored color is the decimal string of an ARGB integer; for example "-16777216"
            // is 0xFF000000, opaque black. A null entry converts to 0, which is fully transparent
            // black.
            dlg.Color = Color.FromArgb(Convert.ToInt32(WindowColoringSettings.Current.StripColor[this._colourIndex]));

            // Shows the dialog.
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Written back in the same ToArgb decimal form that the read above expects.
                WindowColoringSettings.Current.StripColor[this._colourIndex] = dlg.Color.ToArgb().ToString();

                this.SaveSettings();

                // SourceControl is the control the menu was opened on; it is repainted so the new
                // strip color shows at once.
                SourceControl.Refresh();

                this.SetImage();
            }
        }
    }

    private void OpenCustomColourPicker(object sender, EventArgs e)
    {
        if (this._colourIndex < 0)
        {
            return;
        }
        using (var dlg = new ColorDialog())
        {
            dlg.AllowFullOpen = true;
            dlg.FullOpen = true;
            dlg.SolidColorOnly = false;
            dlg.AnyColor = true;
            dlg.Color = Color.FromArgb(Convert.ToInt32(WindowColoringSettings.Current.StripColor[this._colourIndex]));

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                (SourceControl as BorderedLabelPanel).SetCustomColor(dlg.Color);

                SourceControl.Refresh();

                this.SetImage();
            }
        }
    }

    /// <summary>
    /// Has no index check because it reads no settings lists; passing Color.Empty clears the
    /// panel's own color, and the callback runs without a save.
    /// </summary>
    private void RemoveWindowColouring(object sender, EventArgs e)
    {
        var windowColour = SourceControl as BorderedLabelPanel;
        windowColour.SetCustomColor(Color.Empty);

        SourceControl.Refresh();

        this._stripItemOrderChanged();

        this.SetImage();
    }

    /// <summary>
    /// Draws one bitmap and gives each arrow item its own clone, rotated clockwise so the colored
    /// band lands on that side: none for up, 180° for down, 270° for left and 90° for right. The
    /// source bitmap is then disposed.
    /// </summary>
    private void SetImage()
    {
        if (this._colourIndex < 0)
        {
            return;
        }

        var bmp = OERectangle(Color.FromArgb(Convert.ToInt32(WindowColoringSettings.Current.StripColor[this._colourIndex])));

        this._up.Image = (Image)bmp.Clone();

        var i = (Bitmap)bmp.Clone();
        i.RotateFlip(RotateFlipType.Rotate180FlipNone);
        this._down.Image = (Image)i;

        i = (Bitmap)bmp.Clone();
        i.RotateFlip(RotateFlipType.Rotate270FlipNone);
        this._left.Image = (Image)i;

        i = (Bitmap)bmp.Clone();
        i.RotateFlip(RotateFlipType.Rotate90FlipNone);
        this._right.Image = (Image)i;

        bmp.Dispose();
    }

    /// <summary>
    /// Draws a 31x31 white square with a black border and fills a colored band 27 pixels wide and
    /// 23 high from (1,1), which leaves white rows along the bottom; the band marks which edge the
    /// strip docks to.
    /// </summary>
    private Bitmap OERectangle(Color c)
    {
        var b = new Bitmap(31, 31);
        using (Graphics g = Graphics.FromImage(b))
        {
            g.FillRectangle(Brushes.White, 0, 0, b.Width - 1, b.Height - 1);
            g.DrawRectangle(Pens.Black, 0, 0, b.Width - 1, b.Height - 1);
            using (var br = new SolidBrush(c))
            {
                g.FillRectangle(br, 1, 1, b.Width - 4, 23);
            }
        }
        return b;
    }

    #region private void InitializeContextMenuStrip()
    private void InitializeContextMenuStrip()
    {
        this.SuspendLayout();
        this.ResumeLayout(false);
    }
    #endregion
}
