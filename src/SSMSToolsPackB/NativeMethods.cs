using System;
using System.Runtime.InteropServices;

/// <summary>
/// The window messages that GarveBexUtil sends (SendMessage) and posts (PostMessage).
/// </summary>
internal static partial class NativeMethods
{
	[DllImport("user32.dll", EntryPoint = "PostMessage")]
	internal static extern bool PostMessage(IntPtr hWnd, uint msg, IntPtr wParam, IntPtr lParam);

	[DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
	internal static extern IntPtr SendMessage(IntPtr hWnd, uint msg, IntPtr wParam, string lParam);
}
