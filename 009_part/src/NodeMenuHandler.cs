/*
 * Builds a tree of Object Explorer context-menu entries in which each handler owns one
 * NodeMenuItem, and clicking that item runs the handler's action with its Label. Setting Parent
 * derives CurrentNodeTypes from the node's URN path. GetMenuItems then rebuilds the drop-down
 * recursively through BuildSubMenu and returns the item between two separators, or an empty array
 * when nothing applies.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

[ComVisible(false)]
public class NodeMenuHandler : IWinformsMenuHandler, IMenuHandler
{
	private INodeInformation parent;

	private List<NodeMenuHandler> children;

	private NodeMenuHandler.NodeActionHandler action;

	private NodeMenuItem menuItem;

	public NodeMenuHandler(string label) : this(label, null)
	{
	}

	public NodeMenuHandler(string label, NodeMenuHandler.NodeActionHandler action) : this(label, ObjectExplorerExtension.NodeTypes.All, action)
	{
	}

	public NodeMenuHandler(string label, ObjectExplorerExtension.NodeTypes nodeTypes) : this(label, nodeTypes, null)
	{
	}

	public NodeMenuHandler(string label, ObjectExplorerExtension.NodeTypes nodeTypes, NodeMenuHandler.NodeActionHandler action)
	{
		this.AllowedNodeTypes = nodeTypes;
		this.Label = label;
		this.action = action;
		this.children = new List<NodeMenuHandler>();
		// The item is created once and reused; only its drop-down contents are rebuilt on each
		// GetMenuItems call.
		this.menuItem = new NodeMenuItem(label, null, new EventHandler(this.InvokeAction));
	}

	/// <summary>
	/// すべてのサブメニューを削除する．
	/// </summary>
	public void ClearChildren()
	{
		this.children.Clear();
	}

	/// <summary>
	/// サブメニューをmenuに追加する．
	/// </summary>
	public void AddChild(NodeMenuHandler menu)
	{
		this.children.Add(menu);
	}

	public void AddChildren(IList<NodeMenuHandler> menus)
	{
		this.children.AddRange(menus);
	}

	/// <summary>
	/// クリックした時に動作するイベントハンドラ
	/// </summary>
	public void InvokeAction(object sender, EventArgs e)
	{
		if (this.action != null)
		{
			// The delegate receives this handler's Label.
			this.action(this.Label);
		}
	}

	public ToolStripItem[] GetMenuItems()
	{
		ToolStripItem[] result = new ToolStripItem[0];
		this.menuItem.DropDownItems.Clear();
		// Reads CurrentNodeTypes, so Parent should be set first; left at 0, any filtered handler
		// returns an empty array.
		if (!this.BuildSubMenu(this.CurrentNodeTypes))
		{
			return result;
		}
		return new ToolStripItem[]
		{
			new ToolStripSeparator(),
			this.menuItem,
			new ToolStripSeparator()
		};
	}

	public ObjectExplorerExtension.NodeTypes CurrentNodeTypes { get; private set; }

	public ObjectExplorerExtension.NodeTypes AllowedNodeTypes { get; private set; }

	/// <summary>
	/// 子のメニューに，nodeTypesのノードに対応するメニューがあるか検査する．
	/// </summary>
	private bool BuildSubMenu(ObjectExplorerExtension.NodeTypes nodeTypes)
	{
		// A value of -1, with every bit set, skips filtering, so the handler qualifies for any
		// node types, including 0.
		if ((long)this.AllowedNodeTypes != -1L)
		{
			// Every requested bit must be allowed: with Allowed 0b0110, nodeTypes 0b0010 passes
			// but 0b0011 fails on bit 0b0001.
			if (((long)this.AllowedNodeTypes & (long)nodeTypes) != (long)nodeTypes)
			{
				return false;
			}
			if ((long)nodeTypes == 0L)
			{
				return false;
			}
		}
		// Each child is tested with the same nodeTypes and is attached only if it or one of its
		// descendants qualifies.
		this.menuItem.DropDownItems.Clear();
		foreach (NodeMenuHandler current in this.children)
		{
			if (current.BuildSubMenu(nodeTypes))
			{
				this.menuItem.DropDownItems.Add(current.menuItem);
			}
		}
		// A handler with no qualifying children and no action is hidden, so empty submenus are
		// never shown.
		if (this.menuItem.DropDownItems.Count <= 0)
		{
			if (this.action == null)
			{
				return false;
			}
		}
		return true;
	}

	public event EventHandler OnRefresh;

	/// <summary>
	/// 対象のノード
	/// </summary>
	public INodeInformation Parent
	{
		get
		{
			return this.parent;
		}
		set
		{
			this.parent = value;
			this.CurrentNodeTypes = ObjectExplorerExtension.ParseNodeType(new NodeWrapper(value).UrnPath);
		}
	}

	public string Label { get; private set; }

	public CommandID ContextMenuID
	{
		get
		{
			return null;
		}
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

	public void UpdateMenuCommandsStatus(MenuCommand command)
	{
	}

	/// <summary>
	/// このデリゲートで，ノートがクリックされた時に実行する操作を実行する．
	/// </summary>
	public delegate void NodeActionHandler(string path);
}
