/*
 * Edits custom folder groups shown in a tree. Selecting a node loads its filter set into the edit
 * controls and grid. The add, save and remove handlers write changes back to the owner item group
 * and rebuild the nodes through CustomFoldersTree. _currentSubFolder is the state every handler
 * shares: selecting the root gives it a fresh, unnamed FilterSet, so the same editing path also
 * creates folders. The OK handler writes the whole owner group into the stored XML settings, saves
 * them and closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using SSMSToolsPackFeatures.OeCustomFolders;

public partial class CustomFoldersForm : Form
{
	public string CurrentPath { get; private set; }

	private NavigableItemNode _rootFolder;

	private List<TreeNode> _allNodes;

	private int _compareValueDefaultWidth;

	private int _checkColumnIndex;

	private FilterSet _currentSubFolder;

	private void StaticInit()
	{
		// Kept so ConditionType_SelectionChangeCommitted can restore the width after narrowing the
		// box for nested-folder conditions.
		_compareValueDefaultWidth = CompareValue.Width;

		// The returned index marks the check column, and gridView_CellClick ignores every other
		// column. The column is bound to ToBeDeleted, so a checked row is removed by the next
		// UpdateFolderSettings.
		_checkColumnIndex = gridView.Columns.Add(
			new DataGridViewCheckBoxColumn
			{
				HeaderText = "Enable",
				Name = "Enable",
				DataPropertyName = "ToBeDeleted",
				AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader
			});

		gridView.Columns.Add(
			new DataGridViewTextBoxColumn
			{
				DataPropertyName = "Label",
				HeaderText = "Compare Value",
				AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill,
				DefaultCellStyle = gridView.DefaultCellStyle
			});

		// With auto-generation on, binding GetEntries() would add a column for each public
		// property next to the two defined here.
		gridView.AutoGenerateColumns = false;
		// AutoSize is turned off so the Height assignment can match the combo box.
		CompareValue.AutoSize = false;
		CompareValue.Height = ConditionType.Height;
		ValueNameTextBox.AutoSize = false;
		ValueNameTextBox.Height = ConditionType.Height;
		// Handlers compare SelectedItem.ToString() against these enum names.
		ConditionType.DataSource = Enum.GetValues(typeof (ConditionTypeEnum));
		CompareValue.ResetText();
		ValueNameTextBox.ResetText();
	}

	private void InitFormInitialState(bool isNew)
	{
		ConditionType.SelectedItem = null;
		ConditionType.ResetText();
		ValueNameTextBox.ResetText();
		CompareValue.ResetText();
		// isNew is true only when the root is selected. Save and Add subfolder sit at the same
		// location, so exactly one of them is visible.
		bRemoveCurrentSubfolder.Visible = !isNew;
		btnSave.Visible = !isNew;
		bCreateNewSubfolder.Visible = isNew;
		gbEditSection.Text = !isNew ? "Edit Subfolder" : "Add Subfolder";
	}

	private void RestoreImage(TreeNode source, TreeNode target)
	{
		// A node with no image key uses an index, which is copied for both the normal and selected
		// states; otherwise the key is copied.
		if (string.IsNullOrEmpty(source.ImageKey))
		{
			target.ImageIndex = source.ImageIndex;
			target.SelectedImageIndex = source.ImageIndex;
			return;
		}

		target.ImageKey = source.ImageKey;
		target.SelectedImageKey = source.ImageKey;
	}

	private void chbBasedOnCondition_CheckedChanged(object sender, EventArgs e)
	{
		_rootFolder.GetOwner().SetExpanded((sender as CheckBox).Checked);
		// Rebuilds the nodes so the new expanded state shows in the tree.
		CustomFoldersTree.AddFolderNodes(_rootFolder, _allNodes, _rootFolder.GetOwner());
	}

	private void treeView1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
	{
		// Lets a click with any mouse button select the node and so run AfterSelect.
		treeView.SelectedNode = e.Node;
	}

	private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
	{
		lUniquenessError.Visible = false;

		if (e.Node == _rootFolder)
		{
			// The grid is unbound and the section disabled while the new empty set is loaded, then
			// both are restored.
			gridView.DataSource = null;
			gbEditSection.Enabled = false;
			_currentSubFolder = new FilterSet("");
			LoadFilterSet(_currentSubFolder);
			gridView.DataSource = _currentSubFolder.GetEntries();
			InitFormInitialState(true);
			gbEditSection.Enabled = true;
			return;
		}

		ObjectNode node = e.Node as ObjectNode;
		if (node != null && node.RefreshText() != null)
		{
			_currentSubFolder = node.RefreshText();
			gbEditSection.Enabled = true;
			LoadFilterSet(_currentSubFolder);
			InitFormInitialState(false);
			gridView.DataSource = _currentSubFolder.GetEntries();
			return;
		}

		// Nodes that are not ObjectNodes, or whose RefreshText returns null, clear the editor.
		LoadFilterSet(null);
	}

	private void bCreateNewSubfolder_Click(object sender, EventArgs e)
	{
		if (UpdateFolderSettings() != null)
		{
			CustomFoldersTree.AddFolderNodes(_rootFolder, _allNodes, _rootFolder.GetOwner());
			// Clearing the selection first makes AfterSelect fire even if the root was already
			// selected, which resets the form to the add state.
			treeView.SelectedNode = null;
			treeView.SelectedNode = _rootFolder;
		}
	}

	private void bAddConditionValue_Click(object sender, EventArgs e)
	{
		// No rule is added without a condition type and a non-empty compare value.
		if (ConditionType.SelectedItem == null || CompareValue.Text == "")
		{
			return;
		}

		CustomFolderRule rule;
		// ExecAnotherOEFolder takes both text boxes as a name/value pair; every other type is
		// parsed back from its name into a ConditionFilter.
		if (ConditionType.SelectedItem.ToString() ==
		    Enum.GetName(typeof (ConditionTypeEnum), ConditionTypeEnum.ExecAnotherOEFolder))
		{
			rule = new NameValuePair(CompareValue.Text, ValueNameTextBox.Text);
		}
		else
		{
			rule = new ConditionFilter((ConditionTypeEnum) Enum.Parse(typeof (ConditionTypeEnum),
				ConditionType.SelectedItem.ToString()), CompareValue.Text);
		}

		_currentSubFolder.AddEntry(rule);
		gridView.Refresh();
		ConditionType.SelectedItem = null;
		CompareValue.ResetText();
		ValueNameTextBox.ResetText();
	}

	private void btnSave_Click(object sender, EventArgs e)
	{
		var value = UpdateFolderSettings();
		if (value != null)
		{
			// Rebuilds the nodes and reselects the one matching the saved set's description.
			CustomFoldersTree.AddFolderNodesAndSelect(_rootFolder, _allNodes, _rootFolder.GetOwner(), value.GetDescription());
		}
	}

	private FilterSet UpdateFolderSettings()
	{
		if (_currentSubFolder == null || _rootFolder == null || _rootFolder.GetOwner() == null) return null;
		// The name match ignores case, so "Tables" clashes with an existing "tables" unless that
		// folder is the one being edited; nothing is saved then.
		if (_rootFolder.GetOwner().GetItems().Any(folder => folder != _currentSubFolder &&
		                                                    String.Equals(folder.GetLabel(), FolderNameTextBox.Text,
			                                                    StringComparison.OrdinalIgnoreCase)))
		{
			lUniquenessError.Visible = true;
			return null;
		}

		_currentSubFolder.SetLabel(FolderNameTextBox.Text);
		_currentSubFolder.SetLimit(Convert.ToInt32(nudLimit.Value));
		_currentSubFolder.SetEnabled(chbEnabled.Checked);
		// Priority 1 means open on startup; the value decides below whether the selected node
		// expands or collapses.
		_currentSubFolder.SetPriority(chbOpenOnStartup.Checked ? 1 : 0);

		// The key is CustomFoldersKey followed by the sort order, and an image is added only when
		// the key is new, so an existing key keeps its image.
		string imageKey = CustomFoldersTree.CustomFoldersKey + _currentSubFolder.GetSortOrder().ToString();

		if (!treeView.ImageList.Images.ContainsKey(imageKey))
		{
			treeView.ImageList.Images.Add(imageKey,
				bFolderIcon.BackgroundImage ?? SSMSToolsPackFeatures.Properties.Resources.GetBitmap18());
		}

		// Runs for both new and edited sets.
		_rootFolder.GetOwner().AddItem(_currentSubFolder);

		BindingList<CustomFolderRule> entries = _currentSubFolder.GetEntries();
		// Walking backwards keeps unvisited indices valid: with three rows and rows 0 and 2
		// checked, row 2 is removed first, then row 0.
		for (int index = entries.Count - 1; index >= 0; index--)
		{
			if (entries[index].ToBeDeleted)
			{
				entries.RemoveAt(index);
			}
		}

		if (_currentSubFolder.GetPriority() != 0)
		{
			treeView.SelectedNode.Expand();
		}
		else
		{
			treeView.SelectedNode.Collapse();
		}

		return _currentSubFolder;
	}

	private void bRemoveCurrentSubfolder_Click(object sender, EventArgs e)
	{
		if (_currentSubFolder == null) return;
		_rootFolder.GetOwner().RemoveItem(_currentSubFolder);
		CustomFoldersTree.AddFolderNodes(_rootFolder, _allNodes, _rootFolder.GetOwner());

		treeView.SelectedNode = null;
		treeView.SelectedNode = _rootFolder;
	}

	private void ConditionType_SelectionChangeCommitted(object sender, EventArgs e)
	{
		var comboBox = sender as ComboBox;
		if (comboBox.SelectedItem == null)
		{
			pbeOeFolderName.Visible = false;
			// With nothing selected, the nested-folder panel hides and the compare box gets back
			// its full width.
			CompareValue.Width = _compareValueDefaultWidth;
			return;
		}

		bool nestedFolder = comboBox.SelectedItem.ToString() ==
		           Enum.GetName(typeof (ConditionTypeEnum), ConditionTypeEnum.ExecAnotherOEFolder);

		CompareValue.Width = nestedFolder
			? ValueNameTextBox.Width
			: _compareValueDefaultWidth;

		pbeOeFolderName.Visible = nestedFolder;
	}

	private void gridView_CellClick(object sender, DataGridViewCellEventArgs e)
	{
		// Header clicks have row index -1 and are ignored, as are other columns.
		if (e.RowIndex < 0 || e.ColumnIndex != _checkColumnIndex)
			return;

		var dataGridViewCheckBoxCell =
			((DataGridView) sender)[e.ColumnIndex, e.RowIndex] as DataGridViewCheckBoxCell;
		if (dataGridViewCheckBoxCell != null)
		{
			// A cell with no value counts as unchecked, so the first click sets it to true.
			if (dataGridViewCheckBoxCell.Value == null)
			{
				dataGridViewCheckBoxCell.Value = true;
			}
			else
			{
				dataGridViewCheckBoxCell.Value = !(bool) dataGridViewCheckBoxCell.Value;
			}
		}
	}

	private void bSaveConfiguration_Click(object sender, EventArgs e)
	{
		ItemGroup folder = _rootFolder.GetOwner();

		// Each stored folder group is a scriptpart element under the root.
		XDocument customFolders = XDocument.Parse(OeCustomFoldersSettings.GetSettings().CustomFolders);

		// Finds the stored folder whose partname attribute equals the owner's name; an element without
		// that attribute compares as null. When none matches, the new XML is added instead of
		// replacing one.
		var existing =
			customFolders.Root.Elements("scriptpart")
				.Where(element =>
				{
					XAttribute path = element.Attribute("partname");
					return (path == null ? null : path.Value) == folder.GetName();
				})
				.FirstOrDefault();

		XElement replacement = XElement.Parse(folder.ToXml());

		if (existing != null)
		{
			existing.ReplaceWith(replacement);
		}
		else
		{
			customFolders.Root.Add(replacement);
		}

		OeCustomFoldersSettings.GetSettings().CustomFolders = customFolders.ToString();
		OeCustomFoldersSettings.GetSettings().Save();

		DialogResult = DialogResult.OK;

		Close();
	}

	private void OeCustomFoldersForm_DragEnter(object sender, DragEventArgs e)
	{
		e.Effect = e.AllowedEffect;
	}

	private void Treeview1ItemDrag(object sender, ItemDragEventArgs e)
	{
		// Only NavigableItemNode items dragged with the left button start a move.
		if (e.Item is NavigableItemNode && e.Button == MouseButtons.Left)
			DoDragDrop(e.Item, DragDropEffects.Move);
	}

	private void Treeview1DragOver(object sender, DragEventArgs e)
	{
		var tree = sender as TreeView;

		var point = tree.PointToClient(new Point(e.X, e.Y));

		// The hovered ObjectNode becomes the selection, marking the drop target.
		if (tree.GetNodeAt(point) is ObjectNode)
			tree.SelectedNode = treeView.GetNodeAt(point);

		// The tree scrolls near its edges: with a height of 476, a pointer at y 460 gives 480 >
		// 476 and sends parameter 1; a pointer above y 20 sends 0.
		if (point.Y + 20 > tree.Height)
		{
			ServiceLocator.SendMessage(tree.Handle, 0x115, (IntPtr) 1, IntPtr.Zero);
		}
		else if (point.Y < 20)
		{
			ServiceLocator.SendMessage(tree.Handle, 0x115, (IntPtr) 0, IntPtr.Zero);
		}
	}

	private void OeCustomFoldersForm_Load(object sender, EventArgs e)
	{
		// The predefined group is hidden while its combo box has no items.
		gbPredefined.Visible = cbPredefined.Items.Count > 0;
	}
}
