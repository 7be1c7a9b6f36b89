/*
 * Walks a ScriptDom tree and stores, as a SchemaObjectName, the name of each column reference,
 * function call or schema object name that passes the base check a. Each accepted node replaces
 * the stored name, so GetCapturedName returns the last one accepted, or null if none was.
 */
using Microsoft.SqlServer.TransactSql.ScriptDom;

internal sealed class SchemaObjectNameCapturer : NameCaptureVisitorBase
{
	public SchemaObjectName GetCapturedName()
	{
		return this.capturedName;
	}

	private void SetCapturedName(SchemaObjectName name)
	{
		this.capturedName = name;
	}

	public SchemaObjectNameCapturer(int first, int second) : base(first, second)
	{
	}

	public override void Visit(ColumnReferenceExpression node)
	{
		if (this.a(node))
		{
			if (node.MultiPartIdentifier != null)
			{
				// Copies the parts in order, so a.b.c becomes a three-part name; a reference with
				// no MultiPartIdentifier keeps the earlier stored name.
				SchemaObjectName schemaObjectName = new SchemaObjectName();
				foreach (Identifier item in node.MultiPartIdentifier.Identifiers)
				{
					schemaObjectName.Identifiers.Add(item);
				}
				this.SetCapturedName(schemaObjectName);
			}
			base.Visit(node);
		}
	}

	public override void Visit(FunctionCall node)
	{
		if (this.a(node))
		{
			SchemaObjectName schemaObjectName = new SchemaObjectName();
			if (node.CallTarget is MultiPartIdentifierCallTarget)
			{
				MultiPartIdentifier multiPartIdentifier = (node.CallTarget as MultiPartIdentifierCallTarget).MultiPartIdentifier;
				if (multiPartIdentifier != null)
				{
					foreach (Identifier item in multiPartIdentifier.Identifiers)
					{
						schemaObjectName.Identifiers.Add(item);
					}
				}
			}
			// The function name goes after any call-target parts, so x.f() gives x.f and a plain
			// f() gives f.
			schemaObjectName.Identifiers.Add(node.FunctionName);
			this.SetCapturedName(schemaObjectName);
			base.Visit(node);
		}
	}

	public override void Visit(SchemaObjectName node)
	{
		if (this.a(node))
		{
			// Stores the node itself rather than a new name built from it.
			this.SetCapturedName(node);
			base.Visit(node);
		}
	}

	private SchemaObjectName capturedName;
}
