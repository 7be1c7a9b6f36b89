/*
 * Pairs an ExplorerNode with a Type through two independent get/set properties. Nothing validates
 * the pair or ties the two values together.
 */
using Microsoft.SqlServer.Management.Smo;
using System;

public class TypeBinding
{
    private ExplorerNode node;

    private Type nodeType;

    public ExplorerNode Node
    {
        get
        {
            return this.node;
        }
        set
        {
            this.node = value;
        }
    }

    public Type NodeType
    {
        get
        {
            return this.nodeType;
        }
        set
        {
            this.nodeType = value;
        }
    }
}
