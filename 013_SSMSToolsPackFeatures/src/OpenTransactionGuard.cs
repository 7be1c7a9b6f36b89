/*
 * Walks a parsed T-SQL batch and collects entries for risky statements: TRUNCATE, UPDATE or DELETE
 * without WHERE, DROP TABLE, DROP DATABASE, and a transaction still open at the end. Each Visit
 * override reads the settings singleton on every call and turns a hit into a StateHolder2 through
 * GetStatementText. The transaction overloads only update the shared depth counter, savepoint set
 * and remembered start statement. The open-transaction entry is added in GetSortedStatements, so
 * that method runs after the visit, when the count is complete, and returns all entries ordered by
 * start offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using SSMSToolsPackFeatures.EdPlus;

sealed class OpenTransactionGuard:PositionMatchVisitor
{
    List<StateHolder2> results;
    /// <summary>
    /// Net transaction depth: BEGIN adds one, COMMIT or a named non-savepoint rollback takes one
    /// off, and an unnamed rollback sets it to 0. It is not floored at zero, so COMMIT then BEGIN
    /// leaves 0 and nothing is reported.
    /// </summary>
    int IsOpenTrans;
    /// <summary>
    /// First BEGIN or SAVE seen since the start or the last unnamed rollback; its location is what
    /// the open-transaction entry shows.
    /// </summary>
    TransactionStatement transStart;
    /// <summary>
    /// Savepoint names, so a rollback to one of them leaves the depth unchanged.
    /// </summary>
    HashSet<string> savepoints = new HashSet<string>();

    public OpenTransactionGuard(int BatchOffset, int BatchFraLine)
        : base(BatchOffset, BatchFraLine)
    {
        results = new List<StateHolder2>();
    }

    public List<StateHolder2> GetSortedStatements()
    {
        if (EdPlusSettings.GetInstance().CheckForOpenTx)
        {
            // Both are checked because a SAVE alone sets transStart without raising the count.
            if (IsOpenTrans > 0 && transStart != null)
            {
                var result = GetStatementText(this.transStart, TargetLine);
                results.Add(result);
            }
        }
        // Ordering by start offset puts the open-transaction entry among the others by where its
        // statement appears.
        return results.OrderBy(x => x.Position).ToList();

    }


    public override void Visit(BeginTransactionStatement stmt)
    {
        if (EdPlusSettings.GetInstance().CheckForOpenTx)
        {
            if (transStart == null)
                transStart = stmt;
            IsOpenTrans += 1;
        }
    }

    public override void Visit(SaveTransactionStatement stmt)
    {
        if (EdPlusSettings.GetInstance().CheckForOpenTx)
        {
            // Example: SAVE TRAN a then BEGIN TRAN leaves depth 1, and the reported start is the
            // SAVE.
            if (transStart == null)
                transStart = stmt;
            savepoints.Add(stmt.Name.Value);
        }
    }

    public override void Visit(CommitTransactionStatement stmt)
    {
        if (EdPlusSettings.GetInstance().CheckForOpenTx)
        {
            IsOpenTrans -= 1;
        }
    }

    public override void Visit(RollbackTransactionStatement stmt)
    {
        if (EdPlusSettings.GetInstance().CheckForOpenTx)
        {
            // A rollback with no name undoes every open level, so the count resets and a later
            // BEGIN becomes the reported start; a rollback to a savepoint leaves the count, and
            // another named rollback only lowers it by one.
            if (stmt.Name == null)
            {
                IsOpenTrans = 0;
                transStart = null;
            }
            else if (!savepoints.Contains(stmt.Name.Value))
            {
                IsOpenTrans -= 1;
            }

        }
    }

    public override void Visit(TruncateTableStatement stmt)
    {
        // Reported unless temp tables are ignored and the table name begins with #.
        if (EdPlusSettings.GetInstance().CheckForTruncate
            && (!EdPlusSettings.GetInstance().IgnoreTempTables || !stmt.TableName.BaseIdentifier.Value.StartsWith("#"))
        )
        {
            var result = GetStatementText(stmt, TargetLine);
            results.Add(result);
        }
    }

    public override void Visit(UpdateStatement stmt)
    {
        // Skipped when the check is off, when FROM holds any join or other non-named reference,
        // when a WHERE exists, or when the target is temporary and temp tables are ignored; UPDATE
        // t SET x = 1 FROM t is still reported.
        if (!EdPlusSettings.GetInstance().CheckForUpdateNoWhere
            || (stmt.UpdateSpecification.FromClause != null
                && stmt.UpdateSpecification.FromClause.TableReferences.Any(x => !(x is NamedTableReference)))
            || stmt.UpdateSpecification.WhereClause != null
            || (EdPlusSettings.GetInstance().IgnoreTempTables && IsTempTable(stmt.UpdateSpecification.Target))
            )
        {
            return;
        }
        var result = GetStatementText(stmt, TargetLine);
        results.Add(result);
    }

    public override void Visit(DeleteStatement stmt)
    {
        // Same skip rules as UPDATE, applied to the DELETE specification.
        if (!EdPlusSettings.GetInstance().CheckForDeleteNoWhere
            || (stmt.DeleteSpecification.FromClause != null
                && stmt.DeleteSpecification.FromClause.TableReferences.Any(x => !(x is NamedTableReference)))
            || stmt.DeleteSpecification.WhereClause != null
            || (EdPlusSettings.GetInstance().IgnoreTempTables && IsTempTable(stmt.DeleteSpecification.Target))
        )
        {
            return;
        }
        var result = GetStatementText(stmt, TargetLine);
        results.Add(result);
    }


    public override void Visit(DropTableStatement stmt)
    {
        // Skipped only when every listed table is temporary, so DROP TABLE #a, b is still
        // reported.
        if(EdPlusSettings.GetInstance().CheckForDropTable 
           && (!(EdPlusSettings.GetInstance().IgnoreTempTables && stmt.Objects.All(x=>x.BaseIdentifier.Value.StartsWith("#")))))
        {
            var result = GetStatementText(stmt, TargetLine);
            results.Add(result);
        }
    }

    public override void Visit(DropDatabaseStatement stmt)
    {
        // Uses the DROP TABLE setting; DROP DATABASE has no separate one here.
        if(EdPlusSettings.GetInstance().CheckForDropTable)
        {
            var result = GetStatementText(stmt, TargetLine);
            results.Add(result);
        }
    }

    /// <summary>
    /// Names starting with # and table variables count as temporary; any other reference kind
    /// returns false.
    /// </summary>
    bool IsTempTable(TableReference reference)
    {
        if (reference is NamedTableReference)
        {
            return (reference as NamedTableReference).SchemaObject.BaseIdentifier.Value.StartsWith("#");
        }
        if (reference is VariableTableReference)
        {
            return (reference as VariableTableReference).Variable.Name.StartsWith("@");
        }
        return false;
    }

    StateHolder2 GetStatementText(TSqlStatement stmt, int batchFraLine)
    {
        StateHolder2 res = new StateHolder2();
        res.Label = problemsDescriptions.Unknown;
        // The token range is inclusive: indexes 5 to 9 take 9 - 5 + 1 = 5 tokens.
        var tokens = stmt.ScriptTokenStream.Skip(stmt.FirstTokenIndex).Take(stmt.LastTokenIndex - stmt.FirstTokenIndex + 1);

        // Tag is the line (statement line plus the batchFraLine offset), a tab, the column, and a
        // tab.
        res.Tag = string.Format("{0}\t{1}\t", stmt.StartLine + batchFraLine, stmt.StartColumn);

        // Only \n is replaced, so \r\n becomes \r followed by a space.
        var str = String.Join("", tokens.Select(x => x.Text.Replace('\n', ' ')).ToList());
        res.Value = str;

        // Checks run in order; TransactionStatement is last, catches BEGIN and SAVE, and swaps the
        // SQL text for the fixed open-transaction text.
        if (stmt is DeleteStatement)
            res.Label = problemsDescriptions.Delete;
        else if (stmt is TruncateTableStatement)
            res.Label = problemsDescriptions.Truncate;
        else if (stmt is UpdateStatement)
            res.Label = problemsDescriptions.Update;
        else if (stmt is DropTableStatement)
            res.Label = problemsDescriptions.DropTable;
        else if (stmt is DropDatabaseStatement)
            res.Label = problemsDescriptions.DropDatabase;
        else if (stmt is TransactionStatement)
        {
            res.Label = problemsDescriptions.TransOpen;
            res.Value = problemsDescriptions.TransOpenText;
        }

        // This offset is the sort key in GetSortedStatements.
        res.Position = stmt.StartOffset;

        return res;
    }


}
