/*
 * Builds an Object Explorer context-menu entry that appears only for permitted node types. Setting
 * Parent records the selected node's type, and GetMenuItems tests it. The test recurses through
 * child handlers and attaches each visible child's item as a submenu entry. A click passes the
 * item's text to the handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

using NodeTypes = ExplorerNodeController.NodeTypes;

[ComVisible(false)]
public class NodeMenuHandler : IWinformsMenuHandler
{
	public delegate void ArgumentHandler(string argument);

	private NodeTypes allowedNodeTypes;

	private INodeInformation parent;

	private List<NodeMenuHandler> children;

	private ArgumentHandler handler;

	private ToolStripMenuItem menuItem;

	private NodeTypes currentNodeType;

	private string invokeArgument;

	public NodeTypes CurrentNodeType
	{
		get
		{
			return currentNodeType;
		}
		private set
		{
			currentNodeType = value;
		}
	}

	public string InvokeArgument
	{
		get
		{
			return invokeArgument;
		}
		private set
		{
			invokeArgument = value;
		}
	}

	public CommandID ContextMenuID => null;

	public INodeInformation Parent
	{
		get
		{
			return parent;
		}
		set
		{
			parent = value;
			// The node type comes from the new parent, so Parent must be set before GetMenuItems
			// for visibility to match the current node.
			CurrentNodeType = ExplorerNodeController.ParseNodeType(new ChildNodeInfo(value).c);
		}
	}

	public NodeMenuHandler(string text)
		: this(text, (ArgumentHandler)null)
	{
	}

	public NodeMenuHandler(string text, ArgumentHandler handler)
		: this(text, (NodeTypes)IntConstants.fh(47), handler)
	{
	}

	public NodeMenuHandler(string text, NodeTypes nodeTypes)
		: this(text, nodeTypes, null)
	{
	}

	public NodeMenuHandler(string text, NodeTypes nodeTypes, ArgumentHandler handler)
	{
		allowedNodeTypes = nodeTypes;
		menuItem = new ToolStripMenuItem(text, null, OnMenuItemClick);
		// The menu text is also the argument passed to the handler on click.
		InvokeArgument = text;
		children = new List<NodeMenuHandler>();
		this.handler = handler;
	}

	public void ClearChildren()
	{
		children.Clear();
	}

	public void AddChild(NodeMenuHandler child)
	{
		children.Add(child);
	}

	public void AddChildren(IList<NodeMenuHandler> items)
	{
		children.AddRange(items);
	}

	public void OnMenuItemClick(object sender, EventArgs e)
	{
		if (handler != null)
		{
			handler(InvokeArgument);
		}
	}

	public ToolStripItem[] GetMenuItems()
	{
		menuItem.DropDownItems.Clear();
		// A visible item is wrapped between two separators; otherwise the empty array adds
		// nothing.
		if (IsVisibleFor(CurrentNodeType))
		{
			return new ToolStripItem[3]
			{
				new ToolStripSeparator(),
				menuItem,
				new ToolStripSeparator()
			};
		}
		return new ToolStripItem[0];
	}

	private bool IsVisibleFor(NodeTypes nodeType)
	{
		menuItem.DropDownItems.Clear();
		// Every bit of nodeType must be among the allowed flags: with allowed 0b0110, 0b0010
		// passes but 0b1010 fails.
		if ((allowedNodeTypes & nodeType) != nodeType)
		{
			return false;
		}
		// Zero passes the subset test for any mask, so it is rejected here.
		if (nodeType == 0)
		{
			return false;
		}
		// Rebuilds the submenu from children in list order, and each child fills its own submenu
		// recursively.
		foreach (NodeMenuHandler child in children)
		{
			if (child.IsVisibleFor(nodeType))
			{
				menuItem.DropDownItems.Add(child.menuItem);
			}
		}
		// Without a handler, the item shows only if at least one child is visible.
		return menuItem.DropDownItems.Count > 0 || handler != null;
	}

	public void DoDefaultAction()
	{
	}

	public void FillMenuCommands(IMenuCommandService menuCommandService)
	{
	}

	public void InvokeProperties()
	{
	}

	public event EventHandler OnRefresh;

	public void UpdateMenuCommandsStatus(MenuCommand menuCommand)
	{
	}
}
