using System;
using System.Linq;
using Microsoft.SqlServer.Management.UI.Grid;
using Xunit;

public class ResultsGridTests
{
    class Column : IColumnInfo
    {
        readonly Type type;
        public Column(Type type) { this.type = type; }
        public string GetDataTypeName() => type.Name.ToLower();
        public Type GetFieldType() => type;
        public string GetName() => type.Name;
    }

    // A results column's type is read through the grid's storage; grid column n is storage column
    // n - 1, and the kinds the add-in exports by are Number (bool too), Text (Guid too), Bytes, Date,
    // and TimeSpan for anything else.
    [Fact]
    public void ResultColumnTypesAreClassifiedByKind()
    {
        var types = new[] { typeof(bool), typeof(Guid), typeof(byte[]), typeof(DateTimeOffset), typeof(char) };
        var view = new StorageViewBase(types.Select(t => (IColumnInfo)new Column(t)).ToList(), new object[0][]);
        Assert.Equal(new[] { ItemDescriptor.Number, ItemDescriptor.Text, ItemDescriptor.Bytes, ItemDescriptor.Date, ItemDescriptor.TimeSpan },
            Enumerable.Range(1, 5).Select(i => view.GetColumnTypeInfo(i).Target).ToArray());
        Assert.Equal("guid", view.GetColumnDataTypeName(2));
    }

    // The selected cells are listed row by row; the grid's first column (the row numbers) is skipped.
    [Fact]
    public void SelectedGridCellsSkipTheRowNumberColumn()
    {
        var grid = new GridControl();
        grid.SelectedCells.Add(new BlockOfCells(3, 0) { Width = 2, Height = 2 });
        Assert.Equal(new[] { "3:1", "4:1" }, grid.GetGridCells().Select(c => c.Total + ":" + c.Count));
    }
}
