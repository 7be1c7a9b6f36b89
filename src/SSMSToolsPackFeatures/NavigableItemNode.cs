/*
 * Wraps a navigable item in a tree node, with a ready flag and an optional owning group. The flag
 * is computed once when the node is built, and a missing owner is reported as the default group.
 */
using System;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using PostSharp.Aspects;

internal sealed class NavigableItemNode : ObjectTreeNode
{
    #region 字段

    private ItemGroup owner;
    private Boolean isReady;
    private INavigableItem navigableItem;

    #endregion 字段

    #region 构造函数

    public NavigableItemNode()
    {
    }

    public NavigableItemNode(String text, INavigableItem item)
        : base(text)
    {
        // Readiness is set here, and no code outside this class can change it later.
        this.SetIsReady(CustomFoldersTree.IsChildOfSameContext(item));
        this.SetNavigableItem(item);
    }

    public NavigableItemNode(String text, INavigableItem item, ItemGroup owner)
        : this(text, item)
    {
        this.owner = owner;
    }

    #endregion 构造函数

    #region 方法

    public Boolean RefreshText()
    {
        return this.isReady;
    }

    protected void SetIsReady(Boolean ready)
    {
        this.isReady = ready;
    }

    public INavigableItem GetName()
    {
        return this.navigableItem;
    }

    private void SetNavigableItem(INavigableItem item)
    {
        this.navigableItem = item;
    }

    public ItemGroup GetOwner()
    {
        // A node built without an owner, or given a null one, reports ItemGroup.Default instead of
        // null.
        return this.owner ?? ItemGroup.Default;
    }

    public void SetOwner(ItemGroup group)
    {
        this.owner = group;
    }

    #endregion 方法
}
