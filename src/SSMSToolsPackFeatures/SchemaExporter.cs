/*
 * Builds a text script of per-column statistics for every database in a server group, running as a
 * cancellable background export. Export drives the run: it fills an empty group with one node per
 * normal user database, then for each node PrepareNode loads and filters a DataSet of objects and
 * their columns, and ProcessNode queries each object, pivots the counters and appends lines
 * through AppendScript. All output goes into one shared StringBuilder, and progress is split
 * evenly across nodes and then across the objects of a node. Query failures become error rows
 * rather than exceptions, and the finished script is handed back by replacing the worker's Tag
 * with a ConnectionScriptBuilder.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Smo;

[ComVisible(false)]
public partial class SchemaExporter : PackageBase
{
    /// <summary>
    /// Tag carries the group settings in. Returns false at the first cancellation checkpoint that
    /// fires, leaving Tag untouched; on true, Tag holds the ConnectionScriptBuilder with the script
    /// instead of the ServerGroupInfo, so callers must read it as that type.
    /// </summary>
    private bool Export(ExportProgress worker)
    {
        ServerGroupInfo settings = worker.Tag as ServerGroupInfo;
        StringBuilder script = new StringBuilder(IntConstants.fl(263));

        // Default settings get two extra header lines before any node output.
        if (settings.IsDefault)
        {
            script.AppendLine(StringTable.fh(14919)).AppendLine(StringTable.fh(15257));
        }

        // An empty group is populated from the server's database list, one child per normal user
        // database with the group as owner; the children stay on the group, so a later run reuses
        // them instead of querying again.
        if (settings.Group.Children.Count == 0)
        {
            foreach (string databaseName in GetDatabaseNames(settings.Group.ConnectionString))
            {
                settings.Group.Children.Add(new ServerRegistrationNode { Name = databaseName, Owner = settings.Group });
            }
        }

        // position is 1-based so the first node starts at zero progress.
        int position = 1;
        bool hasData = false;

        foreach (ServerRegistrationNode node in settings.Group.Children)
        {
            int count = node.Owner.Children.Count;
            // Each node gets an equal slice of the full progress scale P. With 4 children, the
            // third node starts at P * 2 / 4, half way; multiplying before dividing keeps integer
            // truncation small.
            int progress = IntConstants.fl(57) * (position - 1) / count;

            worker.Status = string.Concat(StringTable.fh(15343), position.ToString(), StringTable.fh(15352),
                settings.Group.Children.Count.ToString(), StringTable.fh(15358), node.Name, StringTable.fh(15105));
            worker.Message = StringTable.fh(15111);
            worker.ReportProgress(progress);

            if (worker.CancellationPending)
            {
                return false;
            }

            // PrepareNode must run first, because ProcessNode reads node.Data, which PrepareNode
            // loads on first use and then filters.
            PrepareNode(node, worker);

            // hasData becomes true once any node appends output and is never reset.
            if (ProcessNode(node, script, worker, progress))
            {
                hasData = true;
            }

            if (worker.CancellationPending)
            {
                return false;
            }

            position++;
        }

        ConnectionScriptBuilder builder = new ConnectionScriptBuilder { ConnectionInfo = settings.Group.ConnectionInfo };

        if (worker.CancellationPending)
        {
            return false;
        }

        if (hasData)
        {
            // When data was written, the script's tail is shortened by the length of that
            // separator plus a newline, so the text after the last entry is trimmed.
            int separatorLength = string.Concat(StringTable.fh(15135), Environment.NewLine).Length;
            script.Remove(script.Length - separatorLength, separatorLength);
            builder.Builder = script;
        }
        else
        {
            // No node produced output, so the builder is emptied and a single placeholder row is
            // written. Its label is a fixed text for a group with no children, the sole child's
            // name for one child, and a general text otherwise.
            script.Length = 0;
            string label = StringTable.fh(15140);
            if (settings.Group.Children.Count == 0)
            {
                label = StringTable.fh(15170);
            }
            else if (settings.Group.Children.Count == 1)
            {
                label = settings.Group.Children[0].Name;
            }
            AppendEmptyRow(settings.Name, label, script);
            builder.Builder = script;
        }

        // A final blank line ends the script, and full progress is reported only after Tag has
        // been swapped.
        builder.Builder.AppendLine();

        worker.Tag = builder;
        worker.ReportProgress(IntConstants.fl(57));
        return true;
    }

    /// <summary>
    /// Prunes the object and column tables down to their selection flags. Rows are walked from the
    /// end so RemoveAt does not shift rows not yet visited. A selected parent keeps only its
    /// selected children and is dropped when none remain; a selected parent with no children at all
    /// also goes, since 0 removed equals 0 children. An unselected parent is dropped together with
    /// all its children.
    /// </summary>
    private void RemoveUnselectedRows(ServerRegistrationNode node)
    {
        DataTable parents = node.Data.Tables[StringTable.fh(14485)];
        DataTable children = node.Data.Tables[StringTable.fh(14494)];

        for (int index = parents.Rows.Count - 1; index >= 0; index--)
        {
            DataRow parent = parents.Rows[index];
            DataRow[] childRows = parent.GetChildRows(StringTable.fh(14502));

            if (Convert.ToBoolean(parent[StringTable.fh(14518)]))
            {
                int removed = 0;
                foreach (DataRow child in childRows)
                {
                    if (!Convert.ToBoolean(child[StringTable.fh(14518)]))
                    {
                        children.Rows.Remove(child);
                        removed++;
                    }
                }

                if (removed == childRows.Length)
                {
                    parents.Rows.RemoveAt(index);
                }
            }
            else
            {
                foreach (DataRow child in childRows)
                {
                    children.Rows.Remove(child);
                }
                parents.Rows.RemoveAt(index);
            }
        }

        // Commits the removals so the DataSet carries no pending changes.
        node.Data.AcceptChanges();
    }

    /// <summary>
    /// Loads node.Data once and caches it on the node, passing node.ServerName and node.Description
    /// as the object and schema names and IncludeAll as loadAll; later calls reuse it. Filtering
    /// runs only when UseFilters is set: a group with several children goes through
    /// FilterByDataType, a lone child through RemoveUnselectedRows.
    /// </summary>
    private void PrepareNode(ServerRegistrationNode node, ExportProgress worker)
    {
        if (worker.CancellationPending)
        {
            return;
        }

        if (node.Data == null)
        {
            node.Data = LoadDataSet(node.Owner.ConnectionString, node.Name, node.ServerName, node.Description, node.Owner.Options.IncludeAll);
        }

        if (!node.Owner.Options.UseFilters)
        {
            return;
        }

        if (node.Owner.Children.Count > 1)
        {
            FilterByDataType(node);
            return;
        }

        RemoveUnselectedRows(node);
    }

    /// <summary>
    /// Queries statistics for every row of the node's object table and appends them to script.
    /// Returns true if any object produced rows, false when none did or on cancellation; lines
    /// appended before a cancellation stay in script.
    /// </summary>
    private bool ProcessNode(ServerRegistrationNode node, StringBuilder script, ExportProgress worker, int progressBase)
    {
        if (worker.CancellationPending)
        {
            return false;
        }

        // total counts the objects left after filtering; when it is zero the loop body never runs,
        // so the division below never sees it.
        int total = node.Data.Tables[StringTable.fh(14522)].Rows.Count;
        bool result = false;
        int position = 0;

        foreach (DataRow objectRow in node.Data.Tables[StringTable.fh(14522)].Rows)
        {
            if (worker.CancellationPending)
            {
                return false;
            }

            position++;

            // percent is this object's share of the node's slice. With full scale P, 4 children
            // and 10 objects, the fifth object gives P / 4 * 5 / 10, half of the slice; the
            // division by the child count truncates first.
            int percent = IntConstants.fl(57) / node.Owner.Children.Count * position / total;
            worker.ReportProgress(progressBase + percent);

            // Null means the object has no columns or cancellation was seen; an error table from a
            // failed query also has rows and is appended like statistics.
            DataTable statistics = LoadObjectStatistics(node, objectRow, worker, position, total);
            if (statistics != null && statistics.Rows.Count > 0)
            {
                result = AppendScript(node, statistics, script);
            }

            if (worker.CancellationPending)
            {
                return false;
            }
        }

        return result;
    }

    /// <summary>
    /// Runs the statistics query for one object and returns the pivoted counters, an error table,
    /// or null. Null comes back on cancellation and for objects without child column rows, which
    /// also ensures BuildQuery never gets an empty column list.
    /// </summary>
    private DataTable LoadObjectStatistics(ServerRegistrationNode node, DataRow objectRow, ExportProgress worker, int position, int count)
    {
        List<DataRow> columnRows = objectRow.GetChildRows(StringTable.fh(14531)).ToList();
        if (columnRows.Count == 0)
        {
            return null;
        }

        string objectName = objectRow[StringTable.fh(14547)].ToString();
        string schemaName = objectRow[StringTable.fh(14340)].ToString();
        string objectType = objectRow[StringTable.fh(14558)].ToString();
        string statusFormat = StringTable.fh(14570);

        worker.Message = string.Format(statusFormat, position, count, objectName, schemaName);
        // Reports the unchanged progress value again so the new message is pushed out.
        worker.ReportProgress(worker.Progress);

        if (worker.CancellationPending)
        {
            return null;
        }

        DataTable result = null;

        // A fresh connection per object; the using block disposes it on every path, including the
        // early return after ExecuteReader.
        using (SqlConnection connection = new SqlConnection(node.Owner.ConnectionString))
        {
            try
            {
                // The group's SearchText is passed in as the server name used inside the generated
                // query.
                string query = BuildQuery(node.Owner.Options.SearchText, node.Name, objectName, schemaName, objectType == StringTable.fh(14353), columnRows);
                using (SqlCommand command = new SqlCommand(query, connection))
                {
                    command.CommandTimeout = IntConstants.fl(148);
                    connection.Open();
                    SqlDataReader reader = command.ExecuteReader((CommandBehavior)IntConstants.fl(32));

                    if (worker.CancellationPending)
                    {
                        return null;
                    }

                    DataTable raw = new DataTable();
                    raw.Load(reader);
                    result = PivotCounters(raw);
                }
            }
            catch (Exception ex)
            {
                // Any failure, from building the query through the pivot, becomes a one-row error
                // table with count -1 and the current time, so the export moves on to the next
                // object. The server name is SearchText after a character substitution, and the
                // message joins the whole inner-exception chain after a prefix.
                string serverName = node.Owner.Options.SearchText.Replace(StringTable.fh(14363), StringTable.fh(14361));
                DataTable errors = CreateErrorTable();
                errors.Rows.Add(serverName, objectName, schemaName, objectType,
                    string.Concat(StringTable.fh(14366), GetExceptionMessages(ex)), -1,
                    DateTime.Now.ToString(StringTable.fh(14373)));
                result = errors;
            }
        }

        return result;
    }

    /// <summary>
    /// Assembles the statistics query from a template: the object, schema and database names fill
    /// fixed slots, then per-column fragments replace three placeholders. Each column adds to a
    /// filter list, an aliased entry list and a plain expression list, with the expression picked
    /// by its type code. At least one column is required, since trailing separators are removed
    /// unconditionally.
    /// </summary>
    private string BuildQuery(string serverName, string databaseName, string objectName, string schemaName, bool isView, IList<DataRow> columnRows)
    {
        // Every occurrence of the database, object and schema name goes through the same character
        // substitution.
        string query = string.Concat(
            StringTable.fh(14397), objectName.Replace(StringTable.fh(14411), StringTable.fh(14409)),
            StringTable.fh(14414), schemaName.Replace(StringTable.fh(14411), StringTable.fh(14409)),
            StringTable.fh(14433), isView ? StringTable.fh(14457) : StringTable.fh(14454),
            StringTable.fh(14723), databaseName.Replace(StringTable.fh(14411), StringTable.fh(14409)),
            StringTable.fh(14799), objectName.Replace(StringTable.fh(14411), StringTable.fh(14409)),
            StringTable.fh(14799), schemaName.Replace(StringTable.fh(14411), StringTable.fh(14409)),
            StringTable.fh(14803));

        StringBuilder columns = new StringBuilder(IntConstants.fl(263));
        StringBuilder selects = new StringBuilder(IntConstants.fl(263));
        string filter = "";

        foreach (DataRow columnRow in columnRows)
        {
            int typeCode = Convert.ToInt32(columnRow[StringTable.fh(14833)]);
            string columnName = columnRow[StringTable.fh(14593)].ToString();

            filter = string.Concat(filter, StringTable.fh(14658), columnName, StringTable.fh(14663));

            string expression = "";
            // Codes come from GetTypeCode in LoadDataSet. Code 1 shares a template with the
            // constant-valued code tested last, and a code matching no branch leaves expression
            // empty while the column still gets its alias entry.
            if (typeCode == 4)
            {
                expression = string.Concat(StringTable.fh(14605), columnName, StringTable.fh(14631), serverName, StringTable.fh(14640));
            }
            else if (typeCode == 8)
            {
                expression = string.Concat(StringTable.fh(14605), columnName, StringTable.fh(14661), serverName, StringTable.fh(14640));
            }
            else if (typeCode == IntConstants.fl(32))
            {
                expression = string.Concat(StringTable.fh(14674), columnName, StringTable.fh(14661), serverName, StringTable.fh(14640));
            }
            else if (typeCode == 2)
            {
                expression = string.Concat(StringTable.fh(14698), columnName, StringTable.fh(14661), serverName, StringTable.fh(14640));
            }
            else if (typeCode == IntConstants.fl(16) || typeCode == 1)
            {
                expression = string.Concat(StringTable.fh(13955), columnName, StringTable.fh(13953), serverName, StringTable.fh(14640));
            }

            columns.Append(StringTable.fh(13967)).Append(expression).Append(StringTable.fh(13976)).Append(columnName).Append(StringTable.fh(14000));
            selects.Append(expression).Append(StringTable.fh(14005));
        }

        // Removes the separator after the last expression and the single trailing character after
        // the last aliased entry; both lists are non-empty because callers pass at least one
        // column.
        int separatorLength = StringTable.fh(14005).Length;
        selects.Remove(selects.Length - separatorLength, separatorLength);
        columns.Remove(columns.Length - 1, 1);

        query = query.Replace(StringTable.fh(14009), filter)
            .Replace(StringTable.fh(14023), columns.ToString())
            .Replace(StringTable.fh(14024), selects.ToString());

        // Whether the server name contains a marker substring decides which of two fragments fills
        // the remaining placeholder.
        if (serverName.Contains(StringTable.fh(14032)))
        {
            query = query.Replace(StringTable.fh(14037), StringTable.fh(14048));
        }
        else
        {
            query = query.Replace(StringTable.fh(14037), StringTable.fh(14060));
        }

        return query;
    }

    /// <summary>
    /// Turns the first result row into one row per counter. The first four source columns are
    /// skipped as identifying data; each later column whose value is neither null nor zero yields a
    /// row with that column's name and value. Example: value columns holding 0, 12 and DBNull give
    /// one row with 12. Only the first source row is read.
    /// </summary>
    private DataTable PivotCounters(DataTable source)
    {
        DataTable result = new DataTable();
        result.Columns.Add(StringTable.fh(13828), typeof(string));
        result.Columns.Add(StringTable.fh(13864), typeof(string));
        result.Columns.Add(StringTable.fh(13859), typeof(string));
        result.Columns.Add(StringTable.fh(14066), typeof(string));
        result.Columns.Add(StringTable.fh(13847), typeof(long));
        result.Columns.Add(StringTable.fh(14079), typeof(DateTime));

        List<DataColumn> valueColumns = source.Columns.OfType<DataColumn>().Skip(4).ToList();
        DataRow first = source.Rows[0];

        foreach (DataColumn column in valueColumns)
        {
            if (first[column] != DBNull.Value && Convert.ToInt64(first[column]) != 0L)
            {
                result.Rows.Add(
                    first[StringTable.fh(13828)],
                    first[StringTable.fh(13864)],
                    first[StringTable.fh(13859)],
                    column.ColumnName,
                    first[column],
                    first[StringTable.fh(14079)]);
            }
        }

        return result;
    }

    /// <summary>
    /// Writes one block per statistics row into the shared script and always returns true. Each
    /// block starts with the server, database, identifying values, count and formatted time. A
    /// negative count, like the -1 that LoadObjectStatistics puts in error rows, gets error text
    /// instead of statements; otherwise a statement for the column follows, plus a second one using
    /// ReplaceText when ScriptReplace is set.
    /// </summary>
    private bool AppendScript(ServerRegistrationNode node, DataTable statistics, StringBuilder script)
    {
        string serverName = node.Owner.Options.SearchText;
        string prefix = node.Owner.Options.ReplaceText;
        bool includeDetails = node.Owner.Options.ScriptReplace;

        foreach (DataRow row in statistics.Rows)
        {
            script.Append(StringTable.fh(13882)).Append(serverName)
                .Append(StringTable.fh(13888)).Append(node.Name)
                .Append(StringTable.fh(13908)).Append(row[StringTable.fh(13934)].ToString())
                .Append(StringTable.fh(13945)).Append(row[StringTable.fh(14227)].ToString())
                .Append(StringTable.fh(14232)).Append(row[StringTable.fh(14252)].ToString())
                .Append(StringTable.fh(14265)).Append(row[StringTable.fh(14285)].ToString())
                .Append(StringTable.fh(14298)).Append(row[StringTable.fh(14312)].ToString())
                .Append(StringTable.fh(14324)).Append(((DateTime)row[StringTable.fh(14102)]).ToString(StringTable.fh(14115)))
                .Append(StringTable.fh(14139));

            if (Convert.ToInt64(row[StringTable.fh(14312)]) < 0)
            {
                script.Append(StringTable.fh(13713));
                if (includeDetails)
                {
                    script.AppendLine(StringTable.fh(13747));
                }
                script.Append(StringTable.fh(13785));
                continue;
            }

            // The server name is checked for a marker substring to choose between two endings, and
            // escaped with a character substitution before it goes into the statement text.
            bool isNamedInstance = serverName.Contains(StringTable.fh(13877));
            string columnName = row[StringTable.fh(14285)].ToString();
            string escapedServer = serverName.Replace(StringTable.fh(14199), StringTable.fh(14197));

            script.Append(StringTable.fh(14152)).Append(node.Name)
                .Append(StringTable.fh(14168)).Append(row[StringTable.fh(13934)].ToString())
                .Append(StringTable.fh(14168)).Append(row[StringTable.fh(14227)].ToString())
                .Append(StringTable.fh(14172)).Append(columnName)
                .Append(StringTable.fh(14186)).Append(escapedServer)
                .AppendLine(string.Concat(isNamedInstance ? StringTable.fh(14202) : StringTable.fh(13374),
                    includeDetails ? StringTable.fh(13488) : StringTable.fh(13483)));

            // Without ScriptReplace the first statement already got its closing suffix above, and
            // the second statement is skipped.
            if (!includeDetails)
            {
                continue;
            }

            script.Append(StringTable.fh(13493)).Append(node.Name)
                .Append(StringTable.fh(14168)).Append(row[StringTable.fh(13934)].ToString())
                .Append(StringTable.fh(14168)).Append(row[StringTable.fh(14227)].ToString())
                .Append(StringTable.fh(13507)).Append(columnName).Append(StringTable.fh(13515))
                .Append(StringTable.fh(13518)).Append(columnName).Append(StringTable.fh(13524))
                .Append(prefix).Append(StringTable.fh(13534))
                .Append(StringTable.fh(13553)).Append(columnName)
                .Append(StringTable.fh(14186)).Append(escapedServer)
                .AppendLine(isNamedInstance ? StringTable.fh(13560) : StringTable.fh(13405));
        }

        return true;
    }

    /// <summary>
    /// Writes one placeholder row in the same shape as a data row: the group name, the label, fixed
    /// texts in the value slots, a count of -1 and the current local time.
    /// </summary>
    private void AppendEmptyRow(string serverName, string label, StringBuilder script)
    {
        script.Append(StringTable.fh(13797)).Append(serverName)
            .Append(StringTable.fh(13811)).Append(label)
            .Append(StringTable.fh(13575))
            .Append(StringTable.fh(13593)).Append(StringTable.fh(13597))
            .Append(StringTable.fh(13593)).Append(StringTable.fh(13623))
            .Append(StringTable.fh(13593)).Append(StringTable.fh(13643))
            .Append(StringTable.fh(13593)).Append(StringTable.fh(13663))
            .Append(-1).Append(StringTable.fh(13677))
            .Append(DateTime.Now.ToString(StringTable.fh(12946)))
            .AppendLine(StringTable.fh(12970));
    }

    /// <summary>
    /// Lists the names of databases whose status includes Normal and that are not system databases,
    /// in SMO's enumeration order. SetDefaultInitFields asks SMO to load the two named properties
    /// along with the collection rather than per database. The connection is disposed when the
    /// method returns.
    /// </summary>
    internal IList<string> GetDatabaseNames(string connectionString)
    {
        List<string> names = new List<string>();

        using (SqlConnection connection = new SqlConnection(connectionString))
        {
            Server server = new Server(new ServerConnection(connection));
            server.SetDefaultInitFields(typeof(Database), StringTable.fh(12986), StringTable.fh(13003));

            foreach (Database database in server.Databases)
            {
                if ((database.Status & DatabaseStatus.Normal) == DatabaseStatus.Normal && !database.IsSystemObject)
                {
                    names.Add(database.Name);
                }
            }

            return names;
        }
    }

    /// <summary>
    /// Reads objects and their columns in one batch into two tables, derives a type code per column
    /// and links the tables. With loadAll, or when both names are given, the first template is
    /// used; its two format slots get name filters only when both names are non-empty, so loadAll
    /// with a missing name loads unfiltered. Otherwise the second template is used.
    /// </summary>
    internal DataSet LoadDataSet(string connectionString, string databaseName, string objectName, string schemaName, bool loadAll)
    {
        string query = "";

        if (loadAll || (!string.IsNullOrEmpty(objectName) && !string.IsNullOrEmpty(schemaName)))
        {
            query = string.Concat(StringTable.fh(13004), databaseName, StringTable.fh(13203), databaseName, StringTable.fh(13172));

            if (schemaName != "" && objectName != "")
            {
                query = string.Format(query,
                    string.Concat(StringTable.fh(12378), objectName, StringTable.fh(12403), schemaName, StringTable.fh(12678)),
                    string.Concat(StringTable.fh(12676), objectName, StringTable.fh(12403), schemaName, StringTable.fh(12699)));
            }
            else
            {
                query = string.Format(query, "", "");
            }
        }
        else
        {
            query = string.Concat(StringTable.fh(13004), databaseName, StringTable.fh(12700), databaseName,
                StringTable.fh(12000), databaseName, StringTable.fh(11791));
        }

        DataSet data = new DataSet();
        data.Locale = CultureInfo.InvariantCulture;
        data.CaseSensitive = true;

        using (SqlConnection connection = new SqlConnection(connectionString))
        using (SqlCommand command = new SqlCommand(query, connection))
        {
            command.CommandTimeout = IntConstants.fl(148);
            connection.Open();
            SqlDataReader reader = command.ExecuteReader((CommandBehavior)IntConstants.fl(32));
            // The two result sets fill the tables named here in this order; the lookups and the
            // relation below depend on those names.
            data.Load(reader, LoadOption.OverwriteChanges, StringTable.fh(12111), StringTable.fh(12112));
        }

        DataTable objects = data.Tables[StringTable.fh(12111)];
        DataTable columns = data.Tables[StringTable.fh(12112)];

        // These columns are made writable so the type codes below, and later edits, can be stored.
        objects.Columns[StringTable.fh(12120)].ReadOnly = false;
        columns.Columns[StringTable.fh(12120)].ReadOnly = false;
        columns.Columns[StringTable.fh(12124)].ReadOnly = false;
        objects.CaseSensitive = true;
        columns.CaseSensitive = true;

        // Stores GetTypeCode's result for each column row; BuildQuery branches on it.
        foreach (DataRow row in columns.Rows)
        {
            row[StringTable.fh(12124)] = GetTypeCode(row[StringTable.fh(12140)].ToString());
        }

        // Relates each object to its column rows on a two-column key.
        DataRelation relation = new DataRelation(StringTable.fh(12154),
            new DataColumn[] { objects.Columns[StringTable.fh(11402)], objects.Columns[StringTable.fh(11413)] },
            new DataColumn[] { columns.Columns[StringTable.fh(11402)], columns.Columns[StringTable.fh(11413)] });

        data.Relations.Add(relation);
        // Marks the type-code writes as committed so the returned DataSet starts without pending
        // changes.
        data.AcceptChanges();
        return data;
    }

    /// <summary>
    /// Classifies a column type name by case-insensitive substring search. Groups are tested in
    /// order and the first hit wins, so a name containing substrings from two groups gets the
    /// earlier code; a name matching nothing falls back to 1, the same code as the first group.
    /// </summary>
    private int GetTypeCode(string typeName)
    {
        if (typeName.IndexOf(StringTable.fh(11426), StringComparison.OrdinalIgnoreCase) >= 0
            || typeName.IndexOf(StringTable.fh(11429), StringComparison.OrdinalIgnoreCase) >= 0
            || typeName.IndexOf(StringTable.fh(11432), StringComparison.OrdinalIgnoreCase) >= 0)
        {
            return 1;
        }

        if (typeName.IndexOf(StringTable.fh(11436), StringComparison.OrdinalIgnoreCase) >= 0
            || typeName.IndexOf(StringTable.fh(11440), StringComparison.OrdinalIgnoreCase) >= 0
            || typeName.IndexOf(StringTable.fh(11450), StringComparison.OrdinalIgnoreCase) >= 0
            || typeName.IndexOf(StringTable.fh(11453), StringComparison.OrdinalIgnoreCase) >= 0
            || typeName.IndexOf(StringTable.fh(11463), StringComparison.OrdinalIgnoreCase) >= 0
            || typeName.IndexOf(StringTable.fh(11471), StringComparison.OrdinalIgnoreCase) >= 0)
        {
            return 2;
        }

        if (typeName.IndexOf(StringTable.fh(11479), StringComparison.OrdinalIgnoreCase) >= 0
            || typeName.IndexOf(StringTable.fh(11482), StringComparison.OrdinalIgnoreCase) >= 0)
        {
            return 4;
        }

        if (typeName.IndexOf(StringTable.fh(11485), StringComparison.OrdinalIgnoreCase) >= 0)
        {
            return 8;
        }

        if (typeName.IndexOf(StringTable.fh(11500), StringComparison.OrdinalIgnoreCase) >= 0)
        {
            return IntConstants.fl(16);
        }

        if (typeName.IndexOf(StringTable.fh(11504), StringComparison.OrdinalIgnoreCase) >= 0)
        {
            return IntConstants.fl(32);
        }

        return 1;
    }

    /// <summary>
    /// Seven columns in the order LoadObjectStatistics adds values: five texts, an int count and a
    /// timestamp.
    /// </summary>
    private DataTable CreateErrorTable()
    {
        return new DataTable
        {
            Columns =
            {
                { StringTable.fh(11266), typeof(string) },
                { StringTable.fh(11279), typeof(string) },
                { StringTable.fh(11290), typeof(string) },
                { StringTable.fh(11303), typeof(string) },
                { StringTable.fh(11308), typeof(string) },
                { StringTable.fh(11321), typeof(int) },
                { StringTable.fh(11333), typeof(DateTime) }
            }
        };
    }

    /// <summary>
    /// Joins the messages of an exception and all its inner exceptions, outermost first, each
    /// followed by the same separator; a null exception gives an empty string.
    /// </summary>
    private string GetExceptionMessages(Exception exception)
    {
        string messages = "";
        for (; exception != null; exception = exception.InnerException)
        {
            messages = string.Concat(messages, exception.Message, StringTable.fh(11346));
        }
        return messages;
    }
}
