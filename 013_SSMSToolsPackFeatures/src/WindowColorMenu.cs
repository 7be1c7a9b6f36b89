/*
 * A context menu that sets, for one server, where its colored strip docks and which color it uses,
 * and keeps these in the shared WindowColoringSettings instance. SelectServer must run first,
 * because it stores the server's position in ServerName as iIndex, which the handlers use to index
 * StripDock and StripColor. A negative index stops them before they change anything. Saved changes
 * notify stateChanged with false, while a color shown only on the tab header notifies true. After
 * each change the dock items' icons are redrawn in the stored color.
 */
using System;
using System.Windows.Forms;
using SSMSToolsPackFeatures.WindowColoring;
using System.Drawing;

internal sealed partial class WindowColorMenu : ContextMenuStrip
{
    public delegate void StateChangedHandler(bool criticalVS);
    private int iIndex;
    private StateChangedHandler stateChanged;

    public void SelectServer(string strServerName)
    {
        // If the name is not in the list, IndexOf gives a negative index, which the handlers and
        // the icon refresh treat as "no server".
        iIndex = WindowColoringSettings.Instance.ServerName.IndexOf(strServerName);
        UpperlowerVisablee();
    }

    #region dock menu
    private void topToolStripMenuItem_Click(object s, EventArgs e)
    {
        SaveDockSetting(DockStyle.Top);
    }

    private void bottomToolStripMenuItem_Click(object s, EventArgs e)
    {
        SaveDockSetting(DockStyle.Bottom);
    }

    private void upperleftToolStripMenuItem_Click(object s, EventArgs e)
    {
        SaveDockSetting(DockStyle.Left);
    }

    private void upperrightToolStripMenuItem_Click(object s, EventArgs e)
    {
        SaveDockSetting(DockStyle.Right);
    }

    private void SaveDockSetting(DockStyle docked)
    {
        if (iIndex < 0) return;
        // The dock is stored as the enum's integer text, so DockStyle.Top (1) is saved as "1".
        WindowColoringSettings.Instance.StripDock[iIndex] = ((int)docked).ToString();
        OnDockTopBottomLeftRightNoneWriteSetting();
    }

    #endregion
    #region window menu
    private void customToolStripMenuItem_Click(object s, EventArgs e)
    {
        if (iIndex < 0) return;
        using (ColorDialog color = new ColorDialog())
        {
            color.AllowFullOpen = true;
            color.SolidColorOnly = false;
            color.FullOpen = true;
            color.AnyColor = true;
            // The color is stored as the signed ARGB integer in text form, so opaque red is
            // "-65536".
            color.Color = Color.FromArgb(Convert.ToInt32(WindowColoringSettings.Instance.StripColor[iIndex]));
            if (color.ShowDialog() != DialogResult.OK) return;
            WindowColoringSettings.Instance.StripColor[iIndex] = color.Color.ToArgb().ToString();
            OnDockTopBottomLeftRightNoneWriteSetting();
            (SourceControl as TabHeaderControl).SetAccentColor(Color.Empty);
            SourceControl.Refresh();
        }
        UpperlowerVisablee();
    }

    private void defaultToolStripMenuItem_Click(object s, EventArgs e)
    {
        (SourceControl as TabHeaderControl).SetAccentColor(Color.Empty);
        SourceControl.Refresh();
        // Tells the listener that no temporary accent color is active any more.
        stateChanged.Invoke(false);
        UpperlowerVisablee();
    }
    #endregion
    #region WindowColoring Notify
    private void custonVSToolStripMenuItem_Click(object s, EventArgs e)
    {
        if (iIndex < 0) return;
        using (ColorDialog color = new ColorDialog())
        {
            color.AllowFullOpen = true;
            color.SolidColorOnly = false;
            color.FullOpen = true;
            color.AnyColor = true;
            color.Color = Color.FromArgb(Convert.ToInt32(WindowColoringSettings.Instance.StripColor[iIndex]));
            if (color.ShowDialog() != DialogResult.OK) return;
            (SourceControl as TabHeaderControl).SetAccentColor(color.Color);
            SourceControl.Refresh();
            stateChanged.Invoke(true);
        }
        UpperlowerVisablee();
    }
    #endregion



    #region context Menu


    /// <summary>
    /// The settings are saved before the listener is told, so it reads the new values.
    /// </summary>
    void OnDockTopBottomLeftRightNoneWriteSetting()
    {
        WindowColoringSettings.Instance.Save();
        stateChanged.Invoke(false);
    }

    /// <summary>
    /// Builds a 42x42 icon with a black border and colored rows 1 to 33, which leaves a white band
    /// along one edge.
    /// </summary>
    private Bitmap GetColorBitMap(Color Colorstrip)
    {
        Bitmap bitColor = new Bitmap(42, 42);
        using (Graphics newGraphics = Graphics.FromImage(bitColor))
        {
            newGraphics.FillRectangle(Brushes.White, 0, 0, bitColor.Width - 1, bitColor.Height - 1);
            newGraphics.DrawRectangle(Pens.Black, 0, 0, bitColor.Width - 1, bitColor.Height - 1);
            using (var brush2 = new SolidBrush(Colorstrip))
            {
                newGraphics.FillRectangle(brush2, 1, 1, bitColor.Width - 2, 33);
            }
        }
        return bitColor;
    }

    private void UpperlowerVisablee()
    {

        if (iIndex < 0) return;
        Color iColor =  Color.FromArgb(Convert.ToInt32(WindowColoringSettings.Instance.StripColor[iIndex]));
        Bitmap colorimg = GetColorBitMap(iColor);
        Bitmap bitmapToRotate;

        // Each item gets its own copy, so rotating one copy leaves the others unchanged. The
        // source image is disposed once all copies exist.
        topToolStripMenuItem.Image = colorimg.Clone() as Bitmap;

        bitmapToRotate = colorimg.Clone() as Bitmap;
        bitmapToRotate.RotateFlip(RotateFlipType.Rotate180FlipNone);
        bottomToolStripMenuItem.Image = bitmapToRotate;

        bitmapToRotate = colorimg.Clone() as Bitmap;
        bitmapToRotate.RotateFlip(RotateFlipType.Rotate270FlipNone);
        upperrightToolStripMenuItem.Image = bitmapToRotate;

        bitmapToRotate = colorimg.Clone() as Bitmap;
        bitmapToRotate.RotateFlip(RotateFlipType.Rotate90FlipNone);
        upperleftToolStripMenuItem.Image = bitmapToRotate;

        colorimg.Dispose();
    }
    #endregion

    private void WindowColoringContextMenu()
    {

        SuspendLayout();

        ResumeLayout(false);

    }
}
