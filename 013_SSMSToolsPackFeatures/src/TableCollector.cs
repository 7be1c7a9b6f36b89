/*
 * Walks a T-SQL script tree and gathers one DerivedTableInfo entry per table source it meets:
 * named tables, table-valued function calls, table variables matched against a list given
 * beforehand, and the results of a DerivedTableCollector run over each outermost query derived
 * table. Each entry gets a quoted and an unquoted prefix, taken from the alias or, for unaliased
 * named tables, built from the name parts. The target line and column from the constructor are
 * passed on to each DerivedTableCollector. Results pile up in one list, which GetTables returns as
 * is.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;


internal sealed class TableCollector : PositionMatchVisitor
{
	/// <summary>
	/// Grows for the collector's whole lifetime; GetTables hands out this same list, so entries
	/// added after that call still appear in it.
	/// </summary>
	private List<DerivedTableInfo> _dtList;

	/// <summary>
	/// Stays null until SetTableVariables is called, and while it is null every table variable
	/// reference is passed over.
	/// </summary>
	private List<DerivedTableInfo> _tableVariableList;

	/// <summary>
	/// Set by the outermost derived table reached and never cleared, so later named tables and
	/// function calls are tested against the latest one seen.
	/// </summary>
	private QueryDerivedTable _currentDerivedTable;

	public List<DerivedTableInfo> GetTables()
	{
		return this._dtList;
	}

	private void SetTables(List<DerivedTableInfo> tables)
	{
		this._dtList = tables;
	}

	public TableCollector(int line, int column) : base(line, column)
	{
		this.SetTables(new List<DerivedTableInfo>());
	}

	public void SetTableVariables(List<DerivedTableInfo> tableVariables)
	{
		this._tableVariableList = tableVariables;
	}

	public override void Visit(QueryDerivedTable node)
	{
		// A derived table nested in the current one is skipped, because the collector run for the
		// outer table already walked its children.
		if (this._currentDerivedTable != null && this.FragmentContains(this._currentDerivedTable, node))
		{
			return;
		}
		this._currentDerivedTable = node;
		DerivedTableCollector derivedTableCollector = new DerivedTableCollector(node, this.TargetLine, this.TargetColumn);
		node.AcceptChildren(derivedTableCollector);
		this._dtList.AddRange(derivedTableCollector.GetResults());
		base.Visit(node);
	}

	public override void Visit(VariableTableReference node)
	{
		DerivedTableInfo derivedTable = null;
		if (this._tableVariableList != null)
		{
			// Only the first entry whose Suffix equals the variable name is used.
			derivedTable = this._tableVariableList.FirstOrDefault(item => item.Suffix == node.Variable.Name);
		}
		if (derivedTable != null)
		{
			// Without a non-empty alias, the shared entry from the supplied list is itself changed
			// and added, so the same object can appear more than once; an aliased reference works
			// on a clone instead.
			if (!string.IsNullOrEmpty((node.Alias == null) ? null : node.Alias.Value))
			{
				derivedTable = derivedTable.Clone();
			}
			// With alias t, QuotedAlias is the AddQuotes form of t plus a dot and AliasValue is
			// "t."; with no alias, both become empty.
			derivedTable.QuotedAlias = ((node.Alias == null) ? "" : (this.AddQuotes(node.Alias.Value, node.Alias.QuoteType) + "."));
			derivedTable.AliasValue = ((node.Alias == null) ? "" : (node.Alias.Value + "."));
			this._dtList.Add(derivedTable);
		}
		base.Visit(node);
	}

	public override void Visit(NamedTableReference node)
	{
		if (!this.FragmentContains(this._currentDerivedTable, node))
		{
			DerivedTableInfo derivedTable = new DerivedTableInfo();
			derivedTable.TableName = this.AddQuotes(node.SchemaObject.BaseIdentifier.Value, node.SchemaObject.BaseIdentifier.QuoteType);
			derivedTable.QualifiedName = node.SchemaObject.BaseIdentifier.Value;
			if (node.SchemaObject.ServerIdentifier != null)
			{
				string servername = node.SchemaObject.ServerIdentifier.Value;
				derivedTable.SchemaName = this.AddQuotes(servername, node.SchemaObject.ServerIdentifier.QuoteType);
				derivedTable.OwnerName = servername;
			}
			if (node.SchemaObject.DatabaseIdentifier != null)
			{
				derivedTable.DatabaseName = this.AddQuotes(node.SchemaObject.DatabaseIdentifier.Value, node.SchemaObject.DatabaseIdentifier.QuoteType);
				derivedTable.ServerName = node.SchemaObject.DatabaseIdentifier.Value;
			}
			if (node.SchemaObject.SchemaIdentifier != null)
			{
				derivedTable.SchemaPrefix = this.AddQuotes(node.SchemaObject.SchemaIdentifier.Value, node.SchemaObject.SchemaIdentifier.QuoteType);
				derivedTable.Name = node.SchemaObject.SchemaIdentifier.Value;
			}
			if (node.Alias == null)
			{
				// An unaliased table uses its own name as the prefix: Sales.dbo.Orders yields the
				// quoted database, schema and table parts, each followed by a dot, and
				// "Sales.dbo.Orders." as AliasValue. A part is left out only when its field is
				// exactly empty.
				derivedTable.QuotedAlias = ((derivedTable.DatabaseName == "") ? "" : (derivedTable.DatabaseName + ".")) + ((derivedTable.SchemaPrefix == "") ? "" : (derivedTable.SchemaPrefix + ".")) + derivedTable.TableName + ".";
				derivedTable.AliasValue = ((derivedTable.ServerName == "") ? "" : (derivedTable.ServerName + ".")) + ((derivedTable.Name == "") ? "" : (derivedTable.Name + ".")) + derivedTable.QualifiedName + ".";
			}
			else
			{
				derivedTable.QuotedAlias = this.AddQuotes(node.Alias.Value, node.Alias.QuoteType) + ".";
				derivedTable.AliasValue = node.Alias.Value + ".";
			}
			this._dtList.Add(derivedTable);
			base.Visit(node);
		}
	}

	public override void Visit(SchemaObjectFunctionTableReference node)
	{
		if (!this.FragmentContains(this._currentDerivedTable, node))
		{
			SchemaObjectName schemaObjectName = null;
			DerivedTableInfo derivedTable = new DerivedTableInfo();
			// Function results are marked resolved here, and their column list comes straight from
			// the column names written after the alias.
			derivedTable.IsResolved = true;
			schemaObjectName = node.SchemaObject;
			derivedTable.TableName = this.AddQuotes(schemaObjectName.BaseIdentifier.Value, schemaObjectName.BaseIdentifier.QuoteType);
			derivedTable.QualifiedName = schemaObjectName.BaseIdentifier.Value;
			if (node.SchemaObject.ServerIdentifier != null)
			{
				string servername = node.SchemaObject.ServerIdentifier.Value;
				derivedTable.SchemaName = this.AddQuotes(servername, node.SchemaObject.ServerIdentifier.QuoteType);
				derivedTable.OwnerName = servername;
			}
			if (schemaObjectName.DatabaseIdentifier != null)
			{
				derivedTable.DatabaseName = this.AddQuotes(schemaObjectName.DatabaseIdentifier.Value, schemaObjectName.DatabaseIdentifier.QuoteType);
				derivedTable.ServerName = schemaObjectName.DatabaseIdentifier.Value;
			}
			if (schemaObjectName.SchemaIdentifier != null)
			{
				derivedTable.SchemaPrefix = this.AddQuotes(schemaObjectName.SchemaIdentifier.Value, schemaObjectName.SchemaIdentifier.QuoteType);
				derivedTable.Name = schemaObjectName.SchemaIdentifier.Value;
			}
			derivedTable.QuotedAlias = ((node.Alias == null) ? "" : (this.AddQuotes(node.Alias.Value, node.Alias.QuoteType) + "."));
			derivedTable.AliasValue = ((node.Alias == null) ? "" : (node.Alias.Value + "."));
			derivedTable.Columns = node.Columns.Select(new Func<Identifier, string>(this.QuoteIdentifier)).ToList<string>();
			this._dtList.Add(derivedTable);
			base.Visit(node);
		}
	}

	/// <summary>
	/// Lets Select quote each column identifier with that identifier's own quote style.
	/// </summary>
	private string QuoteIdentifier(Identifier item)
	{
		return this.AddQuotes(item.Value, item.QuoteType);
	}
}
