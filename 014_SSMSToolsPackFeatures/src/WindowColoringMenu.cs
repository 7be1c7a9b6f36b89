/*
 * Holds a context menu that edits the window-coloring strip for one server. It reads and writes
 * the color and dock entries in WindowColoringSettings at serverIndex, which FindServerIndex sets
 * from the server name. Dock and color changes are saved, then the settingChanged callback runs
 * with isPreview false. A preview only tints the source GroupHeaderControl and reports isPreview
 * true. Each change redraws the four dock icons in the current stored color.
 */
using SSMSToolsPack.SSMSToolsPackInformational.GeneralHelpers;
using SSMSToolsPackCommon.LoggingHelper;
using SSMSToolsPackCommon.Shell;
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using SSMSToolsPackFeatures.WindowColoring;
using Color = System.Drawing.Color;

internal sealed partial class WindowColoringMenu : ContextMenuStrip
{
    /// <summary>
    /// Position of the current server in the parallel ServerName, StripColor and StripDock settings
    /// lists; -1 makes every setting-backed action return early.
    /// </summary>
    private int serverIndex;

    private SettingChangedHandler settingChanged;

    public void FindServerIndex(string serverName)
    {
        // A name not found gives -1, so later clicks do nothing until a known server is set.
        serverIndex = WindowColoringSettings.Default.ServerName.IndexOf(serverName);
        UpdateDockImages();
    }

    private void DockRightMenuItem_Click(object sender, EventArgs e)
    {
        SetDock(DockStyle.Right);
    }

    private void DockLeftMenuItem_Click(object sender, EventArgs e)
    {
        SetDock(DockStyle.Left);
    }

    private void DockBottomMenuItem_Click(object sender, EventArgs e)
    {
        SetDock(DockStyle.Bottom);
    }

    private void DockTopMenuItem_Click(object sender, EventArgs e)
    {
        SetDock(DockStyle.Top);
    }

    private void SetDock(DockStyle dockStyle)
    {
        if (serverIndex < 0)
        {
            return;
        }
        // The dock is kept as the enum's integer text, so DockStyle.Right is stored as "4".
        WindowColoringSettings.Default.StripDock[serverIndex] = ((int)dockStyle).ToString();
        SaveSettings();
    }

    private void SaveSettings()
    {
        WindowColoringSettings.Default.Save();
        // The callback runs only after Save, so the listener reads values that are already
        // persisted.
        settingChanged(isPreview: false);
    }

    private void ChangeColorMenuItem_Click(object sender, EventArgs e)
    {
        if (serverIndex < 0)
        {
            return;
        }
        using ColorDialog colorDialog = new ColorDialog();
        colorDialog.AllowFullOpen = true;
        // The stored color is a signed ARGB integer in text form; opaque red is stored as
        // "-65536".
        colorDialog.Color = Color.FromArgb(Convert.ToInt32(WindowColoringSettings.Default.StripColor[serverIndex]));
        colorDialog.FullOpen = true;
        colorDialog.SolidColorOnly = false;
        colorDialog.AnyColor = true;
        if (colorDialog.ShowDialog() == DialogResult.OK)
        {
            WindowColoringSettings.Default.StripColor[serverIndex] = colorDialog.Color.ToArgb().ToString();
            SaveSettings();
            (SourceControl as GroupHeaderControl).SetAccentColor(Color.Empty);
            SourceControl.Refresh();
            UpdateDockImages();
        }
    }

    private void PreviewColorMenuItem_Click(object sender, EventArgs e)
    {
        if (serverIndex < 0)
        {
            return;
        }
        using ColorDialog colorDialog = new ColorDialog();
        colorDialog.AllowFullOpen = true;
        colorDialog.Color = Color.FromArgb(Convert.ToInt32(WindowColoringSettings.Default.StripColor[serverIndex]));
        colorDialog.FullOpen = true;
        colorDialog.SolidColorOnly = false;
        colorDialog.AnyColor = true;
        if (colorDialog.ShowDialog() == DialogResult.OK)
        {
            (SourceControl as GroupHeaderControl).SetAccentColor(colorDialog.Color);
            SourceControl.Refresh();
            settingChanged(isPreview: true);
            UpdateDockImages();
        }
    }

    private void RevertColorMenuItem_Click(object sender, EventArgs e)
    {
        (SourceControl as GroupHeaderControl).SetAccentColor(Color.Empty);
        SourceControl.Refresh();
        settingChanged(isPreview: false);
        UpdateDockImages();
    }

    private Bitmap CreateDockImage(Color color)
    {
        // The icon is a white 42x42 tile with a black border and a color band over its top 34
        // rows.
        Bitmap bitmap = new Bitmap(42, 42);
        using (Graphics graphics = Graphics.FromImage(bitmap))
        {
            graphics.FillRectangle(Brushes.White, 0, 0, bitmap.Width - 1, bitmap.Height - 1);
            graphics.DrawRectangle(Pens.Black, 0, 0, bitmap.Width - 1, bitmap.Height - 1);
            using Brush brush = new SolidBrush(color);
            graphics.FillRectangle(brush, 1, 1, bitmap.Width - 2, 33);
        }
        return bitmap;
    }

    private void UpdateDockImages()
    {
        if (serverIndex < 0)
        {
            return;
        }
        Color color = Color.FromArgb(Convert.ToInt32(WindowColoringSettings.Default.StripColor[serverIndex]));
        Bitmap bitmap = CreateDockImage(color);
        Bitmap image;
        // Rotating the top-band icon points it at each edge: 180 degrees puts the band at the
        // bottom, 270 at the left and 90 at the right.
        dockTopMenuItem.Image = bitmap.Clone() as Bitmap;
        image = bitmap.Clone() as Bitmap;
        image.RotateFlip(RotateFlipType.Rotate180FlipNone);
        dockBottomMenuItem.Image = image;
        image = bitmap.Clone() as Bitmap;
        image.RotateFlip(RotateFlipType.Rotate270FlipNone);
        dockLeftMenuItem.Image = image;
        image = bitmap.Clone() as Bitmap;
        image.RotateFlip(RotateFlipType.Rotate90FlipNone);
        dockRightMenuItem.Image = image;
        // Each menu item holds its own clone, so the source bitmap can be released here.
        bitmap.Dispose();
    }

    private void InitializeComponent()
    {
        SuspendLayout();
        ResumeLayout(performLayout: false);
    }

    public delegate void SettingChangedHandler(bool isPreview);
}
