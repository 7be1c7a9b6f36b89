using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Microsoft.SqlServer.Management.UI.Grid;
using System.Globalization;
using System.ComponentModel;
using System.Data;
using SSMSToolsPackFeatures.ExcelExport;
using System.IO.Packaging;
using System.Security;

/// <summary>
/// Exports query results and grid selections to Excel workbooks.
/// </summary>
public partial class ExcelExporter
{
	/// <summary>
	/// Content type for the Excel Worksheets
	/// </summary>
	const string WorksheetContentType =
		"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml";

	/// <summary>
	/// Content type for the Excel Workbook
	/// </summary>
	const string WorkbookContentType =
		"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml";

	/// <summary>
	/// Content type for the Excel Styles
	/// </summary>
	const string StylesContentType =
		"application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml";

	/// <summary>
	/// Content type for the Excel Table
	/// </summary>
	const string TableContentType =
		"application/vnd.openxmlformats-officedocument.spreadsheetml.table+xml";

	/// <summary>
	/// Content Relationship for the Excel Worksheets
	/// </summary>
	const string WorksheetRelationship = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet";

	/// <summary>
	/// Content Relationship for the Excel Workbook
	/// </summary>
	const string OfficeDocumentRelationship = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument";

	/// <summary>
	/// Content Relationship for the Table
	/// </summary>
	const string TableRelationship = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/table";

	/// <summary>
	/// Content Relationship for the Styles
	/// </summary>
	const string StylesRelationship = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles";

	/// <summary>
	/// Namespace of the spreadsheet markup
	/// </summary>
	const string SpreadsheetNamespace = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";

	/// <summary>
	/// Namespace of the relationships
	/// </summary>
	const string RelationshipNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

	const string WorkbookPath = "/xl/workbook.xml";
	const string WorksheetPath = "/xl/worksheets/sheet{0}.xml";
	const string StylesPath = "/xl/styles.xml";
	const string TablePath = "/xl/tables/table{0}.xml";

	const string WorkbookStart = @"<?xml version=""1.0"" encoding=""UTF-8"" standalone=""yes""?><workbook xmlns=""";
	const string RelationshipNamespaceStart = @""" xmlns:r=""";
	const string SheetsStart = @"""><sheets>";
	const string SheetEntry = @"<sheet name=""Sheet{0}"" sheetId=""{1}"" r:id=""{2}""/>";
	const string WorkbookEnd = "</sheets></workbook>";

	const string StylesStart = @"<?xml version=""1.0"" encoding=""UTF-8"" standalone=""yes""?><styleSheet xmlns=""";
	/// <summary>
	/// Style index 1 applies built-in number format 14 (date) and index 2 applies 22 (date and
	/// time); DateStyleStart and DateTimeStyleStart refer to these positions, so the xf order must
	/// stay fixed.
	/// </summary>
	const string StylesBody = @"""><fonts count=""1""><font/></fonts><fills count=""1""><fill><patternFill patternType=""none""/></fill></fills><borders count=""1""><border/></borders><cellStyleXfs count=""1""><xf/></cellStyleXfs><cellXfs count=""3""><xf/><xf numFmtId=""14"" applyNumberFormat=""1""/><xf numFmtId=""22"" applyNumberFormat=""1""/></cellXfs>";
	/// <summary>
	/// Written only when tables are created, between cellXfs and the end of the styleSheet.
	/// </summary>
	const string TableStyles = @"<dxfs count=""0""/><tableStyles count=""0"" defaultTableStyle=""TableStyleMedium2""/>";
	const string StylesEnd = "</styleSheet>";

	const string WorksheetHeader = @"<?xml version=""1.0"" encoding=""UTF-8"" standalone=""yes""?><worksheet xmlns=""http://schemas.openxmlformats.org/spreadsheetml/2006/main"" xmlns:r=""http://schemas.openxmlformats.org/officeDocument/2006/relationships""><sheetData>";
	const string RowStart = @"<row r=""";
	const string RowStartEnd = @""">";
	const string RowEnd = "</row>";
	const string CellStart = @"<c r=""";
	const string CellTypeStart = @""" t=""";
	const string ValueStart = @"""><v>";
	const string CellEnd = "</v></c>";
	const string InlineStringStart = @"""><is><t>";
	const string InlineStringEnd = "</t></is></c>";
	const string DateStyleStart = @""" s=""1""><v>";
	const string DateTimeStyleStart = @""" s=""2""><v>";

	const string TableStart = @"<?xml version=""1.0"" encoding=""UTF-8"" standalone=""yes""?><table xmlns=""http://schemas.openxmlformats.org/spreadsheetml/2006/main"" id=""{0}"" name=""Table{1}"" displayName=""Table{2}"" ref=""A1:{3}{4}"" totalsRowShown=""0""><autoFilter ref=""A1:{5}{6}""/><tableColumns count=""{7}"">";
	const string TableColumn = @"<tableColumn id=""{0}"" name=""{1}""/>";
	const string TableEnd = @"</tableColumns><tableStyleInfo name=""TableStyleMedium2"" showFirstColumn=""0"" showLastColumn=""0"" showRowStripes=""1"" showColumnStripes=""0""/></table>";

	const string StringCellType = "inlineStr";
	const string BinaryCellType = "str";
	const string NumberCellType = "n";
	const string BooleanCellType = "b";
	const string DateCellType = "date";

	const string DateTypeName = "date";
	const string DateTimeOffsetTypeName = "datetimeoffset";
	const string systemTimeTypeName = "time";

	const string NullText = "NULL";
	const string WorkbookExtension = ".xlsx";
	const string GridFilePrefix = "Grid";
	const string SelectionFilePrefix = "Selection";

	const int MaxCellLength = 32767;
	const int MaxBinaryLength = 16382;
	const double dateOffset = 1;

	private static readonly DateTime MinAcceptableOADate = new DateTime(1900, 1, 1);

	/// <summary>
	/// The worksheet
	/// </summary>
	private int worksheet;

	/// <summary>
	/// The target folder
	/// </summary>
	private string folder;

	/// <summary>
	/// Generated column letters
	/// </summary>
	private static IList<string>
		columnLetters;

	/// <summary>
	/// The _worker
	/// </summary>
	private DatabaseWorker worker;

	/// <summary>
	/// The shared string count
	/// </summary>
	private long sharedStringCount;

	/// <summary>
	/// The lines processed
	/// </summary>
	private long linesProcessed;

	/// <summary>
	/// The table
	/// </summary>
	private ExportRow table;


	/// <summary>
	/// Is an Excel table created for each page
	/// </summary>
	private bool createExcelTable;

	/// <summary>
	/// Gets the paths of the written workbooks.
	/// </summary>
	public List<string> PartNames { get; private set; }

	static ExcelExporter()
	{
		char[] values = ("ABCDEFGHIJ" + "KLMNOPQRST" + "UVWXYZ").ToCharArray();

		var singleCharCodes = (from value in values
							   select value.ToString()).OrderBy(value => value);

		var doubleCharCodes = (from valueOne in values
							   from valueTwo in values
							   select valueOne.ToString() + valueTwo)
						  .OrderBy(value => value);

		// Ordinal ordering of the generated codes matches Excel's column order within each length,
		// for example Z then AA, AZ then BA.
		var tripleCharCodes = (from subCode in
								(from valueOne in values
								 from valueTwo in values
								 select new { ValueOne = valueOne, ValueTwo = valueTwo })
							   from value in values
							   select subCode.ValueOne.ToString() + subCode.ValueTwo + value)
							  .OrderBy(value => value);

		// Only the first 575 codes are kept (A..Z, AA..ZZ, then AAA..); a grid with more than 575
		// columns would run past this list in WriteRow.
		columnLetters = singleCharCodes.Concat(doubleCharCodes).Concat(tripleCharCodes).Take(575).ToList();
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ExcelExporter"/> class.
	/// </summary>
	/// <param name="folder">The target folder.</param>
	/// <param name="worksheet">The worksheet.</param>
	public ExcelExporter(string folder, int worksheet)
		: this(
			folder, worksheet,
			null
		)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="ExcelExporter"/> class.
	/// </summary>
	/// <param name="folder">The target folder.</param>
	/// <param name="worksheet">The worksheet.</param>
	/// <param name="worker">The worker.</param>
	public ExcelExporter(string folder, int worksheet, DatabaseWorker worker)
	{
		createExcelTable = ExcelExportSettings.GetInstance()
			.CreateExcelTable;

		this.folder = folder;
		this.worksheet = worksheet;

		// A default DatabaseWorker is used when none is given, so progress reporting never finds a null
		// worker during export; it reports progress, as the export calls ReportProgress.
		this.worker = worker ?? new DatabaseWorker { WorkerReportsProgress = true };

		PartNames = new List<string>();
	}

	/// <summary>
	/// Adds to report.
	/// </summary>
	/// <param name="reader">The reader.</param>
	/// <param name="sheetName">Name of the sheet.</param>
	public void ExportDataReader(IDataReader reader, string sheetName)
	{
		IEnumerable<ExportRow>
			msSqlCells = null;

		linesProcessed = 0;

		table = CreateTable(reader);

		msSqlCells = SelectRows(reader);

		AddWorksheet(sheetName, msSqlCells);

		// The worker is cleared after export, so SelectRows cannot report progress again on this
		// instance.
		worker = null;
	}

	/// <summary>
	/// Adds to report.
	/// </summary>
	/// <param name="grids">The grids.</param>
	/// <param name="followWithTable">if set to <c>true</c> [follow with table].</param>
	public void ExportGrids(IList<GridControl> grids, bool followWithTable)
	{
		IEnumerable<ExportRow>
			gridCells = null;

		var dt = DateTime.Now;
		string sheetName = dt.ToString("MMdd");

		if (followWithTable == true)
		{
			// With followWithTable set, all grids go into one workbook, with one worksheet per
			// grid.
			SaveWorkbook(string.Concat(GridFilePrefix, sheetName), grids, followWithTable: true);
		}
		else
		{
			int
				i = 1;

			foreach (GridControl grid in grids)
			{
				sharedStringCount = 0;

				gridCells = SelectGridRows(grid, followWithTable: true);

				AddWorksheet(string.Concat(GridFilePrefix, sheetName, "_", (i++).ToString()), gridCells);
			}
		}


		this.worker = null;
	}

	/// <summary>
	/// Adds to report2.
	/// </summary>
	/// <param name="grids">The grids.</param>
	/// <param name="followWithTable">if set to <c>true</c> [follow with table].</param>
	public void ExportSelectedCells(IList<GridControl> grids, bool followWithTable)
	{
		IEnumerable<ExportRow>
			gridCells = null;

		var dt = DateTime.Now;
		string
			sheetName = dt.ToString("MMddyyyymm");


		if (followWithTable == true)
		{
			SaveWorkbook(string.Concat(SelectionFilePrefix, sheetName), grids, followWithTable: false);
		}
		else
		{
			int
				i = 1;

			foreach (GridControl grid in grids)
			{
				this.sharedStringCount = 0;

				// Grids with no selected cells are skipped, and the numbering suffix advances only
				// for exported grids.
				if (grid.SelectedCells.Count > 0)
				{
					gridCells = SelectGridRows(grid, followWithTable: false);

					AddWorksheet(string.Concat(SelectionFilePrefix, sheetName, "_", (i++).ToString()), gridCells);
				}
			}
		}

		this.worker = null;
	}

	/// <summary>
	/// Writes one workbook with a worksheet for each grid.
	/// </summary>
	/// <param name="sheetName">Name of the workbook.</param>
	/// <param name="grids">The grids.</param>
	/// <param name="followWithTable">if set to <c>true</c> [follow with table].</param>
	private void SaveWorkbook(string sheetName, IList<GridControl> grids, bool followWithTable)
	{
		string fileName = null;
		PackagePart part = null;
		int iCount = 0;
		string path = "";

		fileName = string.Concat(sheetName, WorkbookExtension);
		path = Path.Combine(folder, fileName);

		using (Package
			package = Package.Open(path, FileMode.Create))
		{
			var
				pageParts = CreateWorkbookParts(package, grids.Count);

			// Worksheet parts are created up front in grid order, so part i belongs to grids[i]
			// and sheet i+1.
			for (int i = 0; i < pageParts.Count; i++)
			{
				var grid = grids[i];

				part = pageParts[i];
				iCount = i + 1;

				IEnumerable<ExportRow>
					gridCells = SelectGridRows(grid, followWithTable);

				StreamWriter writer;
				WriteHeader(part, out writer);

				// Row 1 holds the header from the table field; data rows start at 2 and tableId
				// ends as the last row number, which WriteTable uses for the range.
				var
					tableId = 1;
				WriteRow(writer, table, tableId);

				foreach (var data in gridCells)
				{
					++tableId;
					WriteRow(writer, data, tableId);

					// The package is flushed every fifth row while the worksheet writer stays
					// open.
					if (tableId % 5 == 0)
						package.Flush();
				}	// End of foreach


				WriteFooter(part, iCount, writer);

				WriteTable(package, iCount, tableId);
			}	// End of i
		}	// End of using

		// The path is recorded only after the package is disposed, so listed files are fully
		// written.
		PartNames.Add(path);
	}	// End of Method


	/// <summary>
	/// Creates the table.
	/// </summary>
	/// <param name="storageView">The storage view.</param>
	/// <param name="cells">The cells.</param>
	/// <returns></returns>
	private ExportRow CreateSelectionTable(StorageViewBase storageView, IEnumerable<GridCell> cells)
	{
		IColumnInfo
			columnInfo = null;
		ExportRow
			retValue = new ExportRow
			{
				IsHeader = true
			};

		ExportCell dataColumn = null;
		Dictionary<string, int> columns = new Dictionary<string, int>();

		string columnName = string.Empty;
		// Obtain a list of all the columns.
		var tableCols = cells
			.Select(item => item.Second - 1)
			.Distinct()
			.OrderBy(item => item)
			.ToList();

		// Loop through the columns...
		foreach (int col in tableCols)
		{
			columnInfo = storageView
				.GetColumnInfo(col);

			dataColumn = new ExportCell
			{
				CellType = this.GetCellType(typeof(String))
			};

			dataColumn.DataType = columnInfo
				.GetDataTypeName()
				.ToLower();

			columnName = SecurityElement
				.Escape(columnInfo.GetName());


			if (SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance()
				.CreateExcelTable)
			{
				// Use the column Heading for the column name
				if (columns.ContainsKey(columnName))
				{
					columns[columnName] = columns[columnName] + 1;
				}
				else
				{
					columns[columnName] = 0;
				}
				int cnt = columns[columnName];

				dataColumn.Value = cnt > 0
					? columnName + (cnt + 1).ToString()
					: columnName;
			}
			else
			{
				dataColumn.Value = columnName;
			}

			retValue.Cells.Add(dataColumn);
		}   // End of foreach ( int col in tableCols ).

		return retValue;
	}	// End of Method


	/// <summary>
	/// Creates the table.
	/// </summary>
	/// <param name="storageView">The storage view.</param>
	/// <returns></returns>
	private ExportRow CreateTable(StorageViewBase storageView)
	{
		var
			result = new ExportRow();

		var
			numCols = storageView.NumColumns();

		var
			columns = new Dictionary<string, int>();

		result.IsHeader = true;

		for (int x = 0; x < numCols; x++)
		{
			var columnInfo = storageView.GetColumnInfo(x);

			ExportCell dataColumn = null;
			var columnName = string.Empty;

			dataColumn = new ExportCell
			{
				CellType = this.GetCellType(typeof(String))
			};

			dataColumn.DataType = columnInfo.GetDataTypeName().ToLower();

			columnName = SecurityElement.Escape(columnInfo.GetName());

			if (SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance()
				.CreateExcelTable)
			{
				// Use the column Heading for the column name
				if (columns.ContainsKey(columnName))
				{
					columns[columnName] = columns[columnName] + 1;
				}
				else
				{
					columns[columnName] = 0;
				}
				int cnt = columns[columnName];

				dataColumn.Value = cnt > 0
								? columnName + (cnt + 1).ToString()
								: columnName;
			}
			else
			{
				dataColumn.Value = columnName;
			}

			result.Cells.Add(dataColumn);
		}   // End of x < numCols

		return result;
	}   // End of Method


	/// <summary>
	/// Creates the table.
	/// </summary>
	/// <param name="reader">The reader.</param>
	/// <returns></returns>
	private ExportRow CreateTable(IDataReader reader)
	{
		Dictionary<string, int> columns = new Dictionary<string, int>();

		ExportRow retValue = new ExportRow();

		for (int i = 0; i < reader.FieldCount; i++)
		{
			ExportCell dataColumn = new ExportCell();

			string dataColumnName;

			dataColumn.CellType = this.GetCellType(typeof(String));

			dataColumn.DataType = reader.GetDataTypeName(i).ToLower();

			dataColumnName = SecurityElement.Escape(reader.GetName(i));

			if (SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance()
				.CreateExcelTable)
			{
				// Use the column Heading for the column name
				if (columns.ContainsKey(dataColumnName))
				{
					columns[dataColumnName] = columns[dataColumnName] + 1;
				}
				else
				{
					columns[dataColumnName] = 0;
				}
				int cnt = columns[dataColumnName];

				dataColumn.Value = cnt > 0
								? dataColumnName + (cnt + 1).ToString()
								: dataColumnName;
			}
			else
			{
				dataColumn.Value = dataColumnName;
			}

			retValue.Cells.Add(dataColumn);
		}   // End of i < reader.FieldCount

		retValue.IsHeader = true;


		return retValue;
	}	// End of Method

	/// <summary>
	/// Selects the data by column.
	/// </summary>
	/// <param name="reader">The reader.</param>
	/// <returns></returns>
	private IEnumerable<ExportRow> SelectRows(IDataReader reader)
	{
		while (reader.Read())
		{
			ExportRow retValue = new ExportRow();

			for (int i = 0; i < reader.FieldCount; i++)
			{
				ExportCell dataColumn = new ExportCell();

				string dataType;
				Type colType;

				dataType = reader.GetDataTypeName(i).ToLower();
				colType = reader.GetFieldType(i);

				dataColumn.DataType = dataType;

				dataColumn.CellType = this.GetCellType(colType);

				// Determine what type of data the column contains.
				this.SetCellValue(dataColumn, reader.GetValue(i), colType);

				retValue.Cells.Add(dataColumn);
			}   // End of i < reader.FieldCount

			// Progress is reported on the first row and then every 66 rows, and once more after
			// the last row with the final count.
			if (worker != null && linesProcessed % 66 == 0)
			{
				worker.Status = "Processing Record " + linesProcessed.ToString();
				worker.ReportProgress(worker.Progress);
			}

			linesProcessed = linesProcessed + 1;

			// Rows are produced lazily, so the reader is consumed only while AddWorksheet
			// enumerates them, and each row is read once.
			yield return retValue;
		}	// End of while


		if (worker != null)
		{
			worker.Status = "Processing Record " + linesProcessed.ToString();
			worker.ReportProgress(worker.Progress);
		}
	}	// End of Method


	/// <summary>
	/// Sets the Excel value of the cell based on the column type.
	/// </summary>
	private void SetCellValue(ExportCell dataColumn, object data, Type objType)
	{
		object
			retValue = data;

		if (retValue == null
			|| retValue is System.DBNull)
		{
			if (ExcelExportSettings.GetInstance()
					.ReplaceNullWithNullText)
			{
				dataColumn.Value = NullText;
				dataColumn.CellType = StringCellType;
				return;
			}

			dataColumn.Value = "";
			return;
		}

		if (dataColumn.CellType == NumberCellType
			|| dataColumn.CellType == "")
		{
			// Values longer than 15 characters, spaces ignored, are written as inline text, since
			// Excel keeps only 15 significant digits; for example a 17-digit bigint stays exact as
			// text.
			if (retValue.ToString().Replace(" ", "").Length > 15)
				dataColumn.CellType = StringCellType;

			// Numbers use the invariant culture so the decimal separator is always a period in the
			// XML, whatever the user's locale.
			if (objType == typeof(decimal))
			{
				dataColumn.Value = Convert.ToDecimal(retValue)
								.ToString(CultureInfo.InvariantCulture);
				return;
			}
			else if (objType == typeof(float))
			{
				dataColumn.Value = Convert.ToSingle(retValue)
								.ToString(CultureInfo.InvariantCulture);
				return;
			}
			else if (objType == typeof(double))
			{
				dataColumn.Value = Convert.ToDouble(retValue)
								.ToString(CultureInfo.InvariantCulture);
				return;
			}

			// Integer types fall through to their default string form.
			dataColumn.Value = retValue.ToString();
			return;
		}

		if (dataColumn.CellType == BooleanCellType)
		{
			// Booleans become 0 or 1, which is what the "b" cell type holds.
			dataColumn.Value = Convert.ToInt16(retValue)
							.ToString();
			return;
		}
		else if ( dataColumn.DataType.Contains(DateTypeName) )
		{
			DateTime
				dateValue;

			if ( dataColumn.DataType == DateTimeOffsetTypeName )
			{
				DateTimeOffset dtoData = ( DateTimeOffset ) retValue;
				// DateTimeOffset values are stored as their UTC time, so the original offset is
				// not kept in the sheet.
				dateValue = dtoData.UtcDateTime;
			}
			else	dateValue = ( DateTime) retValue;
			
			// Dates before 1900-01-01 are outside the serial range used here and are written as
			// text instead.
			if ( dateValue < MinAcceptableOADate )
			{
				dataColumn.CellType = this.GetCellType(typeof(String));
				dataColumn.Value = dateValue.ToString("MM/dd/yyyy HH:mm:ss");
				return;
			}
			else if ( dateValue.Ticks < 0 )
			{
				// This branch subtracts one day from the serial number before writing it.
				dataColumn.Value
					= ( dateValue.ToOADate()
						- dateOffset )
							.ToString(
								CultureInfo.InvariantCulture );

				return;
			}
			else
			{
				dataColumn.Value
					= dateValue.ToOADate()
						.ToString(
							CultureInfo.InvariantCulture
					);

				return;
			}
		}	// end of IsDateTime
		else if ( dataColumn.DataType
			== systemTimeTypeName )
		{
			TimeSpan ts = ( TimeSpan ) retValue;
			// A time-of-day becomes a DateTime on day zero, so its OADate holds only the fraction
			// of a day; for example 12:00 gives 0.5.
			DateTime
				dateValue = new DateTime(ts.Ticks);
			dataColumn.Value = dateValue.ToOADate()
							.ToString(
								CultureInfo.InvariantCulture);
			return;
		}
		else if (objType == typeof(byte[]))
		{
			dataColumn.Value = this.FormatBinary(retValue as byte[]);
			return;
		}

		string val = retValue.ToString();

		// Text is truncated to 32767 characters, the cell text limit, before escaping, so the
		// escaped form can still be longer.
		if (val.Length > MaxCellLength)
			val = val
				.Substring(
					0, MaxCellLength
				);

		val = SecurityElement.Escape(val);

		dataColumn.Value = val;
	}	// End of Method

	/// <summary>
	/// Formats binary data as a hexadecimal string.
	/// </summary>
	/// <param name="data">The data.</param>
	/// <returns></returns>
	private string FormatBinary(byte[] data)
	{
		// Binary longer than 16382 bytes would be 32764 hex digits plus "0x", which is the longest
		// that fits in one cell, so larger values are left empty.
		if (data.Length > MaxBinaryLength)
			return "";

		if (!ExcelExportSettings.GetInstance()
				.ExportBinaryData)
			return "";

		StringBuilder builder
			= new StringBuilder(
				data.Length * 2
			);

		for (int i = 0; i < data.Length; i++)
		{
			byte bt = data[i];

			builder.AppendFormat(
				"{0:X2}",
				bt
			);
		}   // End of i < data.Length

		return "0x" + builder.ToString();
	}


	/// <summary>
	/// Get the Excel data type from the Type.
	/// </summary>
	/// <param name="columnType">Type of the column.</param>
	private string GetCellType(Type columnType)
	{
		bool isStringType = (columnType == typeof(string));
		if (isStringType)
			return StringCellType;

		bool isGuid = (columnType == typeof(Guid));
		if (isGuid)
			return StringCellType;

		bool isByteArr = (columnType == typeof(byte[]));
		if (isByteArr)
			return StringCellType;


		// Any other type whose name contains "binary" or "byte" is written as a formula string
		// ("str") rather than inline text.
		if (columnType != typeof(Byte)
			&& (columnType.Name.ToLower().Contains(@"binary")
			|| columnType.Name.ToLower().Contains(@"byte")))
		{
			return BinaryCellType;
		}

		if (columnType == typeof(float)
			|| columnType == typeof(double)
			|| columnType == typeof(decimal))
			return NumberCellType;


		if (columnType == typeof(bool))
			return BooleanCellType;


		if (columnType == typeof(Int16)
			|| columnType == typeof(Int32)
			|| columnType == typeof(Int64)
			|| columnType == typeof(UInt16)
			|| columnType == typeof(UInt32)
			|| columnType == typeof(UInt64)
			|| columnType == typeof(Byte))
		{
			// An empty cell type means a plain numeric cell with no t attribute; SetCellValue and
			// WriteRow both test for it.
			return "";
		}


		if (columnType == typeof(DateTime)
			|| columnType == typeof(DateTimeOffset)
			|| columnType == typeof(TimeSpan))
			return DateCellType;


		return StringCellType;
	}	// End of Method


	/// <summary>
	/// Writes an inline string, escaping invalid control characters.
	/// </summary>
	/// <param name="writer">The writer.</param>
	/// <param name="value">The value.</param>
	private void WriteInlineText(StreamWriter writer, string value)
	{
		using (StringReader reader = new StringReader(value))
		{
			int singleChar;
			// Characters below 32 other than tab, newline and carriage return cannot appear in
			// XML, so they are written in the _xHHHH_ escape form that Excel decodes.
			while ((singleChar = reader.Read()) >= 0)
			{
				char c = (char)singleChar;
				switch (c)
				{
					case '\t':
					case '\n':
					case '\r':
						writer.Write(c);
						break;
					default:
						if (singleChar < 32)
						{
							writer.Write("_x" + singleChar.ToString("X4") + "_");
						}
						else
						{
							writer.Write(c);
						}
						break;
				}   // End of switch
			}   // End of while
		}   // End of Using
	}   // End of Method

	/// <summary>
	/// Writes the workbook, the worksheet parts and the styles.
	/// </summary>
	private List<PackagePart> CreateWorkbookParts(Package package, int pageNumber)
	{
		Uri workbookUri
			= PackUriHelper
				.CreatePartUri(new Uri(WorkbookPath, UriKind.Relative));

		PackagePart workbookPart = package.CreatePart(workbookUri, WorkbookContentType, CompressionOption.Maximum);
		package.CreateRelationship(workbookUri, TargetMode.Internal, OfficeDocumentRelationship);


		List<PackagePart>
			worksheets = new List<PackagePart>();


		using (StreamWriter	writer
				= new StreamWriter(workbookPart.GetStream(FileMode.Open, FileAccess.Write)
		))
		{

			writer.Write(
				WorkbookStart + SpreadsheetNamespace + RelationshipNamespaceStart + RelationshipNamespace + SheetsStart
			);


			// Sheet numbers and sheetIds start at 1 and match the worksheet part file names, for
			// example sheet1.xml for Sheet1.
			for (int i = 1; i <= pageNumber; i++)
			{
				Uri
					uri = PackUriHelper
							.CreatePartUri(
								new Uri(
									string.Format(WorksheetPath, i), UriKind.Relative
								)
							);


				PackagePart
					worksheetPart = package.CreatePart(uri, WorksheetContentType, CompressionOption.Maximum);

				PackageRelationship
					r = workbookPart
						.CreateRelationship(uri, TargetMode.Internal, WorksheetRelationship);

				// The relationship id ties each sheet entry to its worksheet part, so it must come
				// from the relationship created just above.
				writer.Write(
					string.Format(SheetEntry, i, i, r.Id)
				);

				worksheets.Add( worksheetPart );
			}   // End of i

			writer.Write(WorkbookEnd);
		}


		Uri styles
			= PackUriHelper
				.CreatePartUri(
					new Uri(StylesPath, UriKind.Relative)
				);

		PackagePart stylesPart
			= package.CreatePart(styles, StylesContentType, CompressionOption.Maximum);

		// The styles part must be related from the workbook so the s attributes in worksheets
		// resolve.
		workbookPart.CreateRelationship(styles, TargetMode.Internal, StylesRelationship);

		using (StreamWriter
			writer = new StreamWriter(
						stylesPart.GetStream(FileMode.Open, FileAccess.Write)
		))
		{
			var
				useTableStyles = createExcelTable ? TableStyles : "";

			writer.Write(
				StylesStart
				+ SpreadsheetNamespace
				+ StylesBody
				+ useTableStyles
				+ StylesEnd
			);
		}   // End of Using


		return worksheets;
	}   // End of Method


	/// <summary>
	/// Writes the header.
	/// </summary>
	/// <param name="part">The part.</param>
	/// <param name="writer">The writer.</param>
	private void WriteHeader(PackagePart part, out StreamWriter writer)
	{
		string head = WorksheetHeader;
		writer = new StreamWriter(part.GetStream(FileMode.Open, FileAccess.Write));
		writer.Write(head);
	}

	/// <summary>
	/// Writes the report row.
	/// </summary>
	/// <param name="writer">The writer.</param>
	/// <param name="data">The data.</param>
	/// <param name="i">The row index.</param>
	private void WriteRow(StreamWriter writer, ExportRow data, int i)
	{
		writer.Write(
			RowStart + i.ToString() + RowStartEnd
		);

		for (int j = 0; j < data.Cells.Count; j++)
		{
			ExportCell
				cell = data.Cells[j];

			// Empty values, including NULLs when NULL text is off, are skipped, so such cells are
			// left out of the row.
			if ( cell.Value == "" )
				continue;

			// The column letter comes from the cell's position in the row, so every row must list
			// its cells in header order.
			string
				value = columnLetters[j];

			if (cell.CellType == "")
			{
				writer.Write(
					CellStart
					+ value
					+ i.ToString()
					+ ValueStart
					+ cell.Value
					+ CellEnd
				);
			}
			else if (cell.CellType == StringCellType)
			{
				writer.Write(
					CellStart
					+ value
					+ i.ToString()
					+ CellTypeStart
					+ cell.CellType
					+ InlineStringStart
				);
				this.WriteInlineText(writer, cell.Value);
				writer.Write(InlineStringEnd);
			}
			else if (cell.CellType == DateCellType)
			{
				if (cell.DataType == DateTypeName)
				{
					writer.Write(
						CellStart
						+ value
						+ i.ToString()
						+ DateStyleStart
						+ cell.Value
						+ CellEnd
					);
				}
				else
				{
					writer.Write(
						CellStart
						+ value
						+ i.ToString()
						+ DateTimeStyleStart
						+ cell.Value
						+ CellEnd
					);
				}
			}
			else
			{
				writer.Write(
					CellStart
					+ value
					+ i.ToString()
					+ CellTypeStart
					+ cell.CellType
					+ ValueStart
					+ cell.Value
					+ CellEnd
				);
			}   // End of else
		}   // End of j < data.Cells.Count

		writer.Write(RowEnd);
	}

	/// <summary>
	/// Writes the footer.
	/// </summary>
	/// <param name="worksheet">The worksheet.</param>
	/// <param name="pageNumber">The page number.</param>
	/// <param name="writer">The writer.</param>
	private void WriteFooter(PackagePart worksheet, int pageNumber, StreamWriter writer)
	{
		Uri relUri = null;
		PackageRelationship
			relation = null;
		var formatted = "";
		if (createExcelTable)
		{
			relUri
				= PackUriHelper.CreatePartUri(
					new Uri(string.Format(TablePath, pageNumber), UriKind.Relative));

			relation = worksheet
						.CreateRelationship(
							relUri,
							TargetMode.Internal,
							TableRelationship
						);

			// The r prefix is declared in WorksheetHeader; the tablePart must follow sheetData
			// inside the worksheet.
			formatted = @"<tableParts count=""1""><tablePart r:id=""" + relation.Id + @""" /></tableParts>";
		}

		var foot = @"</sheetData>"
			+ formatted
			+ @"</worksheet>";

		writer.Write( foot );

		// Closing the writer flushes and ends the worksheet part; WriteTable runs afterwards on
		// the same package.
		writer.Close();
	}   // End of Method

	/// <summary>
	/// Writes the Excel table of the page.
	/// </summary>
	/// <param name="package">The package.</param>
	/// <param name="pageNumber">The page number.</param>
	/// <param name="lineCount">The line count.</param>
	private void WriteTable(Package package, int pageNumber, long lineCount)
	{
		if (createExcelTable == false)
			return;

		// A table with only its header row gets a one-row data range, for example A1:C2 instead of
		// A1:C1, so the table keeps a body row.
		if (lineCount == 1)
			lineCount++;

		string
			contentType = TableContentType;

		Uri
			tableUri
				= PackUriHelper
					.CreatePartUri(
						new Uri(
							string.Format(TablePath, pageNumber),
							UriKind.Relative)
					);


		PackagePart tablePart
			= package
				.CreatePart(
					tableUri,
					contentType,
					CompressionOption.Maximum
			);

		// The table range ends at the letter of the last header column; an empty header row would
		// index -1 here, so at least one column is required.
		string basedata
			= columnLetters[table.Cells.Count - 1];


		using (StreamWriter
						writer = new StreamWriter(tablePart.GetStream(FileMode.Open, FileAccess.Write)
		))
		{
			// TableStart takes the page number three times (id, name, displayName) and the last
			// column letter and line count twice (ref and autoFilter), so the argument order must
			// follow its placeholders.
			writer.Write(
				string
					.Format(TableStart,
						pageNumber,
						pageNumber,
						pageNumber,
						basedata,
						lineCount,
						basedata,
						lineCount,
						table.Cells.Count
				)	
			);

			int i = 1;
			foreach (ExportCell cList in table.Cells)
			{
				writer.Write(
					string.Format(TableColumn, i, cList.Value)
				);
				++i;
			}   // End of foreach list

			writer.Write(TableEnd);
		}   // End of using
	}   // End of Method
	
	public class ExportRow
	{
		public bool IsHeader;
		public List<ExportCell> Cells;

		public ExportRow()
		{
			this.Cells = new List<ExportCell>();
		}
	}

	public class ExportCell
	{
		public string CellType;
		public string DataType;
		public string Value;
	}
}
