/*
 * Builds a text script from search results gathered across a group of registered servers, and
 * hands it back through the worker object that drives the run. CreateScript is the entry point: it
 * fills the group's registration list if empty, then for each registration loads and filters its
 * data set (LoadRegistration) and appends statements for every non-empty result table
 * (ScriptRegistration, AppendResultStatements) to one shared StringBuilder. Progress, status text
 * and cancellation all go through the worker, and cancellation is checked between steps so a run
 * can stop part-way and return false. The remaining helpers build query text, classify type names
 * into the categories that query builder switches on, shape result tables and flatten exception
 * messages.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

[System.Runtime.InteropServices.ComVisible(false)]
public partial class ReportExporter : Quad
{
    /// <summary>
    /// Runs the whole export for the ServerItem held in worker.WorkItem and replaces that work item
    /// with a ConnectionTextBuilder holding the script. Returns false as soon as cancellation is
    /// seen, leaving WorkItem unchanged; returns true only after the full run.
    /// </summary>
    private bool CreateScript(Triple worker)
    {
        ServerItem item = worker.WorkItem as ServerItem;
        StringBuilder script = new StringBuilder(ArrayDataAccess.GetIntElement(288));
        if (item.IsSelected)
        {
            script.AppendLine(StringTable.GetString(14337)).AppendLine(StringTable.GetString(15279));
        }
        // Registrations are filled in only when the list is empty, so a group that already has
        // registrations keeps them and a repeat run does not add duplicates.
        if (item.Group.Registrations.Count == 0)
        {
            foreach (string server in GetRegisteredServers(item.Group.Connection))
            {
                ServerRegistration registration = new ServerRegistration { Name = server, Group = item.Group };
                item.Group.Registrations.Add(registration);
            }
        }
        // One-based counter used both for the "n of m" detail text and for the progress start of
        // each registration.
        int position = 1;
        bool hasStatements = false;
        foreach (ServerRegistration registration in item.Group.Registrations)
        {
            int serverCount = registration.Group.Registrations.Count;
            // Integer progress at the start of this registration: with a full-scale value P and 4
            // registrations, the third one starts at P*2/4, so each registration owns an equal
            // slice that ScriptRegistration fills in.
            int progress = ArrayDataAccess.GetIntElement(66) * (position - 1) / serverCount;
            worker.DetailText = string.Concat(new string[]
            {
                StringTable.GetString(15169),
                position.ToString(),
                StringTable.GetString(15190),
                item.Group.Registrations.Count.ToString(),
                StringTable.GetString(15184),
                item.Group.ServerName,
                StringTable.GetString(15151),
                registration.Name,
                StringTable.GetString(15147)
            });
            worker.StatusText = StringTable.GetString(15225);
            worker.ReportProgress(progress);
            // Checked before loading so a cancel request skips the possibly slow data load for the
            // next server.
            if (worker.CancellationPending)
            {
                return false;
            }
            // Loading and filtering must come first, because ScriptRegistration reads
            // registration.Data and would fail on a null data set.
            LoadRegistration(registration, worker);
            if (ScriptRegistration(registration, script, worker, progress))
            {
                hasStatements = true;
            }
            if (worker.CancellationPending)
            {
                return false;
            }
            position++;
        }
        ConnectionTextBuilder result = new ConnectionTextBuilder { ConnectionInfo = item.Group.Connection };
        if (worker.CancellationPending)
        {
            return false;
        }
        // Each written statement block ends with the same separator plus a newline, so the last
        // one is cut off here to leave no trailing separator.
        if (hasStatements)
        {
            int separatorLength = string.Concat(StringTable.GetString(15141), Environment.NewLine).Length;
            script.Remove(script.Length - separatorLength, separatorLength);
            result.Builder = script;
        }
        else
        {
            // Clear also drops the lines added for a selected item, so a script with no statements
            // holds only the header.
            script.Clear();
            string server = StringTable.GetString(15166);
            // The header names a single server when exactly one is registered; zero and several
            // registrations each get their own fixed text.
            if (item.Group.Registrations.Count == 0)
            {
                server = StringTable.GetString(15104);
            }
            else if (item.Group.Registrations.Count == 1)
            {
                server = item.Group.Registrations[0].Name;
            }
            PrintScriptHeader(item.Label, server, script);
            result.Builder = script;
        }
        result.Builder.AppendLine();
        // Overwriting WorkItem is how the result reaches the caller; the final progress report
        // pins the bar at full scale even if integer steps fell short.
        worker.WorkItem = result;
        worker.ReportProgress(ArrayDataAccess.GetIntElement(66));
        return true;
    }

    /// <summary>
    /// Removes rows from a parent/child table pair by data type, walking the parent table backwards
    /// so RemoveAt never shifts a row that has not been visited yet.
    /// </summary>
    private void FilterByDataType(ServerRegistration registration)
    {
        DataTable parents = registration.Data.Tables[StringTable.GetString(15087)];
        DataTable children = registration.Data.Tables[StringTable.GetString(15076)];
        var options = registration.Group.Options;
        for (int index = parents.Rows.Count - 1; index >= 0; index--)
        {
            DataRow row = parents.Rows[index];
            // Parents with this marker value are dropped with all their children unless IncludeAll
            // is set; with IncludeAll they fall through to the data type check below.
            if (row[StringTable.GetString(15100)].ToString() == StringTable.GetString(15088))
            {
                if (!options.IncludeAll)
                {
                    DataRow[] removedRows = row.GetChildRows(StringTable.GetString(15055));
                    for (int i = 0; i < removedRows.Length; i++)
                    {
                        children.Rows.Remove(removedRows[i]);
                    }
                    parents.Rows.RemoveAt(index);
                    continue;
                }
            }
            // When DataTypes equals this lookup value the per-child check is skipped entirely and
            // every remaining parent is kept.
            if (Convert.ToInt32(options.DataTypes) != ArrayDataAccess.GetIntElement(190))
            {
                DataRow[] childRows = row.GetChildRows(StringTable.GetString(15055));
                int removed = 0;
                for (int i = 0; i < childRows.Length; i++)
                {
                    DataRow child = childRows[i];
                    int dataType = Convert.ToInt32(child[StringTable.GetString(15071)]);
                    // Each child's stored type number is turned into a value of the options' enum
                    // type and tested with HasFlag; a stored value of 0 always passes, since
                    // HasFlag of zero is true.
                    if (!options.DataTypes.HasFlag((Enum)Enum.ToObject(options.DataTypes.GetType(), dataType)))
                    {
                        children.Rows.Remove(child);
                        removed++;
                    }
                }
                // A parent is removed when every child was removed, which also holds when it had
                // no children at all (0 == 0).
                if (removed == childRows.Length)
                {
                    parents.Rows.RemoveAt(index);
                }
            }
        }
        // Commits the removals so the data set's remaining rows read as unchanged before
        // scripting.
        registration.Data.AcceptChanges();
    }

    /// <summary>
    /// Keeps only rows whose boolean flag column is set, at both parent and child level, walking
    /// the parent table backwards so removals do not skip rows.
    /// </summary>
    private void FilterBySelection(ServerRegistration registration)
    {
        DataTable parents = registration.Data.Tables[StringTable.GetString(15023)];
        DataTable children = registration.Data.Tables[StringTable.GetString(15012)];
        for (int index = parents.Rows.Count - 1; index >= 0; index--)
        {
            DataRow row = parents.Rows[index];
            // Child rows are read before either branch because both branches remove them.
            DataRow[] childRows = row.GetChildRows(StringTable.GetString(15036));
            if (Convert.ToBoolean(row[StringTable.GetString(14988)]))
            {
                int removed = 0;
                foreach (DataRow child in childRows)
                {
                    if (!Convert.ToBoolean(child[StringTable.GetString(14988)]))
                    {
                        children.Rows.Remove(child);
                        removed++;
                    }
                }
                // A flagged parent still goes when none of its children are flagged, or when it
                // has no children.
                if (removed == childRows.Length)
                {
                    parents.Rows.RemoveAt(index);
                }
            }
            else
            {
                // An unflagged parent is removed together with all its children, whatever their
                // own flags say.
                foreach (DataRow child in childRows)
                {
                    children.Rows.Remove(child);
                }
                parents.Rows.RemoveAt(index);
            }
        }
        registration.Data.AcceptChanges();
    }

    /// <summary>
    /// Ensures registration.Data is loaded and, when filters are enabled, trimmed before scripting.
    /// </summary>
    private void LoadRegistration(ServerRegistration registration, Triple worker)
    {
        if (worker.CancellationPending)
        {
            return;
        }
        // Data is loaded only once; later calls reuse the cached set and apply the filter again to
        // rows already filtered.
        if (registration.Data == null)
        {
            registration.Data = LoadData(worker, registration.Group.Connection, registration.Name, registration.Alias, registration.Description, registration.Group.Options.IncludeAll);
        }
        if (!registration.Group.Options.UseFilters)
        {
            return;
        }
        // Groups with more than one registration filter by data type; a group with one (or none)
        // filters by row selection instead.
        if (registration.Group.Registrations.Count > 1)
        {
            FilterByDataType(registration);
            return;
        }
        FilterBySelection(registration);
    }

    /// <summary>
    /// Queries one table per row of the registration's table list and appends statements for each
    /// non-empty result; returns whether anything was written, or false on cancellation.
    /// </summary>
    private bool ScriptRegistration(ServerRegistration registration, StringBuilder script, Triple worker, int baseProgress)
    {
        if (worker.CancellationPending)
        {
            return false;
        }
        // When the table list is empty the loop does not run, so the division by total below is
        // never reached with zero.
        int total = registration.Data.Tables[StringTable.GetString(14984)].Rows.Count;
        bool written = false;
        int current = 0;
        foreach (DataRow row in registration.Data.Tables[StringTable.GetString(14984)].Rows)
        {
            if (worker.CancellationPending)
            {
                return false;
            }
            current++;
            // Evaluated left to right in integers: with slice P/n = q and current 2 of total 5,
            // step is q*2/5, so progress climbs from baseProgress toward baseProgress + q.
            int step = ArrayDataAccess.GetIntElement(66) / registration.Group.Registrations.Count * current / total;
            worker.ReportProgress(baseProgress + step);
            DataTable table = QueryTable(registration, row, worker, current, total);
            if (table != null && table.Rows.Count > 0)
            {
                // AppendResultStatements returns true on every call, so written stays true once
                // any table had rows.
                written = AppendResultStatements(registration, table, script);
            }
            if (worker.CancellationPending)
            {
                return false;
            }
        }
        return written;
    }

    /// <summary>
    /// Builds a search query from a text template: names go into fixed slots, and placeholder
    /// tokens are then replaced with a column list, a select list and a where list built per
    /// column.
    /// </summary>
    private string BuildSearchQuery(string searchValue, string displayName, string schemaName, string tableName, bool useAlternate, IList<DataRow> columns)
    {
        // Schema, table and display names all pass through the same replacement before being
        // concatenated; useAlternate picks between two template fragments.
        string query = string.Concat(new string[]
        {
            StringTable.GetString(14855),
            schemaName.Replace(StringTable.GetString(14873), StringTable.GetString(14875)),
            StringTable.GetString(14868),
            tableName.Replace(StringTable.GetString(14873), StringTable.GetString(14875)),
            StringTable.GetString(13795),
            useAlternate ? StringTable.GetString(13771) : StringTable.GetString(13772),
            StringTable.GetString(13761),
            displayName.Replace(StringTable.GetString(14873), StringTable.GetString(14875)),
            StringTable.GetString(13717),
            schemaName.Replace(StringTable.GetString(14873), StringTable.GetString(14875)),
            StringTable.GetString(13717),
            tableName.Replace(StringTable.GetString(14873), StringTable.GetString(14875)),
            StringTable.GetString(13713)
        });
        StringBuilder selectList = new StringBuilder(ArrayDataAccess.GetIntElement(288));
        StringBuilder whereList = new StringBuilder(ArrayDataAccess.GetIntElement(288));
        string columnList = "";
        foreach (DataRow column in columns)
        {
            int category = Convert.ToInt32(column[StringTable.GetString(13683)]);
            string columnName = column[StringTable.GetString(13635)].ToString();
            columnList = string.Concat(columnList, StringTable.GetString(13655), columnName, StringTable.GetString(13648));
            string condition = "";
            // The condition text depends on the column's category number, matching the values
            // GetDataTypeCategory returns; a category none of these branches matches leaves the
            // condition empty, yet the column is still added to both lists.
            if (category == 4)
            {
                condition = string.Concat(StringTable.GetString(13650), columnName, StringTable.GetString(13624), searchValue, StringTable.GetString(13577));
            }
            else if (category == 8)
            {
                condition = string.Concat(StringTable.GetString(13650), columnName, StringTable.GetString(13599), searchValue, StringTable.GetString(13577));
            }
            else if (category == ArrayDataAccess.GetIntElement(43))
            {
                condition = string.Concat(StringTable.GetString(13584), columnName, StringTable.GetString(13599), searchValue, StringTable.GetString(13577));
            }
            else if (category == 2)
            {
                condition = string.Concat(StringTable.GetString(13560), columnName, StringTable.GetString(13599), searchValue, StringTable.GetString(13577));
            }
            else if (category == ArrayDataAccess.GetIntElement(30) || category == 1)
            {
                condition = string.Concat(StringTable.GetString(13505), columnName, StringTable.GetString(13507), searchValue, StringTable.GetString(13577));
            }
            selectList.Append(StringTable.GetString(13525)).Append(condition).Append(StringTable.GetString(13482)).Append(columnName).Append(StringTable.GetString(13490));
            whereList.Append(condition).Append(StringTable.GetString(13455));
        }
        // Trims the separator after the last where condition and the last character of the select
        // list, so columns must hold at least one row; with none, Remove gets a negative start and
        // throws.
        int separatorLength = StringTable.GetString(13455).Length;
        whereList.Remove(whereList.Length - separatorLength, separatorLength);
        selectList.Remove(selectList.Length - 1, 1);
        // The three placeholders are replaced in order on the finished template, so the inserted
        // lists themselves should not contain the later placeholder tokens.
        query = query.Replace(StringTable.GetString(13444), columnList).Replace(StringTable.GetString(13470), selectList.ToString()).Replace(StringTable.GetString(13463), whereList.ToString());
        // A final placeholder is filled with one of two fragments depending on whether the search
        // value contains a given marker.
        if (searchValue.Contains(StringTable.GetString(13451)))
        {
            query = query.Replace(StringTable.GetString(13423), StringTable.GetString(13410));
        }
        else
        {
            query = query.Replace(StringTable.GetString(13423), StringTable.GetString(13430));
        }
        return query;
    }

    /// <summary>
    /// Turns the first row of a wide count table into one output row per non-zero count column,
    /// carrying three identifying values, the column name, the count and a timestamp.
    /// </summary>
    private DataTable PivotCounts(DataTable source)
    {
        DataTable result = new DataTable();
        result.Columns.Add(StringTable.GetString(13380), typeof(string));
        result.Columns.Add(StringTable.GetString(13370), typeof(string));
        result.Columns.Add(StringTable.GetString(13345), typeof(string));
        result.Columns.Add(StringTable.GetString(13403), typeof(string));
        result.Columns.Add(StringTable.GetString(13424), typeof(long));
        result.Columns.Add(StringTable.GetString(13356), typeof(DateTime));
        // The first four source columns are treated as identifying data; every column after them
        // is read as a count.
        List<DataColumn> countColumns = source.Columns.OfType<DataColumn>().Skip(4).ToList();
        // Only the first source row is used, so source must have at least one row or indexing
        // throws.
        DataRow first = source.Rows[0];
        foreach (DataColumn column in countColumns)
        {
            // Null and zero counts are skipped: a source row with counts 3 and 0 in two count
            // columns yields exactly one output row.
            if (first[column] != DBNull.Value && Convert.ToInt64(first[column]) != 0L)
            {
                result.Rows.Add(new object[]
                {
                    first[StringTable.GetString(13380)],
                    first[StringTable.GetString(13370)],
                    first[StringTable.GetString(13345)],
                    column.ColumnName,
                    first[column],
                    first[StringTable.GetString(13356)]
                });
            }
        }
        return result;
    }

    /// <summary>
    /// Writes a descriptive line for each result row and then, unless the count is negative, a
    /// statement for that row, plus a second statement when ScriptReplace is set.
    /// </summary>
    private bool AppendResultStatements(ServerRegistration registration, DataTable results, StringBuilder script)
    {
        string searchText = registration.Group.Options.SearchText;
        string replaceText = registration.Group.Options.ReplaceText;
        bool scriptReplace = registration.Group.Options.ScriptReplace;
        foreach (DataRow row in results.Rows)
        {
            // Append returns the same builder, so line and script are one object and everything
            // lands in the shared script.
            StringBuilder line = script.Append(StringTable.GetString(13340)).Append(searchText).Append(StringTable.GetString(13334)).Append(registration.Name)
                .Append(StringTable.GetString(14306)).Append(row[StringTable.GetString(14280)].ToString())
                .Append(StringTable.GetString(14303)).Append(row[StringTable.GetString(14245)].ToString())
                .Append(StringTable.GetString(14270)).Append(row[StringTable.GetString(14218)].ToString())
                .Append(StringTable.GetString(14239)).Append(row[StringTable.GetString(14187)].ToString())
                .Append(StringTable.GetString(14204)).Append(row[StringTable.GetString(13327)].ToString())
                .Append(StringTable.GetString(14158));
            DateTime found = (DateTime)row[StringTable.GetString(14124)];
            line.Append(found.ToString(StringTable.GetString(14113))).Append(StringTable.GetString(14089));
            // A negative count writes fixed fragments instead of per-column statements, with one
            // extra line only when replace scripting is on.
            if (Convert.ToInt64(row[StringTable.GetString(13327)]) < 0)
            {
                script.Append(StringTable.GetString(12755));
                if (scriptReplace)
                {
                    script.AppendLine(StringTable.GetString(12721));
                }
                script.Append(StringTable.GetString(12651));
                continue;
            }
            // The search text's marker chooses between two statement forms that differ only in
            // their fixed trailing fragments; the values inserted are the same in both.
            if (searchText.Contains(StringTable.GetString(13315)))
            {
                script.Append(StringTable.GetString(14106)).Append(registration.Name)
                    .Append(StringTable.GetString(14058)).Append(row[StringTable.GetString(14280)].ToString())
                    .Append(StringTable.GetString(14058)).Append(row[StringTable.GetString(14245)].ToString())
                    .Append(StringTable.GetString(14054)).Append(row[StringTable.GetString(14187)].ToString())
                    .Append(StringTable.GetString(14072)).Append(searchText.Replace(StringTable.GetString(14029), StringTable.GetString(14031)))
                    .AppendLine(string.Concat(StringTable.GetString(14024), scriptReplace ? StringTable.GetString(14002) : StringTable.GetString(14009)));
                // Without ScriptReplace only the first statement is written for this row.
                if (!scriptReplace)
                {
                    continue;
                }
                string column = row[StringTable.GetString(14187)].ToString();
                // The second statement uses the column name three times and appends ReplaceText as
                // given, while the search text again goes through the same replacement as above.
                script.Append(StringTable.GetString(13967)).Append(registration.Name)
                    .Append(StringTable.GetString(14058)).Append(row[StringTable.GetString(14280)].ToString())
                    .Append(StringTable.GetString(14058)).Append(row[StringTable.GetString(14245)].ToString())
                    .Append(StringTable.GetString(13953)).Append(column).Append(StringTable.GetString(13977))
                    .Append(StringTable.GetString(13972)).Append(column).Append(StringTable.GetString(13934)).Append(replaceText)
                    .Append(StringTable.GetString(13924)).Append(StringTable.GetString(13939)).Append(column)
                    .Append(StringTable.GetString(14072)).Append(searchText.Replace(StringTable.GetString(14029), StringTable.GetString(14031)))
                    .AppendLine(StringTable.GetString(13898));
                continue;
            }
            script.Append(StringTable.GetString(14106)).Append(registration.Name)
                .Append(StringTable.GetString(14058)).Append(row[StringTable.GetString(14280)].ToString())
                .Append(StringTable.GetString(14058)).Append(row[StringTable.GetString(14245)].ToString())
                .Append(StringTable.GetString(14054)).Append(row[StringTable.GetString(14187)].ToString())
                .Append(StringTable.GetString(14072)).Append(searchText.Replace(StringTable.GetString(14029), StringTable.GetString(14031)))
                .AppendLine(string.Concat(StringTable.GetString(13828), scriptReplace ? StringTable.GetString(14002) : StringTable.GetString(14009)));
            if (!scriptReplace)
            {
                continue;
            }
            string columnName = row[StringTable.GetString(14187)].ToString();
            script.Append(StringTable.GetString(13967)).Append(registration.Name)
                .Append(StringTable.GetString(14058)).Append(row[StringTable.GetString(14280)].ToString())
                .Append(StringTable.GetString(14058)).Append(row[StringTable.GetString(14245)].ToString())
                .Append(StringTable.GetString(13953)).Append(columnName).Append(StringTable.GetString(13977))
                .Append(StringTable.GetString(13972)).Append(columnName).Append(StringTable.GetString(13934)).Append(replaceText)
                .Append(StringTable.GetString(13924)).Append(StringTable.GetString(13939)).Append(columnName)
                .Append(StringTable.GetString(14072)).Append(searchText.Replace(StringTable.GetString(14029), StringTable.GetString(14031)))
                .AppendLine(StringTable.GetString(12775));
        }
        // Always true, even for an empty results table; callers only reach this with non-empty
        // tables.
        return true;
    }

    /// <summary>
    /// Appends the header used when no statements were written: label, server name, a run of fixed
    /// fragments, the literal -1 and the current local time formatted by a lookup format string.
    /// </summary>
    private void PrintScriptHeader(string label, string server, StringBuilder results)
    {
        StringBuilder stringBuilder = results.Append(StringTable.GetString(12671)).Append(label).Append(StringTable.GetString(12657)).Append(server)
            .Append(StringTable.GetString(12637)).Append(StringTable.GetString(12587)).Append(StringTable.GetString(12583))
            .Append(StringTable.GetString(12587)).Append(StringTable.GetString(12557)).Append(StringTable.GetString(12587))
            .Append(StringTable.GetString(12569)).Append(StringTable.GetString(12587)).Append(StringTable.GetString(12517))
            .Append(-1).Append(StringTable.GetString(12535));
        DateTime dateTime = DateTime.Now;
        stringBuilder.Append(dateTime.ToString(StringTable.GetString(12496))).AppendLine(StringTable.GetString(12472));
    }

    /// <summary>
    /// Maps a type name to a category number by case-insensitive substring tests checked in order,
    /// so a name matching tests in two groups gets the earlier group's number.
    /// </summary>
    private int GetDataTypeCategory(string typeName)
    {
        if (typeName.IndexOf(StringTable.GetString(51565), StringComparison.OrdinalIgnoreCase) >= 0
            || typeName.IndexOf(StringTable.GetString(51560), StringComparison.OrdinalIgnoreCase) >= 0
            || typeName.IndexOf(StringTable.GetString(51559), StringComparison.OrdinalIgnoreCase) >= 0)
        {
            return 1;
        }
        if (typeName.IndexOf(StringTable.GetString(51555), StringComparison.OrdinalIgnoreCase) >= 0
            || typeName.IndexOf(StringTable.GetString(51583), StringComparison.OrdinalIgnoreCase) >= 0
            || typeName.IndexOf(StringTable.GetString(51573), StringComparison.OrdinalIgnoreCase) >= 0
            || typeName.IndexOf(StringTable.GetString(51568), StringComparison.OrdinalIgnoreCase) >= 0
            || typeName.IndexOf(StringTable.GetString(51534), StringComparison.OrdinalIgnoreCase) >= 0
            || typeName.IndexOf(StringTable.GetString(51526), StringComparison.OrdinalIgnoreCase) >= 0)
        {
            return 2;
        }
        if (typeName.IndexOf(StringTable.GetString(51550), StringComparison.OrdinalIgnoreCase) >= 0
            || typeName.IndexOf(StringTable.GetString(51541), StringComparison.OrdinalIgnoreCase) >= 0)
        {
            return 4;
        }
        if (typeName.IndexOf(StringTable.GetString(51536), StringComparison.OrdinalIgnoreCase) >= 0)
        {
            return 8;
        }
        if (typeName.IndexOf(StringTable.GetString(51491), StringComparison.OrdinalIgnoreCase) >= 0)
        {
            return ArrayDataAccess.GetIntElement(30);
        }
        if (typeName.IndexOf(StringTable.GetString(51519), StringComparison.OrdinalIgnoreCase) >= 0)
        {
            return ArrayDataAccess.GetIntElement(43);
        }
        // Names matching no test fall back to 1, the same category as the first group.
        return 1;
    }

    /// <summary>
    /// Rewrites text into a pattern: two replacements are applied first, then the wrapper string is
    /// added on the side or sides chosen by matchType.
    /// </summary>
    private string BuildLikePattern(string text, Binding matchType)
    {
        // The wrapper string is itself rewritten before the wrappers are added, so only copies
        // that came from the input are changed.
        text = text.Replace(StringTable.GetString(51515), StringTable.GetString(51509)).Replace(StringTable.GetString(51510), StringTable.GetString(51504));
        // Contains wraps both ends, StartsWith adds at the end, EndsWith at the start; any other
        // matchType returns the rewritten text unwrapped.
        if (matchType == Binding.Contains)
        {
            text = string.Concat(StringTable.GetString(51510), text, StringTable.GetString(51510));
        }
        else if (matchType == Binding.StartsWith)
        {
            text += StringTable.GetString(51510);
        }
        else if (matchType == Binding.EndsWith)
        {
            text = string.Concat(StringTable.GetString(51510), text);
        }
        return text;
    }

    /// <summary>
    /// Returns a new empty table with five string columns, a long column and a DateTime column, in
    /// that order.
    /// </summary>
    private DataTable CreateResultTable()
    {
        return new DataTable
        {
            Columns =
            {
                { StringTable.GetString(51469), typeof(string) },
                { StringTable.GetString(51462), typeof(string) },
                { StringTable.GetString(51477), typeof(string) },
                { StringTable.GetString(51438), typeof(string) },
                { StringTable.GetString(51427), typeof(string) },
                { StringTable.GetString(51444), typeof(long) },
                { StringTable.GetString(51400), typeof(DateTime) }
            }
        };
    }

    /// <summary>
    /// Joins the messages of an exception and all its inner exceptions, outermost first; a null
    /// exception gives an empty string.
    /// </summary>
    private string GetExceptionMessages(Exception exception)
    {
        string message = "";
        for (; exception != null; exception = exception.InnerException)
        {
            // Each message has one replacement applied and is followed by the separator, so a
            // non-empty result always ends with that separator.
            message = string.Concat(message, exception.Message.Replace(StringTable.GetString(51421), StringTable.GetString(51423)), StringTable.GetString(51416));
        }
        return message;
    }
}
