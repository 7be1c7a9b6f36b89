/*
 * Walks a T-SQL syntax tree as a PositionMatchVisitor, picking out one statement and gathering
 * DerivedTableInfo records for table variables and variables declared with a user data type. Built
 * with a line and column, it keeps the first statement whose ContainsTarget check succeeds; built
 * with takeLastStatement set, it overwrites its choice at every statement, so the last one visited
 * wins. Declarations are appended to the variables list as the visitor meets them, and callers
 * read both results through GetStatement and GetVariables after the walk. Every member body runs
 * inside the same wrapper: OnEntry before the body, OnException on failure with FlowBehavior
 * choosing rethrow, replacement throw or silent return, and OnExit in finally.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using PostSharp.Aspects;
using PostSharp.Aspects.Internals;
using System;
using System.Collections.Generic;

/// <summary>
/// Nothing in this class clears statementFound or empties the list, so one instance serves one
/// walk; reusing it would skip matching and keep appending to the earlier results.
/// </summary>
internal sealed class DeclarationCollector : PositionMatchVisitor
{
    /// <summary>
    /// Set to true once a matching statement is stored, which stops later statements from being
    /// tested with ContainsTarget.
    /// </summary>
    private bool statementFound;
    /// <summary>
    /// Only the bool constructor sets this; when true, Visit(TSqlStatement) ignores position
    /// matching entirely.
    /// </summary>
    private bool takeLastStatement;
    /// <summary>
    /// Stays null when no statement is visited or none matches.
    /// </summary>
    private TSqlStatement statement;
    private List<DerivedTableInfo> variables;

    /// <summary>
    /// Returns null until a statement has been stored, and also when OnException answers Return or
    /// Continue.
    /// </summary>
    public TSqlStatement GetStatement()
    {
        TSqlStatement statement;
        // The same args object passes through OnEntry, OnException and OnExit, so the Exception
        // and FlowBehavior set along the way stay visible to later hooks.
        MethodExecutionArgs args = new MethodExecutionArgs(null, Arguments.Empty);
        MethodTable24.b.OnEntry(args);
        try
        {
            statement = this.statement;
        }
        catch (Exception exception)
        {
            args.Exception = exception;
            MethodTable24.b.OnException(args);
            // Default and RethrowException rethrow with the original stack, ThrowException throws
            // whatever args.Exception holds after the hook, and Return or Continue clear the
            // exception and carry on.
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Default:
                case FlowBehavior.RethrowException:
                    throw;

                case FlowBehavior.Return:
                case FlowBehavior.Continue:
                    args.Exception = null;
                    break;

                case FlowBehavior.ThrowException:
                    throw args.Exception;
            }
            // Fallback result when the exception was swallowed.
            statement = null;
        }
        finally
        {
            // Runs on every way out of the method, including the rethrow paths.
            MethodTable24.b.OnExit(args);
        }
        return statement;
    }

    /// <summary>
    /// Arg0 carries the incoming statement so the hooks can inspect the value being stored.
    /// </summary>
    private void SetStatement(TSqlStatement statement)
    {
        Arguments<TSqlStatement> arguments1 = new Arguments<TSqlStatement>();
        arguments1.Arg0 = statement;
        MethodExecutionArgs args = new MethodExecutionArgs(null, arguments1);
        MethodTable24.d.OnEntry(args);
        try
        {
            this.statement = statement;
        }
        catch (Exception exception)
        {
            args.Exception = exception;
            MethodTable24.d.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Default:
                case FlowBehavior.RethrowException:
                    throw;

                case FlowBehavior.Return:
                case FlowBehavior.Continue:
                    args.Exception = null;
                    break;

                case FlowBehavior.ThrowException:
                    throw args.Exception;
            }
        }
        finally
        {
            MethodTable24.d.OnExit(args);
        }
    }

    /// <summary>
    /// Hands out the collector's own list object, so anything a caller adds to or removes from it
    /// changes the collected results.
    /// </summary>
    public List<DerivedTableInfo> GetVariables()
    {
        List<DerivedTableInfo> list;
        MethodExecutionArgs args = new MethodExecutionArgs(null, Arguments.Empty);
        MethodTable24.f.OnEntry(args);
        try
        {
            list = this.variables;
        }
        catch (Exception exception)
        {
            args.Exception = exception;
            MethodTable24.f.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Default:
                case FlowBehavior.RethrowException:
                    throw;

                case FlowBehavior.Return:
                case FlowBehavior.Continue:
                    args.Exception = null;
                    break;

                case FlowBehavior.ThrowException:
                    throw args.Exception;
            }
            // Fallback result when the exception was swallowed.
            list = null;
        }
        finally
        {
            MethodTable24.f.OnExit(args);
        }
        return list;
    }

    private void SetVariables(List<DerivedTableInfo> variables)
    {
        Arguments<List<DerivedTableInfo>> arguments1 = new Arguments<List<DerivedTableInfo>>();
        arguments1.Arg0 = variables;
        MethodExecutionArgs args = new MethodExecutionArgs(null, arguments1);
        MethodTable24.h.OnEntry(args);
        try
        {
            this.variables = variables;
        }
        catch (Exception exception)
        {
            args.Exception = exception;
            MethodTable24.h.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Default:
                case FlowBehavior.RethrowException:
                    throw;

                case FlowBehavior.Return:
                case FlowBehavior.Continue:
                    args.Exception = null;
                    break;

                case FlowBehavior.ThrowException:
                    throw args.Exception;
            }
        }
        finally
        {
            MethodTable24.h.OnExit(args);
        }
    }

    /// <summary>
    /// line and column go straight to the base class; this body only prepares the declaration list.
    /// </summary>
    public DeclarationCollector(int line, int column) : base(line, column)
    {
        Arguments<int, int> arguments1 = new Arguments<int, int>();
        arguments1.Arg0 = line;
        arguments1.Arg1 = column;
        MethodExecutionArgs args = new MethodExecutionArgs(null, arguments1);
        MethodTable24.j.OnEntry(args);
        try
        {
            // Gives the Visit overloads a list to append to, so they never check for null
            // themselves.
            this.SetVariables(new List<DerivedTableInfo>());
        }
        catch (Exception exception)
        {
            args.Exception = exception;
            MethodTable24.j.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Default:
                case FlowBehavior.RethrowException:
                    throw;

                case FlowBehavior.Return:
                case FlowBehavior.Continue:
                    args.Exception = null;
                    // Return or Continue end the constructor early, leaving any field not yet set
                    // at its default.
                    return;

                case FlowBehavior.ThrowException:
                    throw args.Exception;
            }
        }
        finally
        {
            MethodTable24.j.OnExit(args);
        }
    }

    /// <summary>
    /// Chains with line and column both -1, so the variables list is created by the other
    /// constructor before takeLastStatement is set.
    /// </summary>
    public DeclarationCollector(bool takeLastStatement) : this(-1, -1)
    {
        Arguments<bool> arguments1 = new Arguments<bool>();
        arguments1.Arg0 = takeLastStatement;
        MethodExecutionArgs args = new MethodExecutionArgs(null, arguments1);
        MethodTable24.l.OnEntry(args);
        try
        {
            this.takeLastStatement = takeLastStatement;
        }
        catch (Exception exception)
        {
            args.Exception = exception;
            MethodTable24.l.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Default:
                case FlowBehavior.RethrowException:
                    throw;

                case FlowBehavior.Return:
                case FlowBehavior.Continue:
                    args.Exception = null;
                    return;

                case FlowBehavior.ThrowException:
                    throw args.Exception;
            }
        }
        finally
        {
            MethodTable24.l.OnExit(args);
        }
    }

    /// <summary>
    /// Chooses the statement to keep, then passes the node on to the base class's own statement
    /// handling.
    /// </summary>
    public override void Visit(TSqlStatement node)
    {
        Arguments<TSqlStatement> arguments1 = new Arguments<TSqlStatement>();
        arguments1.Arg0 = node;
        MethodExecutionArgs args = new MethodExecutionArgs(null, arguments1);
        MethodTable24.n.OnEntry(args);
        try
        {
            // Example: with takeLastStatement true and statements A then B visited,
            // SetStatement(A) then SetStatement(B) leaves B stored.
            if (this.takeLastStatement)
            {
                this.SetStatement(node);
            }
            else if (!this.statementFound)
            {
                // The first statement for which ContainsTarget returns true is kept; later ones
                // are not tested because statementFound latches.
                if (this.ContainsTarget(node))
                {
                    this.SetStatement(node);
                    this.statementFound = true;
                }
            }
            // Called whether or not this node was chosen, so the base class sees every statement.
            base.Visit(node);
        }
        catch (Exception exception)
        {
            args.Exception = exception;
            MethodTable24.n.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Default:
                case FlowBehavior.RethrowException:
                    throw;

                case FlowBehavior.Return:
                case FlowBehavior.Continue:
                    args.Exception = null;
                    break;

                case FlowBehavior.ThrowException:
                    throw args.Exception;
            }
        }
        finally
        {
            MethodTable24.n.OnExit(args);
        }
    }

    /// <summary>
    /// Records a table variable declaration as a DerivedTableInfo marked unresolved, with its
    /// column names.
    /// </summary>
    public override void Visit(DeclareTableVariableBody node)
    {
        Arguments<DeclareTableVariableBody> arguments1 = new Arguments<DeclareTableVariableBody>();
        arguments1.Arg0 = node;
        MethodExecutionArgs args = new MethodExecutionArgs(null, arguments1);
        MethodTable24.p.OnEntry(args);
        try
        {
            DerivedTableInfo item = new DerivedTableInfo();
            // QualifiedName and Suffix both hold the raw variable name, while TableName holds the
            // form returned by AddQuotes for its quote type.
            item.QualifiedName = node.VariableName.Value;
            item.TableName = this.AddQuotes(node.VariableName.Value, node.VariableName.QuoteType);
            item.IsResolved = false;
            // Column names are added in declaration order and unquoted, since Identifier.Value
            // carries no brackets; DECLARE @t TABLE (a int, [b] int) yields a and b.
            IEnumerator<ColumnDefinition> enumerator = node.Definition.ColumnDefinitions.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    ColumnDefinition current = enumerator.Current;
                    item.Columns.Add(current.ColumnIdentifier.Value);
                }
            }
            finally
            {
                // Releases the enumerator even if reading a column throws.
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }
            item.Suffix = node.VariableName.Value;
            // Appended with no duplicate check, so two declarations of the same name give two
            // entries.
            this.GetVariables().Add(item);
        }
        catch (Exception exception)
        {
            args.Exception = exception;
            MethodTable24.p.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Default:
                case FlowBehavior.RethrowException:
                    throw;

                case FlowBehavior.Return:
                case FlowBehavior.Continue:
                    args.Exception = null;
                    // A swallowed exception leaves the item unadded.
                    return;

                case FlowBehavior.ThrowException:
                    throw args.Exception;
            }
        }
        finally
        {
            MethodTable24.p.OnExit(args);
        }
    }

    /// <summary>
    /// Records a scalar variable whose type is a user data type reference, splitting the type's
    /// multipart name into DerivedTableInfo fields.
    /// </summary>
    public override void Visit(DeclareVariableElement node)
    {
        Arguments<DeclareVariableElement> arguments1 = new Arguments<DeclareVariableElement>();
        arguments1.Arg0 = node;
        MethodExecutionArgs args = new MethodExecutionArgs(null, arguments1);
        MethodTable24.r.OnEntry(args);
        try
        {
            // Variables declared with other kinds of data type reference add nothing but still
            // reach the base class below.
            if (node.DataType is UserDataTypeReference)
            {
                // Suffix is the variable name, TableName the base identifier passed through
                // AddQuotes, and QualifiedName the raw base identifier.
                DerivedTableInfo item = new DerivedTableInfo {
                    Suffix = node.VariableName.Value,
                    TableName = this.AddQuotes(node.DataType.Name.BaseIdentifier.Value, node.DataType.Name.BaseIdentifier.QuoteType),
                    QualifiedName = node.DataType.Name.BaseIdentifier.Value
                };
                // Each optional name part, when present, fills two fields: one through AddQuotes
                // and one raw. Example: for DECLARE @p dbo.MyType only SchemaIdentifier is set, so
                // SchemaPrefix gets the quoted dbo, Name gets dbo, and the other four fields stay
                // untouched.
                if (node.DataType.Name.ServerIdentifier != null)
                {
                    string str = node.DataType.Name.ServerIdentifier.Value;
                    item.SchemaName = this.AddQuotes(str, node.DataType.Name.ServerIdentifier.QuoteType);
                    item.OwnerName = str;
                }
                if (node.DataType.Name.DatabaseIdentifier != null)
                {
                    item.DatabaseName = this.AddQuotes(node.DataType.Name.DatabaseIdentifier.Value, node.DataType.Name.DatabaseIdentifier.QuoteType);
                    item.ServerName = node.DataType.Name.DatabaseIdentifier.Value;
                }
                if (node.DataType.Name.SchemaIdentifier != null)
                {
                    item.SchemaPrefix = this.AddQuotes(node.DataType.Name.SchemaIdentifier.Value, node.DataType.Name.SchemaIdentifier.QuoteType);
                    item.Name = node.DataType.Name.SchemaIdentifier.Value;
                }
                // Added only inside the type check, so other declarations never reach the list.
                this.GetVariables().Add(item);
            }
            // Runs for every declaration element, recorded or not.
            base.Visit(node);
        }
        catch (Exception exception)
        {
            args.Exception = exception;
            MethodTable24.r.OnException(args);
            switch (args.FlowBehavior)
            {
                case FlowBehavior.Default:
                case FlowBehavior.RethrowException:
                    throw;

                case FlowBehavior.Return:
                case FlowBehavior.Continue:
                    args.Exception = null;
                    break;

                case FlowBehavior.ThrowException:
                    throw args.Exception;
            }
        }
        finally
        {
            MethodTable24.r.OnExit(args);
        }
    }

    /// <summary>
    /// The type initializer calls MethodTable24.Initialize before any constructor or static member
    /// of this class runs, so it comes before any member here reaches the fields of MethodTable24.
    /// </summary>
    [DebuggerAspectGeneratedCode]
    static DeclarationCollector()
    {
        MethodTable24.Initialize();
    }
}
