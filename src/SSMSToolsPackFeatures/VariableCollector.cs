/*
 * Walks a parsed T-SQL fragment tree as a visitor, doing two things at once. It picks one
 * statement: either the first visited statement whose range contains the given line and column,
 * or, in last-statement mode, whichever statement was visited last. It also gathers each
 * table-variable declaration and each non-user-typed variable declaration into a shared list of
 * DerivedTableInfo. The declaration overrides never consult the chosen statement or position.
 * Callers read both results through the getters once traversal finishes.
 */
using PostSharp.Aspects;

using System.Collections.Generic;
using Microsoft.SqlServer.TransactSql.ScriptDom;

internal sealed class VariableCollector : FragmentRangeVisitor 
{        
    /// <summary>
    /// Latches after the first match, so statements visited later that also contain the position
    /// cannot replace the chosen one.
    /// </summary>
    private bool statementFound = false;
    /// <summary>
    /// When set, every visited statement overwrites the current one, so the last statement visited
    /// is what remains after traversal.
    /// </summary>
    private bool useLastStatement = false;

    private TSqlStatement currentStatement = null;
    public TSqlStatement GetCurrentStatement()
    {
        return currentStatement;
    }

    private void SetCurrentStatement(TSqlStatement statement)
    {
        currentStatement = statement;
    }

    /// <summary>
    /// Created in the constructor, so it is non-null after construction. The last-statement
    /// constructor chains into it and gets a list too.
    /// </summary>
    private List<DerivedTableInfo> variables = null;

    public List<DerivedTableInfo> GetVariables()
    {
        return variables;
    }

    private void SetVariables(List<DerivedTableInfo> list)
    {
        variables = list;
    }

    public VariableCollector(int line, int column)
        : base(line, column)
    {
        SetVariables(new List<DerivedTableInfo>());
    }
    
    /// <summary>
    /// Line and column of -1 mean no position range is used; statements are picked only by useLast.
    /// </summary>
    public VariableCollector(bool useLast) : this(-1, -1)
    {
        this.useLastStatement = useLast;
    }

    public override void Visit(TSqlStatement statement)
    {
        if (this.useLastStatement)
        {
            SetCurrentStatement(statement);
        }
        else if (!this.statementFound)
        {
            // ContainsPosition comes from the base range visitor and decides the match against the
            // constructor's line and column.
            if (ContainsPosition(statement))
            {
                SetCurrentStatement(statement);
                this.statementFound = true;
            }
        }
        // Runs in every branch, including after a match, so the base visitor's own handling still
        // applies to every statement.
        base.Visit(statement);
    }

    /// <summary>
    /// Each table variable becomes one entry: the quoted name in quotedName, the bare name in
    /// name and variableName, and every column name in declaration order.
    /// </summary>
    public override void Visit(DeclareTableVariableBody node)
    {
        DerivedTableInfo variable;
        IEnumerator<ColumnDefinition> en;

        ColumnDefinition cdCurrent;

        variable = new DerivedTableInfo();

        variable.quotedName = WrapWithQuotes(node.VariableName.Value, node.VariableName.QuoteType);
        variable.isWildcard = false;

        variable.name = node.VariableName.Value;

        en = node.Definition.ColumnDefinitions.GetEnumerator();
        try
        {
            while (en.MoveNext())
            {
                cdCurrent = en.Current;
                // Only the column names are recorded. Column types and constraints are not kept.
                variable.columns.Add(cdCurrent.ColumnIdentifier.Value);
            }
        }
        finally
        {
            if (en != null)
            {
                en.Dispose();
            }
        }
            
        // For table variables, variableName and name are the same text. For scalar declarations
        // below, name holds the type name instead.
        variable.variableName = node.VariableName.Value;
        GetVariables().Add(variable);
    }

    public override void Visit(DeclareVariableElement node)
    {
        DerivedTableInfo variable;

        // User data types are skipped; for other types the type name parts are mapped as server to
        // quotedServer/server, database to quotedDatabase/database, schema to quotedSchema/schema. A
        // part that is absent leaves its fields untouched.
        if (!(node.DataType is UserDataTypeReference))
        {
            variable = new DerivedTableInfo();

            // Here name is the data type's base identifier, not the variable. For example, a
            // variable declared as INT gets name "INT", and variableName holds the declared
            // variable's identifier.
            variable.name = node.DataType.Name.BaseIdentifier.Value;
            variable.quotedName = WrapWithQuotes(node.DataType.Name.BaseIdentifier.Value, node.DataType.Name.BaseIdentifier.QuoteType);

            variable.variableName = node.VariableName.Value;

            if (node.DataType.Name.ServerIdentifier != null)
            {
                string serverName = node.DataType.Name.ServerIdentifier.Value;
                variable.quotedServer = WrapWithQuotes(serverName, node.DataType.Name.ServerIdentifier.QuoteType);
                variable.server = serverName;
            }

            if (node.DataType.Name.DatabaseIdentifier != null)
            {
                variable.quotedDatabase = WrapWithQuotes(node.DataType.Name.DatabaseIdentifier.Value, node.DataType.Name.DatabaseIdentifier.QuoteType);
                variable.database = node.DataType.Name.DatabaseIdentifier.Value;
            }

            if (node.DataType.Name.SchemaIdentifier != null)
            {
                variable.quotedSchema = WrapWithQuotes(node.DataType.Name.SchemaIdentifier.Value, node.DataType.Name.SchemaIdentifier.QuoteType);
                variable.schema = node.DataType.Name.SchemaIdentifier.Value;
            }
            GetVariables().Add(variable);
        }

        // Runs even for skipped user-typed declarations, so base processing of the node happens
        // regardless of the type check.
        base.Visit(node);
    }
}
