/*
 * Walks a T-SQL syntax tree and remembers the name of a column reference, function call or schema
 * object whose node passes the base class's position check for the range given to the constructor.
 * Each matching visit overwrites the stored name, so GetSchemaName returns the last match visited.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;

internal sealed class SchemaObjectCollector : PositionMatchVisitor
{
    private SchemaObjectName this_defaultSchemaObject;

    public SchemaObjectCollector(int Start, int Length)
        : base(Start, Length)
    {
    }

    public override void Visit(ColumnReferenceExpression node)
    {
        if (ContainsTarget(node))
        {
            if (node.MultiPartIdentifier != null)
            {
                // Copies the column's identifier parts into a new name, so t.Col registers as the
                // two-part name [t, Col].
                var schemaObject = new SchemaObjectName();
                foreach (var identifier in node.MultiPartIdentifier.Identifiers)
                    schemaObject.Identifiers.Add(identifier);
                RegisterObject(schemaObject);
            }

            base.Visit(node);
        }
    }

    public override void Visit(FunctionCall node)
    {
        if (ContainsTarget(node))
        {
            var schemaObject = new SchemaObjectName();
            if (node.CallTarget is MultiPartIdentifierCallTarget callTarget)
            {
                MultiPartIdentifier identifier = callTarget.MultiPartIdentifier;
                if (identifier != null)
                {
                    foreach (var t in identifier.Identifiers)
                    {
                        schemaObject.Identifiers.Add(t);
                    }
                }
            }
            // The function name always goes last: dbo.fn() yields [dbo, fn], and a plain fn()
            // yields [fn].
            schemaObject.Identifiers.Add(node.FunctionName);
            RegisterObject(schemaObject);
            base.Visit(node);
        }
    }

    public override void Visit(SchemaObjectName node)
    {
        if (ContainsTarget(node))
        {
            RegisterObject(node);
            base.Visit(node);
        }
    }

    public SchemaObjectName GetSchemaName()
    {
        // Null until a matching node has been visited.
        return this_defaultSchemaObject;
    }

    private void RegisterObject(SchemaObjectName node)
    {
        this_defaultSchemaObject = node;
    }
}
