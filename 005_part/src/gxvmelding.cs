/// <summary>
/// Marker texts of the crash report grid, used by their names.
/// </summary>
public enum gxvmelding
{
    My_Ready,
    My_Cel_Acht
}
