// Parts 010 and 011 name the core's shared helpers (ArgumentPacker, 005) AppInfo and its crash
// report (CrashReportForm, 005) ErrorDialog. The members below are the names they call.
global using AppInfo = ArgumentPacker;
global using ErrorDialog = CrashReportForm;

using System;
using System.Runtime.InteropServices;

public static partial class ArgumentPacker
{
    public static string FormatArguments(params object[] objects)
    {
        return k(objects);
    }

    public static string GetExceptionDetails(Exception exception)
    {
        return l(exception);
    }

    /// <summary>
    /// Shows the text as a grey hint in the empty edit control (EM_SETCUEBANNER).
    /// </summary>
    public static void SetCueBanner(IntPtr handle, string text)
    {
        SendMessage(handle, 0x1501, IntPtr.Zero, text);
    }

    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    private static extern IntPtr SendMessage(IntPtr handle, int message, IntPtr wParam, string lParam);
}
