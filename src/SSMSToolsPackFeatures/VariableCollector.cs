using PostSharp.Aspects;

using System.Collections.Generic;
using Microsoft.SqlServer.TransactSql.ScriptDom;

internal sealed class VariableCollector : FragmentRangeVisitor 
{        
    private bool statementFound = false;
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

    private List<DerivedTableInfo> variables = null;

    public List<DerivedTableInfo> GetVariables()
    {
        return variables;
    }

    private void SetVariables(List<DerivedTableInfo> list)
    {
        variables = list;
    }

    public VariableCollector(int start, int end)
        : base(start, end)
    {
        SetVariables(new List<DerivedTableInfo>());
    }
    
    /// <summary>
    /// Start and end of -1 mean no position range is used; statements are picked only by useLast.
    /// </summary>
    public VariableCollector(bool useLast) : this(-1, -1)
    {
        this.useLastStatement = useLast;
    }

    /// <summary>
    /// With useLastStatement set, every statement overwrites the current one, so after the walk it
    /// holds the last statement visited.
    /// </summary>
    public override void Visit(TSqlStatement statement)
    {
        if (this.useLastStatement)
        {
            SetCurrentStatement(statement);
        }
        else if (!this.statementFound)
        {
            if (ContainsPosition(statement))
            {
                SetCurrentStatement(statement);
                this.statementFound = true;
            }
        }
        // Calling the base keeps the walk going into child nodes, so declarations inside this
        // statement are still collected.
        base.Visit(statement);
    }

    /// <summary>
    /// Each table variable becomes one entry: the quoted name in fourthPart, the bare name in
    /// bindingSuffix and lastPart, and every column name in declaration order.
    /// </summary>
    public override void Visit(DeclareTableVariableBody node)
    {
        DerivedTableInfo loc_local;
        IEnumerator<ColumnDefinition> en;

        ColumnDefinition cdCurrent;

        loc_local = new DerivedTableInfo();

        loc_local.fourthPart = WrapWithQuotes(node.VariableName.Value, node.VariableName.QuoteType);
        loc_local.isWildcard = false;

        loc_local.bindingSuffix = node.VariableName.Value;

        en = node.Definition.ColumnDefinitions.GetEnumerator();
        try
        {
            while (en.MoveNext())
            {
                cdCurrent = en.Current;
                loc_local.columns.Add(cdCurrent.ColumnIdentifier.Value);
            }
        }
        finally
        {
            if (en != null)
            {
                en.Dispose();
            }
        }
            
        loc_local.lastPart = node.VariableName.Value;
        GetVariables().Add(loc_local);
    }

    public override void Visit(DeclareVariableElement node)
    {
        DerivedTableInfo loc_local;

        // User data types are skipped; for other types the type name parts are mapped as server to
        // rawSql/rawAlias, database to firstPart/secondPart, schema to thirdPart/bindingName. A
        // part that is absent leaves its fields untouched.
        if (!(node.DataType is UserDataTypeReference))
        {
            loc_local = new DerivedTableInfo();

            loc_local.bindingSuffix = node.DataType.Name.BaseIdentifier.Value;
            loc_local.fourthPart = WrapWithQuotes(node.DataType.Name.BaseIdentifier.Value, node.DataType.Name.BaseIdentifier.QuoteType);

            loc_local.lastPart = node.VariableName.Value;

            if (node.DataType.Name.ServerIdentifier != null)
            {
                string serverdatabaseschema = node.DataType.Name.ServerIdentifier.Value;
                loc_local.rawSql = WrapWithQuotes(serverdatabaseschema, node.DataType.Name.ServerIdentifier.QuoteType);
                loc_local.rawAlias = serverdatabaseschema;
            }

            if (node.DataType.Name.DatabaseIdentifier != null)
            {
                loc_local.firstPart = WrapWithQuotes(node.DataType.Name.DatabaseIdentifier.Value, node.DataType.Name.DatabaseIdentifier.QuoteType);
                loc_local.secondPart = node.DataType.Name.DatabaseIdentifier.Value;
            }

            if (node.DataType.Name.SchemaIdentifier != null)
            {
                loc_local.thirdPart = WrapWithQuotes(node.DataType.Name.SchemaIdentifier.Value, node.DataType.Name.SchemaIdentifier.QuoteType);
                loc_local.bindingName = node.DataType.Name.SchemaIdentifier.Value;
            }
            GetVariables().Add(loc_local);
        }

        base.Visit(node);
    }
}
