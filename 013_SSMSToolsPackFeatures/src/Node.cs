/// <summary>
/// Binary node with a red flag, ushort key and two children.
/// </summary>
internal sealed class Node
{
	internal bool IsRed;
	internal ushort Key;
	internal Node Left;
	internal Node Right;

	public Node()
	{
	}
}
