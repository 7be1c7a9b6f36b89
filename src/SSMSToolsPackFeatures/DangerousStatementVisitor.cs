/*
 * Collects the T-SQL statements that the settings mark as risky, plus a transaction left open, as
 * ListEntry items for display. Each Visit overload runs for one kind of statement node as the
 * script tree is walked. It checks its setting and, when the statement qualifies, builds an entry
 * through ProcessStatement. Transaction statements do not build entries; they update a shared
 * nesting count and a remembered statement. GetOrderedFindings reads these after the walk to add
 * one open-transaction entry, so it must be called once visiting is done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SSMSToolsPackFeatures.EdPlus;

class DangerousStatementVisitor : TokenRangeVisitor
{
	/// <summary>
	/// Findings are stored in the order they are found and are sorted only when returned.
	/// </summary>
	List<ListEntry> _statements;
	/// <summary>
	/// Nesting depth: BEGIN adds one, COMMIT and a named non-savepoint ROLLBACK subtract one, and
	/// an unnamed ROLLBACK sets it to zero. A COMMIT with no BEGIN before it drives it negative,
	/// which counts as closed.
	/// </summary>
	int _openTransactionCount;
	/// <summary>
	/// The first BEGIN or SAVE since the start or since the last unnamed ROLLBACK; the
	/// open-transaction entry reports its position.
	/// </summary>
	TransactionStatement _openTransactionStatement;
	/// <summary>
	/// Lets a ROLLBACK to a savepoint be told apart from one that names a transaction; names match
	/// case-sensitively.
	/// </summary>
	HashSet<string> _savepoints = new HashSet<string>();

	public DangerousStatementVisitor(int startLine, int startColumn) : base(startLine, startColumn)
	{
		_statements = new List<ListEntry>();
	}

	public List<ListEntry> GetOrderedFindings()
	{
		// For example, BEGIN, BEGIN, COMMIT leaves the count at 1, so an entry is added pointing
		// at the first BEGIN.
		if (SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().CheckForOpenTx)
		{
			if (_openTransactionCount > 0)
			{
				if (_openTransactionStatement != null)
				{
					var transactionStatement = ProcessStatement(_openTransactionStatement, StartLine);
					_statements.Add(transactionStatement);
				}
			}
		}

		// Priority holds the statement's StartOffset, so entries come back in script order, with
		// the transaction entry placed at its first BEGIN.
		return _statements.OrderBy(s => s.Priority).ToList();
	}

	public override void Visit(BeginTransactionStatement node)
	{
		if (SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().CheckForOpenTx)
		{
			if (_openTransactionStatement == null)
			{
				_openTransactionStatement = node;
			}

			_openTransactionCount++;
		}
	}

	public override void Visit(SaveTransactionStatement node)
	{
		if (SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().CheckForOpenTx)
		{
			if (_openTransactionStatement == null)
			{
				_openTransactionStatement = node;
			}

			// A savepoint changes no count; it only records the name for later ROLLBACKs.
			_savepoints.Add(node.Name.Value);
		}
	}

	public override void Visit(CommitTransactionStatement node)
	{
		if (SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().CheckForOpenTx)
		{
			_openTransactionCount--;
		}
	}

	public override void Visit(RollbackTransactionStatement node)
	{
		if (SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().CheckForOpenTx)
		{

			// A ROLLBACK with no name undoes all nesting, so the count and the remembered
			// statement are both reset. A rollback to a savepoint leaves the count; another named
			// rollback lowers it by only one.
			if (node.Name == null)
			{
				_openTransactionCount = 0;
				_openTransactionStatement = null;
			}
			else if (!_savepoints.Contains(node.Name.Value))
			{
				_openTransactionCount--;
			}
		}
	}

	public override void Visit(TruncateTableStatement node)
	{
		if (SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().CheckForTruncate)
		{

			if (SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().IgnoreTempTables)
			{
				// Only the base name is tested, so both #t and ##t are treated as temporary.
				if (!node.TableName.BaseIdentifier.Value.StartsWith("#"))
				{
					var statementWrapper = ProcessStatement(node, StartLine);
					_statements.Add(statementWrapper);
				}
			}
			else
			{
				var statementWrapper = ProcessStatement(node, StartLine);
				_statements.Add(statementWrapper);
			}
		}
	}

	public override void Visit(UpdateStatement node)
	{
		if (SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().CheckForUpdateNoWhere)
		{
			// Proceeds only when there is no FROM or every FROM source is a plain named table; a
			// join or derived table suppresses the finding.
			if (node.UpdateSpecification.FromClause == null || !node.UpdateSpecification.FromClause.TableReferences.Any(t => !(t is NamedTableReference)))
			{
				if (node.UpdateSpecification.WhereClause == null)
				{
					if (SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().IgnoreTempTables)
					{
						if (!IsTemporaryVariable(node.UpdateSpecification.Target))
						{
							var statementWrapper = ProcessStatement(node, StartLine);
							_statements.Add(statementWrapper);
						}
					}
					else
					{
						var statementWrapper = ProcessStatement(node, StartLine);
						_statements.Add(statementWrapper);
					}
				}
			}
		}
	}

	public override void Visit(DeleteStatement node)
	{
		if (SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().CheckForDeleteNoWhere)
		{
			if (node.DeleteSpecification.FromClause == null || !node.DeleteSpecification.FromClause.TableReferences.Any(t => !(t is NamedTableReference)))
			{
				if (node.DeleteSpecification.WhereClause == null)
				{
					if (SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().IgnoreTempTables)
					{
						if (!IsTemporaryVariable(node.DeleteSpecification.Target))
						{
							var statementWrapper = ProcessStatement(node, StartLine);
							_statements.Add(statementWrapper);
						}
					}
					else
					{
						var statementWrapper = ProcessStatement(node, StartLine);
						_statements.Add(statementWrapper);
					}
				}
			}
		}
	}

	public override void Visit(DropTableStatement node)
	{
		if (SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().CheckForDropTable)
		{
			if (SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().IgnoreTempTables)
			{
				// Reported unless every object is temporary: DROP TABLE #a, b is reported, DROP
				// TABLE #a, #b is not.
				if (!node.Objects.All(o => o.BaseIdentifier.Value.StartsWith("#")))
				{
					var statementWrapper = ProcessStatement(node, StartLine);
					_statements.Add(statementWrapper);
				}
			}
			else
			{
				var statementWrapper = ProcessStatement(node, StartLine);
				_statements.Add(statementWrapper);
			}
		}
	}

	public override void Visit(DropDatabaseStatement node)
	{
		// DROP DATABASE is gated by the same setting as DROP TABLE.
		if (SSMSToolsPackFeatures.EdPlus.EdPlusSettings.Default().CheckForDropTable)
		{
			var statementWrapper = ProcessStatement(node, StartLine);
			_statements.Add(statementWrapper);
		}
	}

	/// <summary>
	/// Any table-variable reference returns true, because variable names carry the @ prefix.
	/// Reference kinds other than a named table or a variable return false.
	/// </summary>
	bool IsTemporaryVariable(TableReference reference)
	{
		var namedTableReference = reference as NamedTableReference;
		if (namedTableReference != null)
		{
			return namedTableReference.SchemaObject.BaseIdentifier.Value.StartsWith("#");
		}

		var variableTableReference = reference as VariableTableReference;
		if (variableTableReference != null)
		{
			return variableTableReference.Variable.Name.StartsWith("@");
		}

		return false;
	}

	ListEntry ProcessStatement(TSqlStatement statement, int startLine)
	{
		var statementWrapper = new ListEntry();
		statementWrapper.Name = "";

		// ScriptTokenStream covers the whole script, so slicing from the first to the last token
		// index, both inclusive (hence +1), yields this statement's text alone.
		var tokenStream = statement.ScriptTokenStream.Skip(statement.FirstTokenIndex)
			.Take(statement.LastTokenIndex - statement.FirstTokenIndex + 1);
		// Newlines become spaces so the value fits on one display line.
		statementWrapper.Value = string.Join("", tokenStream.Select(t => t.Text.Replace('\n', ' ')).ToList());

		statementWrapper.Priority = statement.StartOffset;
		statementWrapper.Description = statement.StartLine + startLine + " (Column l" + statement.StartColumn + ")";
		if (statement is DeleteStatement)
		{
			statementWrapper.Name = "DELETE";
		}
		else if (statement is TruncateTableStatement)
		{
			statementWrapper.Name = "TRUNCATE";
		}
		else if (statement is UpdateStatement)
		{
			statementWrapper.Name = "UPDATE";
		}
		else if (statement is DropTableStatement)
		{
			statementWrapper.Name = "DROP TABLE";
		}
		else if (statement is DropDatabaseStatement)
		{
			statementWrapper.Name = "DROP DATABASE";
		}
		else if (statement is TransactionStatement)
		{
			// Both BEGIN and SAVE statements get this fixed name and value instead of their own
			// text.
			statementWrapper.Name = "OPEN TRANSACTION";
			statementWrapper.Value = "OPEN TRANSACTION";
		}

		return statementWrapper;
	}
}
