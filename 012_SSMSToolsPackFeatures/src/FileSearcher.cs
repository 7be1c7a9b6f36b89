/*
 * Selects files in a folder by a time range, then either keeps those whose lines match a regex or
 * gathers per-file rows into a DataTable. FindFilesInRange reads the range from subdirectory names
 * when the folder has any, and otherwise from a tick count at the start of each file name. The
 * long loops poll ExportProgress.CancellationPending and stop early, returning what they have
 * gathered so far.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

internal sealed partial class FileSearcher {
  public System.Collections.Generic.List<string> FindFilesInRange(System.DateTime from, System.DateTime to, string folder, string searchPattern) {
    List<string> matchingDirectories;
    List<string> result;
    if (Directory.Exists(folder) == false) {
      result = new List<string>();
    }
    else {
      string[] directories = Directory.GetDirectories(folder);
      result = new List<string>();
      if (directories.Length != 0) {
        matchingDirectories = new List<string>();

        // Both bounds use the same format, so directory paths can be compared as strings, and both
        // ends of the range are inclusive.
        string firstDirectory = System.IO.Path.Combine(folder, from.ToString(StringTable.fh(32519)));
        string lastDirectory = System.IO.Path.Combine(folder, to.ToString(StringTable.fh(32519)));

        // Walking the names from highest to lowest lets the loop stop at the first name below the
        // lower bound, while names above the upper bound are just skipped.
        foreach (string directory in System.Linq.Enumerable.OrderByDescending(directories, x => x)) {
          if (string.CompareOrdinal(directory, firstDirectory) < 0) {
            break;
          }

          if (string.CompareOrdinal(directory, lastDirectory) <= 0) {
            matchingDirectories.Add(directory);
          }
        }

        // Only the top level of each selected directory is searched, so files in deeper subfolders
        // are not returned.
        result = matchingDirectories.SelectMany(x => Directory.GetFiles(x, searchPattern, SearchOption.TopDirectoryOnly), (x, file) => file).ToList();
      }
      else {
        foreach (string file in Directory.GetFiles(folder, searchPattern, SearchOption.TopDirectoryOnly)) {
          string fileName = System.IO.Path.GetFileNameWithoutExtension(file);
          long ticks;

          // The first segment of the name must parse as a long, and both bounds are exclusive:
          // with from.Ticks 100 and to.Ticks 200, 150 is kept, but 100 and 200 are dropped.
          if (long.TryParse(fileName.Split((char)IntConstants.fl(81))[0], out ticks) && ticks > from.Ticks && ticks < to.Ticks) {
            result.Add(file);
          }
        }
      }
    }
    return result;
  }

  public DataTable BuildSearchTable(IList<string> files, Regex pattern, ExportProgress progress) {
    DataTable table = new DataTable(StringTable.fh(32524));

    table.Columns.Add(StringTable.fh(32601), typeof(string));
    table.Columns.Add(StringTable.fh(32557), typeof(string));
    table.Columns.Add(StringTable.fh(32585), typeof(string));
    table.Columns.Add(StringTable.fh(32543), typeof(string));
    table.Columns.Add(StringTable.fh(32579), typeof(string));

    // With no files, or if cancellation is already pending, the table comes back empty with its
    // columns in the order they were added rather than the reordered layout.
    if (files.Count > 0 && progress.CancellationPending == false) {
      foreach (string file in files) {
        IList<object[]> rows = this.c(file, pattern);

        // When c returns null, nothing is added and the cancellation check is skipped for that
        // file.
        if (rows != null) {
          foreach (object[] row in rows) {
            table.Rows.Add(row);
          }

          if (progress.CancellationPending)
            break;
        }
      }

      table.Columns[StringTable.fh(32579)].SetOrdinal(0);
      table.Columns[StringTable.fh(32543)].SetOrdinal(1);
      table.Columns[StringTable.fh(32585)].SetOrdinal(2);
      table.Columns[StringTable.fh(32601)].SetOrdinal(3);
      table.Columns[StringTable.fh(32557)].SetOrdinal(4);

      return table;
    }

    return table;
  }

  public IList<string> FilterFilesByContent(IList<string> files, Regex pattern, ExportProgress progress) {
    List<string> matches = new List<string>(files.Count);

    foreach (string file in files) {
      try {
        using (StreamReader reader = new StreamReader(file)) {

          // Peek being non-negative means ReadLine returns a line rather than null.
          while (reader.Peek() >= 0) {
            if (progress.CancellationPending == true) {
              break;
            }

            // A file is added once, at its first matching line, and the rest of it is not read.
            if (pattern.IsMatch(reader.ReadLine()) == true) {
              matches.Add(file);
              break;

            }
          }
        }
      }
      catch (OutOfMemoryException) {
        string[] message = new string[5];

        message[0] = StringTable.fh(31806);
        message[1] = files.Count.ToString();
        message[2] = StringTable.fh(31822);
        var newLine = System.Environment.NewLine;
        message[3] = newLine;
        message[4] = StringTable.fh(31844);

        MessageBox.Show(string.Concat(message), StringTable.fh(32154), MessageBoxButtons.OK, MessageBoxIcon.Error);

        // Files after the one that ran out of memory are never checked, so the partial list is
        // returned.
        GC.Collect();

        return matches;
      }
      catch (Exception ex) {
        // The path is stored on the original exception, which becomes the inner exception of the
        // one thrown.
        ex.Data.Add(StringTable.fh(32164), file);
        throw new System.Exception(StringTable.fh(32177), ex);
      }

      if (progress.CancellationPending)
        break;
    }

    return matches;
  }

  public IList<string> SelectUnlistedValues(IList<string> ignoredFiles, IList<string> values, ExportProgress progress) {
    // Pairs each value with every result of f, keeps the pairs whose b() is non-null and present
    // in ignoredFiles, and returns each a() once.
    return values.SelectMany(x => this.f(x), (x, file) => new Pair2<string, string>(x, file)).Where(x => x.b() != null && ignoredFiles.Contains(x.b())).Select(x => x.a()).Distinct().ToList<string>();
  }
}
