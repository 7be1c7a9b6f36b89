/// <summary>
/// Holds the package host passed in at construction for later use.
/// </summary>
public class ExplorerContextHolder
{
    private PackageHost _package;

    public ExplorerContextHolder(PackageHost package)
    {
        _package = package;
    }
}
