/// <summary>
/// The other half of ObjectTreeNode: the node shows its title, which RefreshText then adds the
/// count to.
/// </summary>
internal partial class ObjectTreeNode
{
	public ObjectTreeNode ( string title )
		: base( title )
	{
		SetTitle( title );
	}
}
