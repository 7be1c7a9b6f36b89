/*
 * Tree node backed by an ExplorerItem, which supplies its icon keys and tooltip. Because it is an
 * IServerNode, parent counts recurse into it.
 */
#pragma warning disable VSTHRD100 // Avoid async void methods
using System.Windows.Forms;

sealed class DatabaseNode : ExplorerNode, IServerNode {

  ExplorerItem explorerItem;

  public DatabaseNode() {
  }

  public DatabaseNode(ExplorerItem item) : base(item.GetName()) {
    SetExplorerItem(item);
    // The key is the custom-folders prefix followed by the item's image index as text.
    ImageKey = CustomFolderTree.CustomFoldersKey + explorerItem.GetImageIndex().ToString();
    SelectedImageKey = CustomFolderTree.CustomFoldersKey + explorerItem.GetImageIndex().ToString();
    ToolTipText = explorerItem.GetToolTip();
  }

  public new ExplorerItem RefreshText() {
    return explorerItem;
  }

  void SetExplorerItem(ExplorerItem item) {
    this.explorerItem = item;
  }

}
