/*
 * Collects declared variables from a parsed T-SQL tree as DerivedTableInfo entries and keeps one
 * statement. Table variable declarations list their column names. Other declarations are recorded
 * only when their type is a user type reference, with any server, database and schema parts that
 * name carries. With quoteFirstTableDef set, every visited statement overwrites the stored one;
 * otherwise the first in-range statement is kept.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System.Collections.Generic;

internal sealed class DeclaredVariableCollector : TokenRangeVisitor
{
	private bool hasBeenQuoted;
	private bool quoteFirstTableDef;
	private TSqlStatement statement;
	private List<DerivedTableInfo> variables;

	public DeclaredVariableCollector(int lineNum, int colNum) : base(lineNum, colNum) { this.SetVariables(new List<DerivedTableInfo>()); }
	/// <summary>
	/// Chains to the position constructor with -1, -1, so the variable list is still created.
	/// </summary>
	public DeclaredVariableCollector(bool quoteFirstTableDef) : this(-1, -1) { this.quoteFirstTableDef = quoteFirstTableDef; }

	public TSqlStatement GetStatement()
	{
		return this.statement;
	}

	private void SetStatement(TSqlStatement value)
	{
		this.statement = value;
	}

	public List<DerivedTableInfo> GetVariables()
	{
		return this.variables;
	}

	private void SetVariables(List<DerivedTableInfo> value)
	{
		this.variables = value;
	}

	#region IClusters
	public override void Visit(TSqlStatement ts)
	{
		// In this mode no latch is set, so after a walk the last statement visited is the one
		// kept.
		if (this.quoteFirstTableDef)
		{
			this.SetStatement(ts);
		}
		else if (!this.hasBeenQuoted)
		{
			if (this.StartsWithinRange(ts))
			{
				this.SetStatement(ts);
				// Latches the choice so later statements, even ones also in range, cannot replace
				// the first match.
				this.hasBeenQuoted = true;
			}
		}

		base.Visit(ts);
	}

	public override void Visit(DeclareTableVariableBody n)
	{
		var d = new DerivedTableInfo();
		d.TableName = this.WrapWithQuotes(n.VariableName.Value, n.VariableName.QuoteType);
		d.LookupQualifier = n.VariableName.Value;
		d.IsStarSource = false;
		// Each column definition adds only its identifier text, in declaration order.
		foreach (ColumnDefinition table in n.Definition.ColumnDefinitions)
		{
			d.Columns.Add(table.ColumnIdentifier.Value);
		}

		d.Kind = n.VariableName.Value;
		this.GetVariables().Add(d);
	}

	public override void Visit(DeclareVariableElement node)
	{
		// Built-in types such as INT produce no entry here.
		if (node.DataType is UserDataTypeReference)
		{
			var d = new DerivedTableInfo();

			d.TableName = this.WrapWithQuotes(node.DataType.Name.BaseIdentifier.Value,
				node.DataType.Name.BaseIdentifier.QuoteType);
			d.LookupQualifier = node.DataType.Name.BaseIdentifier.Value;
			d.Kind = node.VariableName.Value;

			#region Server
			// Each name part is optional, so only the parts written in the declaration are filled
			// in.
			if (node.DataType.Name.ServerIdentifier != null)
			{
				var @serv = node.DataType.Name.ServerIdentifier.Value;
				d.Catalog = this.WrapWithQuotes(@serv, node.DataType.Name.ServerIdentifier.QuoteType);
				d.Server = @serv;
			}

			#endregion

			#region Database
			if (node.DataType.Name.DatabaseIdentifier != null)
			{
				d.DatabaseName = this.WrapWithQuotes(node.DataType.Name.DatabaseIdentifier.Value, node.DataType.Name.DatabaseIdentifier.QuoteType);
				d.ServerName = node.DataType.Name.DatabaseIdentifier.Value;
			}

			#endregion

			#region Schema
			if (node.DataType.Name.SchemaIdentifier != null)
			{
				d.SchemaName = this.WrapWithQuotes(node.DataType.Name.SchemaIdentifier.Value, node.DataType.Name.SchemaIdentifier.QuoteType);
				d.LookupName = node.DataType.Name.SchemaIdentifier.Value;
			}

			#endregion

			this.GetVariables().Add(d);
		}

		base.Visit(node);
	}
	#endregion
}
