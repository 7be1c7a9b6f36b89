/*
 * Edits the custom folders kept in the group of a root tree node and writes them to the settings
 * XML. Selecting the root starts a new unnamed ExplorerItem; selecting a DatabaseNode loads the
 * folder that its RefreshText returns. The editor holds that folder in _selectedFolder, adds
 * conditions to it, and copies the name, row limit and flags into it when Add or Update is
 * clicked. The tree is then rebuilt through CustomFolderTree. OK serializes the whole group into a
 * Profile element. _rootNode must be set before the tree raises events, and Initialize must run
 * before controlValueSelected reads _width.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using SSMSToolsPackFeatures.OeCustomFolders;
using SSMSToolsPackFeatures.Properties;

public partial class CustomFoldersForm : Form
{
    /// <summary>
    /// Its GetGroup() holds every folder item; most handlers dereference it without a null check.
    /// </summary>
    private FolderNodeBase _rootNode;
    /// <summary>
    /// Passed unchanged to every CustomFolderTree rebuild call.
    /// </summary>
    private List<TreeNode> _nodeCount;
    /// <summary>
    /// Original width of txtColumnName, restored whenever the condition type is not Custom.
    /// </summary>
    private int _width;
    /// <summary>
    /// Index of the check box column; CellClick toggles cells only in this column.
    /// </summary>
    private int _routineColumnIndex;

    /// <summary>
    /// Folder being edited: a fresh ExplorerItem when the root is selected, otherwise the result of
    /// RefreshText.
    /// </summary>
    private ExplorerItem _selectedFolder;

    public string ActiveFilter { get; private set; }

    /// <summary>
    /// Adds a Condition column bound to Value and a check box column bound to ToBeDeleted.
    /// Generation is turned off so that a later DataSource does not add extra columns.
    /// </summary>
    private void Initialize()
    {
        _width = txtColumnName.Width;

        dataGridViewOperations.Columns.Add(new DataGridViewTextBoxColumn()
                                           {
                                           DataPropertyName = @"Value"
                                           , HeaderText     = @"Condition"
                                           , AutoSizeMode   = DataGridViewAutoSizeColumnMode.Fill
                                           , DefaultCellStyle = dataGridViewOperations.DefaultCellStyle
                                           });
        _routineColumnIndex = dataGridViewOperations.Columns.Add(new DataGridViewCheckBoxColumn()
        {
            DataPropertyName = @"ToBeDeleted"
            ,
            HeaderText = @""
            ,
            AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader
            ,
            Name = @""
        });
        dataGridViewOperations.AutoGenerateColumns = false;

        // Lists every ConditionTypeEnum value; other handlers detect Custom by comparing the
        // item's ToString with the enum name.
        cboxColumnDataType.DataSource = Enum.GetValues(typeof(ConditionTypeEnum));
        txtColumnName.Height = cboxColumnDataType.Height;
        txtColumnName.ResetText();

        txtColumnName.AutoSize = false;
        txtColumnDefinition.AutoSize = false;

        // With AutoSize off, the height set here sticks, so the keyword box lines up with the
        // combo box.
        txtColumnDefinition.Height = cboxColumnDataType.Height;
        txtColumnDefinition.ResetText();
    }

    /// <summary>
    /// a true means new-folder mode with only Add visible; false shows Delete and Update instead.
    /// Either way the condition inputs are cleared.
    /// </summary>
    private void EnableComponents(bool a)
    {
        cboxColumnDataType.SelectedItem = null;
        cboxColumnDataType.ResetText();
        txtColumnName.ResetText();
        txtColumnDefinition.ResetText();

        btnFolderAdd.Visible = a;
        btnFolderDelete.Visible = !a;
        btnFolderUpdate.Visible = !a;
        groupBoxOperations.Text = a ? @"New Folder:" : @"Folder:";
    }

    /// <summary>
    /// An image key takes precedence; an empty key falls back to copying the numeric index, used
    /// for both normal and selected states.
    /// </summary>
    private void CopyNodeImage(TreeNode source, TreeNode target)
    {
        if (string.IsNullOrEmpty(source.ImageKey))
        {
            target.ImageIndex = source.ImageIndex;
            target.SelectedImageIndex = source.ImageIndex;
            return;
        }

        target.ImageKey = source.ImageKey;
        target.SelectedImageKey = source.ImageKey;
    }

    /// <summary>
    /// The check box turns the whole group on or off, then the folder nodes are rebuilt so the tree
    /// reflects it.
    /// </summary>
    private void UpdateTrigger(object sender, EventArgs e)
    {
        _rootNode.GetGroup().SetEnabled((sender as CheckBox).Checked);
        CustomFolderTree.AddFolderNodes(_rootNode, _nodeCount, _rootNode.GetGroup());
    }

    private void treeview_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
    {
        treeview.SelectedNode = e.Node;
    }

    /// <summary>
    /// The group box starts disabled and stays so for any non-root node that is not a DatabaseNode
    /// with a folder. In that case the details are cleared with null.
    /// </summary>
    private void treeview_AfterSelect(object sender, TreeViewEventArgs e)
    {
        lbNodeFullPathText.Visible = false;
        groupBoxOperations.Enabled = false;

        if (_rootNode != e.Node)
        {
            DatabaseNode item = e.Node as DatabaseNode;

            if (item != null && item.RefreshText() != null)
            {
                _selectedFolder = item.RefreshText();
            }
            else
            {
                LoadFolderDetails(null);
                return;
            }

            EnableComponents(false);
            LoadFolderDetails(_selectedFolder);
            groupBoxOperations.Enabled = true;
            dataGridViewOperations.DataSource = _selectedFolder.GetConditions();
        }
        else
        {
            // Clearing DataSource first drops the previous folder's binding before the new empty
            // condition list is bound.
            _selectedFolder = new ExplorerItem("");
            dataGridViewOperations.DataSource = null;
            dataGridViewOperations.DataSource = _selectedFolder.GetConditions();
            EnableComponents(true);
            groupBoxOperations.Enabled = true;
            LoadFolderDetails(_selectedFolder);
        }
    }

    /// <summary>
    /// Only a successful save rebuilds the tree. Going through null re-raises AfterSelect even if
    /// the root was already selected, resetting the editor to a new folder.
    /// </summary>
    private void btnFolderAdd_Click(object sender, EventArgs e)
    {
        if (SaveSelectedFolder() != null)
        {
            CustomFolderTree.AddFolderNodes(_rootNode, _nodeCount, _rootNode.GetGroup());
            treeview.SelectedNode = null;
            treeview.SelectedNode = _rootNode;
        }
    }

    /// <summary>
    /// Needs both a type and a name. Custom builds a TextFolderCondition from both text boxes; any
    /// other type parses the enum name into an EnumFolderCondition.
    /// </summary>
    private void btnConditionAdd_Click(object sender, EventArgs e)
    {
        if (cboxColumnDataType.SelectedItem == null || txtColumnName.Text == "")
        {
            return;
        }

        FolderCondition condition;
        if (cboxColumnDataType.SelectedItem.ToString() == Enum.GetName(typeof(ConditionTypeEnum), ConditionTypeEnum.Custom))
        {
            condition = new TextFolderCondition(txtColumnName.Text, txtColumnDefinition.Text);
        }
        else
        {
            condition = new EnumFolderCondition((ConditionTypeEnum)Enum.Parse(typeof(ConditionTypeEnum), cboxColumnDataType.SelectedItem.ToString()), txtColumnName.Text);
        }

        _selectedFolder.AddCondition(condition);
        dataGridViewOperations.Refresh();
        cboxColumnDataType.SelectedItem = null;
        txtColumnName.ResetText();
        txtColumnDefinition.ResetText();
    }

    /// <summary>
    /// After a save, the tree is rebuilt and the node with this folder's key is selected again.
    /// </summary>
    private void btnFolderUpdate_Click(object sender, EventArgs e)
    {
        ExplorerItem folder = SaveSelectedFolder();

        if (folder != null)
        {
            CustomFolderTree.RebuildAndSelect(_rootNode, _nodeCount, _rootNode.GetGroup(), folder.GetKey());
        }
    }

    /// <summary>
    /// Returns null without changing anything when nothing is selected or the name clashes. Names
    /// are compared case-insensitively with every other item, so "Tables" blocks "tables"; the
    /// hidden label is shown.
    /// </summary>
    private ExplorerItem SaveSelectedFolder()
    {
        if (_selectedFolder == null || _rootNode == null || _rootNode.GetGroup() == null) return null;

        if (_rootNode.GetGroup().GetItems().Any(item => item != _selectedFolder && string.Equals(item.GetName(), txtFolderName.Text, StringComparison.OrdinalIgnoreCase)))
        {
            lbNodeFullPathText.Visible = true;
            return null;
        }

        _selectedFolder.SetName(txtFolderName.Text);
        _selectedFolder.SetMaxItems(System.Convert.ToInt32(this.cboxMaxCount.Value));
        _selectedFolder.SetExpanded(checkBoxExpanded.Checked ? 1 : 0);
        _selectedFolder.SetShowSystemObjects(cbShowSystemObjects.Checked);

        // The icon is stored under CustomFoldersKey plus the folder id. An existing entry for that
        // key is left as it is.
        var currentNodeFullPath = CustomFolderTree.CustomFoldersKey + _selectedFolder.GetId().ToString();

        if (!treeview.ImageList.Images.ContainsKey(currentNodeFullPath))
        {
            treeview.ImageList.Images.Add(currentNodeFullPath, this.btnIconSelect.BackgroundImage ?? Resources.FolderIcon());
        }

        _rootNode.GetGroup().Add(_selectedFolder);

        var conditions = _selectedFolder.GetConditions();
        // Walks backwards so RemoveAt never shifts an unvisited entry. With three conditions
        // flagged at 0 and 1, index 1 is removed, then 0.
        for (int index = conditions.Count - 1; index >= 0; index--)
        {
            if (conditions[index].ToBeDeleted)
            {
                conditions.RemoveAt(index);
            }
        }

        // treeview.SelectedNode is used directly, so a node must be selected when saving.
        if (_selectedFolder.GetExpanded() != 0)
        {
            treeview.SelectedNode.Expand();
        }
        else
        {
            treeview.SelectedNode.Collapse();
        }

        return _selectedFolder;
    }

    /// <summary>
    /// Removes the folder from the group, rebuilds, and reselects the root through null so the
    /// editor resets.
    /// </summary>
    private void btnFolderDelete_Click(object sender, EventArgs e)
    {
        if (_selectedFolder == null)
        {
            return;
        }

        _rootNode.GetGroup().Remove(_selectedFolder);
        CustomFolderTree.AddFolderNodes(_rootNode, _nodeCount, _rootNode.GetGroup());
        treeview.SelectedNode = null;
        treeview.SelectedNode = _rootNode;
    }

    /// <summary>
    /// Custom narrows the name box to the keyword box's width and shows the keyword panel. Any
    /// other type restores _width and hides it.
    /// </summary>
    private void controlValueSelected(object sender, EventArgs e)
    {
        var cbox = sender as ComboBox;
        if (cbox.SelectedItem == null)
        {
            panelTextField.Visible = false;
            txtColumnName.Width = _width;
            return;
        }

        txtColumnName.Width = cbox.SelectedItem.ToString() == Enum.GetName(typeof(ConditionTypeEnum), ConditionTypeEnum.Custom) ? txtColumnDefinition.Width : _width;

        panelTextField.Visible = (cbox.SelectedItem.ToString() == Enum.GetName(typeof(ConditionTypeEnum), ConditionTypeEnum.Custom));
    }

    /// <summary>
    /// The grid is ReadOnly, so check cells are toggled here: null or false becomes true, and true
    /// becomes false.
    /// </summary>
    void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
    {
        if (e.RowIndex >= 0 && e.ColumnIndex == _routineColumnIndex)
        {
            DataGridViewCheckBoxCell checkCell = (sender as DataGridView)[e.ColumnIndex, e.RowIndex] as DataGridViewCheckBoxCell;
            if (checkCell != null)
            {
                if (checkCell.Value == null || (bool?)checkCell.Value == false)
                {
                    checkCell.Value = true;
                }
                else
                {
                    checkCell.Value = (bool)checkCell.Value == false;
                }
            }
        }
    }

    /// <summary>
    /// Reads the stored XML, merges this group's profile into it, saves the settings, and closes
    /// with OK.
    /// </summary>
    private void Save(object sender, EventArgs e)
    {
        var folderGroup = _rootNode.GetGroup();

        XDocument doc = XDocument.Parse(OeCustomFoldersSettings.GetDefaultInstance().CustomFolders);
        XElement newTableConfig = XElement.Parse(folderGroup.ToXml());

        // Only the first Profile element whose Name matches the group is replaced; if none matches,
        // the group's XML is appended as a new element.
        var elem =
            doc.Root.Elements(@"Profile")
               .Where(a => a.Attribute(@"Name")?.Value == folderGroup.GetName())
               .FirstOrDefault();
        if (elem == null)
        {
            doc.Root.Add(newTableConfig);
        }
        else
        {
            elem.ReplaceWith(newTableConfig);
        }
        OeCustomFoldersSettings.GetDefaultInstance().CustomFolders = doc.ToString();

        OeCustomFoldersSettings.GetDefaultInstance().Save();
        DialogResult = DialogResult.OK;
        Close();
    }

    private void treeview_DragEnter(object sender, DragEventArgs e)
    {
        e.Effect = e.AllowedEffect;
    }

    /// <summary>
    /// Only folder nodes dragged with the right mouse button start a move.
    /// </summary>
    private void treeview_ItemDrag(object sender, ItemDragEventArgs e)
    {
        if (e.Item is FolderNodeBase && e.Button == MouseButtons.Right)
        {
            DoDragDrop(e.Item, DragDropEffects.Move);
        }
    }

    /// <summary>
    /// The DatabaseNode under the cursor becomes selected while dragging. Within 22 pixels of the
    /// bottom or top edge, a message is sent to the tree handle; with a height of 505, Y = 490
    /// gives 512 &gt; 505 and takes the first branch.
    /// </summary>
    private void treeview_DragOver(object sender, DragEventArgs e)
    {
        TreeView tree = sender as TreeView;
        Point point = tree.PointToClient(new Point(e.X, e.Y));

        if (tree.GetNodeAt(point) is DatabaseNode)
        {
            tree.SelectedNode = treeview.GetNodeAt(point);
        }

        if (point.Y + 22 > tree.Height)
        {
            Twin.SendMessage(tree.Handle, 0x115, (IntPtr)1, IntPtr.Zero);
        }
        else if (point.Y < 22)
        {
            Twin.SendMessage(tree.Handle, 0x115, (IntPtr)0, IntPtr.Zero);
        }
    }

    /// <summary>
    /// The presets box is shown only when the combo box already holds items at load time.
    /// </summary>
    private void frmOperationMaster_Load(object sender, EventArgs e)
    {
        groupBoxPresets.Visible = cboxPresets.Items.Count > 0;
    }
}
