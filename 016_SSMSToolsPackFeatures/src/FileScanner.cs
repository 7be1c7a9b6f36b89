/*
 * Finds backup files in a date window, keeps those with a line matching a regex, and builds a
 * result table from per-line matches. ListFilesInRange selects files either by a tick-count prefix
 * in their names (flat folder) or by yyyyMMdd subfolder names. FilterFilesByContent keeps files
 * with at least one matching line. BuildTable collects rows from MatchTextLineByLine. Every loop
 * checks worker.CancellationPending and returns what it has gathered so far.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

internal sealed partial class FileScanner
{
    public List<string> ListFilesInRange(DateTime fromDate, DateTime toBeforeDate, string backupsRootPath, string pattern)
    {
        var files = new List<string>();
        var matchedFiles = new List<string>();

        if (!Directory.Exists(backupsRootPath))
            return new List<string>();

        var directories = Directory.GetDirectories(backupsRootPath);

        // A root with no subfolders is treated as a flat layout whose file names carry the date.
        if (directories.Length <= 0)
        {
            long fileDateTimeTicks;

            foreach (var file in Directory.GetFiles(backupsRootPath, pattern, SearchOption.TopDirectoryOnly))
            {
                // The text before the first underscore is parsed as ticks, so "123_x.bak" yields
                // 123. Both window bounds are exclusive, and names whose prefix is not a number
                // are skipped.
                var date = Path.GetFileNameWithoutExtension(file).Split('_')[0];
                if (long.TryParse(date, out fileDateTimeTicks) &&
                    fileDateTimeTicks > fromDate.Ticks && fileDateTimeTicks < toBeforeDate.Ticks)
                    matchedFiles.Add(file);
            }
        }
        else
        {

            var fromDateFolderName = Path.Combine(backupsRootPath, fromDate.ToString("yyyyMMdd"));
            var toBeforeDateFolderName = Path.Combine(backupsRootPath, toBeforeDate.ToString("yyyyMMdd"));


            // The names are full paths, compared by ordinal order with root plus yyyyMMdd. Sorted
            // newest first, the loop can stop at the first folder older than fromDate. For a
            // window from 20240101 to 20240105, it keeps both end folders and stops at 20231231.
            // The upper bound here is inclusive, unlike the tick case.
            foreach (var directory in directories.OrderByDescending(i => i))
            {
                if (string.CompareOrdinal(directory, fromDateFolderName) < 0) break;


                if (string.CompareOrdinal(directory, toBeforeDateFolderName) <= 0)
                    files.Add(directory);

            }

            // Only files directly inside each selected folder are listed.
            matchedFiles = files.SelectMany(f => Directory.GetFiles(f, pattern, SearchOption.TopDirectoryOnly))
                .ToList();
        }

        return matchedFiles;
    }

    public DataTable BuildTable(IList<string> files, Regex regex, int phraseBeforeMatch, int phraseAfterMatch, Duo worker)
    {
        DataTable results = default;

        var result = new DataTable("Search In FileSystem");
        result.Columns.Add("ServerName", typeof(string));
        result.Columns.Add("BackupName", typeof(string));
        result.Columns.Add("FullName", typeof(string));
        result.Columns.Add("Match");
        result.Columns.Add("Context");
        result.Columns.Add("SrvBakKey", typeof(double));


        // An empty input or an early cancel still returns the table with its columns.
        if (files.Count == 0 || worker.CancellationPending)
            return result;

        foreach (var file in files)
        {
            var fileResults = this.MatchTextLineByLine(file, regex, phraseBeforeMatch, phraseAfterMatch, worker);
            if (fileResults == null) continue;

            foreach (var fileResult in fileResults)
            {
                // Rows are added before the reordering below, so each row's values must follow the
                // creation order, ServerName first.
                result.Rows.Add(fileResult);
                if (worker.CancellationPending)
                    break;
            }

            if (worker.CancellationPending)
                break;
        }

        // The display order becomes Match, FullName, SrvBakKey, BackupName, ServerName, Context.
        result.Columns["Match"].SetOrdinal(0);
        result.Columns["FullName"].SetOrdinal(1);
        result.Columns["SrvBakKey"].SetOrdinal(2);
        result.Columns["BackupName"].SetOrdinal(3);
        result.Columns["ServerName"].SetOrdinal(4);
        result.Columns["Context"].SetOrdinal(5);
        results = result;

        return results;
    }

    public IList<string> FilterFilesByContent(IList<string> files, Regex regex, Duo worker)
    {
        var matches = new List<string>(files.Count);

        foreach (var file in files)
        {
            try
            {
                // Reading stops at the first matching line, so each file is added at most once. A
                // cancel during a file leaves that file out.
                using (StreamReader sr = new StreamReader(file))
                    while (sr.Peek() >= 0)
                    {
                        if (worker.CancellationPending)
                            break;

                        if (regex.IsMatch(sr.ReadLine()))
                        {
                            matches.Add(file);
                            break;
                        }
                    }
            }
            catch (OutOfMemoryException)
            {
                // Low memory ends the whole scan, and the matches found so far are returned.
                MessageBox.Show("The search stopped due to low memory ( RAM ) capacity..Available memory is" +
                                files.Count + " Files." + Environment.NewLine +
                                "Try to narrow the backup search window in time or narrow database filters in the metadata search options.",
                    "Not enough memory to complete the search in the files found", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

                GC.Collect();
                break;
            }
            catch (Exception e)
            {
                // Any other read error is rethrown with the file path attached to its Data.
                e.Data.Add("FilePath", file);
                throw new Exception("Error reading file", e);
            }

            if (worker.CancellationPending)
                break;
        }

        return matches;
    }

    public IList<string> MatchDistinctValues(IList<string> matchedFiles, IList<string> searchResults, Duo worker)
    {
        IList<string> results = default;

        // Each search result is paired with the strings SelectByXPath yields for it. A result is
        // kept when any non-null string appears in matchedFiles, and each result appears once.
        var matchedFilesHashSet = searchResults
            .SelectMany(f => this.SelectByXPath(f), (f, str) => new Bond<string, string>(f, str))
            .Where(_ => _.GetSecond() != null && matchedFiles.Contains(_.GetSecond()));

        results = matchedFilesHashSet.Select(t => t.GetFirst()).Distinct().ToList();

        return results;
    }
}
