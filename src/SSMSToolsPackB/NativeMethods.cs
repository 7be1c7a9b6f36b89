using System;
using System.Runtime.InteropServices;

/// <summary>
/// The window messages that GarveBexUtil sends (b) and posts (a).
/// </summary>
internal static partial class NativeMethods
{
	[DllImport("user32.dll", EntryPoint = "PostMessage")]
	internal static extern bool a(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

	[DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
	internal static extern IntPtr b(IntPtr hWnd, uint msg, IntPtr wParam, string lParam);
}
