using System;
using System.Runtime.InteropServices;

/// <summary>
/// The window message that UiExtensions sends to stop and restart a control's redrawing.
/// </summary>
internal static class NativeHelper
{
    public const int WM_SETREDRAW = 0x000B;

    [DllImport("user32.dll")]
    public static extern IntPtr SendMessage(IntPtr handle, int message, int wParam, int lParam);
}
