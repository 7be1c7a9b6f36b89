// Stand-in for the host's private results-grid assembly (UI.Grid). Called members only; the host
// stand-in fills a GridControl's storage with the rows of a result set.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.SqlServer.Management.UI.Grid
{
    public interface IGridStorage
    {
        long NumRows();
        string GetCellDataAsString(long row, int column);
    }
    public class BlockOfCells
    {
        public BlockOfCells(long row, int column) { OriginalY = Y = row; OriginalX = X = column; Width = 1; Height = 1; }
        public int X { get; set; }
        public long Y { get; set; }
        public int Width { get; set; }
        public long Height { get; set; }
        public int OriginalX { get; }
        public long OriginalY { get; }
    }
    public class BlockOfCellsCollection : List<BlockOfCells> { }
    public class GridControl : Control
    {
        private Brush m_selectionFillColor = SystemBrushes.Highlight;
        private readonly List<string> headers = new List<string>();
        public BlockOfCellsCollection SelectedCells { get; set; } = new BlockOfCellsCollection();
        public IGridStorage GridStorage { get; set; }
        public int ColumnsNumber => headers.Count;
        public void AddColumn(string header) { headers.Add(header); }
        public void GetHeaderInfo(int column, out string name, out Bitmap image) { name = headers[column]; image = null; }
        public int GetUIColumnIndexByStorageIndex(int column) => column;
        public long FirstVisibleRow { get; private set; }
        public void EnsureCellIsVisible(long row, int column) { FirstVisibleRow = row; }
        private void ClearBlockSelection() { SelectedCells = new BlockOfCellsCollection(); }
    }
}

// part 014: the storage view behind a results grid (its columns' names and types, its cells), as
// the grid exporters read it; the host stand-in fills it from a result set's table.
namespace Microsoft.SqlServer.Management.UI.Grid
{
    public interface IColumnInfo
    {
        string GetName();
        string GetDataTypeName();
    }

    public class StorageViewBase : IGridStorage
    {
        private readonly System.Data.DataTable table;

        public StorageViewBase(System.Data.DataTable table) { this.table = table; }

        public long NumRows() => table.Rows.Count;

        public int NumColumns() => table.Columns.Count;

        public string GetCellDataAsString(long row, int column) => Convert.ToString(table.Rows[(int)row][column]);

        public IColumnInfo GetColumnInfo(int column) => new ColumnInfo(table.Columns[column]);

        private sealed class ColumnInfo : IColumnInfo
        {
            private readonly System.Data.DataColumn column;
            public ColumnInfo(System.Data.DataColumn column) { this.column = column; }
            public string GetName() => column.ColumnName;
            public string GetDataTypeName() => column.DataType.Name;
        }
    }
}
