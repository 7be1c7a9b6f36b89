/*
 * Exports query results, taken from an IDataReader or from SSMS result grids, to .xlsx files by
 * writing the Open XML parts directly with System.IO.Packaging. Rows travel as lazily built
 * ExportSheet objects holding ExportColumn cells. GetCellType and SetCellValue turn each database
 * value into a cell type tag and cell text, and OpenWorksheet, WriteRow and CloseWorksheet turn
 * those cells into worksheet XML. For a multi-sheet workbook, CreateWorkbookParts first lays out
 * the workbook, worksheet and shared-strings parts, then each sheet is filled in order and
 * optionally given a table part. The headerSheet field and the static column-letter list are
 * shared by header building, row writing and table definition, and finished workbook paths collect
 * in GeneratedFiles.
 */
using Microsoft.SqlServer.Management.UI.Grid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Security;
using System.Text;

public partial class ExcelExporter
{
    /// <summary>
    /// Number of rows between progress reports in ReadRows and between package flushes in
    /// WriteWorkbook; both take a modulo by it, so it must be non-zero.
    /// </summary>
    private int progressInterval;
    private string outputFolder;
    /// <summary>
    /// Zero-based column index to spreadsheet column name: 0 is "A", 25 is "Z", 26 is "AA"; built
    /// once by the static constructor.
    /// </summary>
    private static IList<string> columnLetters;
    private d worker;
    private long rowCount;
    private long processedRows;
    /// <summary>
    /// Header row of the sheet being written; WriteWorkbook writes it as row 1 and WriteTable takes
    /// the table's width and column names from it.
    /// </summary>
    private ExportSheet headerSheet;
    /// <summary>
    /// Captured once at construction from the settings; the header builders and SetCellValue read
    /// the setting object again at each call.
    /// </summary>
    private bool createExcelTable;
    private List<string> generatedFiles;

    /// <summary>
    /// Builds all one-, two- and three-letter names in Excel's order: the 26 single letters, then
    /// the 676 pairs, then the 17576 triples, each group sorted on its own so that groups never
    /// mix. Take(16384) keeps Excel's column limit, so the last name is "XFD" (index 16383), and a
    /// cell index past that throws in WriteRow.
    /// </summary>
    static ExcelExporter()
    {
        char[] letters = "ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray();
        columnLetters = (from first in letters
               select first.ToString() into name
               orderby name
               select name).Concat(
                   from first in letters
                   from second in letters
                   select first.ToString() + second.ToString() into name
                   orderby name
                   select name).Concat(
                   from first in letters
                   from second in letters
                   from third in letters
                   select first.ToString() + second.ToString() + third.ToString() into name
                   orderby name
                   select name).Take(16384).ToList();
    }

    /// <summary>
    /// Passes a null worker, which the main constructor replaces with a new instance.
    /// </summary>
    public ExcelExporter(string outputFolder, int progressInterval) : this(outputFolder, progressInterval, null)
    {
    }

    public ExcelExporter(string outputFolder, int progressInterval, d worker)
    {
        this.progressInterval = 2500;
        this.createExcelTable = SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().CreateExcelTable;
        this.outputFolder = outputFolder;
        this.progressInterval = progressInterval;
        // A null worker becomes a new instance, so this.worker is set after construction; the
        // export methods set it to null once they finish.
        this.worker = worker ?? new d();
        this.GeneratedFiles = new List<string>();
    }

    public List<string> GeneratedFiles
    {
        get { return generatedFiles; }
        private set { generatedFiles = value; }
    }

    /// <summary>
    /// Resets the row counter, builds the header from the reader's schema, then hands the row
    /// sequence on. ReadRows is an iterator, so no row is read until the sequence is enumerated.
    /// Clearing the worker afterwards means a later export on this instance reports no progress
    /// from ReadRows.
    /// </summary>
    public void ExportReader(IDataReader reader, string fileName)
    {
        IEnumerable<ExportSheet> rows = null;
        this.processedRows = 0L;
        this.headerSheet = this.BuildReaderHeader(reader);
        rows = this.ReadRows(reader);
        this.e(fileName, rows);
        this.worker = null;
    }

    /// <summary>
    /// A timestamp such as "20240101-093000" names the output. With separateFiles, each grid gets
    /// its own file suffixed -1, -2, and so on; otherwise every grid becomes one sheet of a single
    /// workbook.
    /// </summary>
    public void ExportGrids(IList<GridControl> grids, bool separateFiles)
    {
        IEnumerable<ExportSheet> sheets = null;
        string text = DateTime.Now.ToString("yyyyMMdd-HHmmss");
        if (separateFiles)
        {
            int i = 1;
            foreach (GridControl grid in grids)
            {
                this.rowCount = 0L;
                sheets = this.f(grid, true);
                this.e("ExcelExport-" + text + "-" + i.ToString(), sheets);
                i++;
            }
        }
        else
        {
            this.WriteWorkbook("ExcelExport-" + text, grids, true);
        }
        this.worker = null;
    }

    /// <summary>
    /// Same as ExportGrids but for selected cells only. In separate-file mode, grids with no
    /// selection are skipped and the counter only advances for exported grids, so file suffixes
    /// stay consecutive. In single-workbook mode, every grid is passed on.
    /// </summary>
    public void ExportSelectedGrids(IList<GridControl> grids, bool separateFiles)
    {
        IEnumerable<ExportSheet> sheets = null;
        string text = DateTime.Now.ToString("yyyyMMdd-HHmmss");
        if (separateFiles)
        {
            int i = 1;
            foreach (GridControl grid in grids)
            {
                this.rowCount = 0L;
                if (grid.SelectedCells.Count != 0)
                {
                    sheets = this.f(grid, false);
                    this.e("ExcelExportAlternative-" + text + "-" + i.ToString(), sheets);
                    i++;
                }
            }
        }
        else
        {
            this.WriteWorkbook("ExcelExportAlternative-" + text, grids, false);
        }
        this.worker = null;
    }

    /// <summary>
    /// Writes one .xlsx holding one worksheet per grid, in grid order. FileMode.Create replaces any
    /// existing file of the same name. Row 1 of each sheet is this.headerSheet and data rows start
    /// at 2. The path joins GeneratedFiles only after the package is disposed without an exception.
    /// </summary>
    private void WriteWorkbook(string fileName, IList<GridControl> grids, bool wholeGrid)
    {
        string text = fileName + ".xlsx";
        string text2 = Path.Combine(this.outputFolder, text);
        Package package = Package.Open(text2, System.IO.FileMode.Create);
        try
        {
            // Creates exactly grids.Count worksheet parts, so list[i] is always the sheet for
            // grids[i].
            List<PackagePart> list = this.CreateWorkbookParts(package, grids.Count);
            for (int i = 0; i < list.Count; i++)
            {
                GridControl grid = grids[i];
                PackagePart packagePart = list[i];
                int num = i + 1;
                IEnumerable<ExportSheet> enumerable = this.f(grid, wholeGrid);
                StreamWriter writer;
                this.OpenWorksheet(packagePart, out writer);
                // Running row number including the header; after the loop it is the last row
                // written and becomes the table's last row.
                long num2 = 1L;
                this.WriteRow(writer, this.headerSheet, (int)num2);
                using (IEnumerator<ExportSheet> enumerator = enumerable.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        ExportSheet row = enumerator.Current;
                        num2 += 1L;
                        this.WriteRow(writer, row, (int)num2);
                        // Because the header counts, with an interval of 2500 the package is
                        // flushed after rows 2500, 5000 and so on.
                        if ((num2 % (long)this.progressInterval) == 0L)
                        {
                            package.Flush();
                        }
                    }
                }
                // CloseWorksheet must come first: it adds the worksheet's relationship to the
                // table part that WriteTable then creates at the same URI for this sheet number.
                this.CloseWorksheet(packagePart, num, writer);
                this.WriteTable(package, num, num2);
            }
        }
        finally
        {
            // Disposing the package writes its parts and closes the file, even when writing a
            // sheet failed.
            if (package != null)
            {
                ((IDisposable)package).Dispose();
            }
        }
        this.GeneratedFiles.Add(text2);
    }

    /// <summary>
    /// Builds a header only for the columns touched by the selection. Cell column numbers are
    /// shifted down by one, made distinct and sorted, so cells in grid columns 3, 1, 3 give header
    /// columns for view columns 0 and 2 in that order.
    /// </summary>
    private ExportSheet BuildSelectedHeader(StorageViewBase view, IEnumerable<Pair2> cells)
    {
        ExportColumn column = null;
        IColumnInfo columnInfo;
        string text;
        List<int> list = cells.Select((Pair2 cell) => cell.Second - 1).Distinct<int>().OrderBy((int index) => index).ToList<int>();
        ExportSheet sheet = new ExportSheet();
        sheet.HasHeader = true;
        Dictionary<string, int> dictionary = new Dictionary<string, int>();
        using (List<int>.Enumerator enumerator = list.GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                int num = enumerator.Current;

                column = new ExportColumn();
                column.TypeName = this.GetCellType(typeof(string));
                columnInfo = view.GetColumnInfo(num);
                // Names are XML-escaped here because WriteEscaped only rewrites control
                // characters, and WriteTable puts the name into an attribute as is.
                text = System.Security.SecurityElement.Escape(columnInfo.GetName());
                column.DataTypeName = columnInfo.GetDataTypeName().ToLower();

                // With tables on, repeated names get a number: the first "Id" stays "Id", the
                // second becomes "Id2" and the third "Id3". A table's column names must be unique.
                if (SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().CreateExcelTable)
                {
                    if (dictionary.ContainsKey(text))
                    {
                        dictionary[text]++;
                    }
                    else
                    {
                        dictionary[text] = 0;
                    }
                    var num2 = dictionary[text];

                    column.CellValue = ((num2 <= 0) ? (text) : (text + (num2 + 1).ToString()));
                }
                else
                {
                    column.CellValue = text;
                }
                sheet.Columns.Add(column);
            }
        }

        return sheet;
    }

    /// <summary>
    /// Builds a header cell for every column of the view, in view order, with the same escaping and
    /// duplicate numbering as the other header builders.
    /// </summary>
    private ExportSheet BuildHeader(StorageViewBase view)
    {
        ExportSheet sheet = new ExportSheet();
        sheet.HasHeader = true;
        int num = view.NumColumns();
        int num2 = 0;
        Dictionary<string, int> dictionary = new Dictionary<string, int>();
        while (num2 < num)
        {
            IColumnInfo columnInfo = view.GetColumnInfo(num2);
            ExportColumn column = new ExportColumn();
            column.TypeName = this.GetCellType(typeof(string));
            column.DataTypeName = columnInfo.GetDataTypeName().ToLower();
            string text = System.Security.SecurityElement.Escape(columnInfo.GetName());

            if (SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().CreateExcelTable)
            {
                if (dictionary.ContainsKey(text))
                {
                    dictionary[text]++;
                }
                else
                {
                    dictionary[text] = 0;
                }
                int nameCount = dictionary[text];
                column.CellValue = ((nameCount <= 0) ? (text) : (text + (nameCount + 1).ToString()));
            }
            else
            {
                column.CellValue = text;
            }
            sheet.Columns.Add(column);
            num2++;
        }
        return sheet;
    }

    /// <summary>
    /// Builds the header from the reader's field names and lowercased data type names. Every header
    /// cell is typed "string", and duplicate names are numbered when tables are on.
    /// </summary>
    private ExportSheet BuildReaderHeader(IDataReader reader)
    {
        ExportSheet sheet = new ExportSheet();
        int num = 0;
        sheet.HasHeader = true;
        Dictionary<string, int> dictionary = new Dictionary<string, int>();
        while (num < reader.FieldCount)
        {
            ExportColumn column = new ExportColumn();
            column.TypeName = this.GetCellType(typeof(string));
            column.DataTypeName = reader.GetDataTypeName(num).ToLower();
            string text = System.Security.SecurityElement.Escape(reader.GetName(num));

            if (SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().CreateExcelTable)
            {
                if (dictionary.ContainsKey(text))
                {
                    dictionary[text]++;
                }
                else
                {
                    dictionary[text] = 0;
                }
                int num2 = dictionary[text];
                column.CellValue = ((num2 <= 0) ? (text) : (text + (num2 + 1).ToString()));
            }
            else
            {
                column.CellValue = text;
            }
            sheet.Columns.Add(column);
            num++;
        }
        return sheet;
    }

    /// <summary>
    /// Lazy iterator: each reader.Read() yields one ExportSheet whose cells follow the reader's
    /// field order. A report is made whenever the count before the row is a multiple of the
    /// interval. That includes the first row, so with 2500 reports show 0, 2500, 5000, and a final
    /// report after the loop gives the total.
    /// </summary>
    private IEnumerable<ExportSheet> ReadRows(IDataReader reader)
    {
        while (reader.Read())
        {
            ExportSheet row = new ExportSheet();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                ExportColumn column = new ExportColumn();
                string dataTypeName = reader.GetDataTypeName(i).ToLower();
                Type fieldType = reader.GetFieldType(i);
                column.DataTypeName = dataTypeName;
                // TypeName has to be set before SetCellValue, which picks its conversion from it.
                column.TypeName = this.GetCellType(fieldType);
                this.SetCellValue(column, reader.GetValue(i), fieldType);
                row.Columns.Add(column);
            }
            if (this.worker != null && (this.processedRows % (long)this.progressInterval) == 0L)
            {
                this.worker.g = "Processing row " + this.processedRows.ToString();
                ((BackgroundWorker)this.worker).ReportProgress(this.worker.i);
            }
            this.processedRows += 1L;
            yield return row;
        }
        if (this.worker != null)
        {
            this.worker.g = "Processing row " + this.processedRows.ToString();
            ((BackgroundWorker)this.worker).ReportProgress(this.worker.i);
        }
    }

    /// <summary>
    /// Sets the cell text, and sometimes a new type, from a value. The type tag set earlier by
    /// GetCellType picks the branch first, then the lowercased database type name, then the .NET
    /// field type.
    /// </summary>
    private void SetCellValue(ExportColumn column, object value, Type fieldType)
    {
        // With the NULL-text setting off, the cell text is empty and WriteRow writes no cell at
        // all.
        if (value == null || value is DBNull)
        {
            if (SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().ReplaceNullWithNullText)
            {
                column.CellValue = "NULL";
                column.TypeName = "TextVarietyAny";
                return;
            }
            column.CellValue = "";
            return;
        }
        // Numeric branch: "float" covers float, double and decimal, and "" covers the integer
        // types.
        if (column.TypeName == "float" || column.TypeName == "")
        {
            // Digits beyond 30 (commas ignored) switch the type so WriteRow's last branch writes
            // the value with that type attribute instead of as a plain number.
            if (value.ToString().Replace(",", "").Length > 30)
            {
                column.TypeName = "TextVarietyAny";
            }
            if (fieldType == typeof(decimal))
            {
                // Invariant culture keeps '.' as the decimal separator whatever the machine's
                // locale, as the XML value needs.
                column.CellValue = Convert.ToDecimal(value).ToString(CultureInfo.InvariantCulture);
            }
            else if (fieldType == typeof(float))
            {
                column.CellValue = Convert.ToSingle(value).ToString(CultureInfo.InvariantCulture);
            }
            else if (fieldType == typeof(double))
            {
                column.CellValue = Convert.ToDouble(value).ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                column.CellValue = value.ToString();
            }
        }
        else if (column.TypeName == "bool")
        {
            // A boolean becomes "1" or "0".
            column.CellValue = Convert.ToInt16(value).ToString();
        }
        else if (column.DataTypeName.Contains("datetime"))
        {
            DateTime dateTime;
            if (column.DataTypeName == ("datetimeoffset"))
            {
                // Offsets are converted to UTC, so the local offset is lost.
                dateTime = ((DateTimeOffset)value).UtcDateTime;
            }
            else
            {
                dateTime = (DateTime)value;
            }
            // Dates before 1970-01-01 become text such as "1900-05-01 08:30:00.5"; the F
            // specifiers drop trailing zero fractions.
            if (dateTime < new DateTime(1970, 1, 1))
            {
                column.TypeName = this.GetCellType(typeof(string));
                column.CellValue = dateTime.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF");
            }
            else if (dateTime.Ticks < 600000000000L)
            {
                column.CellValue = (dateTime.ToOADate() - 693593.0).ToString(CultureInfo.InvariantCulture);
            }
            else
            {
                // Serial day number counted from 1899-12-30, e.g. 1970-01-01 12:00 gives
                // "25569.5".
                column.CellValue = dateTime.ToOADate().ToString(CultureInfo.InvariantCulture);
            }
        }
        else if (column.DataTypeName == ("time"))
        {
            TimeSpan timeSpan = (TimeSpan)value;
            // The span's ticks are counted from the first day of year 1 so ToOADate can turn the
            // time of day into a serial value.
            DateTime dateTime2 = new DateTime(timeSpan.Ticks);
            column.CellValue = dateTime2.ToOADate().ToString(CultureInfo.InvariantCulture);
        }
        else if (fieldType == typeof(byte[]))
        {
            column.CellValue = this.FormatBinary(value as byte[]);
        }
        else
        {
            // Other values are cut to 32767 characters, Excel's limit for a cell, and only then
            // XML-escaped for the cell element.
            string text = value.ToString();
            if (text.Length > 32767)
            {
                text = text.Substring(0, 32767);
            }
            text = SecurityElement.Escape(text);
            column.CellValue = text;
        }
    }

    /// <summary>
    /// Returns "" for arrays over 32767 bytes or when binary export is off; WriteRow then writes no
    /// cell. Otherwise it writes two upper-case hex digits per byte after "X'", so {0x0A, 0xFF}
    /// gives "X'0AFF".
    /// </summary>
    private string FormatBinary(byte[] data)
    {
        if (data.Length > 32767)
        {
            return "";
        }
        if (!SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings.GetInstance().ExportBinaryData)
        {
            return "";
        }
        StringBuilder stringBuilder = new StringBuilder(data.Length * 2);
        byte[] array = data;
        int i = 0;
        while (i < array.Length)
        {
            byte b = array[i];
            stringBuilder.AppendFormat("{0:X2}", b);
            i++;
        }
        return "X'" + stringBuilder.ToString();
    }

    /// <summary>
    /// Maps a .NET type to a cell type tag. String, Guid, byte[] and any type whose name contains
    /// "char" or "xml" map to "string". Float, double and decimal map to "float", and bool to
    /// "bool". Signed and unsigned integer types from 16 to 64 bits, plus byte, map to "".
    /// Everything else, DateTime and sbyte included, maps to "string".
    /// </summary>
    private string GetCellType(Type type)
    {
        if (!((type == typeof(string)) || (type == typeof(Guid)) || (type == typeof(byte[]))))
        {
            if (!(type.Name.ToLower().Contains("char") || type.Name.ToLower().Contains("xml")))
            {
                if (!((type == typeof(float)) || (type == typeof(double)) || (type == typeof(decimal))))
                {
                    if (type == typeof(bool))
                    {
                        return "bool";
                    }
                    if (((type == typeof(short)) || (type == typeof(int)) || (type == typeof(long)) || (type == typeof(ushort))) || ((type == typeof(uint)) || (type == typeof(ulong)) || (type == typeof(byte))))
                    {
                        return "";
                    }
                    return "string";
                }
                return "float";
            }
            return "string";
        }
        return "string";
    }

    /// <summary>
    /// Writes a value character by character. Characters below 32 other than tab, LF and CR are not
    /// allowed in XML 1.0, so they become the Open XML "_xHHHH_" escape; character 1 is written as
    /// "_x0001_". Markup characters are not escaped here, because they were escaped earlier.
    /// </summary>
    private void WriteEscaped(StreamWriter writer, string value)
    {
        using (StringReader stringReader = new StringReader(value))
        {
            int i;
            while ((i = stringReader.Read()) >= 0)
            {
                char c = (char)i;
                if (i >= 32 || c == '\t' || c == '\n' || c == '\r')
                {
                    writer.Write(c);
                }
                else
                {
                    writer.Write("_x" + i.ToString("X4") + "_");
                }
            }
        }
    }

    /// <summary>
    /// Creates the workbook part, linked from the package root as the office document. It also
    /// creates one empty worksheet part per sheet, /xl/worksheets/sheet1.xml and up, each linked
    /// from the workbook. The relationship id goes into that sheet's r:id, and sheets are named
    /// Sheet1, Sheet2 and so on. An empty shared-strings part is added too. The worksheet streams
    /// are only written later by OpenWorksheet, and the returned list keeps sheet order.
    /// </summary>
    private List<PackagePart> CreateWorkbookParts(Package package, int numCurrentSelections)
    {
        string spreadsheetNamespace = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
        string relationshipNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        string workbookContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml";
        string contentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml";
        string sharedStringsContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sharedStrings+xml";
        string documentRelationshipType = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument";
        string xlWorksheetMainXmlRelationshipType = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/worksheet";
        string sharedStringsRelationshipType = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/sharedStrings";
        Uri workbookUri = PackUriHelper.CreatePartUri(new Uri("/xl/workbook.xml", UriKind.Relative));
        PackagePart packagePart = package.CreatePart(workbookUri, workbookContentType, CompressionOption.Maximum);
        package.CreateRelationship(workbookUri, TargetMode.Internal, documentRelationshipType);

        List<PackagePart> list = new List<PackagePart>();

        #region Create parts for each worksheet.

        using (StreamWriter writerContent = new StreamWriter(packagePart.GetStream(FileMode.Create, FileAccess.Write)))
        {
            writerContent.Write(
            "<x:workbook xmlns:x=\"" + spreadsheetNamespace + "\" xmlns:r=\"" + relationshipNamespace + "\">" +
            "<x:sheets>");

            for (int i = 1; i <= numCurrentSelections; i++)
            {
                Uri uri = PackUriHelper.CreatePartUri(new Uri(string.Format("/xl/worksheets/sheet{0}.xml", i), UriKind.Relative));
                PackagePart worksheetPart = package.CreatePart(uri, contentType, CompressionOption.Maximum);
                PackageRelationship relationship = packagePart.CreateRelationship(uri, TargetMode.Internal, xlWorksheetMainXmlRelationshipType);
                writerContent.Write(string.Format("<x:sheet name=\"Sheet{0}\" sheetId=\"{1}\" r:id=\"{2}\"/>", i, i, relationship.Id));
                list.Add(worksheetPart);
            }

            writerContent.Write(
            "</x:sheets>" +
            "</x:workbook>");
        }

        #endregion

        Uri sharedStringsUri = PackUriHelper.CreatePartUri(new Uri("/xl/sharedStrings.xml", UriKind.Relative));
        PackagePart sharedStringsPart = package.CreatePart(sharedStringsUri, sharedStringsContentType, CompressionOption.Maximum);
        packagePart.CreateRelationship(sharedStringsUri, TargetMode.Internal, sharedStringsRelationshipType);

        #region Create parts for the shared strings file.

        using (StreamWriter writerSharedStrings = new StreamWriter(sharedStringsPart.GetStream(FileMode.Create, FileAccess.Write)))
        {
            // The extra markup-compatibility namespaces are declared only when tables are being
            // created.
            string mcIgnorable = this.createExcelTable ? " xmlns:mc=\"http://schemas.openxmlformats.org/markup-compatibility/2006\" mc:Ignorable=\"x14ac\" xmlns:x14ac=\"http://schemas.microsoft.com/office/spreadsheetml/2009/9/ac\"" : "";
            writerSharedStrings.Write(
                "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                "<x:sst xmlns:x=\"" + spreadsheetNamespace + "\"" + mcIgnorable + "></x:sst>");
        }

        #endregion

        return list;
    }

    /// <summary>
    /// Starts a worksheet: it writes the XML declaration and root, sets columns 1 and 2 to width
    /// 40, and opens sheetData. The writer stays open and is handed to the caller. WriteRow then
    /// appends rows, and CloseWorksheet must end the XML and close the writer.
    /// </summary>
    private void OpenWorksheet(PackagePart part, out StreamWriter writer)
    {
        string headerWorksheetPart =
                    "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                                "<x:worksheet xmlns:x=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\">" +
                                "<x:cols>" +
                                "<x:col min=\"1\" max=\"2\" width=\"40\" bestFit=\"1\"/>" +
                                "</x:cols>" +
                                "<x:sheetData>"
                                ;
        writer = new StreamWriter(part.GetStream(FileMode.Create, FileAccess.Write));
        writer.Write(headerWorksheetPart);
    }

    /// <summary>
    /// Writes one row element. A cell's reference comes from its position in the list, so index 27
    /// in row 5 is "AB5". Cells with empty text are skipped, but later cells keep their own
    /// letters, leaving a gap.
    /// </summary>
    private void WriteRow(StreamWriter writer, ExportSheet sheet, int rowNumber)
    {
        writer.Write("<x:row xmlns:a=\"http://schemas.openxmlformats.org/drawingml/2006/main\" r=\"" + rowNumber.ToString() + "\">");
        for (int i = 0; i < sheet.Columns.Count; i++)
        {
            ExportColumn column = sheet.Columns[i];

            if (column.CellValue == "")
            {
                continue;
            }

            string text = columnLetters[i];
            string typeName = column.TypeName;
            // An empty tag means an integer, written with no type attribute, so Excel reads it as
            // a number.
            if (typeName == "")
            {
                writer.Write("<x:c r=\"" + text + rowNumber.ToString() + "\"><x:v>" + column.CellValue + "</x:v></x:c>");
                continue;
            }
            if (typeName == "string")
            {
                writer.Write("<x:c r=\"" + text + rowNumber.ToString() + "\" t=\"" + typeName + "\"><x:v>");
                this.WriteEscaped(writer, column.CellValue);
                writer.Write("</x:v></x:c>");
                continue;
            }
            if (typeName == "float")
            {
                if (column.DataTypeName == "real")
                {
                    writer.Write("<x:c r=\"" + text + rowNumber.ToString() + "\"><x:v>" + column.CellValue + "</x:v></x:c>");
                }
                else
                {
                    writer.Write("<x:c r=\"" + text + rowNumber.ToString() + "\"><x:v>" + column.CellValue + "</x:v></x:c>");
                }
                continue;
            }
            // Remaining tags such as "bool" or "TextVarietyAny" go into the t attribute as they
            // stand.
            writer.Write("<x:c r=\"" + text + rowNumber.ToString() + "\" t=\"" + typeName + "\"><x:v>" + column.CellValue + "</x:v></x:c>");
        }
        writer.Write("</x:row>");
    }

    /// <summary>
    /// Ends a worksheet. With tables on, it first adds a relationship from the worksheet to
    /// /xl/tables/tableN.xml and writes a tableParts element pointing to it. Closing the writer
    /// flushes the XML into the part stream.
    /// </summary>
    private void CloseWorksheet(PackagePart part, int sheetNumber, StreamWriter writer)
    {
        string tableParts = "";
        if (this.createExcelTable)
        {
            string tableRelType = "http://schemas.openxmlformats.org/officeDocument/2006/relationships/table";
            Uri tableUri = PackUriHelper.CreatePartUri(new Uri(string.Format("/xl/tables/table{0}.xml", sheetNumber), UriKind.Relative));
            PackageRelationship tableRelationship = part.CreateRelationship(tableUri, TargetMode.Internal, tableRelType);
            tableParts = "<x:tableParts count=\"1\"><x:tablePart r:id=\"" + tableRelationship.Id + "\"/></x:tableParts>";
        }

        string closing = "</x:sheetData>" + tableParts + "</x:worksheet>";
        writer.Write(closing);
        writer.Close();
    }

    /// <summary>
    /// Writes the table definition for sheet N, the part that CloseWorksheet already linked. It
    /// spans from A1 to the last header column and lastRow, so 3 header columns and 10 rows give
    /// "A1:C10". A header-only sheet has lastRow 1, which is raised to 2 so the range covers the
    /// header and one row.
    /// </summary>
    private void WriteTable(Package package, int sheetNumber, long lastRow)
    {
        if (!this.createExcelTable)
        {
            return;
        }
        if (lastRow == 1L)
        {
            lastRow += 1L;
        }
        string tableContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.table+xml";
        Uri tableUri = PackUriHelper.CreatePartUri(new Uri(string.Format("/xl/tables/table{0}.xml", sheetNumber), UriKind.Relative));
        PackagePart tablePart = package.CreatePart(tableUri, tableContentType, CompressionOption.Maximum);
        // Needs at least one header column; an empty header would index -1 and throw.
        string tableColumnHeader = columnLetters[this.headerSheet.Columns.Count - 1];
        using (StreamWriter sw1 = new StreamWriter(tablePart.GetStream(FileMode.Create, FileAccess.Write)))
        {
            // The sheet number serves as the table id and in both names, e.g. "Table1" for sheet
            // 1, so each sheet's table is unique in the workbook.
            sw1.Write(string.Format(@"<?xml version=""1.0"" encoding=""utf-8""?><x:table xmlns:x=""http://schemas.openxmlformats.org/spreadsheetml/2006/main"" id=""{0}"" name=""Table{1}"" displayName=""Table{2}"" headerRowCount=""1"" ref=""A1:{3}{4}"" totalsRowShown=""0""><x:autoFilter ref=""A1:{5}{6}"" /><x:tableColumns count=""{7}"">",
                sheetNumber, sheetNumber, sheetNumber, tableColumnHeader, lastRow, tableColumnHeader, lastRow, this.headerSheet.Columns.Count));

            int i = 1;
            foreach (ExportColumn tc in this.headerSheet.Columns)
            {
                // Table column names come from the already escaped and numbered header text, in
                // sheet column order.
                sw1.Write(String.Format(@"<x:tableColumn id=""{0}"" name=""{1}"" />", i, tc.CellValue));
                i++;
            }

            sw1.Write(@"</x:tableColumns><x:tableStyleInfo name=""TableStyleMedium2"" showFirstColumn=""0"" showLastColumn=""0"" showRowStripes=""1"" showColumnStripes=""0"" /></x:table>");
        }
    }

    /// <summary>
    /// One row of cells, whether a header row or a data row; list position decides the column
    /// letter in WriteRow.
    /// </summary>
    public class ExportSheet
    {
        public bool HasHeader;
        public List<ExportColumn> Columns;

        public ExportSheet()
        {
            this.Columns = new List<ExportColumn>();
        }
    }

    /// <summary>
    /// One cell: TypeName is the type tag ("string", "float", "bool", "" or "TextVarietyAny"),
    /// DataTypeName is the lowercased database type name, and CellValue is the text written into
    /// the value element, where "" means no cell.
    /// </summary>
    public class ExportColumn
    {
        public string TypeName;
        public string DataTypeName;
        public string CellValue;
    }
}
