/*
 * Walks the statements of a parsed T-SQL script and collects a TracedInitializer2 record for each
 * risky statement that an enabled EdPlusSettings check matches: TRUNCATE, UPDATE or DELETE without
 * WHERE, DROP TABLE and DROP DATABASE. It also tracks BEGIN, SAVE, COMMIT and ROLLBACK to find a
 * transaction left open. The transaction fields are shared by the Visit overloads. That report is
 * added only when GetViolations runs, so call it after the whole fragment has been visited.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SSMSToolsPackFeatures.EdPlus;
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class TransactionSafetyVisitor : FragmentRangeVisitor
{
  /// <summary>
  /// Filled by the Visit overloads as statements are met. GetViolations may append one
  /// open-transaction record.
  /// </summary>
  private List<TracedInitializer2> violations = new List<TracedInitializer2>();

  /// <summary>
  /// Raised by BEGIN and lowered by COMMIT and by named rollbacks that are not to a known
  /// savepoint.
  /// </summary>
  private int openTransactionCount;

  /// <summary>
  /// The statement the open-transaction record points at, so the record uses its position.
  /// </summary>
  private TransactionStatement firstTransaction;

  /// <summary>
  /// Savepoint names from SAVE TRANSACTION. The default string comparer makes lookups
  /// case-sensitive.
  /// </summary>
  private HashSet<string> savepoints = new HashSet<string>();

  public TransactionSafetyVisitor(int startLine, int position) : base(startLine, position)
  {
  }

  public List<TracedInitializer2> GetViolations()
  {
    // The open-transaction record needs the check enabled, the count above a resource-table
    // threshold and a recorded first statement.
    if (EdPlusSettings.Default().CheckForOpenTx && this.openTransactionCount > ResourceTables.GetInt(0) && this.firstTransaction != null)
    {
      TracedInitializer2 violation = this.CreateViolation(this.firstTransaction, startLine);
      this.violations.Add(violation);
    }
    // Level holds each statement's character offset, so sorting returns records in script order,
    // whatever order the checks fired in.
    return this.violations.OrderBy((TracedInitializer2 v) => v.Level).ToList<TracedInitializer2>();
  }

  public override void Visit(BeginTransactionStatement a)
  {
    if (EdPlusSettings.Default().CheckForOpenTx)
    {
      if (this.firstTransaction == null)
      {
        this.firstTransaction = a;
      }
      this.openTransactionCount += ResourceTables.GetInt(1);
    }
  }

  public override void Visit(SaveTransactionStatement a)
  {
    if (EdPlusSettings.Default().CheckForOpenTx)
    {
      if (this.firstTransaction == null)
      {
        this.firstTransaction = a;
      }
      // SAVE records a name but does not change the count.
      this.savepoints.Add(a.Name.Value);
    }
  }

  public override void Visit(CommitTransactionStatement a)
  {
    if (EdPlusSettings.Default().CheckForOpenTx)
    {
      this.openTransactionCount -= ResourceTables.GetInt(1);
    }
  }

  public override void Visit(RollbackTransactionStatement a)
  {
    if (EdPlusSettings.Default().CheckForOpenTx)
    {
      // A ROLLBACK without a name clears all tracking, so a later BEGIN TRANSACTION becomes the
      // statement reported. A rollback to a savepoint leaves the count; another named rollback
      // only lowers it, like a COMMIT.
      if (a.Name == null)
      {
        this.openTransactionCount = ResourceTables.GetInt(0);
        this.firstTransaction = null;
        return;
      }
      if (!this.savepoints.Contains(a.Name.Value))
        this.openTransactionCount -= ResourceTables.GetInt(1);
    }
  }

  public override void Visit(TruncateTableStatement a)
  {
    if (EdPlusSettings.Default().CheckForTruncate && (!EdPlusSettings.Default().IgnoreTempTables || !a.TableName.BaseIdentifier.Value.StartsWith(StringTable.fh(91144))))
    {
      TracedInitializer2 violation = this.CreateViolation(a, startLine);
      this.violations.Add(violation);
    }
  }

  public override void Visit(UpdateStatement a)
  {
    // Reports only when there is no WHERE and the FROM clause is absent or holds only named
    // tables. For example, a FROM with a join contains a non-named reference, so no record is
    // made.
    if (EdPlusSettings.Default().CheckForUpdateNoWhere && (a.UpdateSpecification.FromClause == null || !a.UpdateSpecification.FromClause.TableReferences.Any(t => !(t is NamedTableReference))) && a.UpdateSpecification.WhereClause == null && (!EdPlusSettings.Default().IgnoreTempTables || !this.IsTempTable(a.UpdateSpecification.Target)))
    {
      TracedInitializer2 violation = this.CreateViolation(a, startLine);
      this.violations.Add(violation);
    }
  }

  public override void Visit(DeleteStatement a)
  {
    if (EdPlusSettings.Default().CheckForDeleteNoWhere && (a.DeleteSpecification.FromClause == null || !a.DeleteSpecification.FromClause.TableReferences.Any(t => !(t is NamedTableReference))) && a.DeleteSpecification.WhereClause == null && (!EdPlusSettings.Default().IgnoreTempTables || !this.IsTempTable(a.DeleteSpecification.Target)))
    {
      TracedInitializer2 violation = this.CreateViolation(a, startLine);
      this.violations.Add(violation);
    }
  }

  public override void Visit(DropTableStatement a)
  {
    // With temp tables ignored, the statement is skipped only if every dropped object has the
    // prefix. For example, dropping one prefixed and one plain table is still reported.
    if (EdPlusSettings.Default().CheckForDropTable && (!EdPlusSettings.Default().IgnoreTempTables || !a.Objects.All(o => o.BaseIdentifier.Value.StartsWith(StringTable.fh(91380)))))
    {
      TracedInitializer2 violation = this.CreateViolation(a, startLine);
      this.violations.Add(violation);
    }
  }

  public override void Visit(DropDatabaseStatement a)
  {
    // DROP DATABASE uses the DROP TABLE setting, not a setting of its own.
    if (EdPlusSettings.Default().CheckForDropTable)
    {
      TracedInitializer2 violation = this.CreateViolation(a, startLine);
      this.violations.Add(violation);
    }
  }

  /// <summary>
  /// Named tables and table variables are matched on different string-table prefixes.
  /// </summary>
  private bool IsTempTable(TableReference a)
  {
    if (a is NamedTableReference)
      return (a as NamedTableReference).SchemaObject.BaseIdentifier.Value.StartsWith(StringTable.fh(91146));
    if (a is VariableTableReference)
      return (a as VariableTableReference).Variable.Name.StartsWith(StringTable.fh(91252));
    return ResourceTables.GetInt(0) != 0;
  }

  private TracedInitializer2 CreateViolation(TSqlStatement a, int lineOffset)
  {
    TracedInitializer2 violation = new TracedInitializer2();
    violation.Name = StringTable.fh(91254);
    // Rebuilds the statement's source text from its token span in the shared script token stream.
    IEnumerable<TSqlParserToken> tokens = a.ScriptTokenStream.Skip(a.FirstTokenIndex).Take(a.LastTokenIndex - a.FirstTokenIndex + ResourceTables.GetInt(1));
    violation.Path = string.Join("", tokens.Select(t => t.Text.Replace((char)ResourceTables.GetInt(52), (char)ResourceTables.GetInt(43))).ToList<string>());
    // Used as the sort key in GetViolations.
    violation.Level = a.StartOffset;
    // Adding lineOffset turns the parser's line into a line in the editor.
    violation.Value = string.Format(StringTable.fh(91261), a.StartLine + lineOffset, a.StartColumn);
    if (a is DeleteStatement)
    {
      violation.Name = StringTable.fh(91246);
    }
    else if (a is TruncateTableStatement)
    {
      violation.Name = StringTable.fh(91222);
    }
    else if (a is UpdateStatement)
    {
      violation.Name = StringTable.fh(91224);
    }
    else if (a is DropTableStatement)
    {
      violation.Name = StringTable.fh(91200);
    }
    else if (a is DropDatabaseStatement)
    {
      violation.Name = StringTable.fh(91316);
    }
    else if (a is TransactionStatement)
    {
      // Transaction records replace the token text with a fixed string, so the open-transaction
      // report does not show the BEGIN or SAVE statement.
      violation.Name = StringTable.fh(91301);
      violation.Path = StringTable.fh(91304);
    }
    return violation;
  }
}
