/*
 * Selects files by time range, keeps the files with a line matching a regular expression, and
 * turns their contents into rows of a DataTable. FindFilesBetween resolves a range either through
 * timestamp-named subdirectories or through tick-prefixed file names. FilterMatchingFiles and
 * BuildTable poll the Trio worker's CancellationPending, so a cancelled run stops early and
 * returns whatever it has collected so far.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

#endregion

internal sealed partial class ReportBuilder
{
    public List<string> FindFilesBetween(DateTime fromDate, DateTime toDate, string currentDirectory, string pattern)
    {
        if (!Directory.Exists(currentDirectory))
        {
            return new List<string>();
        }

        var directories = Directory.GetDirectories(currentDirectory);

        var result = new List<string>();

        if (directories.Length != 0)
        {
            // Fixed-width yyyyMMddHHmmss digits make ordinal string order match time order, so the
            // full subdirectory paths can be compared directly against these bounds.
            var currentMinDirectory = Path.Combine(currentDirectory, fromDate.ToString(@"yyyyMMddHHmmss"));
            var currentMaxDirectory = Path.Combine(currentDirectory, toDate.ToString(@"yyyyMMddHHmmss"));

            // Scanning newest first lets the loop stop at the first directory older than fromDate;
            // directories that exactly equal either bound are included.
            foreach (var directory in directories.OrderByDescending(d => d))
            {
                if (string.CompareOrdinal(directory, currentMinDirectory) < 0)
                {
                    break;
                }

                if (string.CompareOrdinal(directory, currentMaxDirectory) <= 0)
                {
                    result.Add(directory);
                }
            }

            // Only the selected subdirectories are searched for files, and the search does not go
            // deeper than them.
            return result.SelectMany(directory => Directory.GetFiles(directory, pattern), (directory, file) => file).ToList();
        }

        // With no subdirectories, each file name's text before the first underscore is read as a
        // tick count, e.g. "637000000000000000_a.xml" gives 637000000000000000. Files whose prefix
        // is not a number are skipped, and both range bounds are exclusive here.
        var files = Directory.GetFiles(currentDirectory, pattern);

        foreach (var file in files)
        {
            var fileName = Path.GetFileNameWithoutExtension(file);
            if (!long.TryParse(fileName.Split('_')[0], out var version))
            {
                continue;
            }

            if (version > fromDate.Ticks && version < toDate.Ticks)
            {
                result.Add(file);
            }
        }
        return result;
    }

    public DataTable BuildTable(IList<string> xmlFilesCollection, Regex regexp, int minimumTimeSpan, int defaultTimeSpan, Trio worker)
    {
        var dataTable = new DataTable("ParallaxQueryTable");
        dataTable.Columns.Add("CpuTimeSum", typeof(string));
        dataTable.Columns.Add("EncodedPlanHash", typeof(string));
        dataTable.Columns.Add("EncodedQueryHash", typeof(string));
        dataTable.Columns.Add("CreationTime", typeof(string));
        dataTable.Columns.Add("AverageCpuTime", typeof(double));
        dataTable.Columns.Add("QueryText", typeof(string));

        // An empty file list or an already pending cancellation still returns the table with all
        // six columns and no rows.
        if (xmlFilesCollection.Count == 0 || worker.CancellationPending)
        {
            return dataTable;
        }

        foreach (var fileName in xmlFilesCollection)
        {
            var query = this.GetDataFromFileWithRegex(fileName, regexp, minimumTimeSpan, defaultTimeSpan, worker);
            // A null result from GetDataFromFileWithRegex skips that file without stopping the
            // loop.
            if (query == null)
            {
                continue;
            }

            foreach (var row in query)
            {
                dataTable.Rows.Add(row);
                if (worker.CancellationPending)
                {
                    break;
                }
            }

            // A cancellation seen while adding rows leaves the current file partly added and also
            // ends the loop over the remaining files.
            if (!worker.CancellationPending)
            {
                continue;
            }

            break;
        }

        // Reordering runs after the rows are filled, and each existing value moves with its
        // column.
        dataTable.Columns["QueryText"].SetOrdinal(0);
        dataTable.Columns["CreationTime"].SetOrdinal(1);
        dataTable.Columns["AverageCpuTime"].SetOrdinal(2);
        dataTable.Columns["EncodedQueryHash"].SetOrdinal(3);
        dataTable.Columns["CpuTimeSum"].SetOrdinal(4);
        dataTable.Columns["EncodedPlanHash"].SetOrdinal(5);

        return dataTable;
    }

    public IList<string> FilterMatchingFiles(IList<string> files, Regex regexp, Trio worker)
    {
        var workingCollection = new List<string>(files.Count);
        foreach (var fileName in files)
        {
            try
            {
                using (var file = new StreamReader(fileName))
                {
                    // Reading stops at the first matching line, so each file is added to the
                    // result at most once.
                    while (file.Peek() >= 0)
                    {
                        if (worker.CancellationPending)
                        {
                            break;
                        }

                        if (!regexp.IsMatch(file.ReadLine()))
                        {
                            continue;
                        }

                        workingCollection.Add(fileName);
                        break;
                    }
                }
            }
            catch (OutOfMemoryException)
            {
                // On running out of memory the user is warned, a collection is forced, and the
                // files matched so far are returned.
                MessageBox.Show("The number of files in the collection is " + files.Count + ". The attempt to free up memory was not successful." + Environment.NewLine + "Please restart SSMS and reduce the time frame to continue.", "FileService.GetFileNames(...)", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                GC.Collect();
                return workingCollection;
            }
            catch (Exception ex)
            {
                // Any other failure is rethrown wrapped, with the failing file name attached in
                // the exception's Data.
                ex.Data.Add("File:", fileName);
                throw new Exception("FileService.GetFileNames(files, regexp)", ex);
            }
            // Cancellation only breaks the line loop above, so it is checked again here to stop
            // the file loop.
            if (worker.CancellationPending)
            {
                break;
            }
        }
        return workingCollection;
    }

    public IList<string> CollectDistinctMatches(IList<string> in1, IList<string> in2, Trio worker)
    {
        // Each element of in2 is kept if any non-null value from GetFiles for it appears in in1.
        // Distinct keeps only the first occurrence of each element, in in2 order.
        return in2.SelectMany(e => this.GetFiles(e), (e, file) => Tuple.Create(e, file)).Where(e => e.Item2 != null && in1.Contains(e.Item2)).Select(e => e.Item1).Distinct().ToList();
    }
}
