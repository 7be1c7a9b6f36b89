using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using NodeTypes = ExplorerNodeManager.NodeTypes;

[System.Runtime.InteropServices.ComVisible(false)]
public class ExplorerMenuNode : IWinformsMenuHandler
{
	public delegate void NodeActionHandler(string name);

	private INodeInformation _parent;

	private List<ExplorerMenuNode> additionalMenuHandlers;
	private NodeActionHandler restoreTabAction;
	private NodeMenuItem mainMenuItem;
	private NodeTypes visibleNodes;
	private NodeTypes myNodeTypes;
	private string tabPath;

	public ExplorerMenuNode(string tabPath)
		: this(tabPath, (NodeActionHandler)null)
	{ }

	public ExplorerMenuNode(string tabPath, NodeActionHandler action)
		: this(tabPath, NodeTypes.All, action)
	{ }

	public ExplorerMenuNode(string tabPath, NodeTypes nodeType)
		: this(tabPath, nodeType, null)
	{ }

	public ExplorerMenuNode(string tabPath, NodeTypes nodeType, NodeActionHandler action)
	{
		myNodeTypes = nodeType;
		Name = tabPath;
		mainMenuItem = new NodeMenuItem(tabPath, null, new EventHandler(HandleMenuItemClick));
		additionalMenuHandlers = new List<ExplorerMenuNode>();
		restoreTabAction = action;
	}

	public void ClearChildren()
	{
		additionalMenuHandlers.Clear();
	}

	public void AddChild(ExplorerMenuNode h)
	{
		additionalMenuHandlers.Add(h);
	}
	public void AddChildren(IList<ExplorerMenuNode> handler)
	{
		additionalMenuHandlers.AddRange(handler);
	}

	public void HandleMenuItemClick(object sender, EventArgs e)
	{
		if (restoreTabAction != null)
		{
			restoreTabAction(Name);
		}
	}

	public ToolStripItem[] GetMenuItems()
	{
		mainMenuItem.DropDownItems.Clear();
		if (CollectVisibleMenuItems(FilterNodeTypes))
		{
			return new ToolStripItem[] { new ToolStripSeparator(), mainMenuItem, new ToolStripSeparator() };
		}
		else
		{
			return new ToolStripItem[] {};
		}
	}

	public NodeTypes FilterNodeTypes
	{
		get { return visibleNodes; }
		private set { visibleNodes = value; }
	}

	public NodeTypes SupportedNodeTypes
	{
		get { return myNodeTypes; }
		private set { myNodeTypes = value; }
	}

	private bool CollectVisibleMenuItems(NodeTypes contextNode)
	{
		if ((long)SupportedNodeTypes != -1L)
		{
			if (((long)SupportedNodeTypes & (long)contextNode) != (long)contextNode || (long)contextNode == 0L)
			{
				return false;
			}
		}
		foreach (ExplorerMenuNode h in additionalMenuHandlers)
		{
			h.mainMenuItem.DropDownItems.Clear();
			if (h.CollectVisibleMenuItems(contextNode))
			{
				mainMenuItem.DropDownItems.Add(h.mainMenuItem);
			}
		}
		if (mainMenuItem.DropDownItems.Count > 0)
		{
			return true;
		}
		if (restoreTabAction != null)
		{
			return true;
		}
		return false;
	}


	public string Name
	{
		get { return tabPath; }
		private set { tabPath = value; }
	}

	public CommandID ContextMenuID
	{
		get { return null; }
	}

	public void DoDefaultAction()
	{
	}

	public void FillMenuCommands(IMenuCommandService menuService)
	{
	}

	public void InvokeProperties()
	{
	}

	public event EventHandler OnRefresh;

	public INodeInformation Parent
	{
		get
		{
			return _parent;
		}
		set
		{
			_parent = value;
			FilterNodeTypes = ExplorerNodeManager.ParseNodeType(new NodeChangeArgs(value).TypeOfSelectedNode);
		}
	}

	public void UpdateMenuCommandsStatus(MenuCommand command)
	{
	}
}
