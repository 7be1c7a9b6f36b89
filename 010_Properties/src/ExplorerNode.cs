/*
 * Supplies an Object Explorer context-menu entry whose visibility depends on the selected node's
 * type and on a tree of child entries. Setting Parent records the node and derives CurrentNodeType
 * from its URN path. GetMenuItems then calls CanBeShown, which filters by AllowedNodeTypes and
 * rebuilds the entry's submenu from the children that pass the same test, recursively. Clicking
 * the entry passes NodeName to the optional NodeAction delegate.
 */
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using System;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Collections.Generic;
using NodeTypes = ObjectExplorerBridge.NodeTypes;
using System.Runtime.InteropServices;

[ComVisible(false)]
public class ExplorerNode : IWinformsMenuHandler, IMenuHandler
{
  private INodeInformation _nodeInfo;
  public event EventHandler OnRefresh;
  public delegate void NodeAction(string dbName);
  /// <summary>
  /// Optional click action; when it is null, the entry is shown only if at least one child entry is
  /// visible.
  /// </summary>
  private NodeAction _erdDesigner;
  /// <summary>
  /// One menu item per node, reused on every GetMenuItems call; its drop-down list is cleared and
  /// refilled each time.
  /// </summary>
  private ThemedMenuItem _erdTsqlDesignerHandler;
  private List<ExplorerNode> _childMenuHandlers;

  private NodeTypes _currentNodeType;
  private NodeTypes _allowedNodeTypes;
  private string _nodeName;

  public ExplorerNode(string databaseName)
      : this(databaseName, NodeTypes.All, null)
  {
  }

  public ExplorerNode(string databaseName, NodeAction designer)
      : this(databaseName, NodeTypes.All, designer)
  {
  }

  public ExplorerNode(string databaseName, NodeTypes nodeTypes)
      : this(databaseName, nodeTypes, null)
  {
  }

  public ExplorerNode(string databaseName, NodeTypes nodeTypes, NodeAction designer)
  {
    AllowedNodeTypes = nodeTypes;
    _erdDesigner = designer;
    // The menu text is the database name, there is no image, and clicks go to HandleClick.
    _erdTsqlDesignerHandler = new ThemedMenuItem(databaseName, null, HandleClick);
    NodeName = databaseName;
    _childMenuHandlers = new List<ExplorerNode>();
  }

  #region Public methodes
  public void ClearChildren()
  {
    _childMenuHandlers.Clear();
  }

  public void AddChild(ExplorerNode menuHandler)
  {
    _childMenuHandlers.Add(menuHandler);
  }

  public void AddChildren(IList<ExplorerNode> menuHandlers)
  {
    _childMenuHandlers.AddRange(menuHandlers);
  }

  public void HandleClick(object sender, EventArgs eventArgs)
  {
    if (_erdDesigner != null)
    {
      _erdDesigner(NodeName);
    }
  }

  #endregion

  public ToolStripItem[] GetMenuItems()
  {
    ToolStripItem[] returnMenuItems = new ToolStripItem[0];

    // Cleared first because CanBeShown appends the visible children, so repeated calls would
    // otherwise stack duplicates.
    _erdTsqlDesignerHandler.DropDownItems.Clear();
    if (CanBeShown(CurrentNodeType))
    {
      returnMenuItems = new ToolStripItem[4] {
        new ToolStripSeparator(),
        _erdTsqlDesignerHandler,
        new ToolStripSeparator(),
        null
      };
    }

    return returnMenuItems;
  }

  public NodeTypes CurrentNodeType
  {
    get { return _currentNodeType; }
    private set { _currentNodeType = value; }
  }

  public NodeTypes AllowedNodeTypes
  {
    get { return _allowedNodeTypes; }
    private set { _allowedNodeTypes = value; }
  }

  private bool CanBeShown(NodeTypes nodeTypes)
  {
    // An allowed mask of -1 skips type filtering. Otherwise every bit of nodeTypes must also be
    // allowed: allowed 0b0110 with node 0b0010 passes, but node 0b0011 masks to 0b0010 and fails.
    // A node type of 0 always fails here.
    if ((long)AllowedNodeTypes != -1L)
    {
      long result = (long)(AllowedNodeTypes & nodeTypes);
      if ((long)nodeTypes == 0 || result != (long)nodeTypes)
      {
        return false;
      }
    }

    // Children are tested against this node's type, not their own CurrentNodeType. Each child's
    // submenu is cleared before its recursive check refills it.
    foreach (ExplorerNode childMenuHandler in _childMenuHandlers)
    {
      childMenuHandler._erdTsqlDesignerHandler.DropDownItems.Clear();
      if (childMenuHandler.CanBeShown(nodeTypes))
      {
        _erdTsqlDesignerHandler.DropDownItems.Add(childMenuHandler._erdTsqlDesignerHandler);
      }
    }

    if (_erdTsqlDesignerHandler.DropDownItems.Count <= 0 && _erdDesigner == null)
    {
      return false;
    }

    return true;
  }

  public string NodeName
  {
    get { return _nodeName; }
    private set { _nodeName = value; }
  }


  #region IMenuHandler Members


  public CommandID ContextMenuID
  {
    get { return null; }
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

  public INodeInformation Parent
  {
    get { return _nodeInfo; }
    set
    {
      _nodeInfo = value;
      // Recomputed on every assignment, so later menus filter against the most recently set node.
      CurrentNodeType = ObjectExplorerBridge.ParseNodeType(new NodeInfoWrapper(value).UrnPath);
    }
  }

  public void UpdateMenuCommandsStatus(MenuCommand menuCommand)
  { }



  #endregion
}
