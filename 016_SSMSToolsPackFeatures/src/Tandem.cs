using System;
using System.Runtime.InteropServices;

/// <summary>
/// The window calls that the borderless dialogs use to be dragged by their title: release the
/// mouse capture, then send the window a message (161, a caption click). No copy holds the class;
/// LicenseForm declares the same two calls for itself.
/// </summary>
internal static class Tandem
{
	[DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
	public static extern bool e();

	[DllImport("user32.dll", EntryPoint = "SendMessage")]
	public static extern int c(IntPtr hWnd, int Msg, int wParam, int lParam);
}
