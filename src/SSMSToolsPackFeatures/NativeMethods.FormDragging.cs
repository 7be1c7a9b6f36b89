using System;
using System.Runtime.InteropServices;

/// <summary>
/// The window functions the features' borderless forms call to be dragged by any of their panels
/// (015 calls the class Dyad, 016 calls them Tandem.e and Tandem.c; 012's LinkNoticeControl calls these two of NativeMethods).
/// </summary>
internal static partial class NativeMethods
{
    [DllImport("user32.dll")]
    public static extern bool ReleaseCapture();

    [DllImport("user32.dll")]
    public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
}
