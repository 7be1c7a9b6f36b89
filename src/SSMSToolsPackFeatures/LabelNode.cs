/*
 * A tree node that carries only display text and adds no state of its own.
 */
using System;
using PostSharp.Aspects;

internal sealed class LabelNode : ObjectTreeNode, IExplorerNode
{
    #region Constructors

    public LabelNode()
    {
    }

    public LabelNode(String text)
        : base(text)
    {
    }

    #endregion
}
