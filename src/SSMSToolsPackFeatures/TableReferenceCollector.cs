/*
 * Walks a T-SQL syntax tree and builds a DerivedTableInfo for each table source it visits. It
 * handles named tables, table-valued function calls, table variables matched against a pending
 * list set by the caller, and derived tables, whose contents are handed to a DerivedTableVisitor.
 * Every result goes into one list, which CollectTables returns as is. SetPendingTables must be
 * called before traversal, or table variables are not recorded. Named and function references are
 * skipped when ContainsFragment(currentDerivedTable, node) holds.
 */
using System.Collections.Generic;
using System.Linq;

using Microsoft.SqlServer.TransactSql.ScriptDom;

internal sealed class TableReferenceCollector : FragmentRangeVisitor
{
    /// <summary>
    /// The single result list, created in the constructor.
    /// </summary>
    private List<DerivedTableInfo> tables;

    /// <summary>
    /// Returns the live list rather than a copy, so every Visit method appends through it and
    /// callers see entries in visit order.
    /// </summary>
    public List<DerivedTableInfo> CollectTables()
    {
        return tables;
    }

    private void SetTables(List<DerivedTableInfo> value)
    {
        tables = value;
    }

    public TableReferenceCollector(int line, int column)
        : base(line, column)
    {
        SetTables(new List<DerivedTableInfo>());
    }

    /// <summary>
    /// Candidate entries for table variables; while null, Visit(VariableTableReference) adds
    /// nothing.
    /// </summary>
    private List<DerivedTableInfo> pendingTables;

    public void SetPendingTables(List<DerivedTableInfo> value)
    {
        pendingTables = value;
    }

    /// <summary>
    /// The latest derived table accepted by Visit(QueryDerivedTable); other references are tested
    /// against it before being recorded.
    /// </summary>
    private QueryDerivedTable currentDerivedTable;

    public override void Visit(QueryDerivedTable node)
    {
        // A derived table for which ContainsFragment reports containment in currentDerivedTable is
        // skipped here, and currentDerivedTable keeps its value.
        if ((currentDerivedTable == null) || !ContainsFragment(currentDerivedTable, node))
        {
            currentDerivedTable = node;

            base.Visit(node);
            // The nested visitor gets the same start position this collector was constructed with,
            // and its results are appended after everything collected so far.
            var derivedVisitor = new DerivedTableVisitor(node, startLine, startColumn);
            node.AcceptChildren(derivedVisitor);
            this.CollectTables().AddRange(derivedVisitor.GetResults());
        }
    }

    public override void Visit(VariableTableReference node)
    {
        var filter = new VariableTableFilter();
        filter.VariableReference = node;

        // FirstOrDefault takes the first entry whose name matches exactly, so later entries with
        // the same name are ignored.
        var table = pendingTables?.FirstOrDefault(filter.MatchesVariable);
        if (table != null)
        {
            // Only a non-empty alias makes a copy, so the pending entry keeps its alias for other
            // references; with no alias, or an alias with an empty value, the pending instance
            // itself is changed and added.
            if (!string.IsNullOrEmpty(filter.VariableReference.Alias?.Value))
                table = table.Clone();
            // The trailing dot lets the alias prefix column names: alias t gives "t.", while no
            // alias gives "".
            table.quotedAlias = filter.VariableReference.Alias == null ? "" : WrapWithQuotes(filter.VariableReference.Alias.Value, filter.VariableReference.Alias.QuoteType) + ".";
            table.alias = filter.VariableReference.Alias == null ? "" : filter.VariableReference.Alias.Value + ".";

            this.CollectTables().Add(table);
        }

        // Runs whether or not a pending table matched, so children are still visited.
        base.Visit(filter.VariableReference);
    }

    public override void Visit(NamedTableReference node)
    {
        if (!ContainsFragment(currentDerivedTable, node))
        {
            var table = new DerivedTableInfo();
            table.name = node.SchemaObject.BaseIdentifier.Value;
            table.quotedName = WrapWithQuotes(node.SchemaObject.BaseIdentifier.Value, node.SchemaObject.BaseIdentifier.QuoteType);

            if (node.SchemaObject.ServerIdentifier != null)
            {
                string serverName = node.SchemaObject.ServerIdentifier.Value;
                QuoteType quoteType = node.SchemaObject.ServerIdentifier.QuoteType;
                table.quotedServer = WrapWithQuotes(serverName, quoteType);
                table.server = serverName;
            }

            if (node.SchemaObject.DatabaseIdentifier != null)
            {
                table.quotedDatabase = WrapWithQuotes(node.SchemaObject.DatabaseIdentifier.Value, node.SchemaObject.DatabaseIdentifier.QuoteType);
                table.database = node.SchemaObject.DatabaseIdentifier.Value;
            }

            if (node.SchemaObject.SchemaIdentifier != null)
            {
                table.quotedSchema = WrapWithQuotes(node.SchemaObject.SchemaIdentifier.Value, node.SchemaObject.SchemaIdentifier.QuoteType);
                table.schema = node.SchemaObject.SchemaIdentifier.Value;
            }

            // Without an alias, the prefix joins database, schema and name, skipping parts that
            // equal the empty string, and never includes the server; e.g. schema dbo and table
            // Orders with an empty database give "dbo.Orders.".
            if (node.Alias == null)
            {
                table.quotedAlias = (table.quotedDatabase == "" ? "" : table.quotedDatabase + ".") + (table.quotedSchema == "" ? "" : table.quotedSchema + ".") + table.quotedName + ".";
                table.alias = (table.database == "" ? "" : table.database + ".") + (table.schema == "" ? "" : table.schema + ".") + table.name + ".";
            }
            else
            {
                table.quotedAlias = WrapWithQuotes(node.Alias.Value, node.Alias.QuoteType) + ".";
                table.alias = node.Alias.Value + ".";
            }

            this.CollectTables().Add(table);
            base.Visit(node);
        }
    }

    public override void Visit(SchemaObjectFunctionTableReference node)
    {
        if (!ContainsFragment(currentDerivedTable, node))
        {
            var table = new DerivedTableInfo();
            SchemaObjectName so = node.SchemaObject;
            table.name = so.BaseIdentifier.Value;
            table.quotedName = WrapWithQuotes(so.BaseIdentifier.Value, so.BaseIdentifier.QuoteType);

            if (node.SchemaObject.ServerIdentifier != null)
            {
                string serverName = node.SchemaObject.ServerIdentifier.Value;
                QuoteType quoteType = node.SchemaObject.ServerIdentifier.QuoteType;
                table.quotedServer = WrapWithQuotes(serverName, quoteType);
                table.server = serverName;
            }

            if (node.SchemaObject.DatabaseIdentifier != null)
            {
                table.quotedDatabase = WrapWithQuotes(so.DatabaseIdentifier.Value, so.DatabaseIdentifier.QuoteType);
                table.database = so.DatabaseIdentifier.Value;
            }

            if (so.SchemaIdentifier != null)
            {
                table.quotedSchema = WrapWithQuotes(so.SchemaIdentifier.Value, so.SchemaIdentifier.QuoteType);
                table.schema = so.SchemaIdentifier.Value;
            }

            // Unlike named tables, a function call with no alias gets an empty prefix.
            table.quotedAlias = (node.Alias == null ? "" : WrapWithQuotes(node.Alias.Value, node.Alias.QuoteType) + ".");
            table.alias = (node.Alias == null ? "" : node.Alias.Value + ".");

            // Marked as a wildcard, with columns taken from the call's column list, each quoted
            // with its own quote type.
            table.isWildcard = true;

            table.columns = node.Columns.Select(QuoteIdentifier).ToList();

            this.CollectTables().Add(table);
            base.Visit(node);
        }
    }

    private string QuoteIdentifier(Identifier identifier)
    {
        return WrapWithQuotes(identifier.Value, identifier.QuoteType);
    }

    /// <summary>
    /// Holds the reference being resolved, so that MatchesVariable can serve as the FirstOrDefault
    /// predicate.
    /// </summary>
    private sealed class VariableTableFilter
    {
        public VariableTableReference VariableReference;

        public VariableTableFilter()
        {
        }

        /// <summary>
        /// Compares variableName with the variable name exactly, so the comparison is case-sensitive
        /// and includes whatever prefix Name carries.
        /// </summary>
        internal bool MatchesVariable(DerivedTableInfo table)
        {
            return table.variableName == VariableReference.Variable.Name;
        }
    }
}
