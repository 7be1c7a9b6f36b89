// Parts 010 and 011 name some of the core's classes differently: the shared helpers
// (ArgumentPacker, 009 GarveBexUtil) AppInfo, the crash report (CrashReportForm, 005) ErrorDialog, a column's type (ItemTypeInfo, ItemDescriptor, 005)
// TypeBinding and ColumnKind, a row and count (RangeInfo, 005) CounterPair, and 011 the connector
// (AddInConnector, 005) HostContext. The members below are the names they call.
global using AppInfo = GarveBexUtil;
global using ErrorDialog = CrashReportForm;
global using TypeBinding = ItemTypeInfo;
global using ColumnKind = ItemDescriptor;
global using CounterPair = RangeInfo;
global using HostContext = AddInConnector;

using System;
using System.Diagnostics;
using System.Threading;

public static partial class GarveBexUtil
{
    public static string FormatArguments(params object[] objects)
    {
        return DescribeObjects(objects);
    }

    public static string GetExceptionDetails(Exception exception)
    {
        return FormatException(exception);
    }

    /// <summary>The grey hint an empty edit control shows (EM_SETCUEBANNER); 010's LoginForm sets its user name box's.</summary>
    public static void SetCueBanner(IntPtr handle, string text)
    {
        global::NativeMethods.SendMessage(handle, 0x1501u, IntPtr.Zero, text);
    }
}

public partial class ItemTypeInfo
{
    public ItemDescriptor Target { get { return Descriptor; } set { Descriptor = value; } }
    public Type TargetType { get { return ItemType; } set { ItemType = value; } }
}

public partial class RangeInfo
{
    public long Total { get { return Start; } set { Start = value; } }
}
