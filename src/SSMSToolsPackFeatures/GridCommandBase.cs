using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.SqlServer.Management.UI.Grid;
using SSMSToolsPackFeatures.InsertStatements;

/// <summary>
/// The grid commands' base (declared in no part; written from its callers): the connector, the grids of the active
/// query window, and a grid's cells as script text, each value through FormatValue (null as NULL).
/// </summary>
internal abstract class GridCommandBase : TextOutput
{
    protected IList<GridControl> arr;

    protected GridCommandBase(AddInConnector host)
    {
        this.ExplorerContext = host;
    }

    protected IList<GridControl> grids
    {
        get { return this.arr; }
        set { this.arr = value; }
    }

    public virtual void Execute(int arg)
    {
    }

    public virtual void RunCommand(int arg)
    {
        this.Execute(arg);
    }

    protected virtual string FormatValue(Type dataType, object data, bool unicodeOption, string timeFormat)
    {
        return Convert.ToString(data, CultureInfo.InvariantCulture);
    }

    protected void PasteToEditor(string text)
    {
        this.InsertText(text);
    }

    /// <summary>The selected rows of the grid, a line each: the row's values, comma separated.</summary>
    protected string RowCells(GridControl grid)
    {
        var storage = grid.GetStorageView();
        var rows = grid.SelectedCells.Cast<BlockOfCells>().SelectMany(block => Enumerable.Range(0, (int)block.Height).Select(y => block.Y + y)).Distinct().OrderBy(row => row);
        return string.Concat(rows.Select(row => this.RowValues(storage, row) + Environment.NewLine));
    }

    /// <summary>The grid's rows as INSERT statements, the grid's columns named: one statement a row, or with
    /// <paramref name="multiRow"/> one statement whose VALUES list holds all rows.</summary>
    protected string ToInsertStatementsMultiRowSql(GridControl grid, bool multiRow)
    {
        var storage = grid.GetStorageView();
        string insert = "INSERT INTO #Result (" + string.Join(", ", Enumerable.Range(0, storage.NumColumns()).Select(col => "[" + storage.GetColumnInfo(col).GetName() + "]")) + ") VALUES ";
        var rows = new List<string>();
        for (long row = 0; row < storage.NumRows(); row++)
            rows.Add("(" + this.RowValues(storage, row) + ")");
        if (multiRow)
            return insert + string.Join("," + Environment.NewLine + "  ", rows) + ";" + Environment.NewLine;
        return string.Concat(rows.Select(values => insert + values + ";" + Environment.NewLine));
    }

    protected string ToInsertStatementsSql(GridControl grid)
    {
        return this.ToInsertStatementsMultiRowSql(grid, false);
    }

    private string RowValues(StorageViewBase storage, long row)
    {
        return string.Join(", ", Enumerable.Range(0, storage.NumColumns()).Select(col =>
        {
            object value = storage.GetCellValue(row, col);
            return value == null || value is DBNull ? "NULL" : this.FormatValue(value.GetType(), value, InsertStatementsSettings.GetInstance().TrimGridValues, InsertStatementsSettings.GetInstance().SelectedDateTimeFormat);
        }));
    }
}
