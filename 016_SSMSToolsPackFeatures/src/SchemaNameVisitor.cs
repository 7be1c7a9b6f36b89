/*
 * Records a schema-qualified name for the last column reference, function call or schema object
 * name visited whose start passes StartsWithinRange for the offsets given to the base visitor.
 * Each matching overload overwrites the one stored field, so GetSchemaName returns the latest
 * match in visit order, or null if nothing matched. Matching nodes are recorded first and then
 * passed to the base visitor.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;

internal sealed class SchemaNameVisitor : TokenRangeVisitor
{
    public SchemaObjectName GetSchemaName()
    {
        return this.schemaName;
    }

    private void SetSchemaName(SchemaObjectName name)
    {
        this.schemaName = name;
    }

    public SchemaNameVisitor(int startOffset, int endOffset) : base(startOffset, endOffset)
    {
    }

    public override void Visit(ColumnReferenceExpression a)
    {
        if (this.StartsWithinRange(a))
        {
            if (a.MultiPartIdentifier != null)
            {
                // The column's identifiers are copied in order, so a.b.c gives three parts. A null
                // identifier leaves any earlier name in place.
                var name = new SchemaObjectName();
                foreach (var identifier in a.MultiPartIdentifier.Identifiers)
                    name.Identifiers.Add(identifier);

                this.SetSchemaName(name);
            }
            base.Visit(a);
        }
    }

    public override void Visit(FunctionCall a)
    {
        if (this.StartsWithinRange(a))
        {
            var name = new SchemaObjectName();
            // A multipart call target is placed before the function name, so dbo in dbo.fn() gives
            // dbo.fn. Other targets give only the function name.
            if (a.CallTarget is MultiPartIdentifierCallTarget)
            {
                var target = (a.CallTarget as MultiPartIdentifierCallTarget).MultiPartIdentifier;
                if (target != null)
                    foreach (var identifier in target.Identifiers)
                        name.Identifiers.Add(identifier);
            }
            name.Identifiers.Add(a.FunctionName);
            this.SetSchemaName(name);
            base.Visit(a);
        }
    }

    public override void Visit(SchemaObjectName o)
    {
        if (this.StartsWithinRange(o))
        {
            this.SetSchemaName(o);
            base.Visit(o);
        }
    }

    private SchemaObjectName schemaName;
}
