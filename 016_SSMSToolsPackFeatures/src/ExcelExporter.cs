/*
 * Writes tabular results, taken from an IDataReader or from SQL grid controls, into xlsx packages
 * built with System.IO.Packaging. Rows are produced lazily as ExportRow and ExportCell objects:
 * header builders take the column names, and row formatters map each value's .NET type to a cell
 * type code with DataTypeToExcelType and render its text with FormatCellValue. For several grids
 * in one file, CreateWorkbookParts first lays out the workbook, the styles and the empty sheet
 * parts. Each sheet is then filled in the order OpenSheetWriter, WriteRow for every row,
 * CloseSheet, AddExcelTable. The instance fields headerRow, cellCount, rowCount and _bgw carry
 * state between these steps, and the static _columns list maps a cell's position to its column
 * name.
 */
using Microsoft.SqlServer.Management.UI.Grid;
using System.Collections.Generic;
using System.Text;
using System;
using System.IO.Packaging;
using System.IO;
using SSMSToolsPackFeatures.ExcelExport;
using System.Security;
using System.Data;
using System.Linq;
using PostSharp.Patterns.Diagnostics;
using PostSharp.Patterns.Threading;

public partial class ExcelExporter
{
    private int _numSheets;
    private string _filename;
    /// <summary>
    /// Static and shared by every instance; WriteRow and AddExcelTable index it by cell position,
    /// so a row with more cells than it holds throws when that cell is written.
    /// </summary>
    private static IList<string> _columns;
    private ProgressBackgroundWorker _bgw;
    /// <summary>
    /// Position of the next grid row that FormatRows(StorageViewBase) yields; reset to 0 before
    /// each grid so every grid starts at its first row.
    /// </summary>
    private long cellCount;
    /// <summary>
    /// Count of reader rows yielded so far, used only for progress text; WriteReader resets it.
    /// </summary>
    private long rowCount;
    /// <summary>
    /// Header of the current export, set by WriteReader; AddMultipleTables writes it as row 1, and
    /// AddExcelTable takes the table's width and column names from it.
    /// </summary>
    private ExportRow headerRow;
    /// <summary>
    /// Read once, when the instance is created, and used by CreateWorkbookParts, CloseSheet and
    /// AddExcelTable; the header builders read the setting again each time they run.
    /// </summary>
    private bool createExcelTable = ExcelExportSettings.GetSettings().CreateExcelTable;
    private List<string> _files;

    /// <summary>
    /// Full paths of the files this instance has written, added after each package is closed.
    /// </summary>
    public List<string> GeneratedParts
    {
        get { return _files; }
        private set
        {
            _files = value;
        }
    }

    /// <summary>
    /// Builds column names from the characters of a string-table entry: all one-character names,
    /// then all two-character names, then all three-character names, each group sorted, so every
    /// shorter name comes before any longer one. With n characters, that gives n + n² + n³
    /// candidates before Take cuts the list to a fixed count.
    /// </summary>
    static ExcelExporter()
    {
        char[] letters = StringTable.fj(68966).ToCharArray();

        IOrderedEnumerable<string> oneLetter = letters.Select(c => c.ToString()).OrderBy(s => s);
        IOrderedEnumerable<string> twoLetters = (from a in letters
                                                 from b in letters
                                                 select a.ToString() + b.ToString()).OrderBy(s => s);
        IOrderedEnumerable<string> threeLetters = (from a in letters
                                                   from b in letters
                                                   from c in letters
                                                   select a.ToString() + b.ToString() + c.ToString()).OrderBy(s => s);

        _columns = oneLetter.Concat(twoLetters).Concat(threeLetters).Take(ConstantProvider.fn(561)).ToList();
    }

    public ExcelExporter(string filename, int numSheets) : this(filename, numSheets, null)
    {

    }
    /// <summary>
    /// A null worker is replaced by a fresh one so that progress reporting always has a target.
    /// </summary>
    public ExcelExporter(string filename, int numSheets, ProgressBackgroundWorker bgw)
    {
        _numSheets = numSheets;
        _filename = filename;
        _bgw = bgw ?? new ProgressBackgroundWorker();

        GeneratedParts = new List<string>();
    }


    /// <summary>
    /// The header is built from the reader's schema before any Read. FormatRows is a lazy iterator,
    /// so no row is read until CheckBeforeUpdatingExcelSheet enumerates rows, and the reader must
    /// still be open then.
    /// </summary>
    public void WriteReader(IDataReader r, string name)
    {
        IEnumerable<ExportRow> rows = null;
        rowCount = 0;
        // _bgw is cleared at the end of every export, so a second call on the same instance needs
        // a fresh worker here.
        if (_bgw == null) _bgw = new ProgressBackgroundWorker();
        headerRow = MakeHeaderRow(r);
        rows = FormatRows(r);
        this.CheckBeforeUpdatingExcelSheet(name, rows);
        _bgw = null;
    }

    public void ExportGrids(IList<GridControl> g, bool separateFiles)
    {
        IEnumerable<ExportRow> rows = null;
        DateTime n = DateTime.Now;
        // The timestamp is part of the output file name, so exports made at different seconds do
        // not overwrite each other.
        string fileTimestamp = n.ToString("-yyyyMMdd-hhmmss_Full");

        if (separateFiles)
        {
            // Numbering of the separate files starts at 1 and grows by one per grid.
            int first = 1;
            foreach (GridControl gc in g)
            {
                cellCount = 0;
                rows = FormatRowsFromCells(gc, true);
                this.CheckBeforeUpdatingExcelSheet(StringTable.fj(69015) + fileTimestamp + StringTable.fj(69019) + first.ToString(StringTable.fj(69016)), rows);
                first += 1;
            }
        }
        else
        {
            AddMultipleTables(StringTable.fj(69015) + fileTimestamp, g, true);
        }

        _bgw = null;
    }

    public void ExportSelectedCells(IList<GridControl> g, bool separateFiles)
    {
        IEnumerable<ExportRow> rows = null;
        DateTime n = DateTime.Now;
        string fileTimestamp = n.ToString("-yyyyMMdd-hhmmss_Selected");

        if (separateFiles)
        {
            int first = 1;
            foreach (GridControl gc in g)
            {
                cellCount = 0;

                // Grids with no selection are skipped before the counter grows, so the numbers of
                // the files written stay consecutive.
                if (gc.SelectedCells.Count == 0) continue;

                rows = FormatRowsFromCells(gc, false);
                this.CheckBeforeUpdatingExcelSheet(StringTable.fj(69041) + fileTimestamp + StringTable.fj(69061) + first.ToString(StringTable.fj(69058)), rows);
                first += 1;
            }
        }
        else
        {
            AddMultipleTables(StringTable.fj(69041) + fileTimestamp, g, false);
        }

        _bgw = null;
    }

    private void AddMultipleTables(string fileName, IList<GridControl> g, bool isFullGrid)
    {
        string path = "";
        // _filename is used as the folder; the file name is the prefix plus a fixed suffix from
        // the string table.
        string name = fileName + StringTable.fj(69071);
        path = Path.Combine(_filename, name);

        // FileMode.Create replaces any existing file at this path.
        using (Package package = Package.Open(path, FileMode.Create))
        {
            // The sheet parts come back in the same order as the grids, so sheets[i] pairs with
            // g[i].
            List<PackagePart> sheets = this.CreateWorkbookParts(package, g.Count);
            for (int i = 0; i < sheets.Count; i++)
            {
                GridControl gc = g[i];
                PackagePart sheet = sheets[i];
                int sheetNumber = i + 1;

                cellCount = 0;
                IEnumerable<ExportRow> rows = FormatRowsFromCells(gc, isFullGrid);
                StreamWriter writer;
                this.OpenSheetWriter(sheet, out writer);

                int rowNumber = 1;
                // The shared headerRow is written as row 1 of every sheet, and data rows follow
                // from row 2.
                this.WriteRow(writer, headerRow, rowNumber);
                foreach (ExportRow row in rows)
                {
                    rowNumber += 1;
                    this.WriteRow(writer, row, rowNumber);
                    // The package is flushed every fixed number of rows to keep buffered output
                    // bounded.
                    if (rowNumber % ConstantProvider.fn(229) == 0)
                    {
                        package.Flush();
                    }
                }

                // After the loop, rowNumber equals 1 plus the number of data rows; for example, 10
                // data rows leave rowNumber at 11, which AddExcelTable uses as the table's last
                // row.
                this.CloseSheet(sheet, sheetNumber, writer);
                this.AddExcelTable(package, sheetNumber, rowNumber);
            }
        }

        GeneratedParts.Add(path);
    }


    public class ExportRow
    {
        /// <summary>
        /// True only for rows made by the header builders.
        /// </summary>
        public bool IsHeader;

        public List<ExportCell> Cells;

        [Constructor]
        public ExportRow()
        {
            this.Cells = new List<ExportCell>();
        }
    }

    public class ExportCell
    {
        /// <summary>
        /// Holds one of the codes from DataTypeToExcelType ("str", "d", "n", "b" or ""), which
        /// FormatCellValue may change; WriteRow picks the cell markup from it.
        /// </summary>
        public string ColumnType { get; set; }
        /// <summary>
        /// Lowercased provider type name; FormatCellValue uses it to spot date, datetimeoffset and
        /// time values.
        /// </summary>
        public string SqlTypeName { get; set; }
        /// <summary>
        /// Text written into the sheet; an empty string makes WriteRow skip the cell.
        /// </summary>
        public string CellValue { get; set; }

        [Constructor]
        public ExportCell()
        {

        }
    }


    #region DataReader Methods

    /// <summary>
    /// Every header cell gets the type code for string. Names are XML-escaped first. When table
    /// creation is on, repeated names get a suffix so that table column names stay distinct: "Id",
    /// "Id", "Id" become "Id", "Id2", "Id3".
    /// </summary>
    private ExportRow MakeHeaderRow(IDataReader r)
    {
        ExportRow row = new ExportRow() { IsHeader = true };
        Dictionary<string, int> nameCount = new Dictionary<string, int>();
        for (int i = 0; i < r.FieldCount; i++)
        {
            ExportCell cell = new ExportCell();
            cell.ColumnType = this.DataTypeToExcelType(typeof(string));
            cell.SqlTypeName = r.GetDataTypeName(i).ToLower();
            string name = SecurityElement.Escape(r.GetName(i));

            if (ExcelExportSettings.GetSettings().CreateExcelTable)
            {
                if (nameCount.ContainsKey(name))
                {
                    nameCount[name]++;
                }
                else
                {
                    nameCount[name] = 0;
                }

                int count = nameCount[name];
                cell.CellValue = (count <= 0) ? name : name + (count + 1).ToString();
            }
            else
            {
                cell.CellValue = name;
            }

            row.Cells.Add(cell);
        }
        return row;
    }
    /// <summary>
    /// Yields one ExportRow per Read. A cell's type code comes from the reader's declared field
    /// type, and its text comes from FormatCellValue.
    /// </summary>
    private IEnumerable<ExportRow> FormatRows(IDataReader r)
    {

        while (r.Read())
        {
            ExportRow row = new ExportRow();
            ExportCell cell;


            for (int i = 0; i < r.FieldCount; i++)
            {
                cell = new ExportCell();
                Type t = r.GetFieldType(i);
                string datatype = r.GetDataTypeName(i).ToLower();

                cell.SqlTypeName = datatype;
                cell.ColumnType = this.DataTypeToExcelType(t);

                object v = r.GetValue(i);
                FormatCellValue(cell, v, t);

                row.Cells.Add(cell);
            }

            // The check runs before the increment, so the first report is made at row 0 and later
            // ones every fixed number of rows; the percentage passed is the worker's current
            // value, so only the status text changes.
            if ((rowCount % ConstantProvider.fn(68)) == 0)
            {
                _bgw.StatusText = "Row " + rowCount.ToString();
                _bgw.ReportProgress(_bgw.ProgressPercentage);
            }
            rowCount++;
            yield return row;
        }

        // Sends a final report with the total row count once the reader is exhausted.
        _bgw.StatusText = "Row " + rowCount.ToString();
        _bgw.ReportProgress(_bgw.ProgressPercentage);
    }

    #endregion

    #region SQL Grid Methods  
    /// <summary>
    /// Same header rules as MakeHeaderRow, with names and types taken from the grid's column info.
    /// </summary>
    private ExportRow GetHeaderRow(StorageViewBase grid)
    {
        ExportRow formatted = new ExportRow();
        ExportCell cell;

        formatted.IsHeader = true;
        int numColumns = grid.NumColumns();

        Dictionary<string, int> nameCount = new Dictionary<string, int>();
        for (int i = 0; i < numColumns; i++)
        {
            IColumnInfo info = grid.GetColumnInfo(i);
            cell = new ExportCell();
            cell.ColumnType = this.DataTypeToExcelType(typeof(string));
            cell.SqlTypeName = info.GetDataTypeName().ToLower();

            string name = SecurityElement.Escape(info.GetName());

            if (ExcelExportSettings.GetSettings().CreateExcelTable)
            {
                if (nameCount.ContainsKey(name))
                {
                    nameCount[name]++;
                }
                else
                {
                    nameCount[name] = 0;
                }

                int count = nameCount[name];
                cell.CellValue = (count <= 0) ? name : name + (count + 1).ToString();
            }
            else
            {
                cell.CellValue = name;
            }

            formatted.Cells.Add(cell);
        }
        return formatted;
    }

    /// <summary>
    /// Starts at row cellCount and walks to the grid's last row, yielding one ExportRow per grid
    /// row.
    /// </summary>
    private IEnumerable<ExportRow> FormatRows(StorageViewBase grid)
    {
        long numRows = grid.NumRows();
        long i = cellCount;

        int numColumns = grid.NumColumns();

        while (i < numRows)
        {
            ExportRow formatted = new ExportRow();
            ExportCell cell;

            for (int j = 0; j < numColumns; j++)
            {

                cell = new ExportCell();
                IColumnInfo info = grid.GetColumnInfo(j);

                Type t = info.GetFieldType();

                cell.SqlTypeName = info.GetDataTypeName().ToLower();

                object v = grid.GetValue(i, j);

                // A non-null value's runtime type replaces the declared field type. A null value
                // leaves ColumnType unset, and FormatCellValue then either fills in the null text
                // or leaves the cell empty.
                if (v != null)
                {
                    t = v.GetType();
                    cell.ColumnType = this.DataTypeToExcelType(t);
                }

                FormatCellValue(cell, v, t);
                formatted.Cells.Add(cell);
            }

            cellCount += 1;

            yield return formatted;
            i++;
        }
    }

    #endregion


    #region Helper

    /// <summary>
    /// The branches are tested in a fixed order: null, integer-like ("" or "s"), numeric ("n"),
    /// date by SQL type name, time, byte array, boolean, and finally plain text. The first branch
    /// that matches sets CellValue and returns.
    /// </summary>
    private void FormatCellValue(ExportCell cell, object v, Type t)
    {
        object value = v;

        if (v == null || v is DBNull)
        {
            // When the setting is on, null is shown as a text cell holding a string-table value;
            // otherwise the empty value makes WriteRow leave the cell out.
            bool isDatatable = ExcelExportSettings.GetSettings().ReplaceNullWithNullText;

            if (isDatatable)
            {
                cell.CellValue = StringTable.fj(69084);
                cell.ColumnType = "str";
                return;
            }

            cell.CellValue = "";
            return;
        }

        if (cell.ColumnType == "s" || cell.ColumnType == "")
        {
            // Values longer than a fixed length, after tabs are removed, are switched to the "str"
            // code, but their text is still produced by the branches below.
            if (value.ToString().Replace("\t", "").Length > ConstantProvider.fn(35))
            {
                cell.ColumnType = "str";
            }
            if (t == typeof(decimal))
            {
                // The invariant culture keeps the decimal separator a period whatever the
                // machine's locale.
                cell.CellValue = Convert.ToDecimal(value).ToString(System.Globalization.CultureInfo.InvariantCulture);
                return;
            }
            else if (t == typeof(float))
            {
                cell.CellValue = Convert.ToSingle(value).ToString(System.Globalization.CultureInfo.InvariantCulture);
                return;
            }
            else if (t == typeof(double))
            {
                cell.CellValue = Convert.ToDouble(value).ToString(System.Globalization.CultureInfo.InvariantCulture);
                return;
            }
            else
            {
                cell.CellValue = value.ToString();
                return;
            }
        }

        if (cell.ColumnType == "n")
        {
            // For example, a double 1.5 is written as "1.5" whatever the machine's locale.
            cell.CellValue = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
            return;
        }

        // Reached by any cell whose code was not "", "s" or "n" and whose SQL type name contains
        // "date", so datetime and datetimeoffset values both land here.
        if (cell.SqlTypeName.Contains("date"))
        {
            if (cell.SqlTypeName == "datetimeoffset")
            {
                //bizarely need to convert this here, excel only handles UTC
                DateTimeOffset t2 = (DateTimeOffset)value;
                DateTime tUTC = t2.UtcDateTime;
                value = tUTC;
            }

            DateTime c = (DateTime)value;
            // Dates before 1752-01-01 are kept as formatted text rather than as serial numbers.
            if (c < new DateTime(1752, 1, 1))
            {
                cell.ColumnType = "str";
                cell.CellValue = c.ToString("MM/dd/yyyy HH:mm:ss.FFFFFFF");
                return;
            }
            else
            {
                // Below this tick threshold, 2 is subtracted from the OLE Automation date; an OA
                // value of 100.5, for example, is written as 98.5.
                if (c.Ticks < 599265408000000000)
                {
                    cell.CellValue = (c.ToOADate() - 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    return;
                }
                else
                {
                    cell.CellValue = c.ToOADate().ToString(System.Globalization.CultureInfo.InvariantCulture);
                    return;
                }
            }
        }

        if (cell.SqlTypeName == "time")
        {
            // A TimeSpan below one day gives a DateTime whose ToOADate is just the fraction of a
            // day, so 06:00 is written as 0.25.
            TimeSpan ts = (TimeSpan)value;
            DateTime dt = new DateTime(ts.Ticks);

            cell.CellValue = dt.ToOADate().ToString(System.Globalization.CultureInfo.InvariantCulture);
            return;
        }
        if (t == typeof(System.Byte[]))
        {
            // FormatByteArray may return "", in which case WriteRow leaves the cell out.
            cell.CellValue = this.FormatByteArray(value as byte[]);
            return;
        }

        if (cell.ColumnType == "b")
        {
            // Booleans become "1" or "0".
            cell.CellValue = Convert.ToBoolean(value) ? "1" : "0";
            return;
        }

        //default, write as string
        string str = value.ToString();

        //limiting to 32767 characters due to implicit character limit on the N typecode in the xlsx format not supporting values above
        if (str.Length > 32767)
        {
            str = str.Substring(0, 32767);
        }

        // Escaped after truncation, so escaping can make the stored text longer than the cut
        // length.
        str = SecurityElement.Escape(str);
        cell.CellValue = str;

    }

    /// <summary>
    /// Returns "" when the array is longer than a fixed limit or when exporting binary data is
    /// turned off. Otherwise it returns "0x" followed by two uppercase hex digits per byte, so
    /// {0x0A, 0xFF} gives "0x0AFF".
    /// </summary>
    private string FormatByteArray(byte[] v)
    {
        byte[] arr = v;
        int i = 0;
        int len = v.Length;

        if (len > ConstantProvider.fn(565))
        {
            return "";
        }

        bool binaryData = ExcelExportSettings.GetSettings().ExportBinaryData;
        if (!binaryData)
        {
            return "";
        }

        StringBuilder s = new StringBuilder(v.Length * 2);
        byte t;
        while (i < arr.Length)
        {
            t = arr[i];
            s.AppendFormat("{0:X2}", t);
            i += 1;
        }

        return "0x" + s.ToString();

    }

    #endregion

    #region Helper Methods

    /// <summary>
    /// The checks run in order, so string, Guid and byte[] become "str" before the name test. Any
    /// type whose name contains "date" or "time", such as DateTime, DateTimeOffset or TimeSpan,
    /// becomes "d". Floating types and decimal become "n", bool becomes "b", integer types become
    /// "", and everything else becomes "str".
    /// </summary>
    private string DataTypeToExcelType(Type t)
    {

        if (t == typeof(System.String)
            || t == typeof(System.Guid)
            || t == typeof(System.Byte[])
            )
        {
            return "str";
        }

        if (t.Name.ToLower().Contains("date") || t.Name.ToLower().Contains("time"))
        {
            return "d";
        }

        if (t == typeof(System.Single)
            || t == typeof(System.Double)
            || t == typeof(System.Decimal))
        {
            return "n";
        }

        if (t == typeof(System.Boolean))
        {
            return "b";
        }

        if (t == typeof(System.Int16)
            || t == typeof(System.Int32)
            || t == typeof(System.Int64)
            || t == typeof(System.UInt16)
            || t == typeof(System.UInt32)
            || t == typeof(System.UInt64)
            || t == typeof(System.Byte)
            )
        {
            return "";
        }

        return "str";

    }

    /// <summary>
    /// Reads the text one UTF-16 code unit at a time. A unit at or above a fixed threshold, or
    /// equal to one of three listed values, is written as it is; any other unit is written as a
    /// numeric character reference.
    /// </summary>
    private void WriteInlineString(StreamWriter s, string str)
    {
        StringReader r;
        using (r = new StringReader(str))
        {
            int ch;
            while ((ch = r.Read()) > -1)
            {
                char c = (char)ch;
                if (ch >= ConstantProvider.fn(44)
                    || c == ConstantProvider.fn(54)
                    || c == ConstantProvider.fn(40)
                    || c == ConstantProvider.fn(36))
                {
                    s.Write(c);
                    continue;
                }

                //not utf-16, need to convert to xhtml encoding &#\d+;
                s.Write("&#" + ch.ToString("D") + ";");
            }
        }
    }

    /// <summary>
    /// Creates the workbook part and links it from the package. It writes the workbook XML with one
    /// sheet entry per sheet, and each entry carries the id of the workbook-to-sheet relationship.
    /// It then adds the styles part, which holds the table style fragment only when table creation
    /// is on. The sheet parts are returned empty, in order 1 to sheetCount.
    /// </summary>
    private List<PackagePart> CreateWorkbookParts(Package package, int sheetCount)
    {
        string sharedXml = StringTable.fj(69194);
        List<PackagePart> sheets = new List<PackagePart>();
        string workbookXml = StringTable.fj(69248);
        string sheetRelationship = StringTable.fj(69324);
        string documentRelationship = StringTable.fj(69406);
        string stylesContentType = StringTable.fj(69483);
        string stylesRelationship = StringTable.fj(69556);
        string workbookContentType = StringTable.fj(69625);
        string sheetContentType = StringTable.fj(67662);

        Uri workbookUri = PackUriHelper.CreatePartUri(new Uri(StringTable.fj(67732), UriKind.Relative));
        PackagePart workbook = package.CreatePart(workbookUri, workbookContentType, CompressionOption.Normal);
        package.CreateRelationship(workbookUri, TargetMode.Internal, documentRelationship);

        using (StreamWriter writer = new StreamWriter(workbook.GetStream(FileMode.Open, FileAccess.Write)))
        {
            writer.Write(StringTable.fj(67746) + sharedXml + StringTable.fj(67802) + workbookXml + StringTable.fj(67822));
            for (int i = 1; i <= sheetCount; i++)
            {
                Uri sheetUri = PackUriHelper.CreatePartUri(new Uri(string.Format(StringTable.fj(67827), i), UriKind.Relative));
                PackagePart sheet = package.CreatePart(sheetUri, sheetContentType, CompressionOption.Normal);
                PackageRelationship relationship = workbook.CreateRelationship(sheetUri, TargetMode.Internal, sheetRelationship);
                writer.Write(string.Format(StringTable.fj(67862), i, i, relationship.Id));
                sheets.Add(sheet);
            }
            writer.Write(StringTable.fj(67907));
        }

        Uri stylesUri = PackUriHelper.CreatePartUri(new Uri(StringTable.fj(67934), UriKind.Relative));
        PackagePart styles = package.CreatePart(stylesUri, stylesContentType, CompressionOption.Normal);
        workbook.CreateRelationship(stylesUri, TargetMode.Internal, stylesRelationship);

        using (StreamWriter writer = new StreamWriter(styles.GetStream(FileMode.Open, FileAccess.Write)))
        {
            string tableStyles = createExcelTable ? StringTable.fj(67950) : "";
            writer.Write(StringTable.fj(68030) + sharedXml + StringTable.fj(68084) + tableStyles + StringTable.fj(68305));
        }

        return sheets;
    }

    /// <summary>
    /// Leaves the writer open after the sheet header; the caller writes the rows and must end with
    /// CloseSheet, which writes the footer and closes the stream.
    /// </summary>
    private void OpenSheetWriter(PackagePart sheet, out StreamWriter writer)
    {
        string sheetHeader = StringTable.fj(68323);
        writer = new StreamWriter(sheet.GetStream(FileMode.Open, FileAccess.Write));
        writer.Write(sheetHeader);
    }

    /// <summary>
    /// Each cell's column name comes from its position in the row, so skipping an empty cell does
    /// not shift the cells after it. The markup is chosen by type code: "" has no type attribute,
    /// one code goes through WriteInlineString, and one has two templates chosen by SQL type name.
    /// </summary>
    private void WriteRow(StreamWriter s, ExportRow row, int rowNumber)
    {
        s.Write(StringTable.fj(68533) + rowNumber.ToString() + StringTable.fj(68540));

        for (int i = 0; i < row.Cells.Count; i++)
        {
            ExportCell cell = row.Cells[i];
            if (cell.CellValue == "")
            {
                continue;
            }

            string column = _columns[i];
            string type = cell.ColumnType;

            if (type == "")
            {
                s.Write(StringTable.fj(68537) + column + rowNumber.ToString() + StringTable.fj(68546) + cell.CellValue + StringTable.fj(68556));
            }
            else if (type == StringTable.fj(68563))
            {
                s.Write(StringTable.fj(68537) + column + rowNumber.ToString() + StringTable.fj(68569) + type + StringTable.fj(68579));
                this.WriteInlineString(s, cell.CellValue);
                s.Write(StringTable.fj(68585));
            }
            else if (type == StringTable.fj(68603))
            {
                if (cell.SqlTypeName == StringTable.fj(68601))
                {
                    s.Write(StringTable.fj(68537) + column + rowNumber.ToString() + StringTable.fj(66564) + cell.CellValue + StringTable.fj(68556));
                }
                else
                {
                    s.Write(StringTable.fj(68537) + column + rowNumber.ToString() + StringTable.fj(66568) + cell.CellValue + StringTable.fj(68556));
                }
            }
            else
            {
                s.Write(StringTable.fj(68537) + column + rowNumber.ToString() + StringTable.fj(68569) + type + StringTable.fj(68546) + cell.CellValue + StringTable.fj(68556));
            }
        }

        s.Write(StringTable.fj(66588));
    }

    /// <summary>
    /// With table creation on, this adds a sheet relationship to a table part URI built from the
    /// sheet number and puts its id into the footer; AddExcelTable later creates a table part from
    /// the same sheet number.
    /// </summary>
    private void CloseSheet(PackagePart sheet, int sheetNumber, StreamWriter writer)
    {
        string tableParts = "";
        if (createExcelTable)
        {
            string tableRelationship = StringTable.fj(66597);
            Uri tableUri = PackUriHelper.CreatePartUri(new Uri(string.Format(StringTable.fj(66667), sheetNumber), UriKind.Relative));
            PackageRelationship relationship = sheet.CreateRelationship(tableUri, TargetMode.Internal, tableRelationship);
            tableParts = StringTable.fj(66689) + relationship.Id + StringTable.fj(66729);
        }

        string sheetFooter = StringTable.fj(66744) + tableParts + StringTable.fj(66763);
        writer.Write(sheetFooter);
        writer.Close();
    }

    private void AddExcelTable(Package package, int sheetNumber, long lastRow)
    {
        if (!createExcelTable)
        {
            return;
        }

        // A sheet with only the header row still gets a table range that covers one data row.
        if (lastRow == 1)
        {
            lastRow += 1;
        }

        string tableContentType = StringTable.fj(66782);
        Uri tableUri = PackUriHelper.CreatePartUri(new Uri(string.Format(StringTable.fj(66840), sheetNumber), UriKind.Relative));
        PackagePart table = package.CreatePart(tableUri, tableContentType, CompressionOption.Normal);
        // The last table column is the name at the header's last position; a 3-column header uses
        // _columns[2].
        string lastColumn = _columns[headerRow.Cells.Count - 1];

        using (StreamWriter writer = new StreamWriter(table.GetStream(FileMode.Open, FileAccess.Write)))
        {
            writer.Write(string.Format(StringTable.fj(66879), sheetNumber, sheetNumber, sheetNumber, lastColumn, lastRow, lastColumn, lastRow, headerRow.Cells.Count));

            int columnId = 1;
            // Table column ids run from 1, and their names are the header cell values, which the
            // header builders made distinct when table creation is on.
            foreach (ExportCell cell in headerRow.Cells)
            {
                writer.Write(string.Format(StringTable.fj(67123), columnId, cell.CellValue));
                columnId += 1;
            }

            writer.Write(StringTable.fj(67152));
        }
    }
    #endregion

}
