/*
 * Records the name of the T-SQL fragment found at a given line and column while a ScriptDom tree
 * is walked. Column references, function calls and schema object names that contain the position
 * each set a shared cached name, and later matches replace earlier ones. After the walk,
 * GetCachedName returns the last one stored, or null if no fragment matched.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;
using System.Collections;
using System.Collections.Generic;

internal sealed class CachedNameVisitor : FragmentRangeVisitor
{
    /// <summary>
    /// Null until a matching fragment is visited; each match overwrites it.
    /// </summary>
    private SchemaObjectName cachedName;

    public SchemaObjectName GetCachedName()
    {
        return this.cachedName;
    }

    private void SetCachedName(SchemaObjectName name)
    {
        this.cachedName = name;
    }

    public CachedNameVisitor(int line, int column) : base(line, column)
    {
    }

    public override void Visit(ColumnReferenceExpression node)
    {
        if (this.ContainsPosition(node))
        {
            if (node.MultiPartIdentifier != null)
            {
                // A new name is built from the column's identifier parts, so a reference such as
                // t.col gives the parts t and col.
                SchemaObjectName name = new SchemaObjectName();
                using (IEnumerator<Identifier> enumerator = node.MultiPartIdentifier.Identifiers.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        Identifier current = enumerator.Current;
                        name.Identifiers.Add(current);
                    }
                }
                this.SetCachedName(name);
            }
            base.Visit(node);
        }
    }

    public override void Visit(FunctionCall node)
    {
        if (this.ContainsPosition(node))
        {
            // The name is built even without a multi-part target, so a plain call such as
            // GETDATE() gives a one-part name, while x.f() gives the parts x and f.
            SchemaObjectName name = new SchemaObjectName();
            if (node.CallTarget is MultiPartIdentifierCallTarget)
            {
                MultiPartIdentifier identifier = (node.CallTarget as MultiPartIdentifierCallTarget).MultiPartIdentifier;
                if (identifier != null)
                {
                    using (IEnumerator<Identifier> enumerator = identifier.Identifiers.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            Identifier current = enumerator.Current;
                            name.Identifiers.Add(current);
                        }
                    }
                }
            }
            name.Identifiers.Add(node.FunctionName);
            this.SetCachedName(name);
            base.Visit(node);
        }
    }

    public override void Visit(SchemaObjectName node)
    {
        if (this.ContainsPosition(node))
        {
            // The node itself is stored, not a copy.
            this.SetCachedName(node);
            base.Visit(node);
        }
    }
}
