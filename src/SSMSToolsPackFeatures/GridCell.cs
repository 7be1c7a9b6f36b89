/// <summary>
/// A selected grid cell: its row, and its column in the grid, where column 0 is the row-number
/// column, so the storage column is one less.
/// </summary>
public sealed class GridCell
{
    public long First;

    public int Second;

    public GridCell(long first, int second)
    {
        First = first;
        Second = second;
    }
}
