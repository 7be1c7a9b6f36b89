[System.Runtime.InteropServices.ComVisible(false)]
public partial class ReportExportWorker : Quad
{
    /// <summary>
    /// Runs the export on the background worker and returns false as soon as cancellation is seen,
    /// leaving worker.f holding the job. On success it returns true and worker.f holds a
    /// ReportSection instead of the job, so callers must read the result from worker.f only after a
    /// true return. Each item is loaded, filtered and rendered in turn, and its progress is the
    /// item's share of the full value from ResourceLookup.GetIntAt(66).
    /// </summary>
    private bool BuildScript(Trio worker)
    {
        ImportJob job = worker.f as ImportJob;
        System.Text.StringBuilder script = new System.Text.StringBuilder(ResourceLookup.GetIntAt(288));
        // The two header lines are written only when job.c is false. The no-data branch later
        // clears them again.
        if (!job.c)
        {
            script.AppendLine(ResourceStringLoader.GetString(20669)).AppendLine(ResourceStringLoader.GetString(21259));
        }

        // A job with no items gets one ImportItem per name that this.p returns for job.d.c. Each
        // new item points back to job.d, so item.a.d is the same list being iterated below.
        if (job.d.d.Count == 0)
        {
            foreach (string name in this.p(job.d.c))
            {
                ImportItem newItem = new ImportItem {
                    b = name,
                    a = job.d
                };
                job.d.d.Add(newItem);
            }
        }

        int index = 1;
        bool hasData = false;
        foreach (ImportItem item in job.d.d)
        {
            // For items built above, item.a is job.d, so this is the total item count and the
            // divisor for progress.
            int itemCount = item.a.d.Count;
            // Progress at the start of an item is the share already done. With 4 items, the third
            // one reports (full * 2) / 4, which is half the full value. Multiplying before
            // dividing keeps integer truncation small.
            int progress = ResourceLookup.GetIntAt(66) * (index - 1) / itemCount;
            worker.h = string.Concat(ResourceStringLoader.GetString(21477), index.ToString(), ResourceStringLoader.GetString(21482), job.d.d.Count.ToString(), ResourceStringLoader.GetString(21492), job.d.b, ResourceStringLoader.GetString(21491), item.b, ResourceStringLoader.GetString(21503));
            worker.g = ResourceStringLoader.GetString(21497);
            ((System.ComponentModel.BackgroundWorker) worker).ReportProgress(progress);
            // Checked both before and after the item's work so that a cancel during a long load or
            // render stops before the next item starts.
            if (((System.ComponentModel.BackgroundWorker) worker).CancellationPending)
            {
                return false;
            }

            this.PrepareItem(item, worker);
            // hasData becomes true once any item returns true, and it never goes back to false.
            if (this.AppendItemResults(item, script, worker, progress))
            {
                hasData = true;
            }

            if (((System.ComponentModel.BackgroundWorker) worker).CancellationPending)
            {
                return false;
            }

            index += 1;
        }

        ReportSection section = new ReportSection { b = job.d.c };
        if (((System.ComponentModel.BackgroundWorker) worker).CancellationPending)
        {
            return false;
        }

        // When results exist, the separator plus newline at the end of the script is trimmed, so
        // the text after the last result carries no trailing separator.
        if (hasData)
        {
            int separatorLength = string.Concat(ResourceStringLoader.GetString(21393), System.Environment.NewLine).Length;
            script.Remove(script.Length - separatorLength, separatorLength);
            section.a = script;
        }
        else
        {
            // Nothing matched, so the header lines are thrown away and replaced by a single
            // placeholder entry.
            script.Clear();
            string title = ResourceStringLoader.GetString(21402);
            // The placeholder title depends on the item count: no items gives one fixed string,
            // one item gives that item's name, and two or more give the generic string.
            if (job.d.d.Count == 0)
            {
                title = ResourceStringLoader.GetString(21436);
            }
            else if (job.d.d.Count == 1)
            {
                title = job.d.d[0].b;
            }

            this.AppendEmptyResult(job.a, title, script);
            section.a = script;
        }

        // Both branches end the section with a newline before it is handed back through worker.f.
        section.a.AppendLine();
        worker.f = section;
        ((System.ComponentModel.BackgroundWorker) worker).ReportProgress(ResourceLookup.GetIntAt(66));
        return true;
    }

    /// <summary>
    /// Removes rows that do not pass the job's type settings from the parent and child tables of
    /// the loaded DataSet. The loop walks from the last parent row down to the first, so
    /// RemoveAt(i) never shifts a row that has not been visited yet.
    /// </summary>
    private void FilterRowsByTypeFlags(ImportItem item)
    {
        System.Data.DataTable parentTable = item.e.Tables[ResourceStringLoader.GetString(21067)];
        System.Data.DataTable childTable = item.e.Tables[ResourceStringLoader.GetString(21072)];
        System.Enum typeFlags = item.a.a.e;
        for (int i = parentTable.Rows.Count - 1; i >= 0; i--)
        {
            System.Data.DataRow row = parentTable.Rows[i];
            // Parent rows carrying this marker value are dropped together with all their children
            // unless option g is set. When g is set, they fall through to the type check like any
            // other row.
            if (row[ResourceStringLoader.GetString(21080)].ToString() == ResourceStringLoader.GetString(21100))
            {
                if (!item.a.a.g)
                {
                    System.Data.DataRow[] matchedChildren = row.GetChildRows(ResourceStringLoader.GetString(21099));
                    foreach (System.Data.DataRow child in matchedChildren)
                    {
                        childTable.Rows.Remove(child);
                    }

                    parentTable.Rows.RemoveAt(i);
                    continue;
                }
            }

            // The type filter is skipped when the flags equal the value read from
            // ResourceLookup.GetIntAt(190). Otherwise each child's numeric type is turned into the
            // flags' enum type and tested with HasFlag. A type of 0 always passes, because HasFlag
            // with a zero value returns true.
            if (System.Convert.ToInt32(typeFlags) != ResourceLookup.GetIntAt(190))
            {
                System.Data.DataRow[] children = row.GetChildRows(ResourceStringLoader.GetString(21099));
                int removed = 0;
                foreach (System.Data.DataRow child in children)
                {
                    int type = System.Convert.ToInt32(child[ResourceStringLoader.GetString(21115)]);
                    if (!typeFlags.HasFlag((System.Enum) System.Enum.ToObject(typeFlags.GetType(), type)))
                    {
                        childTable.Rows.Remove(child);
                        removed += 1;
                    }
                }

                // A parent is dropped when none of its children are left. This includes a parent
                // that had no children at all, since 0 removed equals a length of 0.
                if (removed == children.Length)
                {
                    parentTable.Rows.RemoveAt(i);
                }
            }
        }

        // AcceptChanges commits the removals so the tables read later show only the remaining
        // rows.
        item.e.AcceptChanges();
    }

    /// <summary>
    /// Applies the user's checkbox choices from the same column on parent and child rows, walking
    /// backwards so removals don't skip rows. The child array is taken before any removal, so the
    /// count comparison below uses the original number of children.
    /// </summary>
    private void FilterRowsBySelection(ImportItem item)
    {
        System.Data.DataTable parentTable = item.e.Tables[ResourceStringLoader.GetString(21003)];
        System.Data.DataTable childTable = item.e.Tables[ResourceStringLoader.GetString(21008)];
        for (int i = parentTable.Rows.Count - 1; i >= 0; i--)
        {
            System.Data.DataRow row = parentTable.Rows[i];
            System.Data.DataRow[] children = row.GetChildRows(ResourceStringLoader.GetString(21016));
            if (System.Convert.ToBoolean(row[ResourceStringLoader.GetString(21032)]))
            {
                int removed = 0;
                foreach (System.Data.DataRow child in children)
                {
                    if (!System.Convert.ToBoolean(child[ResourceStringLoader.GetString(21032)]))
                    {
                        childTable.Rows.Remove(child);
                        removed += 1;
                    }
                }

                // A selected parent with every child unselected, or with no children, is removed
                // as well, so an empty group never reaches the output.
                if (removed == children.Length)
                {
                    parentTable.Rows.RemoveAt(i);
                }
            }
            else
            {
                // An unselected parent is removed together with all its children, whatever their
                // own selection state.
                foreach (System.Data.DataRow child in children)
                {
                    childTable.Rows.Remove(child);
                }

                parentTable.Rows.RemoveAt(i);
            }
        }

        item.e.AcceptChanges();
    }

    /// <summary>
    /// Loads the item's data the first time through and keeps it in item.e, so a second call does
    /// not query again. Filtering only runs when option f is set.
    /// </summary>
    private void PrepareItem(ImportItem item, Trio worker)
    {
        if (((System.ComponentModel.BackgroundWorker) worker).CancellationPending)
        {
            return;
        }

        if (item.e == null)
        {
            item.e = this.q(worker, item.a.c, item.b, item.c, item.d, item.a.a.g);
        }

        if (!item.a.a.f)
        {
            return;
        }

        // Items in a group with more than one member are filtered by type flags, and a single item
        // is filtered by its row selection.
        if (item.a.d.Count > 1)
        {
            this.FilterRowsByTypeFlags(item);
        }
        else
        {
            this.FilterRowsBySelection(item);
        }
    }

    /// <summary>
    /// Runs this.j for each row of the item's table and appends any non-empty result. It returns
    /// true if at least one row produced output, and false on cancel even when text was already
    /// appended.
    /// </summary>
    private bool AppendItemResults(ImportItem item, System.Text.StringBuilder script, Trio worker, int baseProgress)
    {
        if (((System.ComponentModel.BackgroundWorker) worker).CancellationPending)
        {
            return false;
        }

        int total = item.e.Tables[ResourceStringLoader.GetString(21044)].Rows.Count;
        bool result = false;
        int counter = 0;
        foreach (System.Data.DataRow row in item.e.Tables[ResourceStringLoader.GetString(21044)].Rows)
        {
            if (((System.ComponentModel.BackgroundWorker) worker).CancellationPending)
            {
                return false;
            }

            counter += 1;
            // The item's share of progress is split across its rows. With 2 items and 5 rows, the
            // third row adds (full / 2) * 3 / 5 to baseProgress. The division is done left to
            // right in integers, so small totals round down.
            int step = ResourceLookup.GetIntAt(66) / item.a.d.Count * counter / total;
            ((System.ComponentModel.BackgroundWorker) worker).ReportProgress(baseProgress + step);
            System.Data.DataTable results = this.j(item, row, worker, counter, total);
            if (results != null && results.Rows.Count > 0)
            {
                // AppendResultRows always returns true, so once result is set it stays true for
                // the remaining rows.
                result = this.AppendResultRows(item, results, script);
            }

            if (((System.ComponentModel.BackgroundWorker) worker).CancellationPending)
            {
                return false;
            }
        }

        return result;
    }

    /// <summary>
    /// Fills a query template. The schema, table and database names each pass through the same
    /// replacement before being spliced in, and the template's placeholders are then replaced by
    /// the column list, select list and search condition. The bool chooses one of two fixed
    /// fragments in the header part.
    /// </summary>
    private string BuildSearchQuery(string pattern, string database, string schema, string table, bool option, System.Collections.Generic.IList<System.Data.DataRow> columns)
    {
        string query = string.Concat(
            ResourceStringLoader.GetString(21171),
            schema.Replace(ResourceStringLoader.GetString(23877), ResourceStringLoader.GetString(23879)),
            ResourceStringLoader.GetString(23872),
            table.Replace(ResourceStringLoader.GetString(23877), ResourceStringLoader.GetString(23879)),
            ResourceStringLoader.GetString(23903),
            option ? ResourceStringLoader.GetString(23927) : ResourceStringLoader.GetString(23912),
            ResourceStringLoader.GetString(23933),
            database.Replace(ResourceStringLoader.GetString(23877), ResourceStringLoader.GetString(23879)),
            ResourceStringLoader.GetString(24001),
            schema.Replace(ResourceStringLoader.GetString(23877), ResourceStringLoader.GetString(23879)),
            ResourceStringLoader.GetString(24001),
            table.Replace(ResourceStringLoader.GetString(23877), ResourceStringLoader.GetString(23879)),
            ResourceStringLoader.GetString(24013));
        System.Text.StringBuilder selectList = new System.Text.StringBuilder(ResourceLookup.GetIntAt(288));
        System.Text.StringBuilder conditions = new System.Text.StringBuilder(ResourceLookup.GetIntAt(288));
        string columnList = "";
        foreach (System.Data.DataRow column in columns)
        {
            // The numeric type code picks how the column is compared with the pattern. The codes
            // are the same set that GetTypeCategory returns. Any other code leaves the expression
            // empty, but the column is still added to both lists.
            int type = System.Convert.ToInt32(column[ResourceStringLoader.GetString(24047)]);
            string columnName = column[ResourceStringLoader.GetString(24063)].ToString();
            columnList = string.Concat(columnList, ResourceStringLoader.GetString(23996), columnName, ResourceStringLoader.GetString(23993));
            string expression = "";
            if (type == 4)
            {
                expression = string.Concat(ResourceStringLoader.GetString(23939), columnName, ResourceStringLoader.GetString(23961), pattern, ResourceStringLoader.GetString(23982));
            }
            else if (type == 8)
            {
                expression = string.Concat(ResourceStringLoader.GetString(23939), columnName, ResourceStringLoader.GetString(23995), pattern, ResourceStringLoader.GetString(23982));
            }
            else if (type == ResourceLookup.GetIntAt(43))
            {
                expression = string.Concat(ResourceStringLoader.GetString(23628), columnName, ResourceStringLoader.GetString(23995), pattern, ResourceStringLoader.GetString(23982));
            }
            else if (type == 2)
            {
                expression = string.Concat(ResourceStringLoader.GetString(23652), columnName, ResourceStringLoader.GetString(23995), pattern, ResourceStringLoader.GetString(23982));
            }
            else if (type == ResourceLookup.GetIntAt(30) || type == 1)
            {
                expression = string.Concat(ResourceStringLoader.GetString(23677), columnName, ResourceStringLoader.GetString(23679), pattern, ResourceStringLoader.GetString(23982));
            }

            selectList.Append(ResourceStringLoader.GetString(23553)).Append(expression).Append(ResourceStringLoader.GetString(23574)).Append(columnName).Append(ResourceStringLoader.GetString(23598));
            // Every condition is followed by the separator, and the last one is stripped after the
            // loop. The columns list must not be empty, because with no columns Remove gets a
            // negative start index and throws ArgumentOutOfRangeException.
            conditions.Append(expression).Append(ResourceStringLoader.GetString(23595));
        }

        int separatorLength = ResourceStringLoader.GetString(23595).Length;
        conditions.Remove(conditions.Length - separatorLength, separatorLength);
        selectList.Remove(selectList.Length - 1, 1);
        query = query.Replace(ResourceStringLoader.GetString(23600), columnList).Replace(ResourceStringLoader.GetString(23610), selectList.ToString()).Replace(ResourceStringLoader.GetString(23747), conditions.ToString());
        // One of two replacements for the same placeholder is chosen by whether the pattern
        // contains a given substring.
        if (pattern.Contains(ResourceStringLoader.GetString(23607)))
        {
            query = query.Replace(ResourceStringLoader.GetString(23755), ResourceStringLoader.GetString(23774));
        }
        else
        {
            query = query.Replace(ResourceStringLoader.GetString(23755), ResourceStringLoader.GetString(23778));
        }

        return query;
    }

    /// <summary>
    /// Turns the first row of a counts table into one row per non-zero count. The first four source
    /// columns are treated as identifying fields, and every later column is a count. Only Rows[0]
    /// is read, so the source must have at least one row.
    /// </summary>
    private System.Data.DataTable UnpivotCounts(System.Data.DataTable source)
    {
        System.Data.DataTable result = new System.Data.DataTable();
        result.Columns.Add(ResourceStringLoader.GetString(23694), typeof(string));
        result.Columns.Add(ResourceStringLoader.GetString(23718), typeof(string));
        result.Columns.Add(ResourceStringLoader.GetString(23788), typeof(string));
        result.Columns.Add(ResourceStringLoader.GetString(23685), typeof(string));
        result.Columns.Add(ResourceStringLoader.GetString(23793), typeof(long));
        result.Columns.Add(ResourceStringLoader.GetString(23709), typeof(System.DateTime));
        System.Collections.Generic.List<System.Data.DataColumn> countColumns = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Skip(System.Linq.Enumerable.OfType<System.Data.DataColumn>(source.Columns), 4));
        System.Data.DataRow sourceRow = source.Rows[0];
        foreach (System.Data.DataColumn column in countColumns)
        {
            // DBNull and zero counts are skipped. A source row with counts A = 0, B = 3 and C =
            // null yields a single output row named B with count 3.
            if (sourceRow[column] != System.DBNull.Value && System.Convert.ToInt64(sourceRow[column]) != 0L)
            {
                result.Rows.Add(
                    sourceRow[ResourceStringLoader.GetString(23694)],
                    sourceRow[ResourceStringLoader.GetString(23718)],
                    sourceRow[ResourceStringLoader.GetString(23788)],
                    column.ColumnName,
                    sourceRow[column],
                    sourceRow[ResourceStringLoader.GetString(23709)]);
            }
        }

        return result;
    }

    /// <summary>
    /// Writes one script block per result row. Every block starts with the same header built from
    /// the search text, item name, row fields and timestamp. The rest of the block depends on the
    /// count column, on whether the search text contains a given substring, and on includeDetails.
    /// </summary>
    private bool AppendResultRows(ImportItem item, System.Data.DataTable results, System.Text.StringBuilder script)
    {
        string searchText = item.a.a.a;
        string target = item.a.a.b;
        bool includeDetails = item.a.a.c;
        foreach (System.Data.DataRow row in results.Rows)
        {
            script.Append(ResourceStringLoader.GetString(23736)).Append(searchText).Append(ResourceStringLoader.GetString(24386)).Append(item.b).Append(ResourceStringLoader.GetString(24414)).Append(row[ResourceStringLoader.GetString(24436)].ToString()).Append(ResourceStringLoader.GetString(24443)).Append(row[ResourceStringLoader.GetString(24337)].ToString()).Append(ResourceStringLoader.GetString(24346)).Append(row[ResourceStringLoader.GetString(24374)].ToString()).Append(ResourceStringLoader.GetString(24379)).Append(row[ResourceStringLoader.GetString(24535)].ToString()).Append(ResourceStringLoader.GetString(24536)).Append(row[ResourceStringLoader.GetString(23732)].ToString()).Append(ResourceStringLoader.GetString(24554))
                .Append(((System.DateTime) row[ResourceStringLoader.GetString(24456)]).ToString(ResourceStringLoader.GetString(24477))).Append(ResourceStringLoader.GetString(24501));
            // A negative count gets the fixed block instead of the search statements, plus an
            // extra line when details are on, and then moves on to the next row.
            if (System.Convert.ToInt64(row[ResourceStringLoader.GetString(23732)]) < 0)
            {
                script.Append(ResourceStringLoader.GetString(22799));
                if (includeDetails)
                {
                    script.AppendLine(ResourceStringLoader.GetString(22829));
                }

                script.Append(ResourceStringLoader.GetString(22999));
                continue;
            }

            // The two branches write the same statements and differ only in the fixed suffix
            // strings. The search text is escaped with the same replacement in every statement
            // where it is embedded.
            if (searchText.Contains(ResourceStringLoader.GetString(23723)))
            {
                script.Append(ResourceStringLoader.GetString(24134)).Append(item.b).Append(ResourceStringLoader.GetString(24150)).Append(row[ResourceStringLoader.GetString(24436)].ToString()).Append(ResourceStringLoader.GetString(24150)).Append(row[ResourceStringLoader.GetString(24337)].ToString()).Append(ResourceStringLoader.GetString(24146)).Append(row[ResourceStringLoader.GetString(24535)].ToString()).Append(ResourceStringLoader.GetString(24164)).Append(searchText.Replace(ResourceStringLoader.GetString(24169), ResourceStringLoader.GetString(24171))).AppendLine(string.Concat(ResourceStringLoader.GetString(24180), includeDetails ? ResourceStringLoader.GetString(24110) : ResourceStringLoader.GetString(24101)));
                // Without details only the summary statement is written for this row. With
                // details, a second statement also uses target and the column name.
                if (!includeDetails)
                {
                    continue;
                }

                string columnName = row[ResourceStringLoader.GetString(24535)].ToString();
                script.Append(ResourceStringLoader.GetString(24107)).Append(item.b).Append(ResourceStringLoader.GetString(24150)).Append(row[ResourceStringLoader.GetString(24436)].ToString()).Append(ResourceStringLoader.GetString(24150)).Append(row[ResourceStringLoader.GetString(24337)].ToString()).Append(ResourceStringLoader.GetString(24125)).Append(columnName).Append(ResourceStringLoader.GetString(24261)).Append(ResourceStringLoader.GetString(24256)).Append(columnName).Append(ResourceStringLoader.GetString(24266)).Append(target).Append(ResourceStringLoader.GetString(24272)).Append(ResourceStringLoader.GetString(24303)).Append(columnName).Append(ResourceStringLoader.GetString(24164)).Append(searchText.Replace(ResourceStringLoader.GetString(24169), ResourceStringLoader.GetString(24171))).AppendLine(ResourceStringLoader.GetString(24310));
                continue;
            }

            script.Append(ResourceStringLoader.GetString(24134)).Append(item.b).Append(ResourceStringLoader.GetString(24150)).Append(row[ResourceStringLoader.GetString(24436)].ToString()).Append(ResourceStringLoader.GetString(24150)).Append(row[ResourceStringLoader.GetString(24337)].ToString()).Append(ResourceStringLoader.GetString(24146)).Append(row[ResourceStringLoader.GetString(24535)].ToString()).Append(ResourceStringLoader.GetString(24164)).Append(searchText.Replace(ResourceStringLoader.GetString(24169), ResourceStringLoader.GetString(24171))).AppendLine(string.Concat(ResourceStringLoader.GetString(24240), includeDetails ? ResourceStringLoader.GetString(24110) : ResourceStringLoader.GetString(24101)));
            if (!includeDetails)
            {
                continue;
            }

            string name = row[ResourceStringLoader.GetString(24535)].ToString();
            script.Append(ResourceStringLoader.GetString(24107)).Append(item.b).Append(ResourceStringLoader.GetString(24150)).Append(row[ResourceStringLoader.GetString(24436)].ToString()).Append(ResourceStringLoader.GetString(24150)).Append(row[ResourceStringLoader.GetString(24337)].ToString()).Append(ResourceStringLoader.GetString(24125)).Append(name).Append(ResourceStringLoader.GetString(24261)).Append(ResourceStringLoader.GetString(24256)).Append(name).Append(ResourceStringLoader.GetString(24266)).Append(target).Append(ResourceStringLoader.GetString(24272)).Append(ResourceStringLoader.GetString(24303)).Append(name).Append(ResourceStringLoader.GetString(24164)).Append(searchText.Replace(ResourceStringLoader.GetString(24169), ResourceStringLoader.GetString(24171))).AppendLine(ResourceStringLoader.GetString(22867));
        }

        // Always true, because the caller only passes tables that have rows.
        return true;
    }

    /// <summary>
    /// Writes a single placeholder entry using the given source and title, with -1 in its count
    /// position and the current local time formatted by a resource format string.
    /// </summary>
    private void AppendEmptyResult(string source, string title, System.Text.StringBuilder script)
    {
        script.Append(ResourceStringLoader.GetString(23003)).Append(source).Append(ResourceStringLoader.GetString(23021)).Append(title).Append(ResourceStringLoader.GetString(23033)).Append(ResourceStringLoader.GetString(22935)).Append(ResourceStringLoader.GetString(22931)).Append(ResourceStringLoader.GetString(22935)).Append(ResourceStringLoader.GetString(22953)).Append(ResourceStringLoader.GetString(22935)).Append(ResourceStringLoader.GetString(22597)).Append(ResourceStringLoader.GetString(22935)).Append(ResourceStringLoader.GetString(22609)).Append(-1).Append(ResourceStringLoader.GetString(22627))
            .Append(System.DateTime.Now.ToString(ResourceStringLoader.GetString(22540))).AppendLine(ResourceStringLoader.GetString(22564));
    }

    /// <summary>
    /// Maps a type name to one of the category codes that BuildSearchQuery switches on, matching
    /// substrings without regard to case. The groups are tested in order, so a name that matches
    /// several groups gets the code of the first one. A name that matches nothing falls back to 1,
    /// the same code as the first group.
    /// </summary>
    private int GetTypeCategory(string typeName)
    {
        System.StringComparison comparison = System.StringComparison.OrdinalIgnoreCase;
        if (typeName.IndexOf(ResourceStringLoader.GetString(41417), comparison) >= 0
            || typeName.IndexOf(ResourceStringLoader.GetString(41428), comparison) >= 0
            || typeName.IndexOf(ResourceStringLoader.GetString(41427), comparison) >= 0)
        {
            return 1;
        }

        if (typeName.IndexOf(ResourceStringLoader.GetString(41439), comparison) >= 0
            || typeName.IndexOf(ResourceStringLoader.GetString(41435), comparison) >= 0
            || typeName.IndexOf(ResourceStringLoader.GetString(41441), comparison) >= 0
            || typeName.IndexOf(ResourceStringLoader.GetString(41452), comparison) >= 0
            || typeName.IndexOf(ResourceStringLoader.GetString(41450), comparison) >= 0
            || typeName.IndexOf(ResourceStringLoader.GetString(41458), comparison) >= 0)
        {
            return 2;
        }

        if (typeName.IndexOf(ResourceStringLoader.GetString(41466), comparison) >= 0
            || typeName.IndexOf(ResourceStringLoader.GetString(41345), comparison) >= 0)
        {
            return 4;
        }

        if (typeName.IndexOf(ResourceStringLoader.GetString(41356), comparison) >= 0)
        {
            return 8;
        }

        if (typeName.IndexOf(ResourceStringLoader.GetString(41375), comparison) >= 0)
        {
            return ResourceLookup.GetIntAt(30);
        }

        if (typeName.IndexOf(ResourceStringLoader.GetString(41371), comparison) >= 0)
        {
            return ResourceLookup.GetIntAt(43);
        }

        return 1;
    }

    /// <summary>
    /// Escapes the text first and then adds wildcard markers according to the match kind: 5 wraps
    /// both ends, 3 appends, 4 prepends, and any other value leaves the text unwrapped. Escaping
    /// has to come first, because the marker added afterwards is the same string the second Replace
    /// rewrites.
    /// </summary>
    private string ApplyWildcards(string text, Matched match)
    {
        text = text.Replace(ResourceStringLoader.GetString(41383), ResourceStringLoader.GetString(41377)).Replace(ResourceStringLoader.GetString(41378), ResourceStringLoader.GetString(41388));
        if ((int) match == 5)
        {
            text = string.Concat(ResourceStringLoader.GetString(41378), text, ResourceStringLoader.GetString(41378));
        }
        else if ((int) match == 3)
        {
            text += ResourceStringLoader.GetString(41378);
        }
        else if ((int) match == 4)
        {
            text = string.Concat(ResourceStringLoader.GetString(41378), text);
        }

        return text;
    }

    /// <summary>
    /// Returns a new, empty table on each call, with five string columns, a long count column and a
    /// DateTime column.
    /// </summary>
    private System.Data.DataTable CreateResultTable()
    {
        return new System.Data.DataTable
        {
            Columns =
            {
                { ResourceStringLoader.GetString(41385), typeof(string) },
                { ResourceStringLoader.GetString(41394), typeof(string) },
                { ResourceStringLoader.GetString(41025), typeof(string) },
                { ResourceStringLoader.GetString(41034), typeof(string) },
                { ResourceStringLoader.GetString(41055), typeof(string) },
                { ResourceStringLoader.GetString(41056), typeof(long) },
                { ResourceStringLoader.GetString(41076), typeof(System.DateTime) }
            }
        };
    }

    /// <summary>
    /// Walks the InnerException chain from the outermost exception inward, adding each message
    /// after the replacement, followed by the separator. The result therefore ends with the
    /// separator, and a null exception gives an empty string.
    /// </summary>
    private string CollectExceptionMessages(System.Exception exception)
    {
        string messages = "";
        for (; exception != null; exception = exception.InnerException)
        {
            messages = string.Concat(messages, exception.Message.Replace(ResourceStringLoader.GetString(41081), ResourceStringLoader.GetString(41083)), ResourceStringLoader.GetString(40964));
        }

        return messages;
    }
}
