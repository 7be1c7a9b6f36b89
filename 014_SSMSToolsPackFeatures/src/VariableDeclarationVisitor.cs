/*
 * Walks a parsed T-SQL script, recording one statement and turning table-variable and user-typed
 * variable declarations into OutputColumnSet entries. Visit(TSqlStatement) either overwrites the
 * current statement each time or keeps only the first one accepted by the base check. Each
 * declaration handler appends to the one list the constructor creates, and GetVariables returns
 * that same list.
 */
using System.Collections.Generic;
using Microsoft.SqlServer.TransactSql.ScriptDom;

internal sealed class VariableDeclarationVisitor : NameCaptureVisitorBase
{
    private bool statementFound;
    private bool trackLastStatement;
    private TSqlStatement currentStatement;
    private List<OutputColumnSet> variables;

    public TSqlStatement GetCurrentStatement()
    {
        return currentStatement;
    }

    private void SetCurrentStatement(TSqlStatement statement)
    {
        currentStatement = statement;
    }

    public List<OutputColumnSet> GetVariables()
    {
        return variables;
    }

    private void SetVariables(List<OutputColumnSet> list)
    {
        variables = list;
    }

    public VariableDeclarationVisitor(int a, int b) : base(a, b)
    {
        SetVariables(new List<OutputColumnSet>());
    }

    /// <summary>
    /// Chains to the int constructor so the list exists; trackLast picks last-visited versus
    /// first-accepted statement recording.
    /// </summary>
    public VariableDeclarationVisitor(bool trackLast) : this(-1, -1)
    {
        trackLastStatement = trackLast;
    }

    public override void Visit(TSqlStatement statement)
    {
        // With tracking on, each statement overwrites the previous, so after traversal the last
        // one visited remains.
        if (trackLastStatement)
        {
            SetCurrentStatement(statement);
        }
        else if (!statementFound)
        {
            // Once a statement passes this check, statementFound stops any later one from
            // replacing it.
            if (base.a(statement))
            {
                SetCurrentStatement(statement);
                statementFound = true;
            }
        }
        base.Visit(statement);
    }

    public override void Visit(DeclareTableVariableBody node)
    {
        OutputColumnSet variableDefinition = new OutputColumnSet();
        variableDefinition.Qualifier = node.VariableName.Value;
        variableDefinition.DataType = this.c(node.VariableName.Value, node.VariableName.QuoteType);
        variableDefinition.IsDerived = true;
        // Column names are kept in declaration order, so DECLARE @t TABLE (a int, b int) gives
        // Columns [a, b].
        foreach (ColumnDefinition current in node.Definition.ColumnDefinitions)
        {
            variableDefinition.Columns.Add(((ColumnDefinitionBase)current).ColumnIdentifier.Value);
        }
        variableDefinition.Definition = node.VariableName.Value;
        GetVariables().Add(variableDefinition);
    }

    public override void Visit(DeclareVariableElement node)
    {
        // Only user-defined types are recorded; DECLARE @x int uses a built-in type reference and
        // adds nothing.
        if (node.DataType is UserDataTypeReference)
        {
            OutputColumnSet variableDefinition = new OutputColumnSet();
            variableDefinition.Definition = node.VariableName.Value;
            // Unlike table variables, Qualifier holds the type name, while Definition holds the
            // variable name.
            variableDefinition.Qualifier = node.DataType.Name.BaseIdentifier.Value;
            variableDefinition.DataType = this.c(node.DataType.Name.BaseIdentifier.Value, node.DataType.Name.BaseIdentifier.QuoteType);
            // Each optional name part is stored raw and through c; for dbo.MyType only the schema
            // fields are set.
            if (node.DataType.Name.ServerIdentifier != null)
            {
                string value = node.DataType.Name.ServerIdentifier.Value;
                variableDefinition.Source = this.c(value, node.DataType.Name.ServerIdentifier.QuoteType);
                variableDefinition.Origin = value;
            }
            if (node.DataType.Name.DatabaseIdentifier != null)
            {
                variableDefinition.FullName = this.c(node.DataType.Name.DatabaseIdentifier.Value, node.DataType.Name.DatabaseIdentifier.QuoteType);
                variableDefinition.Prefix = node.DataType.Name.DatabaseIdentifier.Value;
            }
            if (node.DataType.Name.SchemaIdentifier != null)
            {
                variableDefinition.Catalog = this.c(node.DataType.Name.SchemaIdentifier.Value, node.DataType.Name.SchemaIdentifier.QuoteType);
                variableDefinition.ColumnName = node.DataType.Name.SchemaIdentifier.Value;
            }
            GetVariables().Add(variableDefinition);
        }
        base.Visit(node);
    }
}
