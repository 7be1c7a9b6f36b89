/*
 * A tree node whose RefreshText sets its caption to its name plus a count of the items under it,
 * relabelling every nested folder along the way.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using PostSharp;

internal partial class ObjectTreeNode : TreeNode, INodeWithIcon
{
	private string _title;

	public ObjectTreeNode ()
	{

	}

	public void RefreshText ()
	{
		Text = string.Format( TreeViewItemTitles.EditTablesCount, GetName(), CountFiles( this ) );
	}

	private int CountFiles ( ObjectTreeNode node )
	{
		List<ObjectTreeNode> folderNodes = node.Nodes.OfType<ObjectTreeNode>().Where( childNode => childNode is IExplorerNode ).ToList();
		// Children that are IExplorerNode tree nodes count as folders, and every other child
		// counts as one item. For example, three children with one folder holding two items gives
		// 2 + 2 = 4.
		int count = node.Nodes.Count - folderNodes.Count;

		foreach ( ObjectTreeNode childNode in folderNodes )
		{
			// Each folder gets its own subtotal caption before that total is added here.
			int childCount = CountFiles( childNode );
			childNode.Text = string.Format( TreeViewItemTitles.EditTablesCount, childNode.GetName(), childCount );
			count += childCount;
		}
		return count;
	}

	public string GetName ()
	{
		return _title;
	}

	private void SetTitle ( string title )
	{
		_title = title;
	}

	//---------- INodeWithIcon Implementation ------------

	public Icon Icon
	{
		// The node supplies no icon of its own.
		get { return null; }
	}

	public Icon SelectedIcon
	{
		get { return null; }
	}

	public int State
	{
		get { return 0; }
	}
}
