/*
 * Writes query results from an IDataReader or from GridControl result grids into .xlsx files,
 * building the Open XML package parts by hand. The header readers put the column names into the
 * shared headerRow field, and the row readers yield ExportTable rows lazily, each cell already
 * given a cell type by GetExcelType and its text by FormatValue. WriteWorkbook pairs each grid
 * with a worksheet part from CreateWorkbook, then calls BeginWorksheet, WriteRow for the header
 * and each row, EndWorksheet and WriteTable in that order, so the table relationship and the table
 * part share one number. headerRow, rowCounter and recordCount are reset by each read, so a header
 * must be read just before its own rows are written.
 */
using Microsoft.SqlServer.Management.UI.Grid;
using SSMSToolsPackFeatures.ExcelExport;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Reflection;
using System.Text;

public partial class TableExporter
{
  /// <summary>
  /// Only flushes the package in WriteWorkbook every this many rows; the constructor always
  /// overwrites this default with its maxRows argument.
  /// </summary>
  private int maxRowsPerSheet = 1048575;
  private string outputFolder;
  /// <summary>
  /// Cell-reference column names shared by every instance: index 0 is "a", index 26 is "aa", and
  /// the last of the 489 entries, index 488, is "ru".
  /// </summary>
  private static IList<string> columnLetters;
  private ExportProgress progress;
  private long rowCounter = 0L;
  private long recordCount = 0L;
  /// <summary>
  /// Header of the result set being written; WriteWorkbook writes it as row 1 and WriteTable takes
  /// the table width and column names from it, so it must belong to the sheet in progress.
  /// </summary>
  private TableExporter.ExportTable headerRow;
  /// <summary>
  /// Read once, when the instance is built; CreateWorkbook, EndWorksheet and WriteTable use this
  /// copy, while the header readers ask ExcelExportSettings again on each call.
  /// </summary>
  private bool createExcelTable = ExcelExportSettings.Instance().CreateExcelTable;
  private List<string> generatedFiles;

  static TableExporter()
  {
    // Builds a, b, …, z, then aa…zz, then aaa…zzz, and keeps the first 489, which are the 26
    // single letters plus aa through ru. A WriteRow cell or WriteTable column at index 489 or
    // beyond has no entry in this list, so its indexer throws.
    char[] letters = "abcdefghijklmnopqrstuvwxyz".ToCharArray();
    IOrderedEnumerable<string> oneLetter = letters.Select(letter => letter.ToString()).OrderBy(name => name);
    IOrderedEnumerable<string> twoLetters = (from first in letters
                                             from second in letters
                                             select first.ToString() + second.ToString()).OrderBy(name => name);
    IOrderedEnumerable<string> threeLetters = (from first in letters
                                               from second in letters
                                               from third in letters
                                               select first.ToString() + second.ToString() + third.ToString()).OrderBy(name => name);
    TableExporter.columnLetters = oneLetter.Concat(twoLetters).Concat(threeLetters).Take(489).ToList();
  }

  /// <summary>
  /// Chains to the full constructor with a null progress, which that constructor replaces with a
  /// new ExportProgress.
  /// </summary>
  public TableExporter(string folderPath, int maxRows)
    : this(folderPath, maxRows, (ExportProgress) null)
  {
  }

  public TableExporter(string folderPath, int maxRows, ExportProgress exportProgress)
  {
    this.outputFolder = folderPath;
    this.maxRowsPerSheet = maxRows;
    // Later calls use progress.Status and ReportProgress without a null check, so a null argument
    // is swapped for a fresh ExportProgress.
    if (exportProgress == null)
      exportProgress = new ExportProgress();
    this.progress = exportProgress;
    this.GeneratedFiles2 = new List<string>();
  }

  /// <summary>
  /// Paths of the files written so far; WriteWorkbook adds its path only after the package has been
  /// disposed, so a listed .xlsx has been fully written out.
  /// </summary>
  public List<string> GeneratedFiles2
  {
    get
    {
      return this.generatedFiles;
    }
    private set
    {
      this.generatedFiles = value;
    }
  }

  /// <summary>
  /// The header is read first because it sets headerRow; ReadReaderRows is an iterator, so no
  /// record is read until ExportRows enumerates the rows. progress is cleared only after ExportRows
  /// returns, which is after the iterator's last progress report.
  /// </summary>
  public void LoadReader(IDataReader reader, string topLevelName)
  {
    IEnumerable<TableExporter.ExportTable> rows = null;
    object backgroundWorkerProgress = this.StartProgress();
    this.recordCount = 0L;
    this.headerRow = this.ReadReaderHeader(reader);
    rows = this.ReadReaderRows(reader);
    this.ExportRows(topLevelName, rows);
    this.progress = null;
    this.FinishProgress(backgroundWorkerProgress);
  }

  /// <summary>
  /// With separateFiles each grid goes through ExportRows under its own name, such as
  /// QueryResult&lt;timestamp&gt;_1 and QueryResult&lt;timestamp&gt;_2; otherwise every grid
  /// becomes one worksheet of a single workbook named QueryResult&lt;timestamp&gt;.
  /// </summary>
  public void ExportGrids(IList<GridControl> queryList, bool separateFiles)
  {
    object backgroundWorkerProgress = this.StartProgress();
    DateTime exportTime = DateTime.Now;
    string now = exportTime.ToString("yyyMMddhhmmss");
    if (separateFiles)
    {
      int num = 1;
      foreach (GridControl queryGridControl in queryList)
      {
        this.rowCounter = 0L;
        IEnumerable<TableExporter.ExportTable> enumerable = this.ReadGrid(queryGridControl, true);
        this.ExportRows("QueryResult" + now + "_" + num.ToString(), enumerable);
        ++num;
      }
    }
    else
      this.WriteWorkbook("QueryResult" + now, queryList, true);
    this.progress = null;
    this.FinishProgress(backgroundWorkerProgress);
  }

  /// <summary>
  /// Same flow as ExportGrids, but only the selected cells are read, through ReadGrid with
  /// exportAllRows false.
  /// </summary>
  public void ExportGridCells(IList<GridControl> queryList, bool separateFiles)
  {
    object backgroundWorkerProgress = this.StartProgress();
    DateTime exportTime = DateTime.Now;
    string now = exportTime.ToString("yyyMMddhhmmss");
    if (separateFiles)
    {
      int num = 1;
      foreach (GridControl queryGridControl in queryList)
      {
        this.rowCounter = 0L;
        // A grid with no selection is skipped, and num only advances after an export, so the file
        // suffixes run 1, 2, 3 with no gaps. The single-workbook branch below gives every grid a
        // sheet, selected or not.
        if (queryGridControl.SelectedCells.Count != 0)
        {
          IEnumerable<TableExporter.ExportTable> enumerable = this.ReadGrid(queryGridControl, false);
          this.ExportRows("QueryResult" + now + "_" + num.ToString(), enumerable);
          ++num;
        }
      }
    }
    else
      this.WriteWorkbook("QueryResult" + now, queryList, false);
    this.progress = null;
    this.FinishProgress(backgroundWorkerProgress);
  }

  /// <summary>
  /// Writes one .xlsx in which sheet N holds grid N. The header goes into row 1 and data rows
  /// follow from row 2, so rowCount ends as the data row count plus one. WriteTable uses that value
  /// as the last row of the table range.
  /// </summary>
  private void WriteWorkbook(string topLevelQueryName, IList<GridControl> queryGridList, bool andTheHeader)
  {
    string queryResultTableFilename = topLevelQueryName + ".xlsx";
    string xlsFilePath = System.IO.Path.Combine(this.outputFolder, queryResultTableFilename);
    // FileMode.Create overwrites an existing file of the same name; disposing the package writes
    // its parts out.
    using (Package slPackage = Package.Open(xlsFilePath, FileMode.Create))
    {
      // CreateWorkbook returns one part per grid, in grid order, so index i of worksheets and
      // index i of queryGridList refer to the same sheet.
      List<PackagePart> worksheets = this.CreateWorkbook(slPackage, queryGridList.Count);
      for (int index = 0; index < worksheets.Count; ++index)
      {
        GridControl query = queryGridList[index];
        PackagePart worksheet = worksheets[index];
        int num = index + 1;
        // ReadGrid sets headerRow at once, though its rows are read lazily, so the header written
        // next already belongs to this grid.
        IEnumerable<TableExporter.ExportTable> rows = this.ReadGrid(query, andTheHeader);
        StreamWriter xlsWorkSheetBuilder = (StreamWriter) null;
        this.BeginWorksheet(worksheet, out xlsWorkSheetBuilder);
        int rowCount = 1;
        this.WriteRow(xlsWorkSheetBuilder, this.headerRow, rowCount);
        foreach (TableExporter.ExportTable row in rows)
        {
          ++rowCount;
          this.WriteRow(xlsWorkSheetBuilder, row, rowCount);
          // With maxRowsPerSheet of 1048575, for example, the package is flushed when rowCount
          // reaches 1048575, 2097150 and so on; the sheet itself is not split.
          if (rowCount % this.maxRowsPerSheet == 0)
            slPackage.Flush();
        }
        // EndWorksheet relates the sheet to Table{num} and WriteTable then creates that part, so
        // both calls must get the same num.
        this.EndWorksheet(worksheet, num, xlsWorkSheetBuilder);
        this.WriteTable(slPackage, num, rowCount);
      }
    }
    this.GeneratedFiles2.Add(xlsFilePath);
  }

  /// <summary>
  /// Resets the counters, fills headerRow at once, and returns the rows as a lazy sequence. The
  /// storage view comes from a private instance field named "_data" on the grid storage; if that
  /// field is missing, GetField returns null and GetValue throws, and if the value is not a
  /// StorageViewBase, the as cast gives null.
  /// </summary>
  private IEnumerable<TableExporter.ExportTable> ReadGrid(GridControl grid, bool exportAllRows)
  {
    this.rowCounter = 0L;
    this.recordCount = 0L;
    IGridStorage rowStorage = grid.GridStorage;
    StorageViewBase storageView = rowStorage.GetType().GetField("_data", BindingFlags.Instance | BindingFlags.NonPublic).GetValue((object) rowStorage) as StorageViewBase;
    if (exportAllRows)
    {
      this.headerRow = this.ReadHeader(storageView);
      return this.GetAllRows(storageView);
    }
    IEnumerable<TableExporter.CellRange> blockRowIndexes = this.GetSelectedCells(grid.SelectedCells);
    this.headerRow = this.ReadSelectedHeader(storageView, blockRowIndexes);
    return this.GetSelectedRows(storageView, blockRowIndexes);
  }

  private TableExporter.ExportTable ReadSelectedHeader(StorageViewBase storageView, IEnumerable<TableExporter.CellRange> blockRowIndexes)
  {
    // Grid column indexes run one higher than storage column indexes, so one is subtracted. Each
    // selected column is kept once, in ascending order, however many rows or blocks select it.
    List<int> list = blockRowIndexes.Select(cell => cell.ColumnIndex - 1).Distinct().OrderBy(index => index).ToList();
    TableExporter.ExportTable header = new TableExporter.ExportTable() { HasHeader = true };
    Dictionary<string, int> dictionary = new Dictionary<string, int>();
    foreach (int columnIndex in list)
    {
      TableExporter.ExportColumn colValue = new TableExporter.ExportColumn();
      // Header cells are always typed as inline strings, whatever the column's data type.
      colValue.ExcelType = this.GetExcelType(typeof (string));
      IColumnInfo columnInfo = storageView.GetColumnInfo(columnIndex);
      // Names are XML-escaped here because WriteTable puts them into an attribute without escaping
      // them again.
      string columnName = System.Security.SecurityElement.Escape(columnInfo.GetName());
      colValue.DataTypeName = columnInfo.GetDataTypeName().ToLower();
      // When an Excel table is written, repeated names are numbered so the table column names
      // differ: for "Id", "Id", "Id" the counts go 0, 1, 2, giving "Id", "Id2", "Id3".
      if (ExcelExportSettings.Instance().CreateExcelTable)
      {
        if (dictionary.ContainsKey(columnName))
          ++dictionary[columnName];
        else
          dictionary[columnName] = 0;
        int number = dictionary[columnName];
        colValue.ColumnName = number <= 0 ? columnName : columnName + (number + 1).ToString();
      }
      else
        colValue.ColumnName = columnName;
      header.Columns.Add(colValue);
    }
    return header;
  }

  /// <summary>
  /// Builds the header for every column of the storage view, with the same escaping and duplicate
  /// numbering as ReadSelectedHeader.
  /// </summary>
  private TableExporter.ExportTable ReadHeader(StorageViewBase storageView)
  {
    TableExporter.ExportTable header = new TableExporter.ExportTable();
    header.HasHeader = true;
    int columnCount = storageView.NumColumns();
    Dictionary<string, int> dictionary = new Dictionary<string, int>();
    int index = 0;
    while (index < columnCount)
    {
      IColumnInfo columnInfo = storageView.GetColumnInfo(index);
      TableExporter.ExportColumn columnColumnType = new TableExporter.ExportColumn();
      columnColumnType.ExcelType = this.GetExcelType(typeof (string));
      columnColumnType.DataTypeName = columnInfo.GetDataTypeName().ToLower();
      string columnName = System.Security.SecurityElement.Escape(columnInfo.GetName());
      if (ExcelExportSettings.Instance().CreateExcelTable)
      {
        if (dictionary.ContainsKey(columnName))
          ++dictionary[columnName];
        else
          dictionary[columnName] = 0;
        int number = dictionary[columnName];
        columnColumnType.ColumnName = number <= 0 ? columnName : columnName + (number + 1).ToString();
      }
      else
        columnColumnType.ColumnName = columnName;
      header.Columns.Add(columnColumnType);
      ++index;
    }
    return header;
  }

  /// <summary>
  /// Flattens each selected block into single cell positions, row by row and then column by column.
  /// A block at X=1, Y=0, Width 2, Height 3 yields six cells, in columns 1 and 2 of rows 0 through
  /// 2.
  /// </summary>
  private IEnumerable<TableExporter.CellRange> GetSelectedCells(BlockOfCellsCollection selectedCells)
  {
    for (int blockIndex = 0; blockIndex < selectedCells.Count; ++blockIndex)
    {
      BlockOfCells block = selectedCells[blockIndex];
      for (long row = block.Y; row < block.Y + block.Height; ++row)
      {
        for (int column = block.X; column < block.X + block.Width; ++column)
          yield return new TableExporter.CellRange() { RowIndex = row, ColumnIndex = column };
      }
    }
  }

  /// <summary>
  /// Builds the header from the reader's field names, with the same escaping and duplicate
  /// numbering as the grid header readers.
  /// </summary>
  private TableExporter.ExportTable ReadReaderHeader(IDataReader reader)
  {
    TableExporter.ExportTable header = new TableExporter.ExportTable();
    header.HasHeader = true;
    Dictionary<string, int> dictionary = new Dictionary<string, int>();
    int index = 0;
    while (index < reader.FieldCount)
    {
      TableExporter.ExportColumn colValue = new TableExporter.ExportColumn();
      colValue.ExcelType = this.GetExcelType(typeof (string));
      colValue.DataTypeName = reader.GetDataTypeName(index).ToLower();
      string columnName = System.Security.SecurityElement.Escape(reader.GetName(index));
      if (ExcelExportSettings.Instance().CreateExcelTable)
      {
        if (dictionary.ContainsKey(columnName))
          ++dictionary[columnName];
        else
          dictionary[columnName] = 0;
        int number = dictionary[columnName];
        colValue.ColumnName = number <= 0 ? columnName : columnName + (number + 1).ToString();
      }
      else
        colValue.ColumnName = columnName;
      header.Columns.Add(colValue);
      ++index;
    }
    return header;
  }

  /// <summary>
  /// Lazy: each MoveNext reads one record. GetExcelType picks each cell's type from the .NET field
  /// type, and FormatValue then turns the value into cell text stored in ColumnName.
  /// </summary>
  private IEnumerable<TableExporter.ExportTable> ReadReaderRows(IDataReader reader)
  {
    while (reader.Read())
    {
      TableExporter.ExportTable row = new TableExporter.ExportTable();
      for (int index = 0; index < reader.FieldCount; ++index)
      {
        TableExporter.ExportColumn colValue = new TableExporter.ExportColumn();
        string dataTypeName = reader.GetDataTypeName(index).ToLower();
        Type fieldType = reader.GetFieldType(index);
        colValue.DataTypeName = dataTypeName;
        colValue.ExcelType = this.GetExcelType(fieldType);
        this.FormatValue(colValue, reader.GetValue(index), fieldType);
        row.Columns.Add(colValue);
      }
      // recordCount is tested before it is incremented, so progress is reported at records 0, 57,
      // 114 and so on, and once more after the last record.
      if (this.recordCount % 57L == 0L)
      {
        this.progress.Status = "Exporting record " + this.recordCount.ToString();
        this.progress.ReportProgress(this.progress.Percent);
      }
      ++this.recordCount;
      yield return row;
    }
    this.progress.Status = "Exporting record " + this.recordCount.ToString();
    this.progress.ReportProgress(this.progress.Percent);
  }

  /// <summary>
  /// Stores the cell text in ColumnName and may change ExcelType. The branch is chosen by ExcelType
  /// for numbers and booleans, then by the lowercase database type name for date and time values.
  /// Any other value falls through to string handling.
  /// </summary>
  private void FormatValue(TableExporter.ExportColumn columnColType, object data, Type dotNetType)
  {
    // A null cell becomes the text "NULL" when the setting asks for it; otherwise it gets an empty
    // value, which makes WriteRow leave the cell out.
    if (data == null || data is DBNull)
    {
      if (ExcelExportSettings.Instance().ReplaceNullWithNullText)
      {
        columnColType.ColumnName = "NULL";
        columnColType.ExcelType = "inlineStr";
        return;
      }
      columnColType.ColumnName = "";
      return;
    }
    if (columnColType.ExcelType == "n" || columnColType.ExcelType == "")
    {
      // Numbers longer than 15 characters, not counting "E+", are written as text, but still
      // formatted below. "1234567890123456" has 16 characters and becomes text, while "1.5E+20"
      // counts as "1.520", 5 characters, and stays numeric.
      if (data.ToString().Replace("E+", "").Length > 15)
        columnColType.ExcelType = "inlineStr";
      // The invariant culture keeps a "." decimal separator in the XML whatever the machine's
      // culture is.
      if (dotNetType == typeof (Decimal))
      {
        columnColType.ColumnName = Convert.ToDecimal(data).ToString((IFormatProvider) CultureInfo.InvariantCulture);
        return;
      }
      if (dotNetType == typeof (float))
      {
        columnColType.ColumnName = Convert.ToSingle(data).ToString((IFormatProvider) CultureInfo.InvariantCulture);
        return;
      }
      if (dotNetType == typeof (double))
      {
        columnColType.ColumnName = Convert.ToDouble(data).ToString((IFormatProvider) CultureInfo.InvariantCulture);
        return;
      }
      columnColType.ColumnName = data.ToString();
      return;
    }
    if (columnColType.ExcelType == "b")
    {
      // Converts a boolean to 1 or 0 for a "b" cell.
      columnColType.ColumnName = Convert.ToInt16(data).ToString();
      return;
    }
    if (columnColType.DataTypeName.Contains("date"))
    {
      DateTime dateResult;
      // A datetimeoffset is converted to its UTC DateTime before the serial number is computed.
      if (columnColType.DataTypeName == "datetimeoffset")
        dateResult = ((DateTimeOffset) data).UtcDateTime;
      else
        dateResult = (DateTime) data;
      // Dates before 1900-01-01 are written as text, for example "1899-12-31 00:00:00.0000000",
      // and their ExcelType is switched to inlineStr.
      if (dateResult < new DateTime(1900, 1, 1))
      {
        columnColType.ExcelType = this.GetExcelType(typeof (string));
        columnColType.ColumnName = dateResult.ToString("yyyy-MM-dd HH:mm:ss.fffffff");
        return;
      }
      // When the tick count is below this constant, two is subtracted from the OLE Automation
      // date; larger dates use ToOADate unchanged.
      if (dateResult.Ticks < 2958465L)
      {
        columnColType.ColumnName = (dateResult.ToOADate() - 2.0).ToString((IFormatProvider) CultureInfo.InvariantCulture);
        return;
      }
      columnColType.ColumnName = dateResult.ToOADate().ToString((IFormatProvider) CultureInfo.InvariantCulture);
      return;
    }
    if (columnColType.DataTypeName == "time")
    {
      // The TimeSpan's ticks become a DateTime; for a value under one day, ToOADate returns the
      // fraction of a day, so 06:00 becomes 0.25.
      TimeSpan timeSpan = (TimeSpan) data;
      DateTime dateTime = new DateTime(timeSpan.Ticks);
      columnColType.ColumnName = dateTime.ToOADate().ToString((IFormatProvider) CultureInfo.InvariantCulture);
      return;
    }
    // byte[] values become hex text, or empty when FormatBinary declines them.
    if (dotNetType == typeof (byte[]))
    {
      columnColType.ColumnName = this.FormatBinary(data as byte[]);
      return;
    }
    string dataString = data.ToString();
    // Other values are cut to 64000 characters and then XML-escaped. Escaping comes after the cut,
    // so the escaped text can be longer than 64000.
    if (dataString.Length > 64000)
      dataString = dataString.Substring(0, 64000);
    dataString = System.Security.SecurityElement.Escape(dataString);
    columnColType.ColumnName = dataString;
  }

  /// <summary>
  /// Returns "0x" followed by two uppercase hex digits per byte: {0x0A, 0xFF} gives "0x0AFF". It
  /// returns empty text, and so an omitted cell, when the array is over 20000 bytes or binary
  /// export is turned off.
  /// </summary>
  private string FormatBinary(byte[] data)
  {
    int length = data.Length;
    int maxLength = 20000;
    if (length > maxLength)
      return "";
    bool exportBinaryData = ExcelExportSettings.Instance().ExportBinaryData;
    if (!exportBinaryData)
      return "";
    StringBuilder stringBuilder = new StringBuilder(data.Length * 2);
    foreach (byte value in data)
      stringBuilder.AppendFormat("{0:X2}", (object) value);
    return "0x" + stringBuilder.ToString();
  }

  /// <summary>
  /// Maps a .NET type to the t attribute WriteRow writes: "inlineStr" for text, "n", "b",
  /// "datetime" (which WriteRow turns into a style), or "" for integers, which WriteRow writes with
  /// no t attribute. The date/time name test comes before the numeric tests, so DateTime,
  /// DateTimeOffset and TimeSpan all get "datetime". Types not listed, sbyte among them, become
  /// inline strings.
  /// </summary>
  private string GetExcelType(Type q)
  {
    if (q == typeof (string))
      return "inlineStr";
    if (q == typeof (Guid))
      return "inlineStr";
    if (q == typeof (byte[]))
      return "inlineStr";
    if (q.Name.ToLower().Contains("date") || q.Name.ToLower().Contains("time"))
      return "datetime";
    if (q == typeof (float) || q == typeof (double) || q == typeof (Decimal))
      return "n";
    if (q == typeof (bool))
      return "b";
    if (q == typeof (short) || q == typeof (int) || q == typeof (long) || q == typeof (ushort) || q == typeof (uint) || q == typeof (ulong) || q == typeof (byte))
      return "";
    return "inlineStr";
  }

  /// <summary>
  /// Copies text to the sheet, replacing each control character below 32 other than tab, line feed
  /// and carriage return with an _xHHHH_ code: char 1 is written as "_x0001_".
  /// </summary>
  private void WriteEscaped(StreamWriter writer, string data)
  {
    using (StringReader stringReader = new StringReader(data))
    {
      int int32;
      while ((int32 = stringReader.Read()) >= 0)
      {
        char ch = (char) int32;
        if (int32 >= 32 || ch == '\t' || ch == '\n' || ch == '\r')
          writer.Write(ch);
        else
          writer.Write("_x" + int32.ToString("X04") + "_");
      }
    }
  }

  /// <summary>
  /// Creates the workbook part, related from the package root, then one sheet part per requested
  /// sheet, each related from the workbook. Each sheet element's r:id is that relationship's Id,
  /// and the sheets are named Sheet1 to SheetN with matching sheetIds. Then the styles part is
  /// written. The parts are returned in sheet order so the caller can fill them.
  /// </summary>
  private List<PackagePart> CreateWorkbook(Package destinationPackage, int requestedNumberOfWorksheets)
  {
    string newLine = "\n";
    string spreadsheetNamespace = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
    string workbookContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml";
    string worksheetContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml";
    string stylesContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.styles+xml";
    string officeDocumentRelationship = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument";
    string worksheetRelationship = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet";
    string stylesRelationship = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/styles";
    Uri workbookUri = PackUriHelper.CreatePartUri(new Uri("/xl/workbook.xml", UriKind.Relative));
    PackagePart partWorkBook = destinationPackage.CreatePart(workbookUri, workbookContentType, CompressionOption.Maximum);
    destinationPackage.CreateRelationship(workbookUri, TargetMode.Internal, officeDocumentRelationship);
    List<PackagePart> packagePartList = new List<PackagePart>();
    using (StreamWriter streamWriter = new StreamWriter(partWorkBook.GetStream(FileMode.Open, FileAccess.Write)))
    {
      streamWriter.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + newLine + "<workbook xmlns=\"" + spreadsheetNamespace + "\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\">" + newLine + "<sheets>");
      for (int index = 1; index <= requestedNumberOfWorksheets; ++index)
      {
        Uri partUri = PackUriHelper.CreatePartUri(new Uri(string.Format("/xl/worksheets/sheet{0}.xml", (object) index), UriKind.Relative));
        PackagePart part = destinationPackage.CreatePart(partUri, worksheetContentType, CompressionOption.Maximum);
        PackageRelationship sheetRelationship = partWorkBook.CreateRelationship(partUri, TargetMode.Internal, worksheetRelationship);
        streamWriter.Write(string.Format("\n<sheet name=\"Sheet{0}\" sheetId=\"{1}\" r:id=\"{2}\" />", (object) index, (object) index, (object) sheetRelationship.Id));
        packagePartList.Add(part);
      }
      streamWriter.Write("\n</sheets>\n</workbook>");
    }
    Uri stylesUri = PackUriHelper.CreatePartUri(new Uri("/xl/styles.xml", UriKind.Relative));
    PackagePart stylesPart = destinationPackage.CreatePart(stylesUri, stylesContentType, CompressionOption.Maximum);
    partWorkBook.CreateRelationship(stylesUri, TargetMode.Internal, stylesRelationship);
    using (StreamWriter stylesWriter = new StreamWriter(stylesPart.GetStream(FileMode.Open, FileAccess.Write)))
    {
      // The default table style is written only when Excel tables are created.
      string tableStyles = this.createExcelTable ? "<tableStyles count=\"0\" defaultTableStyle=\"TableStyleMedium2\" defaultPivotStyle=\"PivotStyleLight16\" />" : "";
      // The cellXfs order fixes the style indexes WriteRow uses: s="3" is left-aligned and
      // unlocked, and s="4" adds the date-time number format; reordering the xf entries changes
      // how those cells look.
      string styleSheet = @"<styleSheet xmlns=""http://schemas.openxmlformats.org/spreadsheetml/2006/main"" xmlns:mc=""http://schemas.openxmlformats.org/markup-compatibility/2006"" mc:Ignorable=""x14ac"" xmlns:x14ac=""http://schemas.microsoft.com/office/spreadsheetml/2009/9/ac"">
                <fonts count=""4"" x14ac:knownFonts=""1"">
                    <font>
                      <sz val=""11"" />
                      <color theme=""1"" />
                      <name val=""Calibri"" />
                      <family val=""2"" />
                      <scheme val=""minor"" />
                    </font>
                    <font>
                        <b />  
                        <sz val=""11"" />
                        <color theme=""1"" />
                        <name val=""Calibri"" />
                        <family val=""2"" />
                        <scheme val=""minor"" />
                    </font>
                    <font>
                        <u />
                        <sz val=""11"" />
                        <color theme=""10"" />
                        <name val=""Calibri"" />
                        <family val=""2"" />
                        <scheme val=""minor"" />
                    </font>
                    <font>
                        <u />
                        <sz val=""11"" />
                        <color theme=""11"" />
                        <name val=""Calibri"" />
                        <family val=""2"" />
                        <scheme val=""minor"" />
                    </font>
                </fonts>
                <fills count=""2"">
                    <fill>
                        <patternFill patternType=""none"" />
                    </fill>
                    <fill>
                        <patternFill patternType=""gray125"" />
                    </fill>
                </fills>
                <borders count=""2"">
                    <border>
                        <left/>
                        <right/>
                        <top/>
                        <bottom/>
                        <diagonal/>
                    </border>
                    <border>
                        <left/>
                        <right/>
                        <top/>
                        <bottom style=""thin"">
                            <color auto=""1"" />
                        </bottom>
                        <diagonal/>
                    </border>
                </borders>
                <cellStyleXfs count=""1"">
                    <xf numFmtId=""0"" fontId=""0"" fillId=""0"" borderId=""0"" />
                </cellStyleXfs>
                <cellXfs count=""5"">
                    <xf numFmtId=""3"" fontId=""0"" fillId=""0"" borderId=""0"" />
                    <xf numFmtId=""3"" fontId=""1"" fillId=""0"" borderId=""0"" xfId=""0"" applyFont=""1"" applyNumberFormat=""1"">                        
                        <alignment horizontal=""right"" vertical=""bottom""/>
                    </xf>                    
                    <xf>
                      <protection locked=""0""  />
                    </xf>                    
                    <xf>
                      <alignment horizontal=""left""  />
                      <protection locked=""0""  />
                    </xf>
                    <xf xfId=""0"" applyNumberFormat=""1"">
                      <numFmt numFmtId=""22"" formatCode=""yyyy\ mmm\ dd\ hh:mm:ss"" />
                      <protection locked=""0""  />
                      <alignment horizontal=""left"" />
                    </xf>
                </cellXfs>
                <cellStyles count=""1"">
                    <cellStyle name=""Normal"" xfId=""0"" builtinId=""0"" />
                </cellStyles>
                <dxfs count=""0"" />
                ";
      stylesWriter.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + newLine + styleSheet + tableStyles + "\n</styleSheet>");
    }
    return packagePartList;
  }

  /// <summary>
  /// Opens the sheet's XML up to &lt;sheetData&gt;; the writer it returns stays open until
  /// EndWorksheet closes it, so each BeginWorksheet needs a matching EndWorksheet.
  /// </summary>
  private void BeginWorksheet(PackagePart worksheet, out StreamWriter xlsWorkSheetBuilder)
  {
    string header = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\" xmlns:mc=\"http://schemas.openxmlformats.org/markup-compatibility/2006\" mc:Ignorable=\"x14ac\" xmlns:x14ac=\"http://schemas.microsoft.com/office/spreadsheetml/2009/9/ac\">\n<sheetData>";
    xlsWorkSheetBuilder = new StreamWriter(worksheet.GetStream(FileMode.Open, FileAccess.Write));
    xlsWorkSheetBuilder.Write(header);
  }

  /// <summary>
  /// A cell's reference is its column name from columnLetters at its position in the row plus the
  /// row number, so the third cell of row 5 is "c5". Cells with empty text are left out, but later
  /// cells keep their positions.
  /// </summary>
  private void WriteRow(StreamWriter xlsWorkSheetBuilder, TableExporter.ExportTable colValues, int rowCount)
  {
    xlsWorkSheetBuilder.Write("<row r=\"" + rowCount.ToString() + "\" x14ac:dyDescent=\"0.2\">");
    for (int index = 0; index < colValues.Columns.Count; ++index)
    {
      TableExporter.ExportColumn colType = colValues.Columns[index];
      if (colType.ColumnName == "")
        continue;
      string microsoftColumnLetter = TableExporter.columnLetters[index];
      string excelType = colType.ExcelType;
      if (excelType == "")
      {
        xlsWorkSheetBuilder.Write("<c r=\"" + microsoftColumnLetter + rowCount.ToString() + "\"><v>" + colType.ColumnName + "</v></c>");
      }
      else if (excelType == "inlineStr")
      {
        xlsWorkSheetBuilder.Write("<c r=\"" + microsoftColumnLetter + rowCount.ToString() + "\" t=\"" + excelType + "\"><is><t>");
        this.WriteEscaped(xlsWorkSheetBuilder, colType.ColumnName);
        xlsWorkSheetBuilder.Write("</t></is></c>");
      }
      else if (excelType == "datetime")
      {
        // Values of database type "date" get style 3; other date and time values get style 4,
        // which has the date-time format.
        if (colType.DataTypeName == "date")
          xlsWorkSheetBuilder.Write("<c r=\"" + microsoftColumnLetter + rowCount.ToString() + "\" s=\"3\"><v>" + colType.ColumnName + "</v></c>");
        else
          xlsWorkSheetBuilder.Write("<c r=\"" + microsoftColumnLetter + rowCount.ToString() + "\" s=\"4\"><v>" + colType.ColumnName + "</v></c>");
      }
      else
      {
        xlsWorkSheetBuilder.Write("<c r=\"" + microsoftColumnLetter + rowCount.ToString() + "\" t=\"" + excelType + "\"><v>" + colType.ColumnName + "</v></c>");
      }
    }
    xlsWorkSheetBuilder.Write("</row>");
  }

  /// <summary>
  /// The tableParts element comes after sheetData. It points to /xl/tables/Table{partId}.xml, which
  /// WriteTable must create afterwards under the same number.
  /// </summary>
  private void EndWorksheet(PackagePart slPart, int partId, StreamWriter xlsWorkSheetBuilder)
  {
    string tableParts = "";
    bool flag = this.createExcelTable;
    if (flag)
    {
      string relationshipType = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/table";
      Uri partUri = PackUriHelper.CreatePartUri(new Uri(string.Format("/xl/tables/Table{0}.xml", (object) partId), UriKind.Relative));
      PackageRelationship packageRelationship = slPart.CreateRelationship(partUri, TargetMode.Internal, relationshipType);
      tableParts = "<tableParts count=\"1\"><tablePart r:id=\"" + packageRelationship.Id + "\" /></tableParts>";
    }
    string ending = "</sheetData>" + tableParts + "\n</worksheet>";
    xlsWorkSheetBuilder.Write(ending);
    xlsWorkSheetBuilder.Close();
  }

  private void WriteTable(Package slPackage, int partId, long rowCount)
  {
    bool flag = this.createExcelTable;
    if (!flag)
      return;
    // A sheet with only a header row gets a two-row table range, A1:x2 rather than A1:x1.
    if (rowCount == 1L)
      ++rowCount;
    string partContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.table+xml";
    Uri tablePartUri = PackUriHelper.CreatePartUri(new Uri(string.Format("/xl/tables/Table{0}.xml", (object) partId), UriKind.Relative));
    PackagePart tablePart = slPackage.CreatePart(tablePartUri, partContentType, CompressionOption.Maximum);
    // The table runs from column a to the column of the last header field, so three header columns
    // give the range A1:c{rowCount}.
    string lastColumn = TableExporter.columnLetters[this.headerRow.Columns.Count - 1];
    using (StreamWriter streamWriter = new StreamWriter(tablePart.GetStream(FileMode.Open, FileAccess.Write)))
    {
      streamWriter.Write(string.Format("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<table xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" id=\"{0}\" name=\"Table{1}\" displayName=\"Table{2}\" ref=\"A1:{3}{4}\" totalsRowShown=\"0\">\n<autoFilter ref=\"A1:{5}{6}\" />\n<tableColumns count=\"{7}\">", (object) partId, (object) partId, (object) partId, (object) lastColumn, (object) rowCount, (object) lastColumn, (object) rowCount, (object) this.headerRow.Columns.Count));
      int index = 1;
      foreach (TableExporter.ExportColumn item in this.headerRow.Columns)
      {
        streamWriter.Write(string.Format("<tableColumn id=\"{0}\" name=\"{1}\" />", (object) index, (object) item.ColumnName));
        ++index;
      }
      streamWriter.Write("</tableColumns>\n</table>");
    }
  }

  /// <summary>
  /// Serves both as the header, with HasHeader set, and as a data row, holding its cells in column
  /// order.
  /// </summary>
  public class ExportTable
  {
    public bool HasHeader;
    public List<TableExporter.ExportColumn> Columns = new List<TableExporter.ExportColumn>();
  }

  /// <summary>
  /// ColumnName holds the column name in a header and the formatted cell text in a data row;
  /// ExcelType selects how WriteRow writes it.
  /// </summary>
  public class ExportColumn
  {
    public string ExcelType;
    public string DataTypeName;
    public string ColumnName;
  }

  /// <summary>
  /// One selected cell, as a grid row index and a grid column index.
  /// </summary>
  private class CellRange
  {
    public long RowIndex;
    public int ColumnIndex;
  }
}
