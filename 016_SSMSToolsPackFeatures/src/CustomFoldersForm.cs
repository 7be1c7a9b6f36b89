/*
 * Lets the user edit custom folder definitions shown in a tree view. Selecting a node loads a
 * SearchScope into `_customFolder`, which the add-condition, save and remove handlers then act on,
 * so a node must be selected before they do anything. Saving checks the title is unique, copies
 * the option controls into the scope, adds it to the root node's state and rebuilds the tree
 * through `FolderTreeOperations.k`. OK merges the root state's XML into the stored settings and
 * persists them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using SSMSToolsPack.Features;
using SSMSToolsPackFeatures.OeCustomFolders;

public partial class CustomFoldersForm : Form
{
    /// <summary>
    /// Root of the tree; its `GetState()` holds the collection of scopes that save, remove and OK
    /// all read and change.
    /// </summary>
    private FolderNode RootNode;
    private List<TreeNode> _folderNodes;
    /// <summary>
    /// Width of the value text box, captured in `LoadCFConditions` so it can be restored after a
    /// `LastProperty` selection narrows the box.
    /// </summary>
    private int _conditionValueWidth;
    /// <summary>
    /// Index returned by `Columns.Add` for the checkbox column; the cell-click handler toggles only
    /// cells in this column.
    /// </summary>
    private int columnCheckBoxIndex;
    /// <summary>
    /// Scope being edited. The root node sets a new blank scope, an existing folder node sets its
    /// own scope, and nothing resets it to null afterwards.
    /// </summary>
    private SearchScope _customFolder;
    private string _displayName;

    public string DisplayName
    {
        get { return _displayName; }
        private set { _displayName = value; }
    }

    /// <summary>
    /// Columns are built by hand because auto-generation is off; they bind to each condition's
    /// `EntityName` and `ToAdd` properties. The width is read before the heights change so it
    /// records the designer width.
    /// </summary>
    void LoadCFConditions()
    {
        _conditionValueWidth = customFoldersConditionValueTxtBx.Width;
        conditionsDgvMnMr.AutoGenerateColumns = false;

        var conditionsNameDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
        conditionsNameDataGridViewTextBoxColumn.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
        conditionsNameDataGridViewTextBoxColumn.DataPropertyName = "EntityName";
        conditionsNameDataGridViewTextBoxColumn.HeaderText = @"Name";
        conditionsNameDataGridViewTextBoxColumn.DefaultCellStyle = conditionsDgvMnMr.DefaultCellStyle;

        var columnCheckBox = new DataGridViewCheckBoxColumn();
        columnCheckBox.AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
        columnCheckBox.DataPropertyName = "ToAdd";
        columnCheckBox.HeaderText = @"Create";
        columnCheckBox.Name = @"Create";

        conditionsDgvMnMr.Columns.Add(conditionsNameDataGridViewTextBoxColumn);
        columnCheckBoxIndex = conditionsDgvMnMr.Columns.Add(columnCheckBox);

        conditionTypeCbMnMr.DataSource = Enum.GetValues(typeof (ConditionTypeEnum));
        customFoldersConditionValueTxtBx.AutoSize = false;
        customFoldersConditionValueTxtBx.Height = conditionTypeCbMnMr.Height;
        customFoldersConditionValueTxtBx.ResetText();
        conditionOtherPropertyNameTxtBx.AutoSize = false;
        conditionOtherPropertyNameTxtBx.Height = conditionTypeCbMnMr.Height;
        conditionOtherPropertyNameTxtBx.ResetText();
    }

    /// <summary>
    /// `selected` true is the root, new-folder mode: only Save shows. False is editing an existing
    /// folder: the two remove buttons show and Save hides.
    /// </summary>
    private void ResetConditionsUi(bool selected)
    {
        conditionTypeCbMnMr.SelectedItem = null;
        conditionTypeCbMnMr.ResetText();
        customFoldersConditionValueTxtBx.ResetText();
        conditionOtherPropertyNameTxtBx.ResetText();
        saveCustomFoldersBtn.Visible = selected;
        removeConditionRowBtnMnMr.Visible = !selected;
        removeCustomFolderBtn.Visible = !selected;
        customFolderGroupBoxAdvSetOpt.Text = selected ? Labels.CUSTOM_FOLDERS_S_EDIT_CUSTOM_FOLDER : Labels.CUSTOM_FOLDERS_S_NEW_CUSTOM_FOLDER;
    }

    private void CopyNodeImage(TreeNode source, TreeNode target)
    {
        // An empty key means the source uses an index, so the index is copied; otherwise the key
        // wins. Either way the selected image matches the normal one.
        if (string.IsNullOrEmpty(source.ImageKey))
        {
            target.ImageIndex = source.ImageIndex;
            target.SelectedImageIndex = source.ImageIndex;
        }
        else
        {
            target.ImageKey = source.ImageKey;
            target.SelectedImageKey = source.ImageKey;
        }
    }

    private void TreeViewDragDropAreaOnDragOver(object sender, DragEventArgs drgevent)
    {
        var tv = sender as TreeView;
        var p = tv.PointToClient(new System.Drawing.Point(drgevent.X, drgevent.Y));
        // Selects the object node under the cursor so the user sees where the drop will land.
        if (tv.GetNodeAt(p) is ObjectNode)
            tv.SelectedNode = customFolderTemplateTreeViewDD.GetNodeAt(p);

        // Within 7 pixels of either edge a call is made with 1 (bottom) or 0 (top); e.g. a height
        // of 441 and Y 436 takes the bottom branch.
        if (p.Y + 7 > tv.Height)
            Tandem.a(tv.Handle, 277, (IntPtr) 1, IntPtr.Zero);
        else if (p.Y < 7)
            Tandem.a(tv.Handle, 277, (IntPtr) 0, IntPtr.Zero);
    }

    private void TreeViewDragDropAreaOnDragEnter(object sender, DragEventArgs drgevent)
    {
        // Accepts whatever effect the drag source allows.
        drgevent.Effect = drgevent.AllowedEffect;
    }

    private void TreeViewDragDropAreaOnItemDrag(object sender, ItemDragEventArgs e)
    {
        // Only folder nodes dragged with the left button start a drag, and only as a move.
        if (e.Item is FolderNode && e.Button == System.Windows.Forms.MouseButtons.Left)
            DoDragDrop(e.Item, DragDropEffects.Move);
    }

    private void CfSettingsOnLoad(object sender, EventArgs e)
    {
        // The icon group is shown only when the combo already holds items at load time.
        conditionsGrpBoxAdvSetOpt.Visible = iconsComboBoxAdvSetOpt.Items.Count > 0;
    }

    private void ConditionsDgvOnCellContentClick(object sender, DataGridViewCellEventArgs e)
    {
        // Header clicks (row -1) and other columns are ignored.
        if (e.RowIndex < 0 || e.ColumnIndex != columnCheckBoxIndex)
            return;

        // The grid is read-only, so the checkbox is toggled here: null becomes true, true becomes
        // false, and false or any non-bool value becomes true.
        if ((sender as DataGridView)[e.ColumnIndex, e.RowIndex] is DataGridViewCheckBoxCell cbCell)
        {
            if (cbCell.Value == null)
                cbCell.Value = true;
            else
                cbCell.Value = cbCell.Value is bool b && b ? false : true;
        }
    }

    void OkBtnClickMnMr(object sender, EventArgs e)
    {
        // `XDocument.Parse` throws if the stored settings are not valid XML.
        var doc = XDocument.Parse(OeCustomFoldersSettings.Instance().CustomFolders);
        var state = RootNode.GetState();

        XElement cndSettingElements = XElement.Parse(state.BuildXml());
        // The existing `CustomFolder` element whose `FolderId` equals the state's name is
        // replaced; if there is none, the new element is appended.
        var cfElement = doc.Root.Elements("CustomFolder").FirstOrDefault(p => (string) p.Attribute("FolderId") == state.GetName());

        if (cfElement == null)
            doc.Root.Add(cndSettingElements);
        else
            cfElement.ReplaceWith(cndSettingElements);

        OeCustomFoldersSettings.Instance().CustomFolders = doc.ToString();
        OeCustomFoldersSettings.Instance().Save();

        DialogResult = DialogResult.OK;
        Close();
    }

    private void TemplatesTreeViewNodeMouseClickMnMr(object sender, TreeNodeMouseClickEventArgs e)
    {
        // Selecting the clicked node for any mouse button makes `AfterSelect` load it.
        customFolderTemplateTreeViewDD.SelectedNode = e.Node;
    }

    private void TemplatesTreeViewAfterSelectMnMr(object sender, TreeViewEventArgs e)
    {
        lblError.Visible = false;
        // Non-root object nodes with a scope are opened for editing. Other non-root nodes clear
        // the editor with null. The root starts a blank, unnamed scope.
        if (e.Node != RootNode)
        {
            var newNode = e.Node as ObjectNode;
            if (newNode != null && newNode.RefreshText() != null)
            {
                // `RefreshText` is called a second time here to fetch the scope.
                _customFolder = newNode.RefreshText();
                conditionsDgvMnMr.DataSource = _customFolder.GetItems();
                ResetConditionsUi(false);
                customFolderGroupBoxAdvSetOpt.Enabled = true;
                PrepExistingCFSettings(_customFolder);
            }
            else
            {
                PrepExistingCFSettings(null);
            }
        }
        else
        {
            _customFolder = new SearchScope("");
            PrepExistingCFSettings(_customFolder);
            ResetConditionsUi(true);
            // Setting the source to null first forces the grid to rebind.
            conditionsDgvMnMr.DataSource = null;
            conditionsDgvMnMr.DataSource = _customFolder.GetItems();
            customFolderGroupBoxAdvSetOpt.Enabled = true;
        }
    }

    private void ConditionTypeCbMnMrOnSelectionChangeCommitted(object sender, EventArgs e)
    {
        var box = sender as ComboBox;
        if (box.SelectedItem == null)
        {
            panelExtended.Visible = false;
            customFoldersConditionValueTxtBx.Width = _conditionValueWidth;
        }
        else
        {
            // Choosing `LastProperty` shows the extra property-name panel and gives the value box
            // that name box's width (134); any other choice restores the saved width.
            var lastPropertySelected = box.SelectedItem.ToString() == Enum.GetName(typeof(ConditionTypeEnum), ConditionTypeEnum.LastProperty);
            customFoldersConditionValueTxtBx.Width = lastPropertySelected ? conditionOtherPropertyNameTxtBx.Width : _conditionValueWidth;
            panelExtended.Visible = lastPropertySelected;
        }
    }

    /// <summary>
    /// Used as the duplicate-title test: true when another scope has the same title, ignoring case.
    /// The scope being edited is skipped, so saving it under its own name passes.
    /// </summary>
    bool BuildTreeViewNodeContext(SearchScope scope)
    {
        if (scope == _customFolder)
            return false;

        return String.Equals(scope.GetTitle(), customFoldersNameTxtBx.Text, StringComparison.CurrentCultureIgnoreCase);
    }

    private SearchScope SaveCustomFolder()
    {
        // Returns null, without changes, when nothing is loaded, or after showing `lblError` when
        // the title is a duplicate.
        if (_customFolder == null || RootNode == null || RootNode.GetState() == null)
            return null;

        if (RootNode.GetState().GetItems().Any(BuildTreeViewNodeContext))
        {
            lblError.Visible = true;
            return null;
        }

        _customFolder.SetTitle(customFoldersNameTxtBx.Text);
        // Show-first sets Enabled, the logical-folder checkbox sets depth to 1 or 0, and the 0–500
        // spinner value sets priority.
        _customFolder.SetEnabled(chkShowFoldersFirstAdvSetOpt.Checked);
        _customFolder.SetDepth(chkLogicalFolderSystemAdvSetOpt.Checked ? 1 : 0);
        _customFolder.SetPriority(Convert.ToInt32(maxSubfoldersNmrcUpDwnMnMr.Value));

        // The image key is `FolderTreeOperations.bat` plus the scope's count. An image is added
        // once per key, using the bundled resource when the button has no background image.
        string imageKey = FolderTreeOperations.bat + _customFolder.GetCount().ToString();
        if (!customFolderTemplateTreeViewDD.ImageList.Images.ContainsKey(imageKey))
            customFolderTemplateTreeViewDD.ImageList.Images.Add(imageKey, changeIconCustomFolderBtnAdvSetOpt.BackgroundImage ?? SSMSToolsPackFeatures.Properties.Resources.r());

        RootNode.GetState().AddItem(_customFolder);

        var conditions = _customFolder.GetItems();
        // Iterates backwards so `RemoveAt` doesn't shift rows still to be checked.
        for (int i = conditions.Count - 1; i >= 0; i--)
        {
            if (conditions[i].ToBeDeleted)
                conditions.RemoveAt(i);
        }

        if (_customFolder.GetDepth() != 0)
            customFolderTemplateTreeViewDD.SelectedNode.Expand();
        else
            customFolderTemplateTreeViewDD.SelectedNode.Collapse();

        return _customFolder;
    }

    private void SaveConfirmationFormClick(object sender, EventArgs e)
    {
        if (SaveCustomFolder() != null)
        {
            // After a successful save the tree is rebuilt. Clearing the selection and then
            // selecting the root forces `AfterSelect` even if the root was already selected,
            // resetting the editor to a blank folder.
            FolderTreeOperations.k(RootNode, _folderNodes, RootNode.GetState());
            customFolderTemplateTreeViewDD.SelectedNode = null;
            customFolderTemplateTreeViewDD.SelectedNode = RootNode;
        }
    }

    private void RemoveConditionRowBtnMnMrOnClick(object sender, EventArgs e)
    {
        // The folder is saved first (which also drops rows flagged for deletion); `l` is called
        // only if that save succeeds.
        var customFolder = SaveCustomFolder();
        if (customFolder != null)
            FolderTreeOperations.l(RootNode, _folderNodes, RootNode.GetState(), customFolder.GetLabel());
    }

    private void NewConditionBtnMnMrOnClick(object sender, EventArgs e)
    {
        // Needs a condition type and a non-empty value. A `LastProperty` entry becomes a
        // `StringPairCondition` of the two texts; any other type is parsed back from its name.
        if (conditionTypeCbMnMr.SelectedItem == null || customFoldersConditionValueTxtBx.Text == "")
            return;

        CustomFolderCondition condition;

        if (conditionTypeCbMnMr.SelectedItem.ToString() != Enum.GetName(typeof(ConditionTypeEnum), ConditionTypeEnum.LastProperty))
            condition = new CustomFolderCondition2((ConditionTypeEnum)Enum.Parse(typeof(ConditionTypeEnum), conditionTypeCbMnMr.SelectedItem.ToString()), customFoldersConditionValueTxtBx.Text);
        else
            condition = new StringPairCondition(customFoldersConditionValueTxtBx.Text, conditionOtherPropertyNameTxtBx.Text);

        _customFolder.AddItem(condition);
        conditionTypeCbMnMr.SelectedItem = null;
        customFoldersConditionValueTxtBx.ResetText();
        conditionOtherPropertyNameTxtBx.ResetText();
        // Refresh redraws the bound grid so the new row appears.
        conditionsDgvMnMr.Refresh();
    }

    private void RemoveNodeBtnMnMrOnClick(object sender, EventArgs e)
    {
        if (_customFolder != null)
        {
            // Removes the edited scope, rebuilds the tree and reselects the root, as saving does.
            RootNode.GetState().RemoveItem(_customFolder);
            FolderTreeOperations.k(RootNode, _folderNodes, RootNode.GetState());
            customFolderTemplateTreeViewDD.SelectedNode = null;
            customFolderTemplateTreeViewDD.SelectedNode = RootNode;
        }
    }

    private void ChkOptionsCheckedChanged(object sender, EventArgs e)
    {
        var box = (CheckBox)sender;
        // Writes the Enable flag into the root state and rebuilds the tree at once, before OK is
        // pressed.
        RootNode.GetState().SetIsEnabled(box.Checked);
        FolderTreeOperations.k(RootNode, _folderNodes, RootNode.GetState());
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
            components.Dispose();
        base.Dispose(disposing);
    }
}
