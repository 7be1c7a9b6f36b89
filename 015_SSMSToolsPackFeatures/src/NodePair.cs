/// <summary>
/// 两个树节点组成的节点对
/// </summary>
internal sealed class NodePair
{
    /// <summary>
    /// Either node may be null; nothing here sets them.
    /// </summary>
    internal TreeNode2 First;
    internal TreeNode2 Second;
}
