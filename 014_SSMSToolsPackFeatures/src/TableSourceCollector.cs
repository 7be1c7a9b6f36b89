/*
 * Walks a T-SQL syntax tree and records each table source it meets as an OutputColumnSet in the
 * one list that GetSources returns. Named tables and table-valued functions store each name part
 * twice, once through c and once raw, plus an alias prefix that ends in a dot. Table variables
 * reuse entries from the list given to SetScopedSources, matched by variable name. Derived tables
 * pass their children to a DerivedTableVisitor and take its rows, and a b check against the last
 * derived table entered decides whether later nodes are recorded.
 */
#pragma warning disable
#pragma warning disable CS8073 // Condition is always 'true' or always 'false'.
#pragma warning disable 0642
#region

using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

#endregion

	[DebuggerExceptionCatcher]
  internal sealed class TableSourceCollector : NameCaptureVisitorBase
    {
      /// <summary>
      /// Created empty in the constructor and only appended to; GetSources hands out this same
      /// list, so callers see entries added by later visits.
      /// </summary>
      private List<OutputColumnSet> sources;

      /// <summary>
      /// Stays null until SetScopedSources is called; while it is null, table variables add
      /// nothing.
      /// </summary>
      private List<OutputColumnSet> scopedSources;

      /// <summary>
      /// Assigned only in Visit(QueryDerivedTable), and it keeps that value after the walk leaves
      /// the node, so later nodes are still checked against it.
      /// </summary>
      private QueryDerivedTable currentDerivedTable;

      public List<OutputColumnSet> GetSources()
      {
        return this.sources;
      }

      private void SetSources(List<OutputColumnSet> value)
      {
        this.sources = value;
      }

      public TableSourceCollector(int first, int second) : base(first, second)
      {
        this.SetSources(new List<OutputColumnSet>());
      }

      /// <summary>
      /// Keeps the caller's list by reference; matched entries may be changed by
      /// Visit(VariableTableReference).
      /// </summary>
      public void SetScopedSources(List<OutputColumnSet> value)
      {
        this.scopedSources = value;
      }

      public override void Visit(QueryDerivedTable node)
      {
        // The first derived table is always processed, because the current one is still null then.
        if (this.currentDerivedTable == null || !this.b(this.currentDerivedTable, node))
        {
          this.currentDerivedTable = node;
          DerivedTableVisitor derivedTableVisitor = new DerivedTableVisitor(node, this.axt, this.axu);
          node.AcceptChildren(derivedTableVisitor);
          this.GetSources().AddRange(derivedTableVisitor.GetRows());
          base.Visit(node);
        }
      }

      public override void Visit(VariableTableReference node)
      {
        List<OutputColumnSet> scoped = this.scopedSources;
        OutputColumnSet source;
        if (scoped == null)
        {
          source = null;
        }
        else
        {
          // Takes the first entry whose Definition equals the variable name, so with duplicates
          // the earliest one wins.
          source = scoped.FirstOrDefault(candidate => candidate.Definition == node.Variable.Name);
        }
        if (source != null)
        {
          Identifier alias = node.Alias;
          // Only a non-empty alias makes the code work on Clone's result. With no alias, or an
          // empty one, the matched scoped entry itself receives the values below and is added.
          if ((alias != null ? alias.Value : null) != null && !string.IsNullOrEmpty(node.Alias.Value))
          {
            source = source.Clone();
          }
          source.QuotedAlias = node.Alias == null ? "" : string.Format("{0}{1}", this.c(node.Alias.Value, node.Alias.QuoteType), ".");
          source.Alias = node.Alias == null ? "" : string.Concat(node.Alias.Value, ".");
          this.GetSources().Add(source);
        }
        base.Visit(node);
      }

      public override void Visit(NamedTableReference node)
      {
        // b is given the current derived table, which may still be null here.
        if (!this.b(this.currentDerivedTable, node))
        {
          OutputColumnSet source = new OutputColumnSet();
          source.DataType = this.c(node.SchemaObject.BaseIdentifier.Value, node.SchemaObject.BaseIdentifier.QuoteType);
          source.Qualifier = node.SchemaObject.BaseIdentifier.Value;
          if (node.SchemaObject.ServerIdentifier != null)
          {
            source.Source = this.c(node.SchemaObject.ServerIdentifier.Value, node.SchemaObject.ServerIdentifier.QuoteType);
            source.Origin = node.SchemaObject.ServerIdentifier.Value;
          }
          if (node.SchemaObject.DatabaseIdentifier != null)
          {
            source.FullName = this.c(node.SchemaObject.DatabaseIdentifier.Value, node.SchemaObject.DatabaseIdentifier.QuoteType);
            source.Prefix = node.SchemaObject.DatabaseIdentifier.Value;
          }
          if (node.SchemaObject.SchemaIdentifier != null)
          {
            source.Catalog = this.c(node.SchemaObject.SchemaIdentifier.Value, node.SchemaObject.SchemaIdentifier.QuoteType);
            source.ColumnName = node.SchemaObject.SchemaIdentifier.Value;
          }
          if (node.Alias == null)
          {
            // Without an alias the prefix is the dotted name path without the server part. For
            // example, database Sales, schema dbo and table Orders give Alias "Sales.dbo.Orders.",
            // and parts equal to "" are left out.
            source.QuotedAlias = string.Format("{0}{1}{2}.", source.FullName == "" ? "" : string.Concat(source.FullName, "."),
              source.Catalog == "" ? "" : string.Concat(source.Catalog, "."), source.DataType);
            source.Alias = string.Format("{0}{1}{2}.", source.Prefix == "" ? "" : string.Concat(source.Prefix, "."),
              source.ColumnName == "" ? "" : string.Concat(source.ColumnName, "."), source.Qualifier);
          }
          else
          {
            // An alias replaces the whole path, so alias o gives Alias "o." and its c form
            // followed by a dot.
            source.QuotedAlias = string.Format("{0}{1}", this.c(node.Alias.Value,
              node.Alias.QuoteType), ".");
            source.Alias = string.Format("{0}{1}", node.Alias.Value, ".");
          }
          this.GetSources().Add(source);
          base.Visit(node);
        }
      }

      public override void Visit(SchemaObjectFunctionTableReference node)
      {
        if (!this.b(this.currentDerivedTable, node))
        {
          OutputColumnSet source = new OutputColumnSet();
          // Function sources are flagged as derived, unlike named tables.
          source.IsDerived = true;
          SchemaObjectName schemaObject = node.SchemaObject;
          source.DataType = this.c(schemaObject.BaseIdentifier.Value, schemaObject.BaseIdentifier.QuoteType);
          source.Qualifier = schemaObject.BaseIdentifier.Value;
          if (node.SchemaObject.ServerIdentifier != null)
          {
            string value = node.SchemaObject.ServerIdentifier.Value;
            source.Source = this.c(value, node.SchemaObject.ServerIdentifier.QuoteType);
            source.Origin = value;
          }
          if (node.SchemaObject.DatabaseIdentifier != null)
          {
            source.FullName = this.c(schemaObject.DatabaseIdentifier.Value, schemaObject.DatabaseIdentifier.QuoteType);
            source.Prefix = schemaObject.DatabaseIdentifier.Value;
          }
          if (schemaObject.SchemaIdentifier != null)
          {
            source.Catalog = this.c(schemaObject.SchemaIdentifier.Value, schemaObject.SchemaIdentifier.QuoteType);
            source.ColumnName = schemaObject.SchemaIdentifier.Value;
          }
          // Unlike named tables, a function with no alias gets empty prefixes instead of its name
          // path.
          source.QuotedAlias = node.Alias == null ? "" : string.Format("{0}{1}", this.c(node.Alias.Value, node.Alias.QuoteType), ".");
          source.Alias = node.Alias == null ? "" : string.Concat(node.Alias.Value, ".");

          // Every listed column goes through FormatIdentifier, so Columns holds the c form of each
          // name in declared order.
          source.Columns = node.Columns.Select(this.FormatIdentifier).ToList();
          this.GetSources().Add(source);
          base.Visit(node);
        }
      }

      private string FormatIdentifier(Identifier identifier)
      {
        return this.c(identifier.Value, identifier.QuoteType);
      }
    }
#pragma warning restore
