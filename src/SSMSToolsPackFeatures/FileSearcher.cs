/*
 * Finds statement files by date and by content, then gathers their history into one report table.
 * GetFilesBetween takes files from per-day subfolders named by date or, when the root has no
 * subfolders, from files whose names begin with a tick count. FilterLines keeps files with a line
 * matching a regex, and ExtractMatches keeps content matches whose short names appear in a
 * date-filtered list. BuildTable collects each file's rows into a DataTable. FilterLines and
 * BuildTable poll the worker's CancellationPending so a long search can stop early with partial
 * results.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using System.IO;
using System.Security.Permissions;

using Microsoft.Win32;

using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;

internal sealed partial class FileSearcher
{
    /// <summary>
    /// Returns an empty list rather than null when rootPath is missing or nothing is in range; the
    /// bounds are inclusive for folders but exclusive for tick-named files.
    /// </summary>
    public List<string> GetFilesBetween(DateTime beforeDate, DateTime afterDate, string rootPath, string qualifier)
    {
		List<string> returnPaths = null;

        if (Directory.Exists(rootPath))
        {
			string[] foundPaths = Directory.GetDirectories(rootPath);

			if (foundPaths.Length != 0)
			{
				returnPaths = new List<string>();

				// Names formatted yyyy-MM-dd sort by date under ordinal comparison, so comparing
				// full paths against these two bounds acts as a date range check.
				string beforeFolder = System.IO.Path.Combine(rootPath, beforeDate.ToString("yyyy-MM-dd"));
				string afterFolder = System.IO.Path.Combine(rootPath, afterDate.ToString("yyyy-MM-dd"));
				
				IEnumerable<string> workspaceFolders = foundPaths.OrderByDescending(x => x);

				foreach (string path in workspaceFolders)
				{
					// Because folders are walked newest first, the first one below the lower bound
					// means every later one is too, so the scan stops here.
					if (string.CompareOrdinal(path, beforeFolder) < 0)
					{
						break;
					}

					// Folders newer than afterFolder come first and are only skipped.
					if (string.CompareOrdinal(path, afterFolder) <= 0)
					{
						returnPaths.Add(path);
					}
				}

				// The kept folders are replaced by the files directly inside them that match
				// qualifier; deeper subfolders are not searched.
				var childPaths = returnPaths
					.SelectMany(path => Directory.GetFiles(path, qualifier, SearchOption.TopDirectoryOnly))
					.ToList();

				returnPaths = childPaths;
			}
			else
			{
				returnPaths = new List<string>();
				foreach(string statementPath in Directory.GetFiles(rootPath, qualifier, SearchOption.TopDirectoryOnly))
				{
					// The tick count is the name up to the first underscore: 500_abc.sql gives
					// 500, kept when beforeDate.Ticks is 100 and afterDate.Ticks is 900; a
					// non-numeric prefix is skipped.
					string statementTicks = System.IO.Path.GetFileNameWithoutExtension(statementPath).Split('_')[0];
					long statementTicksValue;
					if (long.TryParse(statementTicks, out statementTicksValue))
					{
						if (statementTicksValue > beforeDate.Ticks && statementTicksValue < afterDate.Ticks)
						{
							returnPaths.Add(statementPath);
						}
					}
				}
			}
        }

		if (returnPaths == null)
		{
			returnPaths = new List<string>();
		}

        return returnPaths;
    }
	
	/// <summary>
	/// Rows come from GetStatementHistory; days and rows are only passed through to it.
	/// Cancellation is checked after each added row and each file, keeping the rows added so far.
	/// </summary>
	public DataTable BuildTable(IList<string> statementPaths, Regex structuredCommentRegex, int days, int rows, DatabaseWorker bgThread)
	{
		var mainTable = new DataTable("Find Report");
		mainTable.Columns.Add("Workspace File Path", typeof(string));
		mainTable.Columns.Add("Workspace Original Path", typeof(string));
		mainTable.Columns.Add("User", typeof(string));
		mainTable.Columns.Add("Server", typeof(string));
		mainTable.Columns.Add("Elapsed Seconds", typeof(double));
		mainTable.Columns.Add("Script Database", typeof(string));
		
		if (statementPaths.Count > 0 && !bgThread.CancellationPending)
		{
			foreach (var statementPath in statementPaths)
			{
				var statementRows = GetStatementHistory(statementPath, structuredCommentRegex, days, rows, bgThread);
				if (statementRows != null)
				{
					foreach (var statementRow in statementRows)
					{
						mainTable.Rows.Add(statementRow);

						if (bgThread.CancellationPending)
						{
							break;
						}
					}

					if (bgThread.CancellationPending)
					{
						break;
					}
				}
			}

			// Columns are reordered only when there was input to process, so an empty search
			// returns them in creation order.
			mainTable.Columns["Script Database"].SetOrdinal(0);
			mainTable.Columns["Server"].SetOrdinal(1);
			mainTable.Columns["Elapsed Seconds"].SetOrdinal(2);
			mainTable.Columns["User"].SetOrdinal(3);
			mainTable.Columns["Workspace File Path"].SetOrdinal(4);
			mainTable.Columns["Workspace Original Path"].SetOrdinal(5);
		}
		
		return mainTable;
	}
	
	/// <summary>
	/// A file is added at most once, on its first matching line, and reading it stops there;
	/// results keep the input order.
	/// </summary>
	public IList<string> FilterLines(IList<string> filePaths, Regex structuredCommentRegex, DatabaseWorker bgThread)
	{
		List<string> results = new List<string>(filePaths.Count);

		foreach (String filePath in filePaths)
		{
            try
            {
                using (var textReader = new StreamReader(filePath))
                {
                    while (textReader.Peek() >= 0)
                    {
                        if (bgThread.CancellationPending)
                        {
                            break;
                        }

                        string fileLine = textReader.ReadLine();

                        if (structuredCommentRegex.IsMatch(fileLine))
                        {
                            results.Add(filePath);
                            break;
                        }
                    }
                }
            }
            catch (OutOfMemoryException)
            {
                // Running out of memory ends the whole search: the user is warned and the files
                // matched so far are returned instead of throwing.
                MessageBox.Show("Finished walking " + filePaths.Count + " statements before a memory error prevented the rest from being walked." + Environment.NewLine + "The rows already built to date will be displayed.", "Developer History", 0, MessageBoxIcon.Warning);
                GC.Collect();
                return results;
            }
            catch (Exception exc)
            {
                // Any other failure is rethrown wrapped, with the path stored under the filePath
                // key of the inner exception's Data.
                exc.Data.Add("filePath", filePath);
                throw new Exception("Could not open statement file for searching.", exc);
            }

			if (bgThread.CancellationPending)
			{
				break;
			}
		}

		return results;
	}

	/// <summary>
	/// Keeps each content-matched path for which GetShortFileNames yields a non-null name found in
	/// dateFilteredPaths, without duplicates; each lookup is a linear Contains on the list.
	/// </summary>
	public IList<string> ExtractMatches(IList<string> dateFilteredPaths, IList<string> contentFilteredPaths, DatabaseWorker bgThread)
	{
		var finalFilteredPaths = contentFilteredPaths
			.SelectMany(
				contentFilteredPath => GetShortFileNames(contentFilteredPath),
				(contentFilteredPath, shortFilename) => new Pair2<string, string>(contentFilteredPath, shortFilename)
			)
			.Where(joinResult => joinResult.Second() != null && dateFilteredPaths.Contains(joinResult.Second()))
			.Select(joinResult => joinResult.First())
			.Distinct()
			.ToList();
		
		return finalFilteredPaths;
	}
}
