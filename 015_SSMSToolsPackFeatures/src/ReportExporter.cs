/*
 * Builds an HTML report of object dependencies for one or more databases on a background worker
 * that reports progress and can be cancelled. LaunchRefreshOperation drives the flow. It fills the
 * database list if it is empty, then for each database calls GetDependencies, which loads that
 * entry's DataSet once and prunes it with one of two cleaners. It then calls
 * WriteObjDependenciesToHTML, which fetches a table per dependency row and renders it through
 * WriteDependencyRowsToHTML into one shared StringBuilder. The result goes back through the
 * worker, or a placeholder section from LaunchStartSectionHTML if nothing was written. The
 * remaining helpers build query text, map type descriptions to numeric codes, add wildcards,
 * reshape tables and flatten exception messages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;

[ComVisible(false)]
public partial class ReportExporter : Quadruple
{
    #region dump dependencies to html file

    /// <summary>
    /// Returns false as soon as a cancellation is seen, leaving the worker's input member
    /// untouched. On completion it replaces that member with a ConnectionScriptBuilder that holds
    /// the report, reports 100 and returns true.
    /// </summary>
    private bool LaunchRefreshOperation(Triple worker)
    {
        int totalItems;
        int progress = 0;
        int i;
        bool foundAny;
        RegisteredServerNode cDocOptions;
        StringBuilder sbDependencies;
        int charsToRemove;

        // The as-cast gives null for any other type and the next line would then throw, so the
        // worker must carry a RegisteredServerNode.
        cDocOptions = worker.f as RegisteredServerNode;
        sbDependencies = new StringBuilder(ResourceTables.GetInt(288));
        // Only group nodes get the opening html and body tags written here.
        if (cDocOptions.IsGroup)
        {
            sbDependencies.AppendLine("<html>").AppendLine("<body>");
        }

        // The list is only built when empty, so a second run reuses the existing entries together
        // with any DataSet already cached on them.
        if ((cDocOptions.Group.d.Count == 0))
        {
            foreach (var x in p(cDocOptions.Group.c))
            {
                var conDB = new ServerEntry() { ServerName = x, Group = cDocOptions.Group };
                cDocOptions.Group.d.Add(conDB);
            }
        }

        i = 1;
        foundAny = false;
        foreach (var conDB in cDocOptions.Group.d)
        {
            // Progress at the start of each database is 100*(i-1)/count. For example, with 4
            // databases the third one starts at 100*2/4 = 50, and WriteObjDependenciesToHTML adds
            // up to 100/4 = 25 more while it works.
            totalItems = conDB.Group.d.Count;

            // calc progress ratio
            progress = 100 * (i - 1) / totalItems;

            // Status text shows the position, the group label and the database name before any
            // work on that database begins.
            worker.h = "Processing: " + i.ToString() + " of " + cDocOptions.Group.d.Count.ToString() + " Database:" + cDocOptions.Group.b +
                "/" + conDB.ServerName + StringTable.fh(23212);
            worker.g = StringTable.fh(23214);

            // Report progress as a percentage of the total task.
            worker.ReportProgress(progress);

            // Cancellation is checked both before and after the per-database work, so a cancel
            // takes effect between databases as well as inside the writer.
            if (worker.CancellationPending)
            {
                return false;
            }

            // Must run before the writer, which reads pDatabase.Data.Tables directly and relies on
            // the data already being loaded and pruned.
            GetDependencies(conDB, worker);

            // get dependencies for one target server / multiple databases
            if (WriteObjDependenciesToHTML(conDB, sbDependencies, worker, progress))
            {
                foundAny = true;
            }
            if (worker.CancellationPending)
            {
                return false;
            }
            i += 1;
        }

        // The builder is created before the final cancellation check, but it only reaches the
        // worker if that check passes.
        var cConDB = new ConnectionScriptBuilder() { ConnectionInfo = cDocOptions.Group.c };

        if (worker.CancellationPending)
        {
            return false;
        }

        if (foundAny)
        {
            // Removes the trailing separator after the last block: NewLine.Length plus the 7
            // characters of "<p><hr>". That is 2 + 7 = 9 characters where NewLine is CRLF.
            charsToRemove = System.Environment.NewLine.Length + "<p><hr>".Length;
            sbDependencies.Remove(sbDependencies.Length - charsToRemove, charsToRemove);
            cConDB.Script = sbDependencies;
        }
        else
        {
            // When nothing was written, the whole buffer is discarded, including any opening tags,
            // and replaced by a single placeholder section.
            sbDependencies.Clear();
            string qryText = "No referenced/referencing entities found.";

            // qryText becomes the database label of the placeholder: empty for no databases, the
            // database name for exactly one, otherwise the fixed message.
            if ((cDocOptions.Group.d.Count == 0))
            {
                qryText = "";
            }
            else if (cDocOptions.Group.d.Count == 1)
            {
                qryText = cDocOptions.Group.d[0].ServerName;
            }
            LaunchStartSectionHTML(cDocOptions.Name, qryText, sbDependencies);
            cConDB.Script = sbDependencies;
        }

        cConDB.Script.AppendLine();

        // The same worker member that carried the input node now carries the result, so callers
        // must read it only after a true return.
        worker.f = cConDB;
        worker.ReportProgress(100);
        return true;
    }

    /// <summary>
    /// Prunes a multi-database DataSet. Parent rows whose marker column equals one looked-up value
    /// are dropped with all their child rows unless Group.a.g is set. Remaining parents have
    /// children not allowed by the type flags removed, and a parent goes too once none of its
    /// children survive.
    /// </summary>
    private void CleanDependenciesNoTable(ServerEntry pTargetServerDBSchemaPackage)
    {
        DataTable lDependenciesDT;
        DataTable lDependenciesOnlyTables;
        int index;
        DataRow lRow;
        DataRow[] lSubRows;
        int deletedRows;
        Enum typeFilter = pTargetServerDBSchemaPackage.Group.a.e;

        lDependenciesDT = pTargetServerDBSchemaPackage.Data.Tables[StringTable.fh(23256)];
        lDependenciesOnlyTables = pTargetServerDBSchemaPackage.Data.Tables[StringTable.fh(23233)];
        // Walks backwards so that RemoveAt(index) only shifts rows that have already been visited.
        index = lDependenciesDT.Rows.Count - 1;

        while (index >= 0)
        {
            lRow = lDependenciesDT.Rows[index];
            if (lRow[StringTable.fh(23241)].ToString() == StringTable.fh(23357))
            {
                // When Group.a.g is set, a marked row is not dropped here and falls through to the
                // type filter below.
                if (!(pTargetServerDBSchemaPackage.Group.a.g))
                {
                    lSubRows = lRow.GetChildRows(StringTable.fh(23352));
                    for (int j = 0; j < lSubRows.Length; j += 1)
                    {
                        DataRow lRowToRemove = lSubRows[j];

                        lDependenciesOnlyTables.Rows.Remove(lRowToRemove);
                    }
                    // Child rows are removed before the parent, and continue skips the type filter
                    // for a row that no longer exists.
                    lDependenciesDT.Rows.RemoveAt(index);
                    index -= 1;
                    continue;
                }
            }

            // A second filter pass runs only for rows still in the table, and their child rows are
            // filtered by the type flags.
            if (Convert.ToInt32(typeFilter) != ResourceTables.GetInt(190))
            {
                // The filter is skipped entirely when the flags equal the looked-up value
                // ResourceTables.GetInt(190).
                lSubRows = lRow.GetChildRows(StringTable.fh(23352));

                deletedRows = 0;

                for (int j = 0; j < lSubRows.Length; j += 1)
                {
                    DataRow lRowToRemove = lSubRows[j];
                    int rowType = Convert.ToInt32(lRowToRemove[StringTable.fh(23336)]);
                    // Each child's numeric type is turned into the flag enum and tested with
                    // HasFlag. For example, with flags 1|4 = 5, a type 4 child is kept and a type
                    // 2 child is removed; a type of 0 always passes HasFlag.
                    if (!typeFilter.HasFlag((Enum)Enum.ToObject(typeFilter.GetType(), rowType)))
                    {
                        lDependenciesOnlyTables.Rows.Remove(lRowToRemove);
                        deletedRows += 1;
                    }
                }
                // A parent with no child rows also meets this test (0 == 0) and is removed.
                if (deletedRows == lSubRows.Length)
                {
                    lDependenciesDT.Rows.RemoveAt(index);
                }
            }

            index -= 1;
        }

        // AcceptChanges marks every remaining row as Unchanged after the removals.
        pTargetServerDBSchemaPackage.Data.AcceptChanges();
    }

    /// <summary>
    /// Single-database variant of the cleaner. A parent whose boolean column is false loses all its
    /// children and itself. A true parent keeps only the children whose own flag is true, and is
    /// removed if none are left, including when it had no children.
    /// </summary>
    private void CleanDependenciesOnlyTable(ServerEntry pTargetServerDBSchemaPackage)
    {
        DataTable lDependenciesDT;
        DataTable lDependenciesOnlyTables;
        int index;
        DataRow lRow;
        DataRow[] lSubRows;

        lDependenciesDT = pTargetServerDBSchemaPackage.Data.Tables[StringTable.fh(23320)];
        index = lDependenciesDT.Rows.Count - 1;
        lDependenciesOnlyTables = pTargetServerDBSchemaPackage.Data.Tables[StringTable.fh(23297)];
        while (index >= 0)
        {
            lRow = lDependenciesDT.Rows[index];
            lSubRows = lRow.GetChildRows(StringTable.fh(23305));

            if (Convert.ToBoolean(lRow[StringTable.fh(23417)]))
            {
                int deletedRows = 0;
                foreach (DataRow child in lSubRows)
                {
                    if (!Convert.ToBoolean(child[StringTable.fh(23417)]))
                    {
                        lDependenciesOnlyTables.Rows.Remove(child);
                        deletedRows += 1;
                    }
                }

                // As in the multi-database cleaner, zero children counts as all deleted.
                if (deletedRows == lSubRows.Length)
                {
                    lDependenciesDT.Rows.RemoveAt(index);
                }

            }
            else
            {
                foreach (DataRow row in lSubRows)
                {
                    lDependenciesOnlyTables.Rows.Remove(row);
                }
                lDependenciesDT.Rows.RemoveAt(index);
            }

            index -= 1;
        }
        pTargetServerDBSchemaPackage.Data.AcceptChanges();
    }

    /// <summary>
    /// Loads the DataSet only when Data is null, so it is cached on the entry across runs. Pruning
    /// is skipped unless Group.a.f is set, and otherwise runs on every call, cached data included.
    /// </summary>
    private void GetDependencies(ServerEntry pTargetServerDBSchemaPackage, Triple worker)
    {
        if (worker.CancellationPending)
            return;

        if (pTargetServerDBSchemaPackage.Data == null)
        {
            pTargetServerDBSchemaPackage.Data = q(worker, pTargetServerDBSchemaPackage.Group.c, pTargetServerDBSchemaPackage.ServerName,
                pTargetServerDBSchemaPackage.Description, pTargetServerDBSchemaPackage.Alias, pTargetServerDBSchemaPackage.Group.a.g);
        }

        if (!pTargetServerDBSchemaPackage.Group.a.f)
            return;

        // The cleaner is chosen by the size of the group's database list, not by this entry's
        // data: more than one database uses the multi-database rules.
        if (pTargetServerDBSchemaPackage.Group.d.Count > 1)
            CleanDependenciesNoTable(pTargetServerDBSchemaPackage);
        else
            CleanDependenciesOnlyTable(pTargetServerDBSchemaPackage);
    }

    /// <summary>
    /// Returns true once any row produced a non-empty table. Since WriteDependencyRowsToHTML always
    /// returns true, the flag never goes back to false within a run.
    /// </summary>
    private bool WriteObjDependenciesToHTML(ServerEntry pDatabase, StringBuilder pSB, Triple worker, int pProgress)
    {
        int rowCount;
        int rowTotal;
        int progress;
        DataTable currDependenciesDatatable;
        bool written;

        if (worker.CancellationPending)
        {
            return false;
        }

        rowTotal = pDatabase.Data.Tables[StringTable.fh(23397)].Rows.Count;
        written = false;
        rowCount = 0;
        foreach (DataRow currDependenciesRow in pDatabase.Data.Tables[StringTable.fh(23397)].Rows)
        {
            if (worker.CancellationPending)
            {
                return false;
            }

            rowCount += 1;

            // Integer arithmetic scales this database's share of 100 by rows done. For example,
            // with 2 databases at row 3 of 10, 100/2 = 50, then 50*3 = 150, then 150/10 = 15,
            // added to the base progress passed in.
            progress = 100 / pDatabase.Group.d.Count * rowCount / rowTotal;

            worker.ReportProgress(pProgress + progress);

            // Tables that are null or have no rows are skipped, so they add nothing to the report.
            currDependenciesDatatable = j(pDatabase, currDependenciesRow, worker, rowCount, rowTotal);

            if (currDependenciesDatatable != null && currDependenciesDatatable.Rows.Count > 0)
                written = WriteDependencyRowsToHTML(pDatabase, currDependenciesDatatable, pSB);

            if (worker.CancellationPending)
            {
                return false;
            }
        }

        return written;
    }
    #endregion

    #region helper functions dump dependencies to html file

    /// <summary>
    /// Builds query text from looked-up templates. Database, owner and server names each pass
    /// through the same character replacement before insertion, and pShowSystemObjects picks one of
    /// two fragments. Three placeholders are then filled from pRows, and a final placeholder
    /// depends on pObjectName.
    /// </summary>
    private string LaunchDependenciesQry(string pObjectName, string pTargetServerName, string pDBNames, string pOwnerNames, bool pShowSystemObjects, IList<DataRow> pRows)
    {
        string qryText;
        StringBuilder objectList;
        StringBuilder conditionList;
        string nameList;
        int separatorLength;

        // Every name and list goes through the same character substitution.
        qryText = StringTable.fh(23520)
            + pDBNames.Replace(StringTable.fh(23530), StringTable.fh(23508))
            + StringTable.fh(23505)
            + pOwnerNames.Replace(StringTable.fh(23530), StringTable.fh(23508))
            + StringTable.fh(23500)
            + (pShowSystemObjects ? StringTable.fh(21540) : StringTable.fh(21561))
            + StringTable.fh(21538)
            + pTargetServerName.Replace(StringTable.fh(23530), StringTable.fh(23508))
            + StringTable.fh(21590)
            + pDBNames.Replace(StringTable.fh(23530), StringTable.fh(23508))
            + StringTable.fh(21590)
            + pOwnerNames.Replace(StringTable.fh(23530), StringTable.fh(23508))
            + StringTable.fh(21586);

        objectList = new StringBuilder(ResourceTables.GetInt(288));
        conditionList = new StringBuilder(ResourceTables.GetInt(288));
        nameList = "";

        // pRows must hold at least one row: with none, the Remove calls below get a negative start
        // index and throw ArgumentOutOfRangeException.
        foreach (DataRow row in pRows)
        {
            int objectType = Convert.ToInt32(row[StringTable.fh(21692)]);
            string objectName = row[StringTable.fh(21676)].ToString();
            string condition;

            nameList = nameList + StringTable.fh(21741) + objectName + StringTable.fh(21742);
            condition = "";

            // The type codes match those returned by GetObjectType. A row with any other code gets
            // an empty condition but still adds an entry to both lists.
            if (objectType == 4)
            {
                condition = StringTable.fh(21648) + objectName + StringTable.fh(21646) + pObjectName + StringTable.fh(21759);
            }
            else if (objectType == 8)
            {
                condition = StringTable.fh(21648) + objectName + StringTable.fh(21736) + pObjectName + StringTable.fh(21759);
            }
            else if (objectType == ResourceTables.GetInt(43))
            {
                condition = StringTable.fh(21725) + objectName + StringTable.fh(21736) + pObjectName + StringTable.fh(21759);
            }
            else if (objectType == 2)
            {
                condition = StringTable.fh(21813) + objectName + StringTable.fh(21736) + pObjectName + StringTable.fh(21759);
            }
            else if (objectType == ResourceTables.GetInt(30) || objectType == 1)
            {
                condition = StringTable.fh(21794) + objectName + StringTable.fh(21804) + pObjectName + StringTable.fh(21759);
            }

            objectList.Append(StringTable.fh(21782)).Append(condition).Append(StringTable.fh(21767)).Append(objectName).Append(StringTable.fh(21887));
            conditionList.Append(condition).Append(StringTable.fh(21880));
        }

        // conditionList loses its whole trailing separator, whereas objectList only loses its last
        // character.
        separatorLength = StringTable.fh(21880).Length;
        conditionList.Remove(conditionList.Length - separatorLength, separatorLength);
        objectList.Remove(objectList.Length - 1, 1);

        // Placeholders are replaced in order, so text inserted by an earlier Replace is also
        // searched by later ones.
        qryText = qryText
            .Replace(StringTable.fh(21857), nameList)
            .Replace(StringTable.fh(21867), objectList.ToString())
            .Replace(StringTable.fh(21840), conditionList.ToString());

        if (pObjectName.Contains(StringTable.fh(21860)))
            qryText = qryText.Replace(StringTable.fh(21848), StringTable.fh(21839));
        else
            qryText = qryText.Replace(StringTable.fh(21848), StringTable.fh(21939));

        return qryText;
    }

    /// <summary>
    /// Turns the first row of pSource into one output row per value column, skipping the first four
    /// columns. The first three identifying values and the date are copied from source columns that
    /// share the result's column names. For example, value columns X=5 and Y=0 produce a single row
    /// named X with value 5.
    /// </summary>
    private DataTable PivotColumnsToRows(DataTable pSource)
    {
        DataTable result = new DataTable();
        result.Columns.Add(StringTable.fh(21949), typeof(string));
        result.Columns.Add(StringTable.fh(21890), typeof(string));
        result.Columns.Add(StringTable.fh(22007), typeof(string));
        result.Columns.Add(StringTable.fh(21920), typeof(string));
        result.Columns.Add(StringTable.fh(21909), typeof(long));
        result.Columns.Add(StringTable.fh(21913), typeof(DateTime));

        List<DataColumn> valueColumns = pSource.Columns.OfType<DataColumn>().Skip(4).ToList();
        // Only row 0 is read, so pSource must have at least one row or indexing throws.
        DataRow sourceRow = pSource.Rows[0];
        foreach (DataColumn column in valueColumns)
        {
            // DBNull and zero values produce no output row.
            if (!(sourceRow[column] is DBNull) && Convert.ToInt64(sourceRow[column]) != 0L)
            {
                result.Rows.Add(
                    sourceRow[StringTable.fh(21949)],
                    sourceRow[StringTable.fh(21890)],
                    sourceRow[StringTable.fh(22007)],
                    column.ColumnName,
                    sourceRow[column],
                    sourceRow[StringTable.fh(21913)]);
            }
        }

        return result;
    }

    /// <summary>
    /// Appends one HTML fragment per row of pDependencies. The page name and server name come
    /// first, then five row values and a formatted date. Rows with a negative count get a short
    /// fixed ending. Other rows get a link line and, when showDetails is set, a second detail block
    /// that also uses linkTarget. The return value is always true.
    /// </summary>
    private bool WriteDependencyRowsToHTML(ServerEntry pDatabase, DataTable pDependencies, StringBuilder pSB)
    {
        string pageName = pDatabase.Group.a.a;
        string linkTarget = pDatabase.Group.a.b;
        bool showDetails = pDatabase.Group.a.c;

        foreach (DataRow row in pDependencies.Rows)
        {
            pSB.Append(StringTable.fh(22008)).Append(pageName).Append(StringTable.fh(21986)).Append(pDatabase.ServerName).Append(StringTable.fh(21982))
                .Append(row[StringTable.fh(22068)].ToString()).Append(StringTable.fh(22075))
                .Append(row[StringTable.fh(22033)].ToString()).Append(StringTable.fh(22042))
                .Append(row[StringTable.fh(22134)].ToString()).Append(StringTable.fh(22139))
                .Append(row[StringTable.fh(22103)].ToString()).Append(StringTable.fh(22104))
                .Append(row[StringTable.fh(22090)].ToString()).Append(StringTable.fh(22206))
                .Append(((DateTime)row[StringTable.fh(22172)]).ToString(StringTable.fh(22145))).Append(StringTable.fh(22265));

            // A negative count ends the entry early with fixed fragments. The middle fragment is
            // written only when showDetails is set.
            if (Convert.ToInt64(row[StringTable.fh(22090)]) < 0)
            {
                pSB.Append(StringTable.fh(20508));
                if (showDetails)
                {
                    pSB.AppendLine(StringTable.fh(20594));
                }
                pSB.Append(StringTable.fh(20548));
                continue;
            }

            // isMatch picks which closing fragment ends both the link line and the detail block.
            bool isMatch = pageName.Contains(StringTable.fh(22250));

            pSB.Append(StringTable.fh(22231)).Append(pDatabase.ServerName)
                .Append(StringTable.fh(22215)).Append(row[StringTable.fh(22068)].ToString())
                .Append(StringTable.fh(22215)).Append(row[StringTable.fh(22033)].ToString())
                .Append(StringTable.fh(22211)).Append(row[StringTable.fh(22103)].ToString())
                .Append(StringTable.fh(22325)).Append(pageName.Replace(StringTable.fh(22334), StringTable.fh(22328)))
                .AppendLine((isMatch ? StringTable.fh(22309) : StringTable.fh(22497)) + (showDetails ? StringTable.fh(22399) : StringTable.fh(22282)));

            // Without details, each entry stops after the link line.
            if (!showDetails)
            {
                continue;
            }

            string objectName = row[StringTable.fh(22103)].ToString();
            pSB.Append(StringTable.fh(22392)).Append(pDatabase.ServerName)
                .Append(StringTable.fh(22215)).Append(row[StringTable.fh(22068)].ToString())
                .Append(StringTable.fh(22215)).Append(row[StringTable.fh(22033)].ToString())
                .Append(StringTable.fh(22370)).Append(objectName).Append(StringTable.fh(22378))
                .Append(StringTable.fh(22353)).Append(objectName).Append(StringTable.fh(22363))
                .Append(linkTarget).Append(StringTable.fh(22337))
                .Append(StringTable.fh(22460)).Append(objectName)
                .Append(StringTable.fh(22325)).Append(pageName.Replace(StringTable.fh(22334), StringTable.fh(22328)))
                .AppendLine(isMatch ? StringTable.fh(22439) : StringTable.fh(22464));
        }

        return true;
    }

    /// <summary>
    /// Writes a single placeholder entry: the server and database labels, separators between four
    /// fixed fragments, a literal -1 and the current local time in a looked-up format.
    /// </summary>
    private void LaunchStartSectionHTML(string pTargetServerName, string pDBNames, StringBuilder pSb)
    {
        pSb.Append("<br />Server:")
            .Append(pTargetServerName)
            .Append("<br />Database:")
            .Append(pDBNames)
            .Append(StringTable.fh(20654))
            .Append(StringTable.fh(20612))
            .Append(StringTable.fh(20608))
            .Append(StringTable.fh(20612))
            .Append(StringTable.fh(20734))
            .Append(StringTable.fh(20612))
            .Append(StringTable.fh(20714))
            .Append(StringTable.fh(20612))
            .Append(StringTable.fh(20678))
            .Append(-1)
            .Append(StringTable.fh(20784))
            .Append(DateTime.Now.ToString(StringTable.fh(20765)))
            .AppendLine(StringTable.fh(20853));
    }

    /// <summary>
    /// Maps a type description to a numeric code by case-insensitive substring search. Groups are
    /// tested in order and the first match wins, so a description matching both the second and
    /// third groups returns 2. Anything unmatched falls back to 1, the same code as the first
    /// group.
    /// </summary>
    private int GetObjectType(string pTypeDescription)
    {
        if (pTypeDescription.IndexOf(StringTable.fh(43102), StringComparison.OrdinalIgnoreCase) >= 0
            || pTypeDescription.IndexOf(StringTable.fh(43077), StringComparison.OrdinalIgnoreCase) >= 0
            || pTypeDescription.IndexOf(StringTable.fh(43072), StringComparison.OrdinalIgnoreCase) >= 0)
        {
            return 1;
        }
        if (pTypeDescription.IndexOf(StringTable.fh(43084), StringComparison.OrdinalIgnoreCase) >= 0
            || pTypeDescription.IndexOf(StringTable.fh(43080), StringComparison.OrdinalIgnoreCase) >= 0
            || pTypeDescription.IndexOf(StringTable.fh(43190), StringComparison.OrdinalIgnoreCase) >= 0
            || pTypeDescription.IndexOf(StringTable.fh(43197), StringComparison.OrdinalIgnoreCase) >= 0
            || pTypeDescription.IndexOf(StringTable.fh(43195), StringComparison.OrdinalIgnoreCase) >= 0
            || pTypeDescription.IndexOf(StringTable.fh(43171), StringComparison.OrdinalIgnoreCase) >= 0)
        {
            return 2;
        }
        if (pTypeDescription.IndexOf(StringTable.fh(43179), StringComparison.OrdinalIgnoreCase) >= 0
            || pTypeDescription.IndexOf(StringTable.fh(43158), StringComparison.OrdinalIgnoreCase) >= 0)
        {
            return 4;
        }
        if (pTypeDescription.IndexOf(StringTable.fh(43165), StringComparison.OrdinalIgnoreCase) >= 0)
        {
            return 8;
        }
        if (pTypeDescription.IndexOf(StringTable.fh(43148), StringComparison.OrdinalIgnoreCase) >= 0)
        {
            return ResourceTables.GetInt(30);
        }
        if (pTypeDescription.IndexOf(StringTable.fh(43144), StringComparison.OrdinalIgnoreCase) >= 0)
        {
            return ResourceTables.GetInt(43);
        }
        return 1;
    }

    /// <summary>
    /// Escapes two substrings before adding any wildcard, so the wildcard markers added afterwards
    /// are not themselves escaped. The position enum is compared as an int: 5 wraps both sides, 3
    /// appends, 4 prepends, and any other value leaves the escaped pattern unwrapped.
    /// </summary>
    private string ApplyWildcards(string pPattern, Tie pPosition)
    {
        int position;

        pPattern = pPattern.Replace(StringTable.fh(43252), StringTable.fh(43254)).Replace(StringTable.fh(43251), StringTable.fh(43261));
        position = Convert.ToInt32(pPosition);

        if (position == 5)
        {
            pPattern = StringTable.fh(43251) + pPattern + StringTable.fh(43251);
        }
        else if (position == 3)
        {
            pPattern += StringTable.fh(43251);
        }
        else if (position == 4)
        {
            pPattern = StringTable.fh(43251) + pPattern;
        }

        return pPattern;
    }

    /// <summary>
    /// Creates an empty seven-column table of five string columns, one long column and one DateTime
    /// column.
    /// </summary>
    private DataTable CreateResultTable()
    {
        return new DataTable()
        {
            Columns =
            {
                { StringTable.fh(43262), typeof(string) },
                { StringTable.fh(43235), typeof(string) },
                { StringTable.fh(43222), typeof(string) },
                { StringTable.fh(43227), typeof(string) },
                { StringTable.fh(43212), typeof(string) },
                { StringTable.fh(43313), typeof(long) },
                { StringTable.fh(43301), typeof(DateTime) }
            }
        };
    }

    /// <summary>
    /// Walks the InnerException chain from the outermost exception inward. Each message has one
    /// substring replaced and a terminator appended, so an exception with one inner exception
    /// yields two entries. A null argument yields an empty string.
    /// </summary>
    string LaunchNotHandledError(System.Exception e)
    {
        string messages = "";

        for (; e != null; e = e.InnerException)
        {
            messages = messages + e.Message.Replace(StringTable.fh(43310), StringTable.fh(43304)) + StringTable.fh(43285);
        }

        return messages;
    }

    #endregion
}
