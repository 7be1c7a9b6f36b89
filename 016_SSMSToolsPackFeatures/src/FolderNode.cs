/*
 * Wraps a navigable item in a container node, recording whether FolderTreeOperations reports it
 * loaded and carrying an ItemSet state that reads back as empty when unset.
 */
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;

internal sealed class FolderNode : ContainerNode
{
    private ItemSet state;
    private bool loaded;
    private INavigableItem navigableItem;

    public FolderNode()
    {
    }

    public FolderNode(string name, INavigableItem item) : base(name)
    {
        // Loaded status is sampled once here; later changes come only through SetLoaded.
        SetLoaded(FolderTreeOperations.IsLoaded(item));
        SetNavigableItem(item);
    }

    public FolderNode(string name, INavigableItem item, ItemSet state) : this(name, item)
    {
        this.state = state;
    }

    public bool RefreshText()
    {
        return loaded;
    }

    protected void SetLoaded(bool value)
    {
        loaded = value;
    }

    public INavigableItem GetDisplayName()
    {
        return navigableItem;
    }

    private void SetNavigableItem(INavigableItem item)
    {
        navigableItem = item;
    }

    public ItemSet GetState()
    {
        // A null state, left by the shorter constructors or by SetState(null), reads as
        // ItemSet.Empty.
        return state ?? ItemSet.Empty;
    }

    public void SetState(ItemSet value)
    {
        state = value;
    }
}
