/*
 * Writes query results to workbook files in the Open XML package format, either from an
 * IDataReader or from result grids, one file per grid or one worksheet per grid in a single
 * workbook. A header row is read first into the shared headerTable field, then data rows are
 * produced lazily as ExportTable objects whose ExportColumn cells carry the text value in Name, a
 * cell type in SqlType and the lower-cased source type name in DataType. SetCellValue and
 * GetCellType turn each source value into that text and type, WriteRow turns each row into
 * worksheet markup using the static excelColumns name list, and CreateWorkbookParts, OpenSheet,
 * CloseSheet and WriteTablePart build the package parts around the rows. Full paths of finished
 * workbooks are collected in GeneratedParts, and progress for reader exports is reported through
 * the background worker.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.IO;
using System.IO.Packaging;
using System.Text;
using System.Security;
using Microsoft.SqlServer.Management.UI.Grid;
using SSMSToolsPackFeatures.ExcelExport;

/// <summary>
/// A class to export grids and data readers to XLSX 2007+ (Open XML) files
/// </summary>
public partial class GridExporter
{
    private int numTabs;
    /// <summary>
    /// Directory that every workbook path is combined with; set once by the constructor.
    /// </summary>
    private string outputDir;
    /// <summary>
    /// Cell column names indexed by zero-based column position, shared by all instances; WriteRow
    /// and WriteTablePart look names up here, so no row or header may have more cells than this
    /// list holds.
    /// </summary>
    static IList<string> excelColumns;
    /// <summary>
    /// Receives progress reports from ReadReaderRows; ExportReader creates a new one when it is
    /// null, and the public export methods set it to null when they finish.
    /// </summary>
    private ExportBackgroundWorker exportBackgroundWorker;
    /// <summary>
    /// Per-grid row counter, reset to zero before each grid is read in the separate-file exports.
    /// </summary>
    private long gridRowCount;
    /// <summary>
    /// Rows read so far by ReadReaderRows; drives both the progress interval and the status text.
    /// </summary>
    private long readerRowCount;
    /// <summary>
    /// Header of the export in progress. It is written as row 1 and also gives WriteTablePart the
    /// table's column count and column names, so it must describe the same columns as the data
    /// rows.
    /// </summary>
    private ExportTable headerTable;
    /// <summary>
    /// Captured from the settings once at construction; part writing follows this value, while the
    /// header methods consult the setting again each time they run to decide whether to make names
    /// unique.
    /// </summary>
    private bool createExcelTable = ExcelExportSettings.GetInstance().CreateExcelTable;
    private List<string> m_fileNames;

	/// <summary>
	/// Builds the column name list once for the type: names of one, two and three characters from
	/// the letter set, each length group sorted on its own, joined shortest first and cut to a
	/// fixed count. With a set of just A and B the order would be A, B, AA, AB, BA, BB, AAA and so
	/// on, so index 0 names the first column.
	/// </summary>
	static GridExporter()
	{
		char[] singleLetter = StringTable.fh(66588).ToCharArray();

        // Create combinations of 1, 2 and 3 letter column names.
        var singleColumns = singleLetter.Select(l => l.ToString()).OrderBy(xl => xl);
        // Every ordered pair of letters, including the same letter twice.
        var twoColumns = singleLetter.SelectMany(a => singleLetter, (a, b) => a.ToString() + b.ToString()).OrderBy(xl => xl);
        // Three-letter names: pairs are built first, then each pair is combined with every letter
        // as the third character.
        var threeColumns = singleLetter.SelectMany(a => singleLetter, (a, b) => new Pair<char, char>(a, b))
            .SelectMany(c => singleLetter, (c, d) => c.GetFirst().ToString() + c.GetSecond().ToString() + d.ToString()).OrderBy(xl => xl);

        // Concatenation keeps all shorter names ahead of longer ones; Take caps the list at the
        // resource count, which bounds the widest row that can be written.
        excelColumns = singleColumns.Concat(twoColumns).Concat(threeColumns).Take(ResourceTables.GetInt(564)).ToList();
	}

	/// <summary>
	/// Constructor.
	/// </summary>
	/// <param name="p_outputDir">The path of the directory where the excel file will be saved.</param>
	public GridExporter(string p_outputDir, int p_numTabs)
		:this(p_outputDir, p_numTabs, null)
	{}

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="p_outputDir">The path of the directory where the excel file will be saved.</param>
    public GridExporter(string p_outputDir, int p_numTabs, ExportBackgroundWorker p_exportBackgroundWorker)
	{
		// Only the directory is fixed here; file names are chosen later by each export method.
		this.outputDir = p_outputDir;
		this.numTabs = p_numTabs;
		// With no worker supplied, a private worker is created so the progress calls in
		// ReadReaderRows have a target.
		if ( p_exportBackgroundWorker == null )
			exportBackgroundWorker = new ExportBackgroundWorker();
		else 
			exportBackgroundWorker = p_exportBackgroundWorker;
        // Starts empty; each finished workbook appends its full path.
        this.GeneratedParts = new List<string>();
	}

	/// <summary>
	/// Used to return the list of the files that were created after the export is finished.
	/// </summary>
	public List<String> GeneratedParts
	{
		get
		{
			return m_fileNames;
		}
		private set
		{
			m_fileNames = value;
		}
	}

    /// <summary>
    /// Export from a datareader to a workbook.
    /// </summary>
    /// <param name="p_reader">The datareader that holds results.</param>
    /// <param name="p_outputFileName">The name of the workbook file.</param>
    public void ExportReader( IDataReader p_reader, string p_outputFileName )
    {
        // Progress numbering starts again for every reader export, with a fresh worker when an
        // earlier export dropped it.
        readerRowCount = 0;
        if ( exportBackgroundWorker == null )
            exportBackgroundWorker = new ExportBackgroundWorker();
        // The header is read eagerly from the reader's schema before any row is read, so
        // headerTable is ready when the first row is written.
        headerTable = ReadReaderHeader(p_reader);
        // ReadReaderRows is an iterator: nothing is read from the reader here; rows are pulled one
        // at a time while ExportToWorkbook enumerates them, so the reader must stay open until
        // that call returns.
        IEnumerable<ExportTable> rows = ReadReaderRows(p_reader);
        ExportToWorkbook(p_outputFileName, rows);
        // The worker is dropped when the export ends; a later reader export starts a fresh one.
        exportBackgroundWorker = null;
    }

    /// <summary>
    /// Export all cells of the grids to Excel files.
    /// </summary>
    /// <param name="p_grids">The List of grids that the exporter will export from.</param>
    /// <param name="p_separateFiles">Write one file for each grid.</param>
    public void ExportGridData( IList<GridControl> p_grids, bool p_separateFiles )
    {
        // One timestamp is taken for the whole call so every file from this export shares the same
        // name stem.
        DateTime running_timestamp = DateTime.Now;
        string running_string = running_timestamp.ToString(StringTable.fh(66673));

        if ( !p_separateFiles )
        {
            // Single workbook: all grids go to ExportToSingleWorkbook, with true asking for every
            // cell rather than the selection.
            ExportToSingleWorkbook(string.Concat(StringTable.fh(66669), running_string), p_grids, true);
        }
        else
        {
            // Counter appended to each file name with a fixed number format, starting at 1.
            int outputCount = 1;
            foreach ( GridControl grid in p_grids )
            {
                // Reset before each grid so the row count starts again for every file.
                gridRowCount = 0;
                IEnumerable<ExportTable> rows = ReadGrid(grid, true);
                // The name is prefix, timestamp, separator and counter, so the second grid's file
                // carries counter 2.
                ExportToWorkbook(string.Concat(StringTable.fh(66669), running_string, StringTable.fh(66641), outputCount.ToString(StringTable.fh(66642))), rows);
                outputCount += 1;
            }
        }
        exportBackgroundWorker = null;
    }

    /// <summary>
    /// Export the selected cells of the grids to Excel files.
    /// </summary>
    /// <param name="p_grids">The List of grids that the exporter will export from.</param>
    /// <param name="p_separateFiles">Write one file for each grid.</param>
    public void ExportGridSelection( IList<GridControl> p_grids, bool p_separateFiles )
    {
        DateTime running_timestamp = DateTime.Now;
        // The selection export uses its own prefix and format strings, so its files are named
        // apart from full-grid exports.
        string running_string = running_timestamp.ToString(StringTable.fh(66655));

        if ( !p_separateFiles )
        {
            ExportToSingleWorkbook(string.Concat(StringTable.fh(66635), running_string), p_grids, false);
        }
        else
        {
            int outputCount = 1;
            foreach ( GridControl grid in p_grids )
            {
                gridRowCount = 0;
                // Grids with no selected cells produce no file, and the counter advances only for
                // files written: if just the first and third grids have a selection, their files
                // are numbered 1 and 2.
                if ( grid.SelectedCells.Count != 0 )
                {
                    IEnumerable<ExportTable> rows = ReadGrid(grid, false);
                    ExportToWorkbook(string.Concat(StringTable.fh(66635), running_string, StringTable.fh(66751), outputCount.ToString(StringTable.fh(66744))), rows);
                    outputCount += 1;
                }
            }
        }
        exportBackgroundWorker = null;
    }

    /// <summary>
    /// Export all grids to one workbook with a worksheet for each grid.
    /// </summary>
    /// <param name="p_outputFileName">The name of the excel workbook file.</param>
    /// <param name="p_grids">The List of grids that the exporter will export from.</param>
    /// <param name="p_allCells">Export all cells instead of the selection.</param>
    private void ExportToSingleWorkbook( string p_outputFileName, IList<GridControl> p_grids, bool p_allCells )
    {
        // The extension is appended to the given name, and the file is placed in outputDir.
        string fileName = string.Concat(p_outputFileName, StringTable.fh(66725));
        string full_path = Path.Combine(this.outputDir, fileName);

        // A raw xlsx file is a zip file. The .xlsx file is created through the Packaging (system) namespace.
        using ( Package pkg = Package.Open(full_path, FileMode.Create) )
        {
            // All worksheet parts are created up front, one per grid, so the workbook part lists
            // every sheet before any sheet content is written.
            List<PackagePart> sheetParts = CreateWorkbookParts(pkg, p_grids.Count);
            // sheetParts has one part per grid, so gridIndex indexes both lists.
            for ( int gridIndex = 0; gridIndex < sheetParts.Count; gridIndex++ )
            {
                GridControl grid = p_grids[gridIndex];
                // Worksheet numbers are one-based and match the numbers used when the sheet parts
                // were created.
                int worksheetNumber = gridIndex + 1;
                PackagePart sheetPart = sheetParts[gridIndex];

                // The header row written below comes from the shared headerTable field, read after
                // ReadGrid has been called for this grid.
                IEnumerable<ExportTable> rows = ReadGrid(grid, p_allCells);
                StreamWriter writer;
                OpenSheet(sheetPart, out writer);
                // Row 1 is the header and data rows start at 2. After the loop rowNum is the last
                // used row: a header plus three data rows leaves 4, which WriteTablePart takes as
                // the table's last row.
                int rowNum = 1;
                WriteRow(writer, headerTable, rowNum);
                foreach ( ExportTable row in rows )
                {
                    rowNum++;
                    WriteRow(writer, row, rowNum);
                    // The package is flushed whenever the row number is a multiple of the resource
                    // interval, saving part contents to the file during long exports rather than
                    // only when the package closes.
                    if ( rowNum % ResourceTables.GetInt(223) == 0 )
                    {
                        pkg.Flush();
                    }
                }
                // CloseSheet must run before WriteTablePart: it writes the sheet's closing markup,
                // adds the sheet's relationship to its table when tables are on, and closes the
                // writer.
                CloseSheet(sheetPart, worksheetNumber, writer);
                WriteTablePart(pkg, worksheetNumber, rowNum);
            }
        }
        // The path is recorded only after the using block has closed the package, so it names a
        // finished file.
        this.GeneratedParts.Add(full_path);
    }

    /// <summary>
    /// Creates the header of the selected columns of a grid.
    /// </summary>
    /// <param name="storageView">The storage backing the grid.</param>
    /// <param name="cells">The selected cells.</param>
    /// <returns>The header row</returns>
    private ExportTable ReadSelectedHeader( StorageViewBase storageView, IEnumerable<Binding> cells )
    {
        // Each selected cell's second component minus one is the storage column index; duplicates
        // from several selected rows collapse, and sorting keeps the columns in grid order.
        // Selected cells whose second components are 3, 2 and 3 give indexes 1 and 2.
        List<int> columns = cells.Select(cell => cell.GetSecond() - 1).Distinct().OrderBy(columnIndex => columnIndex).ToList();
        ExportTable table = new ExportTable();
        table.HasHeader = true;
        // Counts how often each escaped name has been seen; used only when tables are on.
        Dictionary<string, int> names = new Dictionary<string, int>();

        foreach ( int columnIndex in columns )
        {
            IColumnInfo columnInfo = storageView.GetColumnInfo(columnIndex);
            ExportColumn column = new ExportColumn();
            // Names are XML-escaped once here, so the header text is already escaped when it is
            // written.
            string name = SecurityElement.Escape(columnInfo.GetName());
            column.DataType = columnInfo.GetDataTypeName().ToLower();
            // Header cells always take the type GetCellType gives strings, so names are written as
            // text whatever the column's data type.
            column.SqlType = GetCellType(typeof(string));

            if ( ExcelExportSettings.GetInstance().CreateExcelTable )
            {
                // Table column names must be unique.
                if ( names.ContainsKey(name) )
                {
                    // Worked example: three columns all named id become id, id2 and id3; the first
                    // sighting stores 0 and keeps the bare name, later ones append the count plus
                    // one.
                    names[name] = names[name] + 1;
                }
                else
                {
                    names[name] = 0;
                }
                int nameCount = names[name];
                column.Name = nameCount <= 0 ? name : name + ( nameCount + 1 ).ToString();
            }
            else
            {
                column.Name = name;
            }
            table.Columns.Add(column);
        }
        return table;
    }

    /// <summary>
    /// Creates the header of all columns of a grid.
    /// </summary>
    /// <param name="storageView">The storage backing the grid.</param>
    /// <returns>The header row</returns>
    private ExportTable ReadHeader( StorageViewBase storageView )
    {
        ExportTable table = new ExportTable();
        table.HasHeader = true;
        Dictionary<string, int> names = new Dictionary<string, int>();
        // Every column of the storage is included, in storage order, unlike ReadSelectedHeader.
        int columnCount = storageView.NumColumns();

        for ( int columnIndex = 0; columnIndex < columnCount; columnIndex++ )
        {
            IColumnInfo columnInfo = storageView.GetColumnInfo(columnIndex);
            ExportColumn column = new ExportColumn();
            string name = SecurityElement.Escape(columnInfo.GetName());
            column.DataType = columnInfo.GetDataTypeName().ToLower();
            column.SqlType = GetCellType(typeof(string));

            // The setting is read at call time here, not taken from the createExcelTable field.
            if ( ExcelExportSettings.GetInstance().CreateExcelTable )
            {
                // Table column names must be unique.
                if ( names.ContainsKey(name) )
                {
                    names[name] = names[name] + 1;
                }
                else
                {
                    names[name] = 0;
                }
                int nameCount = names[name];
                column.Name = nameCount <= 0 ? name : name + ( nameCount + 1 ).ToString();
            }
            else
            {
                column.Name = name;
            }
            table.Columns.Add(column);
        }
        return table;
    }

    /// <summary>
    /// Create rows from the selected cells of a grid.
    /// </summary>
    private IEnumerable<ExportTable> ReadSelectedRows( StorageViewBase storageView, IEnumerable<Binding> cells )
    {
        // The selection is passed through unchanged and rows are built only when the returned
        // object is enumerated; state -2 marks it as not yet enumerated.
        return new ColumnEnumerator(-2) { Owner = this, Storage = storageView, Columns = cells };
    }

    /// <summary>
    /// Create rows from all cells of a grid.
    /// </summary>
    private IEnumerable<ExportTable> ReadAllRows( StorageViewBase storageView )
    {
        // Same pattern over all rows and columns of the storage.
        return new ColumnInfoEnumerator(-2) { Owner = this, Storage = storageView };
    }

    /// <summary>
    /// Creates the header from IDataReader.
    /// </summary>
    /// <param name="data">The reader that the exporter will read from.</param>
    /// <returns>The header row</returns>
    private ExportTable ReadReaderHeader( IDataReader data )
    {
        ExportTable table = new ExportTable();
        table.HasHeader = true;
        Dictionary<string, int> names = new Dictionary<string, int>();

        // Columns come from the reader's schema, so this works before Read is called; names and
        // type names follow the same rules as the grid headers.
        for ( int columnIndex = 0; columnIndex < data.FieldCount; columnIndex++ )
        {
            ExportColumn column = new ExportColumn();
            string name = SecurityElement.Escape(data.GetName(columnIndex));
            // Type names are lower-cased so the comparisons in SetCellValue and WriteRow match
            // whatever casing the provider uses.
            column.DataType = data.GetDataTypeName(columnIndex).ToLower();
            column.SqlType = GetCellType(typeof(string));

            if ( ExcelExportSettings.GetInstance().CreateExcelTable )
            {
                // Table column names must be unique.
                if ( names.ContainsKey(name) )
                {
                    names[name] = names[name] + 1;
                }
                else
                {
                    names[name] = 0;
                }
                int nameCount = names[name];
                column.Name = nameCount <= 0 ? name : name + ( nameCount + 1 ).ToString();
            }
            else
            {
                column.Name = name;
            }
            table.Columns.Add(column);
        }
        return table;
    }

    /// <summary>
    /// Create rows from IDataReader.
    /// </summary>
    /// <param name="data">The reader that the exporter will read from.</param>
    /// <returns>A collection of rows</returns>
    private IEnumerable<ExportTable> ReadReaderRows( IDataReader data )
    {
        while ( data.Read() )
        {
            // A new ExportTable per row, since rows are handed out one by one and the consumer may
            // still hold earlier ones.
            ExportTable row = new ExportTable();
            for ( int columnIndex = 0; columnIndex < data.FieldCount; columnIndex++ )
            {
                ExportColumn cell = new ExportColumn();
                // Each cell gets the lower-cased provider type name for the date, time and binary
                // checks in SetCellValue, and a cell type derived from the CLR field type.
                string dataTypeName = data.GetDataTypeName(columnIndex).ToLower();
                Type fieldType = data.GetFieldType(columnIndex);
                cell.DataType = dataTypeName;
                cell.SqlType = GetCellType(fieldType);
                // SetCellValue may override the cell type chosen just above, for nulls, long
                // numbers or early dates.
                SetCellValue(cell, data.GetValue(columnIndex), fieldType);
                row.Columns.Add(cell);
            }

            // The check runs before the increment, so the first row (count 0) always triggers a
            // report, then every interval-th row after it.
            if ( readerRowCount % ResourceTables.GetInt(66) == 0L )
            {
                exportBackgroundWorker.ReportStatus = string.Concat(StringTable.fh(73095), readerRowCount.ToString());
                ( (BackgroundWorker)exportBackgroundWorker ).ReportProgress(exportBackgroundWorker.ReportProgressValue);
            }
            readerRowCount = readerRowCount + 1;

            // Yielding suspends the loop until the consumer asks for the next row.
            yield return row;
        }

        // A final report after the last row carries the total count, which the interval check may
        // have skipped.
        exportBackgroundWorker.ReportStatus = string.Concat(StringTable.fh(73095), readerRowCount.ToString());
        ( (BackgroundWorker)exportBackgroundWorker ).ReportProgress(exportBackgroundWorker.ReportProgressValue);
    }

    /// <summary>
    /// Converts a value to the text of a cell.
    /// </summary>
    private void SetCellValue( ExportColumn cell, object value, Type fieldType )
    {
        // A null reference and DBNull both count as empty.
        if ( value == null || value is DBNull )
        {
            // With the setting on, nulls become placeholder text with a fixed cell type; otherwise
            // the empty Name makes WriteRow leave the cell out entirely.
            if ( ExcelExportSettings.GetInstance().ReplaceNullWithNullText )
            {
                cell.Name = StringTable.fh(66710);
                cell.SqlType = StringTable.fh(66717);
            }
            else
            {
                cell.Name = "";
            }
            return;
        }

        // This branch covers the cell type chosen by the first constant and the empty type
        // GetCellType gives integer field types.
        if ( cell.SqlType == StringTable.fh(66695) || cell.SqlType == "" )
        {
            // Long numbers are written as text to keep their precision.
            if ( value.ToString().Replace(StringTable.fh(66689), "").Length > ResourceTables.GetInt(27) )
            {
                // Only the cell type changes here; the value still goes through the formatting
                // below.
                cell.SqlType = StringTable.fh(66717);
            }

            // Floating and decimal values use the invariant culture so the decimal separator never
            // depends on the machine: 1.5 stays 1.5 rather than 1,5 under a culture that uses a
            // comma.
            if ( fieldType == typeof(decimal) )
            {
                cell.Name = Convert.ToDecimal(value).ToString(CultureInfo.InvariantCulture);
                return;
            }
            if ( fieldType == typeof(float) )
            {
                cell.Name = Convert.ToSingle(value).ToString(CultureInfo.InvariantCulture);
                return;
            }
            if ( fieldType == typeof(double) )
            {
                cell.Name = Convert.ToDouble(value).ToString(CultureInfo.InvariantCulture);
                return;
            }
            // Any other value in this branch uses its default ToString.
            cell.Name = value.ToString();
            return;
        }

        if ( cell.SqlType == StringTable.fh(66691) )
        {
            // Values of this cell type are written as the number Convert.ToInt16 gives.
            cell.Name = Convert.ToInt16(value).ToString();
            return;
        }

        // Date-like type names are matched by substring, so several date types share this branch;
        // one exact type name holds a DateTimeOffset and is converted to UTC first, the others are
        // unboxed as DateTime.
        if ( cell.DataType.Contains(StringTable.fh(66701)) )
        {
            DateTime date;
            if ( cell.DataType == StringTable.fh(66696) )
            {
                date = ( (DateTimeOffset)value ).UtcDateTime;
            }
            else
            {
                date = (DateTime)value;
            }

            // Dates before the cutoff year are written as formatted text with the string cell type
            // instead of a date number.
            if ( date < new DateTime(ResourceTables.GetInt(566), 1, 1) )
            {
                cell.SqlType = GetCellType(typeof(string));
                cell.Name = date.ToString(StringTable.fh(66809));
                return;
            }
            // Dates below the tick threshold get a fixed amount subtracted from their OLE
            // Automation value; later dates use ToOADate as is.
            if ( date.Ticks < ResourceTables.GetLong(1) )
            {
                cell.Name = ( date.ToOADate() - ResourceTables.GetDouble(7) ).ToString(CultureInfo.InvariantCulture);
                return;
            }
            cell.Name = date.ToOADate().ToString(CultureInfo.InvariantCulture);
            return;
        }

        // A TimeSpan under one day becomes a DateTime on the calendar's first day, which ToOADate
        // reads as a time only and returns as the fraction of a day, so 6 hours gives 0.25.
        if ( cell.DataType == StringTable.fh(66769) )
        {
            TimeSpan time = (TimeSpan)value;
            DateTime timeDate = new DateTime(time.Ticks);
            cell.Name = timeDate.ToOADate().ToString(CultureInfo.InvariantCulture);
            return;
        }

        // Binary values become hex text or an empty string, and an empty string makes WriteRow
        // skip the cell.
        if ( fieldType == typeof(byte[]) )
        {
            cell.Name = FormatBinary(value as byte[]);
            return;
        }

        string text = value.ToString();
        // Truncation happens before XML escaping, so an escape sequence is never cut in half and
        // the limit applies to the raw text.
        if ( text.Length > ResourceTables.GetInt(567) )
        {
            text = text.Substring(0, ResourceTables.GetInt(567));
        }
        text = SecurityElement.Escape(text);
        cell.Name = text;
    }

    /// <summary>
    /// Formats binary data as hexadecimal text.
    /// </summary>
    private string FormatBinary( byte[] data )
    {
        // Blobs over the size limit, and every blob when binary export is off, yield an empty
        // string, which leaves the cell out of the sheet.
        if ( data.Length > ResourceTables.GetInt(568) )
        {
            return "";
        }
        if ( !ExcelExportSettings.GetInstance().ExportBinaryData )
        {
            return "";
        }

        // Each byte is appended with the same format string, and a fixed prefix is put in front of
        // the result.
        StringBuilder hex = new StringBuilder(data.Length * 2);
        foreach ( byte b in data )
        {
            hex.AppendFormat(StringTable.fh(66780), b);
        }
        return StringTable.fh(66757) + hex.ToString();
    }

    /// <summary>
    /// Gets the cell type for a field type.
    /// </summary>
    private string GetCellType( Type fieldType )
    {
        // Checks run in order and the first match wins. Strings, Guids and byte arrays map to one
        // type, which is also the fallback for anything unlisted at the end.
        if ( fieldType == typeof(string) || fieldType == typeof(Guid) || fieldType == typeof(byte[]) )
        {
            return StringTable.fh(66758);
        }
        // Type names are matched by substring after lower-casing, so any type whose CLR name
        // contains either text gets this type.
        if ( fieldType.Name.ToLower().Contains(StringTable.fh(66760)) || fieldType.Name.ToLower().Contains(StringTable.fh(66871)) )
        {
            return StringTable.fh(66866);
        }
        if ( fieldType == typeof(float) || fieldType == typeof(double) || fieldType == typeof(decimal) )
        {
            return StringTable.fh(66876);
        }
        if ( fieldType == typeof(bool) )
        {
            return StringTable.fh(66878);
        }
        // Integer types map to the empty type, which SetCellValue formats with plain ToString and
        // WriteRow writes without any cell type in the markup.
        if ( fieldType == typeof(short) || fieldType == typeof(int) || fieldType == typeof(long) || fieldType == typeof(ushort)
            || fieldType == typeof(uint) || fieldType == typeof(ulong) || fieldType == typeof(byte) )
        {
            return "";
        }
        return StringTable.fh(66758);
    }

    /// <summary>
    /// Writes text and escapes control characters.
    /// </summary>
    private void WriteEscaped( StreamWriter writer, string text )
    {
        // Reads the text one character at a time; Read returns -1 at the end.
        using ( StringReader reader = new StringReader(text) )
        {
            int code;
            while ( ( code = reader.Read() ) >= 0 )
            {
                char c = (char)code;
                // Three chosen codes are checked first, so they are written as they are before the
                // range check below can replace them.
                if ( c == ResourceTables.GetInt(52) || c == ResourceTables.GetInt(35) || c == ResourceTables.GetInt(31) )
                {
                    writer.Write(c);
                    continue;
                }
                // Any other code below the limit is written as a prefix, the code in a fixed
                // number format and a suffix, instead of the raw character.
                if ( code < ResourceTables.GetInt(43) )
                {
                    writer.Write(StringTable.fh(66872) + code.ToString(StringTable.fh(66853)) + StringTable.fh(66854));
                    continue;
                }
                writer.Write(c);
            }
        }
    }

    /// <summary>
    /// Creates the workbook, worksheet and style parts of the package.
    /// </summary>
    /// <returns>The worksheet parts</returns>
    private List<PackagePart> CreateWorkbookParts( Package pkg, int sheetCount )
    {
        // One namespace string serves both the workbook and the styles parts.
        string xmlns = StringTable.fh(66848);
        List<PackagePart> sheetParts = new List<PackagePart>();
        string documentRelationship = StringTable.fh(66938);
        string workbookContentType = StringTable.fh(66967);
        string worksheetContentType = StringTable.fh(67032);
        string stylesRelationship = StringTable.fh(67074);
        string worksheetRelationship = StringTable.fh(67233);
        string stylesContentType = StringTable.fh(67287);
        string workbookContent = StringTable.fh(67356);

        Uri uri_workbook = PackUriHelper.CreatePartUri(new Uri(StringTable.fh(67255), UriKind.Relative));
        // The workbook part hangs off the package itself through the document relationship.
        PackagePart pp_workbook = pkg.CreatePart(uri_workbook, workbookContentType, CompressionOption.Maximum);
        pkg.CreateRelationship(uri_workbook, TargetMode.Internal, documentRelationship);

        using ( StreamWriter writer = new StreamWriter(pp_workbook.GetStream(FileMode.Open, FileAccess.Write)) )
        {
            // Workbook markup opens here, one sheet entry per worksheet follows, then the closing
            // text.
            writer.Write(string.Concat(StringTable.fh(67416), xmlns, StringTable.fh(67472), workbookContent, StringTable.fh(67460)));
            for ( int sheetNumber = 1; sheetNumber <= sheetCount; sheetNumber++ )
            {
                // Worksheet part names carry the one-based number, matching the worksheetNumber
                // later given to CloseSheet and WriteTablePart.
                Uri uri_sheet = PackUriHelper.CreatePartUri(new Uri(string.Format(StringTable.fh(67465), sheetNumber), UriKind.Relative));
                PackagePart pp_sheet = pkg.CreatePart(uri_sheet, worksheetContentType, CompressionOption.Maximum);
                // The relationship must exist before the sheet entry is written, because its
                // generated Id goes into the entry along with the sheet number twice.
                PackageRelationship pr_sheet = pp_workbook.CreateRelationship(uri_sheet, TargetMode.Internal, worksheetRelationship);
                writer.Write(string.Format(StringTable.fh(67564), sheetNumber, sheetNumber, pr_sheet.Id));
                // Sheet parts are returned empty; OpenSheet and CloseSheet fill them later.
                sheetParts.Add(pp_sheet);
            }
            writer.Write(StringTable.fh(65593));
        }

        Uri uri_styles = PackUriHelper.CreatePartUri(new Uri(StringTable.fh(65556), UriKind.Relative));
        PackagePart pp_styles = pkg.CreatePart(uri_styles, stylesContentType, CompressionOption.Maximum);
        // Styles part, linked from the workbook; its content includes the extra table style text
        // only when tables are on.
        pp_workbook.CreateRelationship(uri_styles, TargetMode.Internal, stylesRelationship);
        using ( StreamWriter writer = new StreamWriter(pp_styles.GetStream(FileMode.Open, FileAccess.Write)) )
        {
            string tableStyle = createExcelTable ? StringTable.fh(65540) : "";
            writer.Write(string.Concat(StringTable.fh(65716), xmlns, StringTable.fh(65678), tableStyle, StringTable.fh(65963)));
        }
        return sheetParts;
    }

    /// <summary>
    /// Opens a worksheet part and writes its start.
    /// </summary>
    private void OpenSheet( PackagePart sheetPart, out StreamWriter writer )
    {
        string sheetStart = StringTable.fh(65945);
        // Opens a write stream on the empty part; the caller owns the returned writer and must
        // pass it to CloseSheet, which closes it.
        writer = new StreamWriter(sheetPart.GetStream(FileMode.Open, FileAccess.Write));
        writer.Write(sheetStart);
    }

    /// <summary>
    /// Writes a row to a worksheet.
    /// </summary>
    private void WriteRow( StreamWriter writer, ExportTable row, int rowNum )
    {
        // Row markup carries its one-based number; the row's cells follow and the closing text
        // ends it.
        writer.Write(StringTable.fh(66127) + rowNum.ToString() + StringTable.fh(66230));
        for ( int colNum = 0; colNum < row.Columns.Count; colNum++ )
        {
            ExportColumn cell = row.Columns[colNum];
            // Empty values produce no cell at all, leaving a gap, while later cells still use
            // their own position for the column name.
            if ( cell.Name == "" )
            {
                continue;
            }

            // Column names come from position in the row, so the cell at index 2 of row 5 gets the
            // reference excelColumns[2] followed by 5.
            string columnName = excelColumns[colNum];
            string cellType = cell.SqlType;
            // The empty type writes the value with no type given.
            if ( cellType == "" )
            {
                writer.Write(string.Concat(StringTable.fh(66227), columnName, rowNum.ToString(), StringTable.fh(66232), cell.Name, StringTable.fh(66214)));
                continue;
            }
            // Values of this cell type go through WriteEscaped, so control characters are escaped
            // on top of the XML escaping already applied.
            if ( cellType == StringTable.fh(66217) )
            {
                writer.Write(string.Concat(StringTable.fh(66227), columnName, rowNum.ToString(), StringTable.fh(66195), cellType, StringTable.fh(66201)));
                WriteEscaped(writer, cell.Name);
                writer.Write(StringTable.fh(66179));
                continue;
            }
            // For this cell type the markup depends on whether the source type name equals one
            // fixed name.
            if ( cellType == StringTable.fh(66289) )
            {
                if ( cell.DataType == StringTable.fh(66291) )
                {
                    writer.Write(string.Concat(StringTable.fh(66227), columnName, rowNum.ToString(), StringTable.fh(66302), cell.Name, StringTable.fh(66214)));
                }
                else
                {
                    writer.Write(string.Concat(StringTable.fh(66227), columnName, rowNum.ToString(), StringTable.fh(66274), cell.Name, StringTable.fh(66214)));
                }
                continue;
            }
            // Every other type is written with its type and value as they are.
            writer.Write(string.Concat(StringTable.fh(66227), columnName, rowNum.ToString(), StringTable.fh(66195), cellType, StringTable.fh(66232), cell.Name, StringTable.fh(66214)));
        }
        writer.Write(StringTable.fh(66262));
    }

    /// <summary>
    /// Writes the end of a worksheet and closes it.
    /// </summary>
    private void CloseSheet( PackagePart sheetPart, int worksheetNumber, StreamWriter writer )
    {
        // Stays empty unless tables are on, in which case the sheet ends with a reference to its
        // table.
        string tablePart = "";
        if ( createExcelTable )
        {
            string tableRelationship = StringTable.fh(66271);
            Uri uri_table = PackUriHelper.CreatePartUri(new Uri(string.Format(StringTable.fh(66305), worksheetNumber), UriKind.Relative));
            // The relationship runs from the sheet part to a table URI numbered like the
            // worksheet; WriteTablePart creates the table part for the same worksheet number
            // afterwards.
            PackageRelationship pr_table = sheetPart.CreateRelationship(uri_table, TargetMode.Internal, tableRelationship);
            tablePart = StringTable.fh(66427) + pr_table.Id + StringTable.fh(66371);
        }
        string sheetEnd = StringTable.fh(66482) + tablePart + StringTable.fh(66465);
        writer.Write(sheetEnd);
        // Closing the writer flushes the sheet content and closes the part's stream.
        writer.Close();
    }

    /// <summary>
    /// Creates the table definition of a worksheet.
    /// </summary>
    private void WriteTablePart( Package pkg, int worksheetNumber, long rowCount )
    {
        if ( !createExcelTable )
        {
            return;
        }

        // A table needs at least one data row.
        if ( rowCount == 1 )
        {
            // A sheet holding only the header row (rowCount 1) is widened to 2, so the table
            // covers one empty data row.
            rowCount += 1;
        }

        string tableContentType = StringTable.fh(66452);
        Uri uri_table = PackUriHelper.CreatePartUri(new Uri(string.Format(StringTable.fh(66514), worksheetNumber), UriKind.Relative));
        PackagePart pp_table = pkg.CreatePart(uri_table, tableContentType, CompressionOption.Maximum);
        // The last column name comes from the header's column count: three header columns give
        // excelColumns[2], so the header must have at least one column.
        string lastColumn = excelColumns[headerTable.Columns.Count - 1];

        using ( StreamWriter partWriter = new StreamWriter(pp_table.GetStream(FileMode.Open, FileAccess.Write)) )
        {
            // The table definition is filled with the worksheet number three times, the last
            // column and row count twice each, and the number of header columns.
            partWriter.Write(string.Format(StringTable.fh(72757), worksheetNumber, worksheetNumber, worksheetNumber, lastColumn, rowCount, lastColumn, rowCount, headerTable.Columns.Count));

            int tableColCount = 1;
            // One table column per header column, numbered from 1, using the names the header
            // readers made unique when tables were on at that time.
            foreach ( ExportColumn header in headerTable.Columns )
            {
                partWriter.Write(string.Format(StringTable.fh(72905), tableColCount, header.Name));
                tableColCount += 1;
            }
            partWriter.Write(StringTable.fh(73002));
        }
    }

    /// <summary>
    /// Describes a row.
    /// </summary>
    public class ExportTable
    {
        /// <summary>
        /// Marks header rows; the readers set it only on header tables.
        /// </summary>
        public bool HasHeader;
        /// <summary>
        /// Cells in column order; position decides the column name in WriteRow.
        /// </summary>
        public List<ExportColumn> Columns = new List<ExportColumn>();
    }

    /// <summary>
    /// Describes a column or a cell.
    /// </summary>
    public class ExportColumn
    {
        /// <summary>
        /// Cell type used by WriteRow; the empty string is a valid value meaning no type.
        /// </summary>
        public string SqlType;
        /// <summary>
        /// Lower-cased source type name.
        /// </summary>
        public string DataType;
        /// <summary>
        /// Header name or cell text; an empty string makes WriteRow skip the cell.
        /// </summary>
        public string Name;
    }

    private sealed partial class ColumnEnumerator : IEnumerable<ExportTable>, IEnumerable, IEnumerator<ExportTable>, IDisposable, IEnumerator
    {
        /// <summary>
        /// -2 means not yet enumerated and 0 means handed out by GetEnumerator; Dispose treats -3
        /// and 1 as states in which _rowGroups is disposed.
        /// </summary>
        private int _state;

        private ExportTable _current;

        /// <summary>
        /// Thread that created the object; only that thread may reuse this instance as its own
        /// enumerator.
        /// </summary>
        private int _initialThreadId;

        private StorageViewBase _storage;

        /// <summary>
        /// Public inputs set by the creator; GetEnumerator copies them into the private fields, so
        /// each enumeration keeps the references it started with.
        /// </summary>
        public StorageViewBase Storage;

        private IEnumerable<Binding> _columns;

        public IEnumerable<Binding> Columns;

        public GridExporter Owner;

        private List<int> _columnIndexes;

        private ExportTable _row;

        /// <summary>
        /// Groups of the selected cells keyed by a long value; disposed through DisposeRowGroups.
        /// </summary>
        private IEnumerator<IGrouping<long, Binding>> _rowGroups;

        public ColumnEnumerator( int state )
        {
            this._state = state;
            _initialThreadId = Environment.CurrentManagedThreadId;
        }

        /// <summary>
        /// Disposes the row group enumerator in states -3 and 1, drops the working fields and
        /// returns to -2.
        /// </summary>
        void IDisposable.Dispose()
        {
            int state = _state;
            if ( state == -3 || state == 1 )
            {
                DisposeRowGroups();
            }
            _columnIndexes = null;
            _row = null;
            _rowGroups = null;
            _state = -2;
        }

        private void DisposeRowGroups()
        {
            // Moves to state -1, then disposes _rowGroups when it has been created.
            _state = -1;
            if ( _rowGroups != null )
            {
                _rowGroups.Dispose();
            }
        }

        ExportTable IEnumerator<ExportTable>.Current
        {
            get
            {
                return _current;
            }
        }

        /// <summary>
        /// Reset is not supported; call GetEnumerator again for a new pass.
        /// </summary>
        void IEnumerator.Reset()
        {
            throw new NotSupportedException();
        }

        object IEnumerator.Current
        {
            get
            {
                return _current;
            }
        }

        IEnumerator<ExportTable> IEnumerable<ExportTable>.GetEnumerator()
        {
            ColumnEnumerator enumerator;
            // The first call on the creating thread reuses this object; a call from another
            // thread, or after enumeration has begun, gets a fresh copy in state 0 sharing the
            // same Owner.
            if ( _state == -2 && _initialThreadId == Environment.CurrentManagedThreadId )
            {
                _state = 0;
                enumerator = this;
            }
            else
            {
                enumerator = new ColumnEnumerator(0);
                enumerator.Owner = this.Owner;
            }
            // Copying the inputs means a later change to Storage or Columns does not affect an
            // enumeration already handed out.
            enumerator._storage = this.Storage;
            enumerator._columns = this.Columns;
            return enumerator;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ( (IEnumerable<ExportTable>)this ).GetEnumerator();
        }
    }

    private sealed partial class ColumnInfoEnumerator : IEnumerable<ExportTable>, IEnumerable, IEnumerator<ExportTable>, IDisposable, IEnumerator
    {
        private int _state;

        private ExportTable _current;

        private int _initialThreadId;

        private StorageViewBase _storage;

        public StorageViewBase Storage;

        public GridExporter Owner;

        private int _columnCount;

        private long _rowIndex;

        private long _rowCount;

        public ColumnInfoEnumerator( int state )
        {
            this._state = state;
            _initialThreadId = Environment.CurrentManagedThreadId;
        }

        /// <summary>
        /// No row groups are held here, so Dispose only returns the state to -2.
        /// </summary>
        void IDisposable.Dispose()
        {
            _state = -2;
        }

        ExportTable IEnumerator<ExportTable>.Current
        {
            get
            {
                return _current;
            }
        }

        void IEnumerator.Reset()
        {
            throw new NotSupportedException();
        }

        object IEnumerator.Current
        {
            get
            {
                return _current;
            }
        }

        IEnumerator<ExportTable> IEnumerable<ExportTable>.GetEnumerator()
        {
            ColumnInfoEnumerator enumerator;
            // Same reuse rule as ColumnEnumerator, with only the storage to copy.
            if ( _state == -2 && _initialThreadId == Environment.CurrentManagedThreadId )
            {
                _state = 0;
                enumerator = this;
            }
            else
            {
                enumerator = new ColumnInfoEnumerator(0);
                enumerator.Owner = this.Owner;
            }
            enumerator._storage = this.Storage;
            return enumerator;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ( (IEnumerable<ExportTable>)this ).GetEnumerator();
        }
    }
}
