using System.Drawing;
using System.Windows.Forms;

public partial class ScreenshotAddIn
{
    /// <summary>
    /// The connector creates the feature at its start; the feature puts its screenshot commands on
    /// the add-in's menu.
    /// </summary>
    public ScreenshotAddIn(AddInConnector owner) : base(owner)
    {
        this.AddMenuCommands();
    }

    /// <summary>
    /// The picture of the host's main window (full) or of its active window, as they show on the
    /// screen; null when there is no such window.
    /// </summary>
    private Bitmap CaptureBitmap(bool full)
    {
        Control control = Control.FromHandle(full ? base.Host.Dte.MainWindow.HWnd : base.Host.Dte.ActiveWindow.HWnd);
        if (control == null)
        {
            return null;
        }
        Bitmap bitmap = new Bitmap(control.Width, control.Height);
        control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
        return bitmap;
    }
}
