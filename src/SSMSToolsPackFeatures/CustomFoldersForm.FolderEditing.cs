using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SSMSToolsPackFeatures.OeCustomFolders;

/// <summary>
/// The other half of CustomFoldersForm: the form edits the folders of the Object Explorer node it
/// is opened on. Its tree shows a copy of the node with the node's children grouped under the
/// folders, the way the Object Explorer will show them.
/// </summary>
public partial class CustomFoldersForm
{
	public CustomFoldersForm(AddInConnector host, string title, TreeNode selectedNode)
	{
		InitializeComponent();
		StaticInit();
		Text = title;
		CurrentPath = CustomFoldersTree.FolderName(selectedNode);
		ItemGroup owner = CustomFoldersTree.FindFolder(CurrentPath) ?? new ItemGroup(CurrentPath, selectedNode.Text, false);

		treeView.ImageList = (selectedNode.TreeView != null ? selectedNode.TreeView.ImageList : null) ?? new ImageList();
		_rootFolder = new NavigableItemNode(selectedNode.Text, selectedNode as INavigableItem, owner);
		RestoreImage(selectedNode, _rootFolder);
		_allNodes = new List<TreeNode>();
		foreach (TreeNode child in CustomFoldersTree.ChildNodes(selectedNode))
		{
			NavigableItemNode copy = new NavigableItemNode(child.Text, child as INavigableItem, owner);
			RestoreImage(child, copy);
			_allNodes.Add(copy);
		}
		treeView.Nodes.Add(_rootFolder);
		CustomFoldersTree.AddFolderNodes(_rootFolder, _allNodes, owner);
		_rootFolder.Expand();
		treeView.SelectedNode = _rootFolder;
	}

	/// <summary>The set's values in the edit section; without a set, the section is off.</summary>
	private void LoadFilterSet(FilterSet set)
	{
		FolderNameTextBox.Text = set != null ? set.GetLabel() : "";
		nudLimit.Value = set != null ? Math.Max(nudLimit.Minimum, Math.Min(nudLimit.Maximum, set.GetLimit())) : nudLimit.Minimum;
		chbEnabled.Checked = set == null || set.IsEnabled();
		chbOpenOnStartup.Checked = set != null && set.GetPriority() != 0;
		gbEditSection.Enabled = set != null;
	}

	/// <summary>An object dropped on a folder: the folder takes it by its name.</summary>
	private void Treeview1DragDrop(object sender, DragEventArgs e)
	{
		NavigableItemNode dragged = e.Data.GetData(typeof(NavigableItemNode)) as NavigableItemNode;
		ObjectNode target = treeView.GetNodeAt(treeView.PointToClient(new Point(e.X, e.Y))) as ObjectNode;
		if (dragged == null || target == null)
			return;
		target.RefreshText().AddEntry(new ConditionFilter(ConditionTypeEnum.Equal, dragged.Text));
		CustomFoldersTree.AddFolderNodes(_rootFolder, _allNodes, _rootFolder.GetOwner());
	}

	private void bAddPredefined_Click(object sender, EventArgs e)
	{
		FilterSet set = cbPredefined.SelectedItem as FilterSet;
		if (set == null)
			return;
		_rootFolder.GetOwner().AddItem(set);
		CustomFoldersTree.AddFolderNodes(_rootFolder, _allNodes, _rootFolder.GetOwner());
	}

	/// <summary>The folder's icon from an image file.</summary>
	private void bFolderIcon_Click(object sender, EventArgs e)
	{
		using (OpenFileDialog dialog = new OpenFileDialog())
		{
			if (dialog.ShowDialog(this) == DialogResult.OK)
				bFolderIcon.BackgroundImage = Image.FromFile(dialog.FileName);
		}
	}
}
