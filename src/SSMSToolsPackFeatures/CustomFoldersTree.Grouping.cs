using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SSMSToolsPackFeatures.OeCustomFolders;

/// <summary>
/// The other half of CustomFoldersTree: the connector creates the feature at its start. The
/// folders are defined per Object Explorer node (keyed by the node's context); when such a node is
/// expanded, its children are grouped under the node's folders by their rules.
/// </summary>
public partial class CustomFoldersTree
{
    public CustomFoldersTree(AddInConnector owner) : base(owner)
    {
        ReloadFolders();
        AddMenuButton();
        owner.ObjectExplorer.CurrentNode.AddChild(new ExplorerMenuNode(CustomFoldersKey, ShowCustomFolderForm));
        owner.ObjectExplorer.AddSelectionHandler(HandleTreeNodeEvent);
    }

    /// <summary>The key a node's folders are kept under: its context, else its path in the tree.</summary>
    internal static string FolderName(TreeNode node)
    {
        INavigableItem item = node as INavigableItem;
        return item != null ? item.Context.Context : node.FullPath;
    }

    /// <summary>A node's children, those in its folders included (the folders themselves left out).</summary>
    internal static List<TreeNode> ChildNodes(TreeNode parent)
    {
        List<TreeNode> nodes = new List<TreeNode>();
        foreach (TreeNode child in parent.Nodes)
        {
            if (child is IExplorerNode)
                nodes.AddRange(ChildNodes(child));
            else
                nodes.Add(child);
        }
        return nodes;
    }

    /// <summary>On a node's expansion: the folders defined for the node group its children.</summary>
    private void GroupChildren(HierarchyTreeNode node)
    {
        ItemGroup folder;
        if (node == null || !OeCustomFoldersSettings.Default.Enabled || !folders.TryGetValue(FolderName(node), out folder))
            return;
        AddFolderNodes(node, ChildNodes(node), folder);
    }

    /// <summary>Each folder's icon in the tree's image list, under the key its nodes show.</summary>
    private void AddFolderIcons(List<int> sortOrders, TreeView tree)
    {
        if (tree.ImageList == null)
            tree.ImageList = new ImageList();
        foreach (int sortOrder in sortOrders)
        {
            if (!tree.ImageList.Images.ContainsKey(CustomFoldersKey + sortOrder))
                tree.ImageList.Images.Add(CustomFoldersKey + sortOrder, SSMSToolsPackFeatures.Properties.Resources.GetBitmap18());
        }
    }

    internal static void AddFolderNodesAndSelect(TreeNode parentNode, List<TreeNode> nodes, ItemGroup folder, string selectedName)
    {
        GroupIntoFolders(parentNode, nodes, folder, selectedName);
    }

    /// <summary>
    /// The parent's children anew: a node per folder (in the folders' order), each node under the
    /// first folder whose rules match its item, the others under the parent. A folder shows its
    /// count and opens when its set says so; the folder named selectedName is selected.
    /// </summary>
    private static void GroupIntoFolders(TreeNode parentNode, List<TreeNode> nodes, ItemGroup folder, string selectedName)
    {
        folder.SortItems();
        parentNode.Nodes.Clear();
        Dictionary<FilterSet, ObjectNode> folderNodes = new Dictionary<FilterSet, ObjectNode>();
        ObjectNode selected = null;
        foreach (FilterSet set in folder.GetItems())
        {
            ObjectNode folderNode = new ObjectNode(set);
            folderNodes[set] = folderNode;
            parentNode.Nodes.Add(folderNode);
            if (set.GetDescription() == selectedName)
                selected = folderNode;
        }
        foreach (TreeNode node in nodes)
        {
            node.Remove();
            NavigableItemNode copy = node as NavigableItemNode;
            INavigableItem item = copy != null ? copy.GetName() : node as INavigableItem;
            FilterSet set = item == null ? null : folder.FindItem(item);
            (set == null ? parentNode : folderNodes[set]).Nodes.Add(node);
        }
        foreach (ObjectNode folderNode in folderNodes.Values)
        {
            ((ObjectTreeNode)folderNode).RefreshText();
            if (folderNode.RefreshText().GetPriority() != 0)
                folderNode.Expand();
        }
        if (selected != null && selected.TreeView != null)
            selected.TreeView.SelectedNode = selected;
    }
}

/// <summary>A node that the custom folders add to a tree (a folder or a label), not an object.</summary>
internal interface IExplorerNode
{
}

/// <summary>The texts of the custom folders' nodes.</summary>
internal static class TreeViewItemTitles
{
    /// <summary>A folder's title and the number of objects in it.</summary>
    public const string EditTablesCount = "{0} ({1})";
}

/// <summary>
/// The feature's options, opened from its toolbar button (declared nowhere; written from its
/// caller): whether the custom folders are on. OK saves the setting.
/// </summary>
internal sealed class FolderDialog : Form
{
    private readonly CheckBox enabledCheckBox = new CheckBox { Text = "Enabled", Left = 12, Top = 12, AutoSize = true };

    public FolderDialog()
    {
        Text = CustomFoldersTree.CustomFoldersKey;
        ClientSize = new System.Drawing.Size(240, 80);
        enabledCheckBox.Checked = OeCustomFoldersSettings.Default.Enabled;
        Button ok = new Button { Text = "OK", Left = 72, Top = 44, DialogResult = DialogResult.OK };
        Button cancel = new Button { Text = "Cancel", Left = 156, Top = 44, DialogResult = DialogResult.Cancel };
        ok.Click += delegate
        {
            OeCustomFoldersSettings.Default.Enabled = enabledCheckBox.Checked;
            OeCustomFoldersSettings.Default.Save();
        };
        Controls.AddRange(new Control[] { enabledCheckBox, ok, cancel });
        AcceptButton = ok;
        CancelButton = cancel;
    }
}
