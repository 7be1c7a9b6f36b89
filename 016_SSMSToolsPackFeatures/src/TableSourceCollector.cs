/*
 * Walks a T-SQL syntax tree from a given start line and column and builds a list of
 * DerivedTableInfo entries for the table sources it meets. Named tables and table-valued functions
 * become new entries. Table variables are looked up in a list supplied through SetVariableSources.
 * Derived tables are handed to a DerivedTableCollector, and anything nested inside the derived
 * table currently being tracked is skipped so it is not recorded twice.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

internal sealed class TableSourceCollector : TokenRangeVisitor
{
  private List<DerivedTableInfo> sources;
  private List<DerivedTableInfo> variableSources;
  /// <summary>
  /// The last derived table handed to a DerivedTableCollector; named and function sources inside it
  /// are left to that collector's results.
  /// </summary>
  private QueryDerivedTable currentDerivedTable;

  public List<DerivedTableInfo> GetSources() => this.sources;

  private void SetSources(List<DerivedTableInfo> value) => this.sources = value;

  public TableSourceCollector(int startLine, int startColumn)
    : base(startLine, startColumn)
  => this.SetSources(new List<DerivedTableInfo>());

  public void SetVariableSources(List<DerivedTableInfo> value) => this.variableSources = value;

  public override void Visit(QueryDerivedTable node)
  {
    // A derived table nested inside the tracked one was already walked by that one's collector, so
    // it is skipped.
    if (this.currentDerivedTable != null && this.ContainsFragment(this.currentDerivedTable, node))
      return;
    this.currentDerivedTable = node;
    // Results are added after the collector has walked the children, since AddRange copies only
    // the entries the list holds at that moment.
    DerivedTableCollector collector = new DerivedTableCollector(node, this.StartLine, this.StartColumn);
    node.AcceptChildren(collector);
    this.GetSources().AddRange(collector.GetResults());
    base.Visit(node);
  }

  public override void Visit(VariableTableReference node)
  {
    VariableMatcher matcher = new VariableMatcher();
    matcher.Variable = node;
    // With no list set through SetVariableSources, nothing is found, no entry is added, and only
    // the base visit runs.
    DerivedTableInfo element = this.variableSources == null ? null : this.variableSources.FirstOrDefault<DerivedTableInfo>(new Func<DerivedTableInfo, bool>(matcher.Matches));
    if (element != null)
    {
      string str = matcher.Variable.Alias == null ? null : matcher.Variable.Alias.Value;
      // Only an aliased reference gets a Clone; without an alias, the entry taken from
      // variableSources is itself given empty aliases and added.
      if (!string.IsNullOrEmpty(str))
        element = element.Clone();
      // Both aliases end in a dot so they can be placed directly before a column name; with no
      // alias they are empty.
      element.QuotedAlias = matcher.Variable.Alias == null ? "" : this.WrapWithQuotes(matcher.Variable.Alias.Value, matcher.Variable.Alias.QuoteType) + ".";
      element.PlainAlias = matcher.Variable.Alias == null ? "" : matcher.Variable.Alias.Value + ".";
      this.GetSources().Add(element);
    }
    base.Visit(matcher.Variable);
  }

  public override void Visit(NamedTableReference node)
  {
    // Tables inside the tracked derived table are not added here, because they came back through
    // DerivedTableCollector.GetResults.
    if (!this.ContainsFragment(this.currentDerivedTable, node))
    {
      DerivedTableInfo element = new DerivedTableInfo();
      // LookupQualifier and the other unquoted parts feed PlainAlias, while the WrapWithQuotes
      // results feed QuotedAlias.
      element.LookupQualifier = node.SchemaObject.BaseIdentifier.Value;
      element.TableName = this.WrapWithQuotes(node.SchemaObject.BaseIdentifier.Value, node.SchemaObject.BaseIdentifier.QuoteType);
      if (node.SchemaObject.ServerIdentifier != null)
      {
        string serverName = node.SchemaObject.ServerIdentifier.Value;
        element.Catalog = this.WrapWithQuotes(serverName, node.SchemaObject.ServerIdentifier.QuoteType);
        element.Server = serverName;
      }
      if (node.SchemaObject.DatabaseIdentifier != null)
      {
        element.DatabaseName = this.WrapWithQuotes(node.SchemaObject.DatabaseIdentifier.Value, node.SchemaObject.DatabaseIdentifier.QuoteType);
        element.ServerName = node.SchemaObject.DatabaseIdentifier.Value;
      }
      if (node.SchemaObject.SchemaIdentifier != null)
      {
        element.SchemaName = this.WrapWithQuotes(node.SchemaObject.SchemaIdentifier.Value, node.SchemaObject.SchemaIdentifier.QuoteType);
        element.LookupName = node.SchemaObject.SchemaIdentifier.Value;
      }
      if (node.Alias == null)
      {
        // Without an alias the qualified name becomes the prefix, with empty parts dropped: schema
        // S, table T and DatabaseName equal to "" give S.T. with quotes applied to each part.
        element.QuotedAlias = (element.DatabaseName == "" ? "" : element.DatabaseName + ".") + (element.SchemaName == "" ? "" : element.SchemaName + ".") + element.TableName + ".";
        element.PlainAlias = (element.ServerName == "" ? "" : element.ServerName + ".") + (element.LookupName == "" ? "" : element.LookupName + ".") + element.LookupQualifier + ".";
      }
      else
      {
        element.QuotedAlias = this.WrapWithQuotes(node.Alias.Value, node.Alias.QuoteType) + ".";
        element.PlainAlias = node.Alias.Value + ".";
      }
      this.GetSources().Add(element);
      base.Visit(node);
    }
  }

  public override void Visit(SchemaObjectFunctionTableReference node)
  {
    if (!this.ContainsFragment(this.currentDerivedTable, node))
    {
      DerivedTableInfo element = new DerivedTableInfo();
      // A function's output columns are known only through its column list, so the entry is marked
      // as a star source.
      element.IsStarSource = true;
      SchemaObjectName schemaObject = node.SchemaObject;
      element.TableName = this.WrapWithQuotes(schemaObject.BaseIdentifier.Value, schemaObject.BaseIdentifier.QuoteType);
      element.LookupQualifier = schemaObject.BaseIdentifier.Value;
      if (node.SchemaObject.ServerIdentifier != null)
      {
        string serverName = node.SchemaObject.ServerIdentifier.Value;
        element.Catalog = this.WrapWithQuotes(serverName, node.SchemaObject.ServerIdentifier.QuoteType);
        element.Server = serverName;
      }
      if (node.SchemaObject.DatabaseIdentifier != null)
      {
        element.DatabaseName = this.WrapWithQuotes(schemaObject.DatabaseIdentifier.Value, schemaObject.DatabaseIdentifier.QuoteType);
        element.ServerName = schemaObject.DatabaseIdentifier.Value;
      }
      if (schemaObject.SchemaIdentifier != null)
      {
        element.SchemaName = this.WrapWithQuotes(schemaObject.SchemaIdentifier.Value, schemaObject.SchemaIdentifier.QuoteType);
        element.LookupName = schemaObject.SchemaIdentifier.Value;
      }
      element.QuotedAlias = node.Alias == null ? "" : this.WrapWithQuotes(node.Alias.Value, node.Alias.QuoteType) + ".";
      element.PlainAlias = node.Alias == null ? "" : node.Alias.Value + ".";
      // The entry is added before the base visit, and Columns is set afterwards on that same
      // object, so the entry in the list carries them too.
      this.GetSources().Add(element);
      base.Visit(node);
      element.Columns = node.Columns.Select<Identifier, string>(new Func<Identifier, string>(this.QuoteIdentifier)).ToList<string>();
    }
  }

  /// <summary>
  /// Used as the Select projector for the function's column identifiers, keeping each identifier's
  /// own quote type.
  /// </summary>
  private string QuoteIdentifier(Identifier identifier) => this.WrapWithQuotes(identifier.Value, identifier.QuoteType);

  /// <summary>
  /// Holds the visited variable reference so Matches can be passed to FirstOrDefault as a
  /// predicate.
  /// </summary>
  private sealed class VariableMatcher
  {
    public VariableTableReference Variable;

    public VariableMatcher()
    {
    }

    /// <summary>
    /// A source matches when its Kind equals the variable's name exactly, as the string comparison
    /// performs it.
    /// </summary>
    internal bool Matches(DerivedTableInfo source) => source.Kind == this.Variable.Variable.Name;
  }
}
