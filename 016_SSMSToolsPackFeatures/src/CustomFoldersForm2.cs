/*
 * Loads custom folder settings from XML into three tables of one data set (folders, their items,
 * and the items' conditions) and shows them in three read-only grids. LoadFolders links each item
 * row to its folder by name and each condition row to its item by label. SaveCustomFolders stores
 * the check box state and removes from the stored XML every folder, item or condition whose key
 * appears in rows picked by a filter. It then calls the base save and reloads the tables from the
 * saved XML. In each grid, clicking the last column toggles that checkbox.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using SSMSToolsPackFeatures.OeCustomFolders;

// ReSharper disable PossibleNullReferenceException

/// <inheritdoc />
public partial class CustomFoldersForm2 : Dn_BaseSettingsForm {
    /// <summary>
    /// Holds the folders, items and conditions tables that LoadFolders fills and SaveCustomFolders
    /// reads.
    /// </summary>
    private DataSet dataSet;
    private IContainer components;
    private SplitContainer mainSplitContainer;
    private DataGridView itemsGrid;
    private DataGridView conditionsGrid;
    private Label titleLabel;
    private DataGridView foldersGrid;
    private SplitContainer detailsSplitContainer;
    private CheckBox enabledCheckBox;
    private Panel folderPanel;
    private Button actionButton;
    private TextBox nameTextBox;
    private Label errorLabel;
    private Label nameLabel;

    public CustomFoldersForm2() {
        InitializeComponent();
        InitializeData();
    }

    private void LoadFolders(string customFoldersXml) {
        // Clearing first makes a reload replace the rows instead of appending duplicates.
        dataSet.Clear();
        DataTable foldersTable = dataSet.Tables[StringTable.fj(46578)];
        DataTable itemsTable = dataSet.Tables[StringTable.fj(46576)];
        DataTable conditionsTable = dataSet.Tables[StringTable.fj(46581)];
        // Only direct children of the root with the given element name are read, and each one is
        // parsed again from its own XML text.
        foreach (XElement folderElement in XDocument.Parse(customFoldersXml).Root.Elements(StringTable.fj(46590))) {
            ItemSet folder = ItemSet.Parse(folderElement.ToString());
            object[] folderRow = new object[ConstantProvider.fn(16)];
            folderRow[ConstantProvider.fn(0)] = folder.GetName();
            folderRow[ConstantProvider.fn(1)] = folder.GetDescription();
            folderRow[ConstantProvider.fn(4)] = folder.GetIsEnabled();
            folderRow[ConstantProvider.fn(17)] = ConstantProvider.fn(0) != 0;
            foldersTable.Rows.Add(folderRow);
            foreach (SearchScope item in folder.GetItems()) {
                object[] itemRow = new object[ConstantProvider.fn(16)];
                // The first slot of an item row holds the folder name, which ties the row to its
                // parent folder.
                itemRow[ConstantProvider.fn(0)] = folder.GetName();
                itemRow[ConstantProvider.fn(1)] = item.GetLabel();
                itemRow[ConstantProvider.fn(4)] = item.GetTitle();
                itemRow[ConstantProvider.fn(17)] = ConstantProvider.fn(0) != 0;
                itemsTable.Rows.Add(itemRow);
                foreach (CustomFolderCondition condition in item.GetItems()) {
                    object[] conditionRow = new object[ConstantProvider.fn(16)];
                    // Condition rows are tied to their item by label, not by folder, so items with
                    // the same label in different folders share a key.
                    conditionRow[ConstantProvider.fn(0)] = item.GetLabel();
                    conditionRow[ConstantProvider.fn(1)] = condition.Id;
                    conditionRow[ConstantProvider.fn(4)] = condition.Name;
                    conditionRow[ConstantProvider.fn(17)] = ConstantProvider.fn(0) != 0;
                    conditionsTable.Rows.Add(conditionRow);
                }
            }
        }
        // Marks every loaded row as unchanged, so later change tracking reflects only what happens
        // after the load.
        dataSet.AcceptChanges();
    }

    protected override bool SaveCustomFolders() {
        OeCustomFoldersSettings.Instance().Enabled = enabledCheckBox.Checked;
        XDocument document = XDocument.Parse(OeCustomFoldersSettings.Instance().CustomFolders);
        DataTable foldersTable = dataSet.Tables[StringTable.fj(46604)];
        DataTable itemsTable = dataSet.Tables[StringTable.fj(46606)];
        DataTable conditionsTable = dataSet.Tables[StringTable.fj(46586)];
        // The same filter is applied to all three tables, and the rows it returns decide what gets
        // removed below.
        DataRow[] folderRows = foldersTable.Select(StringTable.fj(46599));
        DataRow[] itemRows = itemsTable.Select(StringTable.fj(46599));
        DataRow[] conditionRows = conditionsTable.Select(StringTable.fj(46599));
        List<XElement> folderElements = document.Root.Elements(StringTable.fj(46588)).ToList();
        // Walking from last to first means a removal cannot shift the index of an entry not yet
        // visited.
        for (int folderIndex = folderElements.Count - ConstantProvider.fn(1); folderIndex >= ConstantProvider.fn(0); folderIndex -= ConstantProvider.fn(1)) {
            XElement folderElement = folderElements[folderIndex];
            ItemSet folder = ItemSet.Parse(folderElement.ToString());
            // A match removes the whole folder element, items and conditions included, so none of
            // its children are checked.
            if (folderRows.Any(row => row[StringTable.fj(47066)].ToString() == folder.GetName())) {
                folderElement.Remove();
            } else {
                BindingList<SearchScope> items = folder.GetItems();
                for (int itemIndex = items.Count - ConstantProvider.fn(1); itemIndex >= ConstantProvider.fn(0); itemIndex -= ConstantProvider.fn(1)) {
                    SearchScope item = items[itemIndex];
                    // The match is on label alone, so a picked item row removes items with that
                    // label from every folder that is kept.
                    if (itemRows.Any(row => row[StringTable.fj(47075)].ToString() == item.GetLabel())) {
                        folder.RemoveItem(item);
                    } else {
                        List<CustomFolderCondition> conditions = item.GetItems().ToList();
                        for (int conditionIndex = conditions.Count - ConstantProvider.fn(1); conditionIndex >= ConstantProvider.fn(0); conditionIndex -= ConstantProvider.fn(1)) {
                            CustomFolderCondition condition = conditions[conditionIndex];
                            // Conditions are matched by Id across all kept items in the same way.
                            if (conditionRows.Any(row => row[StringTable.fj(47081)].ToString() == condition.Id)) {
                                item.RemoveItem(condition);
                            }
                        }
                    }
                }
                // The pruned folder is rebuilt to XML and swapped into the document at the same
                // position.
                XElement newFolderElement = XElement.Parse(folder.BuildXml());
                folderElement.ReplaceWith(newFolderElement);
            }
        }
        OeCustomFoldersSettings.Instance().CustomFolders = document.ToString();
        // The base result is returned even though the reload below always runs afterwards.
        bool result = base.SaveCustomFolders();
        // Reloading from the saved XML refills the tables and accepts the changes, so the grids
        // show the stored state.
        LoadFolders(OeCustomFoldersSettings.Instance().CustomFolders);
        return result;
    }

    /// <summary>
    /// Clicks on header rows and on any column except the last are ignored, and a click in the last
    /// column toggles its checkbox.
    /// </summary>
    private void FoldersGrid_CellClick(object sender, DataGridViewCellEventArgs e) {
        DataGridView grid = sender as DataGridView;
        int lastColumnIndex = grid.Columns.Count - ConstantProvider.fn(1);
        // A click on the column header gives a negative row index.
        if (e.RowIndex < ConstantProvider.fn(0)) {
            return;
        }
        if (e.ColumnIndex != lastColumnIndex) {
            return;
        }
        DataGridViewCheckBoxCell checkCell = grid[e.ColumnIndex, e.RowIndex] as DataGridViewCheckBoxCell;
        if (checkCell != null) {
            // The cell's current value is turned into 0 or 1, and the new value is whether that
            // number equals ConstantProvider.fn(0).
            checkCell.Value = ((bool)checkCell.Value ? 1 : 0) == ConstantProvider.fn(0);
        }
    }

    /// <summary>
    /// Same toggle as FoldersGrid_CellClick, for the items grid.
    /// </summary>
    private void ItemsGrid_CellClick(object sender, DataGridViewCellEventArgs e) {
        DataGridView grid = sender as DataGridView;
        int lastColumnIndex = grid.Columns.Count - ConstantProvider.fn(1);
        if (e.RowIndex < ConstantProvider.fn(0)) {
            return;
        }
        if (e.ColumnIndex != lastColumnIndex) {
            return;
        }
        DataGridViewCheckBoxCell checkCell = grid[e.ColumnIndex, e.RowIndex] as DataGridViewCheckBoxCell;
        if (checkCell != null) {
            checkCell.Value = ((bool)checkCell.Value ? 1 : 0) == ConstantProvider.fn(0);
        }
    }

    /// <summary>
    /// Same toggle as FoldersGrid_CellClick, for the conditions grid.
    /// </summary>
    private void ConditionsGrid_CellClick(object sender, DataGridViewCellEventArgs e) {
        DataGridView grid = sender as DataGridView;
        int lastColumnIndex = grid.Columns.Count - ConstantProvider.fn(1);
        if (e.RowIndex < ConstantProvider.fn(0)) {
            return;
        }
        if (e.ColumnIndex != lastColumnIndex) {
            return;
        }
        DataGridViewCheckBoxCell checkCell = grid[e.ColumnIndex, e.RowIndex] as DataGridViewCheckBoxCell;
        if (checkCell != null) {
            checkCell.Value = ((bool)checkCell.Value ? 1 : 0) == ConstantProvider.fn(0);
        }
    }

    protected override void Dispose(bool disposing) {
        if (disposing && components != null) {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the controls. On one side, the main split container holds the folders grid and a
    /// panel with a name box, an action button and a hidden error label. On the other side sit the
    /// items and conditions grids, split by a second container. Each grid gets its styles and its
    /// CellClick handler, and layout stays suspended until every property is set.
    /// </summary>
    private void InitializeComponent() {
        DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
        DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
        mainSplitContainer = new SplitContainer();
        foldersGrid = new DataGridView();
        detailsSplitContainer = new SplitContainer();
        itemsGrid = new DataGridView();
        conditionsGrid = new DataGridView();
        titleLabel = new Label();
        enabledCheckBox = new CheckBox();
        folderPanel = new Panel();
        nameTextBox = new TextBox();
        actionButton = new Button();
        errorLabel = new Label();
        nameLabel = new Label();
        ((ISupportInitialize)mainSplitContainer).BeginInit();
        mainSplitContainer.Panel1.SuspendLayout();
        mainSplitContainer.Panel2.SuspendLayout();
        mainSplitContainer.SuspendLayout();
        ((ISupportInitialize)foldersGrid).BeginInit();
        ((ISupportInitialize)detailsSplitContainer).BeginInit();
        detailsSplitContainer.Panel1.SuspendLayout();
        detailsSplitContainer.Panel2.SuspendLayout();
        detailsSplitContainer.SuspendLayout();
        ((ISupportInitialize)itemsGrid).BeginInit();
        ((ISupportInitialize)conditionsGrid).BeginInit();
        folderPanel.SuspendLayout();
        SuspendLayout();
        // mainSplitContainer
        mainSplitContainer.Anchor = (AnchorStyles)ConstantProvider.fn(35);
        mainSplitContainer.Location = new Point(ConstantProvider.fn(49), ConstantProvider.fn(181));
        mainSplitContainer.Name = StringTable.fj(46745);
        mainSplitContainer.Panel1.Controls.Add(foldersGrid);
        mainSplitContainer.Panel1.Controls.Add(folderPanel);
        mainSplitContainer.Panel2.Controls.Add(detailsSplitContainer);
        mainSplitContainer.Size = new Size(ConstantProvider.fn(66), ConstantProvider.fn(444));
        mainSplitContainer.SplitterDistance = ConstantProvider.fn(438);
        mainSplitContainer.TabIndex = ConstantProvider.fn(246);
        // foldersGrid
        foldersGrid.AllowUserToAddRows = ConstantProvider.fn(0) != 0;
        foldersGrid.AllowUserToDeleteRows = ConstantProvider.fn(0) != 0;
        foldersGrid.AllowUserToResizeRows = ConstantProvider.fn(0) != 0;
        foldersGrid.AutoSizeColumnsMode = (DataGridViewAutoSizeColumnsMode)ConstantProvider.fn(4);
        foldersGrid.AutoSizeRowsMode = (DataGridViewAutoSizeRowsMode)ConstantProvider.fn(46);
        foldersGrid.BackgroundColor = Color.White;
        foldersGrid.ColumnHeadersBorderStyle = (DataGridViewHeaderBorderStyle)ConstantProvider.fn(1);
        dataGridViewCellStyle1.Alignment = (DataGridViewContentAlignment)ConstantProvider.fn(34);
        dataGridViewCellStyle1.BackColor = SystemColors.Control;
        dataGridViewCellStyle1.Font = new Font(StringTable.fj(46761), ConstantProvider.fp(0), (FontStyle)ConstantProvider.fn(0), (GraphicsUnit)ConstantProvider.fn(17), (byte)ConstantProvider.fn(62));
        dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
        dataGridViewCellStyle1.SelectionBackColor = SystemColors.Control;
        dataGridViewCellStyle1.SelectionForeColor = SystemColors.ControlText;
        dataGridViewCellStyle1.WrapMode = (DataGridViewTriState)ConstantProvider.fn(1);
        foldersGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
        foldersGrid.ColumnHeadersHeight = ConstantProvider.fn(28);
        foldersGrid.ColumnHeadersHeightSizeMode = (DataGridViewColumnHeadersHeightSizeMode)ConstantProvider.fn(1);
        dataGridViewCellStyle2.Alignment = (DataGridViewContentAlignment)ConstantProvider.fn(34);
        dataGridViewCellStyle2.BackColor = SystemColors.Window;
        dataGridViewCellStyle2.Font = new Font(StringTable.fj(46761), ConstantProvider.fp(6), (FontStyle)ConstantProvider.fn(0), (GraphicsUnit)ConstantProvider.fn(17), (byte)ConstantProvider.fn(62));
        dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
        dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
        dataGridViewCellStyle2.SelectionForeColor = SystemColors.HighlightText;
        dataGridViewCellStyle2.WrapMode = (DataGridViewTriState)ConstantProvider.fn(4);
        foldersGrid.DefaultCellStyle = dataGridViewCellStyle2;
        foldersGrid.Dock = (DockStyle)ConstantProvider.fn(22);
        foldersGrid.EnableHeadersVisualStyles = ConstantProvider.fn(0) != 0;
        foldersGrid.GridColor = SystemColors.Control;
        foldersGrid.Location = new Point(ConstantProvider.fn(0), ConstantProvider.fn(0));
        foldersGrid.MultiSelect = ConstantProvider.fn(0) != 0;
        foldersGrid.Name = StringTable.fj(46788);
        foldersGrid.ReadOnly = ConstantProvider.fn(1) != 0;
        foldersGrid.RowHeadersVisible = ConstantProvider.fn(0) != 0;
        foldersGrid.RowHeadersWidthSizeMode = (DataGridViewRowHeadersWidthSizeMode)ConstantProvider.fn(1);
        foldersGrid.RowTemplate.DividerHeight = ConstantProvider.fn(1);
        foldersGrid.RowTemplate.Height = ConstantProvider.fn(65);
        foldersGrid.SelectionMode = (DataGridViewSelectionMode)ConstantProvider.fn(0);
        foldersGrid.Size = new Size(ConstantProvider.fn(438), ConstantProvider.fn(240));
        foldersGrid.TabIndex = ConstantProvider.fn(17);
        foldersGrid.CellClick += FoldersGrid_CellClick;
        // detailsSplitContainer
        detailsSplitContainer.Dock = (DockStyle)ConstantProvider.fn(22);
        detailsSplitContainer.Location = new Point(ConstantProvider.fn(0), ConstantProvider.fn(0));
        detailsSplitContainer.Name = StringTable.fj(46795);
        detailsSplitContainer.Orientation = (Orientation)ConstantProvider.fn(0);
        detailsSplitContainer.Panel1.Controls.Add(itemsGrid);
        detailsSplitContainer.Panel2.Controls.Add(conditionsGrid);
        detailsSplitContainer.Size = new Size(ConstantProvider.fn(226), ConstantProvider.fn(444));
        detailsSplitContainer.SplitterDistance = ConstantProvider.fn(245);
        detailsSplitContainer.TabIndex = ConstantProvider.fn(17);
        // itemsGrid
        itemsGrid.AllowUserToAddRows = ConstantProvider.fn(0) != 0;
        itemsGrid.AllowUserToDeleteRows = ConstantProvider.fn(0) != 0;
        itemsGrid.AllowUserToResizeRows = ConstantProvider.fn(0) != 0;
        itemsGrid.AutoSizeColumnsMode = (DataGridViewAutoSizeColumnsMode)ConstantProvider.fn(4);
        itemsGrid.AutoSizeRowsMode = (DataGridViewAutoSizeRowsMode)ConstantProvider.fn(46);
        itemsGrid.BackgroundColor = Color.White;
        itemsGrid.ColumnHeadersBorderStyle = (DataGridViewHeaderBorderStyle)ConstantProvider.fn(1);
        dataGridViewCellStyle3.Alignment = (DataGridViewContentAlignment)ConstantProvider.fn(34);
        dataGridViewCellStyle3.BackColor = SystemColors.Control;
        dataGridViewCellStyle3.Font = new Font(StringTable.fj(46761), ConstantProvider.fp(0), (FontStyle)ConstantProvider.fn(0), (GraphicsUnit)ConstantProvider.fn(17), (byte)ConstantProvider.fn(62));
        dataGridViewCellStyle3.ForeColor = SystemColors.ControlText;
        dataGridViewCellStyle3.SelectionBackColor = SystemColors.Control;
        dataGridViewCellStyle3.SelectionForeColor = SystemColors.ControlText;
        dataGridViewCellStyle3.WrapMode = (DataGridViewTriState)ConstantProvider.fn(1);
        itemsGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle3;
        itemsGrid.ColumnHeadersHeight = ConstantProvider.fn(28);
        itemsGrid.ColumnHeadersHeightSizeMode = (DataGridViewColumnHeadersHeightSizeMode)ConstantProvider.fn(1);
        dataGridViewCellStyle4.Alignment = (DataGridViewContentAlignment)ConstantProvider.fn(34);
        dataGridViewCellStyle4.BackColor = SystemColors.Window;
        dataGridViewCellStyle4.Font = new Font(StringTable.fj(46761), ConstantProvider.fp(6), (FontStyle)ConstantProvider.fn(0), (GraphicsUnit)ConstantProvider.fn(17), (byte)ConstantProvider.fn(62));
        dataGridViewCellStyle4.ForeColor = SystemColors.ControlText;
        dataGridViewCellStyle4.SelectionBackColor = SystemColors.Highlight;
        dataGridViewCellStyle4.SelectionForeColor = SystemColors.HighlightText;
        dataGridViewCellStyle4.WrapMode = (DataGridViewTriState)ConstantProvider.fn(4);
        itemsGrid.DefaultCellStyle = dataGridViewCellStyle4;
        itemsGrid.Dock = (DockStyle)ConstantProvider.fn(22);
        itemsGrid.EnableHeadersVisualStyles = ConstantProvider.fn(0) != 0;
        itemsGrid.GridColor = SystemColors.Control;
        itemsGrid.Location = new Point(ConstantProvider.fn(0), ConstantProvider.fn(0));
        itemsGrid.MultiSelect = ConstantProvider.fn(0) != 0;
        itemsGrid.Name = StringTable.fj(46811);
        itemsGrid.ReadOnly = ConstantProvider.fn(1) != 0;
        itemsGrid.RowHeadersVisible = ConstantProvider.fn(0) != 0;
        itemsGrid.RowHeadersWidthSizeMode = (DataGridViewRowHeadersWidthSizeMode)ConstantProvider.fn(1);
        itemsGrid.RowTemplate.DividerHeight = ConstantProvider.fn(1);
        itemsGrid.RowTemplate.Height = ConstantProvider.fn(65);
        itemsGrid.SelectionMode = (DataGridViewSelectionMode)ConstantProvider.fn(0);
        itemsGrid.Size = new Size(ConstantProvider.fn(226), ConstantProvider.fn(245));
        itemsGrid.TabIndex = ConstantProvider.fn(1);
        itemsGrid.CellClick += ItemsGrid_CellClick;
        // conditionsGrid
        conditionsGrid.AllowUserToAddRows = ConstantProvider.fn(0) != 0;
        conditionsGrid.AllowUserToDeleteRows = ConstantProvider.fn(0) != 0;
        conditionsGrid.AllowUserToResizeRows = ConstantProvider.fn(0) != 0;
        conditionsGrid.AutoSizeColumnsMode = (DataGridViewAutoSizeColumnsMode)ConstantProvider.fn(4);
        conditionsGrid.AutoSizeRowsMode = (DataGridViewAutoSizeRowsMode)ConstantProvider.fn(46);
        conditionsGrid.BackgroundColor = Color.White;
        conditionsGrid.ColumnHeadersBorderStyle = (DataGridViewHeaderBorderStyle)ConstantProvider.fn(1);
        dataGridViewCellStyle5.Alignment = (DataGridViewContentAlignment)ConstantProvider.fn(34);
        dataGridViewCellStyle5.BackColor = SystemColors.Control;
        dataGridViewCellStyle5.Font = new Font(StringTable.fj(46761), ConstantProvider.fp(0), (FontStyle)ConstantProvider.fn(0), (GraphicsUnit)ConstantProvider.fn(17), (byte)ConstantProvider.fn(62));
        dataGridViewCellStyle5.ForeColor = SystemColors.ControlText;
        dataGridViewCellStyle5.SelectionBackColor = SystemColors.Control;
        dataGridViewCellStyle5.SelectionForeColor = SystemColors.ControlText;
        dataGridViewCellStyle5.WrapMode = (DataGridViewTriState)ConstantProvider.fn(1);
        conditionsGrid.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
        conditionsGrid.ColumnHeadersHeight = ConstantProvider.fn(28);
        conditionsGrid.ColumnHeadersHeightSizeMode = (DataGridViewColumnHeadersHeightSizeMode)ConstantProvider.fn(1);
        dataGridViewCellStyle6.Alignment = (DataGridViewContentAlignment)ConstantProvider.fn(34);
        dataGridViewCellStyle6.BackColor = SystemColors.Window;
        dataGridViewCellStyle6.Font = new Font(StringTable.fj(46761), ConstantProvider.fp(6), (FontStyle)ConstantProvider.fn(0), (GraphicsUnit)ConstantProvider.fn(17), (byte)ConstantProvider.fn(62));
        dataGridViewCellStyle6.ForeColor = SystemColors.ControlText;
        dataGridViewCellStyle6.SelectionBackColor = SystemColors.Highlight;
        dataGridViewCellStyle6.SelectionForeColor = SystemColors.HighlightText;
        dataGridViewCellStyle6.WrapMode = (DataGridViewTriState)ConstantProvider.fn(4);
        conditionsGrid.DefaultCellStyle = dataGridViewCellStyle6;
        conditionsGrid.Dock = (DockStyle)ConstantProvider.fn(22);
        conditionsGrid.EnableHeadersVisualStyles = ConstantProvider.fn(0) != 0;
        conditionsGrid.GridColor = SystemColors.Control;
        conditionsGrid.Location = new Point(ConstantProvider.fn(0), ConstantProvider.fn(0));
        conditionsGrid.MultiSelect = ConstantProvider.fn(0) != 0;
        conditionsGrid.Name = StringTable.fj(46816);
        conditionsGrid.ReadOnly = ConstantProvider.fn(1) != 0;
        conditionsGrid.RowHeadersVisible = ConstantProvider.fn(0) != 0;
        conditionsGrid.RowHeadersWidthSizeMode = (DataGridViewRowHeadersWidthSizeMode)ConstantProvider.fn(1);
        conditionsGrid.RowTemplate.DividerHeight = ConstantProvider.fn(1);
        conditionsGrid.RowTemplate.Height = ConstantProvider.fn(65);
        conditionsGrid.SelectionMode = (DataGridViewSelectionMode)ConstantProvider.fn(0);
        conditionsGrid.Size = new Size(ConstantProvider.fn(226), ConstantProvider.fn(445));
        conditionsGrid.TabIndex = ConstantProvider.fn(4);
        conditionsGrid.CellClick += ConditionsGrid_CellClick;
        // titleLabel
        titleLabel.AutoSize = ConstantProvider.fn(1) != 0;
        titleLabel.Location = new Point(ConstantProvider.fn(40), ConstantProvider.fn(49));
        titleLabel.Name = StringTable.fj(46834);
        titleLabel.Size = new Size(ConstantProvider.fn(100), ConstantProvider.fn(36));
        titleLabel.TabIndex = ConstantProvider.fn(109);
        titleLabel.Text = StringTable.fj(46843);
        // enabledCheckBox
        enabledCheckBox.Anchor = (AnchorStyles)ConstantProvider.fn(45);
        enabledCheckBox.AutoSize = ConstantProvider.fn(1) != 0;
        enabledCheckBox.BackColor = SystemColors.Control;
        enabledCheckBox.FlatAppearance.BorderColor = Color.Black;
        enabledCheckBox.ForeColor = SystemColors.ControlText;
        enabledCheckBox.Location = new Point(ConstantProvider.fn(75), ConstantProvider.fn(76));
        enabledCheckBox.Name = StringTable.fj(46856);
        enabledCheckBox.Padding = new Padding(ConstantProvider.fn(22), ConstantProvider.fn(0), ConstantProvider.fn(0), ConstantProvider.fn(0));
        enabledCheckBox.Size = new Size(ConstantProvider.fn(77), ConstantProvider.fn(78));
        enabledCheckBox.TabIndex = ConstantProvider.fn(201);
        enabledCheckBox.Text = StringTable.fj(46877);
        enabledCheckBox.UseVisualStyleBackColor = ConstantProvider.fn(0) != 0;
        // folderPanel
        folderPanel.Controls.Add(nameLabel);
        folderPanel.Controls.Add(errorLabel);
        folderPanel.Controls.Add(actionButton);
        folderPanel.Controls.Add(nameTextBox);
        folderPanel.Dock = (DockStyle)ConstantProvider.fn(4);
        folderPanel.Location = new Point(ConstantProvider.fn(0), ConstantProvider.fn(240));
        folderPanel.Name = StringTable.fj(46893);
        folderPanel.Size = new Size(ConstantProvider.fn(438), ConstantProvider.fn(252));
        folderPanel.TabIndex = ConstantProvider.fn(16);
        // nameTextBox
        nameTextBox.Location = new Point(ConstantProvider.fn(22), ConstantProvider.fn(89));
        nameTextBox.Name = StringTable.fj(46896);
        nameTextBox.Size = new Size(ConstantProvider.fn(446), ConstantProvider.fn(28));
        nameTextBox.TabIndex = ConstantProvider.fn(1);
        // actionButton
        actionButton.Anchor = (AnchorStyles)ConstantProvider.fn(54);
        actionButton.FlatStyle = (FlatStyle)ConstantProvider.fn(0);
        actionButton.Font = new Font(StringTable.fj(46761), ConstantProvider.fp(6), (FontStyle)ConstantProvider.fn(0), (GraphicsUnit)ConstantProvider.fn(17), (byte)ConstantProvider.fn(0));
        actionButton.Location = new Point(ConstantProvider.fn(447), ConstantProvider.fn(58));
        actionButton.Name = StringTable.fj(46927);
        actionButton.Size = new Size(ConstantProvider.fn(102), ConstantProvider.fn(65));
        actionButton.TabIndex = ConstantProvider.fn(95);
        actionButton.Text = StringTable.fj(46943);
        actionButton.UseVisualStyleBackColor = ConstantProvider.fn(1) != 0;
        actionButton.Click += ActionButton_Click;
        // errorLabel
        errorLabel.Anchor = (AnchorStyles)ConstantProvider.fn(36);
        errorLabel.BackColor = SystemColors.Control;
        errorLabel.ForeColor = Color.DarkRed;
        errorLabel.Location = new Point(ConstantProvider.fn(45), ConstantProvider.fn(130));
        errorLabel.Name = StringTable.fj(46938);
        errorLabel.Size = new Size(ConstantProvider.fn(448), ConstantProvider.fn(28));
        errorLabel.TabIndex = ConstantProvider.fn(91);
        errorLabel.TextAlign = (ContentAlignment)ConstantProvider.fn(44);
        errorLabel.Visible = ConstantProvider.fn(0) != 0;
        // nameLabel
        nameLabel.AutoSize = ConstantProvider.fn(1) != 0;
        nameLabel.Location = new Point(ConstantProvider.fn(4), ConstantProvider.fn(46));
        nameLabel.Name = StringTable.fj(46945);
        nameLabel.Size = new Size(ConstantProvider.fn(449), ConstantProvider.fn(36));
        nameLabel.TabIndex = ConstantProvider.fn(98);
        nameLabel.Text = StringTable.fj(46954);
        // form
        AutoScaleDimensions = new SizeF(ConstantProvider.fp(7), ConstantProvider.fp(8));
        AutoScaleMode = (AutoScaleMode)ConstantProvider.fn(1);
        ClientSize = new Size(ConstantProvider.fn(104), ConstantProvider.fn(105));
        Controls.Add(enabledCheckBox);
        Controls.Add(titleLabel);
        Controls.Add(mainSplitContainer);
        Name = StringTable.fj(47000);
        Text = StringTable.fj(47025);
        Controls.SetChildIndex(mainSplitContainer, ConstantProvider.fn(0));
        Controls.SetChildIndex(titleLabel, ConstantProvider.fn(0));
        Controls.SetChildIndex(enabledCheckBox, ConstantProvider.fn(0));
        mainSplitContainer.Panel1.ResumeLayout(ConstantProvider.fn(0) != 0);
        mainSplitContainer.Panel2.ResumeLayout(ConstantProvider.fn(0) != 0);
        ((ISupportInitialize)mainSplitContainer).EndInit();
        mainSplitContainer.ResumeLayout(ConstantProvider.fn(0) != 0);
        ((ISupportInitialize)foldersGrid).EndInit();
        detailsSplitContainer.Panel1.ResumeLayout(ConstantProvider.fn(0) != 0);
        detailsSplitContainer.Panel2.ResumeLayout(ConstantProvider.fn(0) != 0);
        ((ISupportInitialize)detailsSplitContainer).EndInit();
        detailsSplitContainer.ResumeLayout(ConstantProvider.fn(0) != 0);
        ((ISupportInitialize)itemsGrid).EndInit();
        ((ISupportInitialize)conditionsGrid).EndInit();
        folderPanel.ResumeLayout(ConstantProvider.fn(0) != 0);
        folderPanel.PerformLayout();
        ResumeLayout(ConstantProvider.fn(0) != 0);
        PerformLayout();
    }
}
