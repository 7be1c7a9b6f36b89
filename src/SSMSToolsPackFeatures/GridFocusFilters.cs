/*
 * Two static checks, each reporting whether the given grid control currently has input focus.
 */
using Microsoft.SqlServer.Management.UI.Grid;

internal sealed class GridFocusFilters {

    internal static bool IsGridFocused(GridControl grid) {
        return grid.Focused;
    }

    internal static bool IsGridFocusedAlternate(GridControl grid) {
        return grid.Focused;
    }
}
