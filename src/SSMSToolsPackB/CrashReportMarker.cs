/// <summary>
/// Marker texts of the crash report grid, used by their names.
/// </summary>
public enum CrashReportMarker
{
    My_Ready,
    My_Cel_Acht
}
