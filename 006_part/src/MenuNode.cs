using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

[System.Runtime.InteropServices.ComVisible(false)]
public class MenuNode : IWinformsMenuHandler, IMenuHandler
{
    #region Events
    public delegate void NodeActionHandler(string serverName);
    #endregion

    #region Data Members
    private INodeInformation _ParentNode;
    private List<MenuNode> m_ChildMenuItems;
    private NodeActionHandler _ClickHandler;
    private ContextMenuItem _MenuItem;

    private ObjectExplorerBridge.NodeTypes _TypesNotAllowing;
    private ObjectExplorerBridge.NodeTypes _TypesAllowing;

    private string _ServerName;
    #endregion

    #region Constructors
    public MenuNode(string serverName)
        : this(serverName, (NodeActionHandler)null)
    { }

    public MenuNode(string serverName, NodeActionHandler clickHandler)
        : this(serverName, ObjectExplorerBridge.NodeTypes.All, clickHandler)
    { }

    public MenuNode(string serverName, ObjectExplorerBridge.NodeTypes typesAllowing)
        : this(serverName, typesAllowing, (NodeActionHandler)null)
    { }

    public MenuNode(
        string serverName,
        ObjectExplorerBridge.NodeTypes typesAllowing,
        NodeActionHandler clickHandler
    )
    {
        _TypesAllowing = typesAllowing;

        m_ChildMenuItems = new List<MenuNode>();
        _ClickHandler = clickHandler;
        _MenuItem = new ContextMenuItem(serverName, null, InvokeCallback);

        _ServerName = serverName;
    }
    #endregion

    #region Public Methods
    public void ClearChildren()
    {
        m_ChildMenuItems.Clear();
    }

    public void AddChild(MenuNode submenuItem)
    {
        m_ChildMenuItems.Add(submenuItem);
    }

    public void AddChildren(IList<MenuNode> submenus)
    {
        m_ChildMenuItems.AddRange(submenus);
    }

    public void InvokeCallback(object sender, EventArgs args)
    {
        // This is the object that handles the actual menu clicking
        if (_ClickHandler != null)
            _ClickHandler(this._ServerName);
    }
    #endregion

    #region IMenuHandler Implementations
    public ToolStripItem[] GetMenuItems()
    {
        var items = new ToolStripItem[0];

        _MenuItem.DropDownItems.Clear();

        if (IsAllowed(this.NodeType))
        {
            items = new ToolStripItem[]{
                            new ToolStripSeparator(),
                            _MenuItem,
                            new ToolStripSeparator()
                        };
        }
        return items;
    }

    public ObjectExplorerBridge.NodeTypes NodeType
    {
        get { return _TypesNotAllowing; }
        private set { _TypesNotAllowing = value; }
    }

    public ObjectExplorerBridge.NodeTypes AllowedNodeTypes
    {
        get { return this._TypesAllowing; }
        private set { this._TypesAllowing = value; }
    }

    private bool IsAllowed(ObjectExplorerBridge.NodeTypes nodeType)
    {
        // Check the overall set of options first so we can short-circut
        //  if none are allowed... less looping = better performance.
        //
        // Assumption: the mask of allowed types is applied to the parent menu item.
        // If the subitem allows a mask that the parent doesn't, then we won't allow
        // it to execute.  Thus, the correct curation of a menu item is to ensure the
        // mask of the parent includes the capabilities you want available in the subitem

        // An item that allows all types skips the mask check.
        if (AllowedNodeTypes != ObjectExplorerBridge.NodeTypes.All)
        {
            // Quick check to see if this item is trash before we run through the list.
            var isParentTypeAllowed = ((AllowedNodeTypes & nodeType) == nodeType);
            if (nodeType == ObjectExplorerBridge.NodeTypes.None || !isParentTypeAllowed)
            {
                return false;
            }
        }

        // Check each element against the restriction mask and
        //  add every allowed item as a submenu item
        foreach (var menuItem in m_ChildMenuItems)
        {
            menuItem._MenuItem.DropDownItems.Clear();
            if (menuItem.IsAllowed(nodeType))
            {
                this._MenuItem.DropDownItems.Add(menuItem._MenuItem);
            }
        }

        // Without allowed subitems, the item is only shown when it handles a click itself.
        if (this._MenuItem.DropDownItems.Count <= 0)
        {
            return _ClickHandler != null;
        }

        return true;
    }

    public string NodeName
    {
        get { return this._ServerName; }
        private set { this._ServerName = value; }
    }

    public System.ComponentModel.Design.CommandID ContextMenuID
    {
        get { return null; }
    }

    public void DoDefaultAction() { }
    public void FillMenuCommands(System.ComponentModel.Design.IMenuCommandService menuCommandService) { }
    public void InvokeProperties() { }

    public event EventHandler OnRefresh;

    public INodeInformation Parent
    {
        get { return _ParentNode; }
        set
        {
            _ParentNode = value;
            this.NodeType = ObjectExplorerBridge.GetNodeType(new NodeAdapter(value).UrnPath);
        }
    }

    public void UpdateMenuCommandsStatus(System.ComponentModel.Design.MenuCommand menuCommand) { }

    #endregion
}
