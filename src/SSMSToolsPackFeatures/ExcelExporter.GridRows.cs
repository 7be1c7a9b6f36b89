using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using Microsoft.SqlServer.Management.UI.Grid;

public partial class ExcelExporter
{
	/// <summary>
	/// Writes one workbook with one worksheet: the header from the table field, then the rows.
	/// </summary>
	/// <param name="sheetName">Name of the workbook.</param>
	/// <param name="rows">The rows.</param>
	private void AddWorksheet(string sheetName, IEnumerable<ExportRow> rows)
	{
		string path = Path.Combine(folder, string.Concat(sheetName, WorkbookExtension));

		using (Package package = Package.Open(path, FileMode.Create))
		{
			PackagePart part = CreateWorkbookParts(package, 1)[0];

			StreamWriter writer;
			WriteHeader(part, out writer);

			var tableId = 1;
			WriteRow(writer, table, tableId);

			foreach (var data in rows)
			{
				++tableId;
				WriteRow(writer, data, tableId);
			}

			WriteFooter(part, 1, writer);

			WriteTable(package, 1, tableId);
		}

		PartNames.Add(path);
	}

	/// <summary>
	/// Sets the table field to the grid's header and returns its rows: all cells, or only the
	/// selected ones.
	/// </summary>
	/// <param name="grid">The grid.</param>
	/// <param name="followWithTable">if set to <c>true</c>, all cells; else the selected cells.</param>
	private IEnumerable<ExportRow> SelectGridRows(GridControl grid, bool followWithTable)
	{
		var storageView = grid.GetStorageView();

		if (followWithTable)
		{
			table = CreateTable(storageView);
			var all = new List<GridCell>();
			for (long row = 0; row < grid.GridStorage.NumRows(); row++)
				for (int col = 1; col <= storageView.NumColumns(); col++)
					all.Add(new GridCell(row, col));
			return SelectGridCells(storageView, all);
		}

		var cells = grid.SelectedCells.Cast<BlockOfCells>()
			.SelectMany(block => Enumerable.Range(0, (int)block.Height)
				.SelectMany(y => Enumerable.Range(block.X, block.Width).Select(x => new GridCell(block.Y + y, x))))
			.ToList();
		table = CreateSelectionTable(storageView, cells);
		return SelectGridCells(storageView, cells);
	}

	private IEnumerable<ExportRow> SelectGridCells(StorageViewBase storageView, List<GridCell> cells)
	{
		var columns = cells.Select(item => item.Second - 1).Distinct().OrderBy(item => item).ToList();

		foreach (var row in cells.GroupBy(item => item.First).OrderBy(item => item.Key))
		{
			ExportRow retValue = new ExportRow();
			var selected = new HashSet<int>(row.Select(item => item.Second - 1));

			foreach (int col in columns)
			{
				Type colType = storageView.GetColumnInfo(col).GetFieldType();
				ExportCell dataColumn = new ExportCell
				{
					DataType = storageView.GetColumnInfo(col).GetDataTypeName().ToLower(),
					CellType = this.GetCellType(colType)
				};
				// A cell of the row that is not selected stays empty.
				if (selected.Contains(col))
					this.SetCellValue(dataColumn, storageView.GetCellValue(row.Key, col), colType);
				else
					dataColumn.Value = "";
				retValue.Cells.Add(dataColumn);
			}

			if (linesProcessed % 66 == 0)
			{
				worker.Status = "Processing Record " + linesProcessed.ToString();
				worker.ReportProgress(worker.Progress);
			}

			linesProcessed = linesProcessed + 1;

			yield return retValue;
		}
	}
}
