using System;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Microsoft.SqlServer.Management.UI.Grid;
using Xunit;

public class ExcelExportTests
{
    static DataTable Results()
    {
        var table = new DataTable();
        table.Columns.Add("id", typeof(int));
        table.Columns.Add("name", typeof(string));
        table.Rows.Add(1, "alpha");
        table.Rows.Add(2, DBNull.Value);
        return table;
    }

    sealed class Column : IColumnInfo
    {
        readonly DataColumn column;
        public Column(DataColumn column) { this.column = column; }
        public string GetName() => column.ColumnName;
        public string GetDataTypeName() => column.DataType.Name.ToLower();
        public Type GetFieldType() => column.DataType;
    }

    // A results grid as the host shows it: its storage holds the result set's storage view.
    static GridControl Grid(DataTable results) => new GridControl
    {
        GridStorage = new ResultsGridStorage(new StorageViewBase(
            results.Columns.Cast<DataColumn>().Select(c => (IColumnInfo)new Column(c)).ToList(),
            results.Rows.Cast<DataRow>().Select(r => r.ItemArray).ToList()))
    };

    static string Sheet(string path)
    {
        using (var zip = ZipFile.OpenRead(path))
        using (var reader = new StreamReader(zip.GetEntry("xl/worksheets/sheet1.xml").Open()))
            return reader.ReadToEnd();
    }

    static ExcelExporter Exporter(string folder) =>
        new ExcelExporter(folder, 1000, new DatabaseWorker { WorkerReportsProgress = true });

    // Export of a result set (a data reader) to one .xlsx workbook: a header row, then a row per
    // record, numbers as numbers, text inline, and NULL written as NULL text when the setting asks.
    [Fact]
    public void ExcelExportWritesAResultSetAsAWorkbook()
    {
        var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "p014-" + Guid.NewGuid())).FullName;
        var settings = Type.GetType("SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings, SSMSAddIn").GetMethod("GetInstance").Invoke(null, null);
        settings.GetType().GetProperty("ReplaceNullWithNullText").SetValue(settings, true);

        var exporter = Exporter(folder);
        exporter.ExportDataReader(Results().CreateDataReader(), "results");

        var path = Assert.Single(exporter.PartNames);
        Assert.Equal(Path.Combine(folder, "results.xlsx"), path);
        var sheet = Sheet(path);
        Assert.Contains("<t>id</t>", sheet);
        Assert.Contains("<t>alpha</t>", sheet);
        Assert.Contains("<t>NULL</t>", sheet);
        Assert.Contains("<row r=\"3\">", sheet);

        // The next result set on the same exporter (the table export's workbook per table) is written too.
        exporter.ExportDataReader(Results().CreateDataReader(), "second");
        Assert.Equal(Path.Combine(folder, "second.xlsx"), exporter.PartNames.Last());
    }

    // Export of the selected cells of a results grid: only the selected columns come out, the grid's
    // row-number column (0) is not one of the storage's columns.
    [Fact]
    public void ExcelExportOfTheGridSelectionKeepsOnlyTheSelectedColumns()
    {
        var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "p014-" + Guid.NewGuid())).FullName;
        var grid = Grid(Results());
        grid.SelectedCells.Add(new BlockOfCells(0, 2) { Height = 2 });

        var exporter = Exporter(folder);
        exporter.ExportSelectedCells(new[] { grid }, false);

        var sheet = Sheet(exporter.PartNames.Single());
        Assert.Contains("<t>name</t>", sheet);
        Assert.Contains("<t>alpha</t>", sheet);
        Assert.DoesNotContain("<t>id</t>", sheet);
    }

    // With "create Excel table" on, each sheet gets a table part over its range; an empty result set
    // still gets one body row (A1:B2), as a table needs one.
    [Fact]
    public void ExcelTableOfAnEmptyResultSetKeepsOneBodyRow()
    {
        var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "p014-" + Guid.NewGuid())).FullName;
        var settings = Type.GetType("SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings, SSMSAddIn").GetMethod("GetInstance").Invoke(null, null);
        var createTable = settings.GetType().GetProperty("CreateExcelTable");
        createTable.SetValue(settings, true);
        try
        {
            var exporter = Exporter(folder);
            exporter.ExportDataReader(Results().Clone().CreateDataReader(), "empty");

            using (var zip = ZipFile.OpenRead(exporter.PartNames.Single()))
            using (var reader = new StreamReader(zip.GetEntry("xl/tables/table1.xml").Open()))
            {
                var table = reader.ReadToEnd();
                Assert.Contains("ref=\"A1:B2\"", table);
                Assert.Contains("<tableColumn id=\"2\" name=\"name\"/>", table);
            }
        }
        finally
        {
            createTable.SetValue(settings, false);
        }
    }

    // "All result sets, one workbook": every grid of the results pane becomes a sheet of one file;
    // a date before 1900 is written as text, on the 24-hour clock.
    [Fact]
    public void ExcelExportOfAllGridsWritesOneSheetPerGrid()
    {
        var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "p014-" + Guid.NewGuid())).FullName;
        var dated = Results();
        dated.Columns.Add("at", typeof(DateTime));
        dated.Rows[0]["at"] = new DateTime(1850, 1, 2, 15, 4, 5);
        var grids = new[] { Grid(dated), Grid(Results()) };

        var exporter = Exporter(folder);
        exporter.ExportGrids(grids, true);

        Assert.Contains("01/02/1850 15:04:05", Sheet(exporter.PartNames.Single()));
        using (var zip = ZipFile.OpenRead(exporter.PartNames.Single()))
        {
            Assert.NotNull(zip.GetEntry("xl/worksheets/sheet2.xml"));
            Assert.Null(zip.GetEntry("xl/worksheets/sheet3.xml"));
        }
    }
}
