/*
 * Selects files from a folder by date and searches them with a regular expression, checking the
 * worker's CancellationPending flag so a long search can stop early. GetFilesInDateRange produces
 * the candidate paths. BuildMatchTable and FindFilesWithMatch then scan those files, and
 * CollectDistinctMatches filters them by the values ReadMatches returns. Each search returns
 * whatever it has gathered when cancellation is seen.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

internal sealed partial class FileSearch
{
    /// <summary>
    /// When the folder has subfolders, only files in subfolders whose names fall in the range are
    /// returned, and files directly in the folder are ignored. Otherwise the date is read from each
    /// file's own name.
    /// </summary>
    public List<string> GetFilesInDateRange(DateTime from, DateTime to, string folder, string searchPattern)
    {
        if (!Directory.Exists(folder))
        {
            return new List<string>();
        }

        string[] directories = Directory.GetDirectories(folder);
        List<string> files = new List<string>();
        List<string> folders = new List<string>();

        if (directories.Length != 0)
        {
            // Both bounds are formatted the same way as the subfolder names, so ordinal string
            // comparison matches date order only if that format sorts chronologically.
            string firstFolder = Path.Combine(folder, from.ToString(StringTable.fh(990)));
            string lastFolder = Path.Combine(folder, to.ToString(StringTable.fh(990)));

            // Walking newest first lets the loop stop at the first folder below the lower bound,
            // because every later folder sorts lower still. Both bounds are inclusive.
            foreach (string directory in directories.OrderByDescending(directory => directory))
            {
                if (string.CompareOrdinal(directory, firstFolder) < 0)
                {
                    break;
                }
                if (string.CompareOrdinal(directory, lastFolder) <= 0)
                {
                    folders.Add(directory);
                }
            }

            files = folders
                .SelectMany(directory => Directory.GetFiles(directory, searchPattern, SearchOption.TopDirectoryOnly), (directory, file) => file)
                .ToList();
            return files;
        }

        foreach (string file in Directory.GetFiles(folder, searchPattern, SearchOption.TopDirectoryOnly))
        {
            long ticks;
            string name = Path.GetFileNameWithoutExtension(file);
            // The text before the first separator must parse as ticks. The bounds are exclusive:
            // with from at 100 and to at 200 ticks, 150 is kept but 100 and 200 are not.
            if (long.TryParse(name.Split(new[] { (char)ResourceTables.GetInt(86) })[0], out ticks)
                && ticks > from.Ticks && ticks < to.Ticks)
            {
                files.Add(file);
            }
        }
        return files;
    }

    public DataTable BuildMatchTable(IList<string> files, Regex pattern, int linesBefore, int linesAfter, Triple worker)
    {
        DataTable table = new DataTable(StringTable.fh(963));
        table.Columns.Add(StringTable.fh(7200), typeof(string));
        table.Columns.Add(StringTable.fh(7222), typeof(string));
        table.Columns.Add(StringTable.fh(7191), typeof(string));
        table.Columns.Add(StringTable.fh(7287), typeof(string));
        table.Columns.Add(StringTable.fh(7175), typeof(double));
        table.Columns.Add(StringTable.fh(7265), typeof(string));

        // On this early return the columns keep the order they were added in, not the reordered
        // layout below.
        if (files.Count == 0 || worker.CancellationPending)
        {
            return table;
        }

        foreach (string file in files)
        {
            IList<object[]> rows = SearchFile(file, pattern, linesBefore, linesAfter, worker);
            // A null result means the file contributes no rows, and the loop moves on to the next
            // file.
            if (rows != null)
            {
                foreach (object[] row in rows)
                {
                    table.Rows.Add(row);
                    if (worker.CancellationPending)
                    {
                        break;
                    }
                }
                // This second check ends the outer loop, since the inner break only leaves the
                // current file's rows.
                if (worker.CancellationPending)
                {
                    break;
                }
            }
        }

        table.Columns[StringTable.fh(7265)].SetOrdinal(0);
        table.Columns[StringTable.fh(7287)].SetOrdinal(1);
        table.Columns[StringTable.fh(7175)].SetOrdinal(2);
        table.Columns[StringTable.fh(7191)].SetOrdinal(3);
        table.Columns[StringTable.fh(7200)].SetOrdinal(4);
        table.Columns[StringTable.fh(7222)].SetOrdinal(5);
        return table;
    }

    public IList<string> FindFilesWithMatch(IList<string> files, Regex pattern, Triple worker)
    {
        List<string> matches = new List<string>(files.Count);
        foreach (string file in files)
        {
            try
            {
                using (StreamReader reader = new StreamReader(file))
                {
                    while (reader.Peek() >= 0)
                    {
                        if (worker.CancellationPending)
                        {
                            break;
                        }
                        // A file is listed once, on its first matching line, and the rest of that
                        // file is not read.
                        if (pattern.IsMatch(reader.ReadLine()))
                        {
                            matches.Add(file);
                            break;
                        }
                    }
                }
            }
            catch (OutOfMemoryException)
            {
                MessageBox.Show(
                    StringTable.fh(7546) + files.Count.ToString() + StringTable.fh(7530) + Environment.NewLine + StringTable.fh(7500),
                    StringTable.fh(7582),
                    MessageBoxButtons.OK,
                    (MessageBoxIcon)ResourceTables.GetInt(30));
                GC.Collect();
                return matches;
            }
            catch (Exception ex)
            {
                // The failing path is attached to the exception's Data before it is wrapped, so
                // the caller can tell which file failed.
                ex.Data.Add(StringTable.fh(7564), file);
                throw new Exception(StringTable.fh(7665), ex);
            }

            if (worker.CancellationPending)
            {
                break;
            }
        }
        return matches;
    }

    /// <summary>
    /// Returns each file at most once, in first-seen order, when any value ReadMatches yields for
    /// it is non-null and appears in allowedNames.
    /// </summary>
    public IList<string> CollectDistinctMatches(IList<string> allowedNames, IList<string> files, Triple worker)
    {
        return files
            .SelectMany(file => ReadMatches(file), (file, match) => new Pair2<string, string>(file, match))
            .Where(pair => pair.GetSecond() != null && allowedNames.Contains(pair.GetSecond()))
            .Select(pair => pair.GetFirst())
            .Distinct()
            .ToList();
    }
}
