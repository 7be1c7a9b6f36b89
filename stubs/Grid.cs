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
    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs args);
    public class SelectionChangedEventArgs : EventArgs
    {
        public SelectionChangedEventArgs(BlockOfCellsCollection blocks) { SelectedBlocks = blocks; }
        public BlockOfCellsCollection SelectedBlocks { get; }
    }
    /// <summary>A result column: its SQL type name and the type of its values.</summary>
    public interface IColumnInfo
    {
        string GetDataTypeName();
        Type GetFieldType();
        string GetName();
    }
    /// <summary>A result set's rows as the grid's storage holds them.</summary>
    public class StorageViewBase
    {
        private readonly IList<IColumnInfo> columns;
        private readonly IList<object[]> rows;
        public StorageViewBase(IList<IColumnInfo> columns, IList<object[]> rows) { this.columns = columns; this.rows = rows; }
        public IColumnInfo GetColumnInfo(int column) => columns[column];
        public object GetCellData(long row, int column) => rows[(int)row][column];
        public int NumColumns() => columns.Count;
        public long NumRows() => rows.Count;
    }
    /// <summary>A results grid's storage: it holds the storage view of the result set it shows.</summary>
    public class ResultsGridStorage : IGridStorage
    {
        private readonly StorageViewBase m_currentView;
        public ResultsGridStorage(StorageViewBase view) { m_currentView = view; }
        public long NumRows() => m_currentView.NumRows();
        public string GetCellDataAsString(long row, int column) => Convert.ToString(m_currentView.GetCellData(row, column));
    }
    public class GridControl : Control
    {
        private Brush m_selectionFillColor = SystemBrushes.Highlight;
        private readonly List<string> headers = new List<string>();
        private BlockOfCellsCollection selectedCells = new BlockOfCellsCollection();
        /// <summary>The selected blocks; a new selection raises SelectionChanged.</summary>
        public BlockOfCellsCollection SelectedCells { get => selectedCells; set { selectedCells = value; SelectionChanged?.Invoke(this, new SelectionChangedEventArgs(value)); } }
        public event SelectionChangedEventHandler SelectionChanged;
        public IGridStorage GridStorage { get; set; }
        public int ColumnsNumber => headers.Count;
        public void AddColumn(string header) { headers.Add(header); }
        public void GetHeaderInfo(int column, out string name, out Bitmap image) { name = headers[column]; image = null; }
        public int GetUIColumnIndexByStorageIndex(int column) => column;
        public int GetStorageColumnIndexByUIIndex(int column) => column;
        public long FirstVisibleRow { get; private set; }
        public void EnsureCellIsVisible(long row, int column) { FirstVisibleRow = row; }
        /// <summary>The current cell: where the first selected block starts; -1, -1 without a selection.</summary>
        public void GetCurrentCell(out long row, out int column)
        {
            row = SelectedCells.Count > 0 ? SelectedCells[0].OriginalY : -1;
            column = SelectedCells.Count > 0 ? SelectedCells[0].OriginalX : -1;
        }
        /// <summary>The stand-in's rows are a table inside the grid: the grid has focus while that table has it.</summary>
        public new bool Focused => ContainsFocus;
        private void ClearBlockSelection() { SelectedCells = new BlockOfCellsCollection(); }
    }
}
