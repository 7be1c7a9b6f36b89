/// <summary>
/// 带颜色标记的树节点
/// </summary>
internal sealed class TreeNode2
{
    internal bool IsRed;
    /// <summary>
    /// Unsigned 16-bit key, so values range from 0 through 65535.
    /// </summary>
    internal ushort Key;
    internal TreeNode2 Left;
    internal TreeNode2 Right;
}
