using System;
using System.Runtime.InteropServices;

/// <summary>
/// The window calls that the borderless dialogs use to be dragged by their title: release the
/// mouse capture, then send the window a message (161, a caption click). 016 calls them as Tandem.e
/// and Tandem.c, a class no copy holds; 015 (Dyad) and 012 call the same two as ReleaseCapture and
/// SendMessage of this class. LicenseForm declares the same two calls for itself.
/// </summary>
internal static partial class NativeMethods
{
	[DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
	public static extern bool e();

	[DllImport("user32.dll", EntryPoint = "SendMessage")]
	public static extern int c(IntPtr hWnd, int Msg, int wParam, int lParam);
}
