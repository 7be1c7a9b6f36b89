/*
 * Labels a tree node with its display name and the number of items beneath it. RefreshText counts
 * recursively and, along the way, relabels each nested explorer container with its own count.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;


internal partial class ContainerNode : TreeNode, INodeWithIcon
{
	private string displayName;

	public ContainerNode()
	{
	}

	public void RefreshText()
	{
		Text = string.Format(StringTable.fj(48887), (object)GetDisplayName(), (object)CountItems(this));
	}

	private int CountItems(ContainerNode parent)
	{
		int num = 0;
		// Children that are both ContainerNode and IExplorerNode are descended into, while every
		// other child counts as one item.
		List<ContainerNode> list = Enumerable.OfType<ContainerNode>((System.Collections.IEnumerable)parent.Nodes).Where<ContainerNode>((Func<ContainerNode, bool>)((ContainerNode node) => (object)node is IExplorerNode)).ToList();
		// For example, 5 children including 2 explorer containers holding 3 and 1 items give 3 + 3
		// + 1 = 7.
		int num2 = parent.Nodes.Count - list.Count;
		foreach (ContainerNode item2 in list)
		{
			num = CountItems(item2);
			item2.Text = string.Format(StringTable.fj(48893), (object)item2.GetDisplayName(), (object)num);
			num2 += num;
		}
		return num2;
	}

	public string GetDisplayName()
	{
		return displayName;
	}

	private void SetDisplayName(string name)
	{
		displayName = name;
	}

	public Icon Icon => null;

	public Icon SelectedIcon => null;

	public int State => 0;
}
