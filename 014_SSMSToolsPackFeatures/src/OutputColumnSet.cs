/*
 * Holds one row of column metadata as public fields that callers fill in directly. The constructor
 * sets every string field to empty, gives the row an empty column list and marks it as derived.
 * Clone and ToString read all of these fields.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security;

internal sealed class OutputColumnSet
{
	public string Source;
	public string Origin;
	public string FullName;
	public string Prefix;
	public string Catalog;
	public string ColumnName;
	public string DataType;
	public string Qualifier;
	public string QuotedAlias;
	public string Alias;
	public string Definition;
	public List<string> Columns;
	public bool IsDerived;

	/// <summary>
	/// Both names are compared with ordinal, case-sensitive string equality.
	/// </summary>
	public bool MatchesColumn(string columnName, string qualifier)
	{
		return this.ColumnName == columnName && this.Qualifier == qualifier;
	}

	/// <summary>
	/// Joins the fields in a fixed order, placing the column list between commas.
	/// </summary>
	public override string ToString()
	{
		return string.Concat(new string[]
		{
			this.FullName,
			" as ",
			this.Catalog,
			", From: ",
			this.DataType,
			" in ",
			this.QuotedAlias,
			", Columns: ",
			string.Join(", ", this.Columns),
			", Predicate: ",
			this.Definition
		});
	}

	/// <summary>
	/// The strings are shared between the two objects, but the column list is copied, so adding to
	/// the clone's Columns leaves the source list unchanged.
	/// </summary>
	public OutputColumnSet Clone()
	{
		return new OutputColumnSet
		{
			Source = this.Source,
			Origin = this.Origin,
			FullName = this.FullName,
			Prefix = this.Prefix,
			Catalog = this.Catalog,
			ColumnName = this.ColumnName,
			DataType = this.DataType,
			Qualifier = this.Qualifier,
			QuotedAlias = this.QuotedAlias,
			Alias = this.Alias,
			Definition = this.Definition,
			IsDerived = this.IsDerived,
			Columns = this.Columns.ToList<string>()
		};
	}

	public OutputColumnSet()
	{
		this.Source = "";
		this.Origin = "";
		this.FullName = "";
		this.Prefix = "";
		this.Catalog = "";
		this.ColumnName = "";
		this.DataType = "";
		this.Qualifier = "";
		this.QuotedAlias = "";
		this.Alias = "";
		this.Definition = "";
		this.Columns = new List<string>();
		// DerivedTableVisitor sets this to false on the rows it builds.
		this.IsDerived = true;
	}
}
