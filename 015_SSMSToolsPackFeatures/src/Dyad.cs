using System;
using System.Runtime.InteropServices;

/// <summary>
/// The window functions the features' borderless forms call to be dragged by any of their panels.
/// </summary>
internal static partial class Dyad
{
    [DllImport("user32.dll")]
    public static extern bool ReleaseCapture();

    [DllImport("user32.dll")]
    public static extern IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);
}
