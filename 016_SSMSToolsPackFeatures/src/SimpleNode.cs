/// <summary>
/// A container node holding only an optional name, also exposed as IExplorerNode.
/// </summary>
internal sealed class SimpleNode : ContainerNode, IExplorerNode
{
    public SimpleNode()
    {
    }

    public SimpleNode(string name) : base(name)
    {
    }
}
