/*
 * Decides whether find can run: a focused-grid check is made only when both settings are enabled,
 * against either the active window's frame or the Object Explorer tree.
 */
using SSMSToolsPackFeatures.EdPlus;

internal sealed class TracedInitializer2
{
    public string Name;
    public string Path;
    public string Value;
    public bool IsEnabled;
    public int Level;
}

internal sealed partial class ObjectExplorerFindGate
{
    // Active window, check for a focused grid
    internal bool CanFindInActiveWindow()
    {
        if (EdPlusSettings.Default.Enabled && EdPlusSettings.Default.EnableFindInOE)
        {
            // The DTE active window is mapped to its frame before the shared grid check.
            return CheckObjectExplorerForFocusedGrid(WindowFrameTitles.GetFrame(DteHost.Dte.ActiveWindow));
        }

        // If either setting is off, the result is false and no window is inspected.
        return false;
    }

    // Object explorer, check for a focused grid
    internal bool CanFindInObjectExplorer()
    {
        if (EdPlusSettings.Default.Enabled && EdPlusSettings.Default.EnableFindInOE)
        {
            return CheckObjectExplorerForFocusedGrid(GetActiveObjectExplorerTree());
        }

        return false;
    }
}
