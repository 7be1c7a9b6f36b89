using System.Drawing;

partial class CustomFoldersForm
{
	private System.ComponentModel.IContainer components;

	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (components != null)
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
		System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
		this.bottomPanel = new System.Windows.Forms.Panel();
		this.treeView = new System.Windows.Forms.TreeView();
		this.chbBasedOnCondition = new System.Windows.Forms.CheckBox();
		this.splitContainer = new System.Windows.Forms.SplitContainer();
		this.lTitle = new System.Windows.Forms.Label();
		this.chbEnabled = new System.Windows.Forms.CheckBox();
		this.lStatus = new System.Windows.Forms.Label();
		this.gbPredefined = new System.Windows.Forms.GroupBox();
		this.cbPredefined = new System.Windows.Forms.ComboBox();
		this.bAddPredefined = new System.Windows.Forms.Button();
		this.gbEditSection = new System.Windows.Forms.GroupBox();
		this.nudLimit = new System.Windows.Forms.NumericUpDown();
		this.lUniquenessError = new System.Windows.Forms.Label();
		this.lLimit = new System.Windows.Forms.Label();
		this.chbOpenOnStartup = new System.Windows.Forms.CheckBox();
		this.lIcon = new System.Windows.Forms.Label();
		this.bFolderIcon = new System.Windows.Forms.Button();
		this.lFolderName = new System.Windows.Forms.Label();
		this.pbeFolderCondition = new System.Windows.Forms.Panel();
		this.CompareValue = new System.Windows.Forms.TextBox();
		this.pbeOeFolderName = new System.Windows.Forms.Panel();
		this.lOeFolderName = new System.Windows.Forms.Label();
		this.ValueNameTextBox = new System.Windows.Forms.TextBox();
		this.ConditionType = new System.Windows.Forms.ComboBox();
		this.bAddConditionValue = new System.Windows.Forms.Button();
		this.lGridHint = new System.Windows.Forms.Label();
		this.FolderNameTextBox = new System.Windows.Forms.TextBox();
		this.gridView = new System.Windows.Forms.DataGridView();
		this.lConditions = new System.Windows.Forms.Label();
		this.bRemoveCurrentSubfolder = new System.Windows.Forms.Button();
		this.btnSave = new System.Windows.Forms.Button();
		this.bCreateNewSubfolder = new System.Windows.Forms.Button();
		this.btnCancel = new System.Windows.Forms.Button();
		this.bSaveConfiguration = new System.Windows.Forms.Button();
		this.label1 = new System.Windows.Forms.Label();
		this.toolTip = new System.Windows.Forms.ToolTip(this.components);
		((System.ComponentModel.ISupportInitialize)(this.splitContainer)).BeginInit();
		this.splitContainer.Panel1.SuspendLayout();
		this.splitContainer.Panel2.SuspendLayout();
		this.splitContainer.SuspendLayout();
		this.gbPredefined.SuspendLayout();
		this.gbEditSection.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.nudLimit)).BeginInit();
		this.pbeFolderCondition.SuspendLayout();
		this.pbeOeFolderName.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
		this.SuspendLayout();
		// 
		// bottomPanel
		// 
		this.bottomPanel.BackColor = System.Drawing.Color.FromArgb(0, 107, 164);
		this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.bottomPanel.Location = new System.Drawing.Point(0, 550);
		this.bottomPanel.Name = "bottomPanel";
		this.bottomPanel.Size = new System.Drawing.Size(784, 5);
		this.bottomPanel.TabIndex = 4;
		// 
		// treeView
		// 
		this.treeView.AllowDrop = true;
		this.treeView.Dock = System.Windows.Forms.DockStyle.Fill;
		this.treeView.HideSelection = false;
		this.treeView.Location = new System.Drawing.Point(0, 24);
		this.treeView.Name = "treeView";
		this.treeView.Size = new System.Drawing.Size(300, 476);
		this.treeView.TabIndex = 1;
		this.treeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.Treeview1ItemDrag);
		this.treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
		this.treeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
		this.treeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.Treeview1DragDrop);
		this.treeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.OeCustomFoldersForm_DragEnter);
		this.treeView.DragOver += new System.Windows.Forms.DragEventHandler(this.Treeview1DragOver);
		// 
		// chbBasedOnCondition
		// 
		this.chbBasedOnCondition.AutoSize = true;
		this.chbBasedOnCondition.Location = new System.Drawing.Point(7, 5);
		this.chbBasedOnCondition.Name = "chbBasedOnCondition";
		this.chbBasedOnCondition.Size = new System.Drawing.Size(150, 17);
		this.chbBasedOnCondition.TabIndex = 2;
		this.chbBasedOnCondition.Text = "Adjust to adopt a comparison condition function";
		this.chbBasedOnCondition.UseVisualStyleBackColor = true;
		this.chbBasedOnCondition.CheckedChanged += new System.EventHandler(this.chbBasedOnCondition_CheckedChanged);
		// 
		// splitContainer
		// 
		this.splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
		this.splitContainer.Location = new System.Drawing.Point(0, 50);
		this.splitContainer.Name = "splitContainer";
		// 
		// splitContainer.Panel1
		// 
		this.splitContainer.Panel1.Controls.Add(this.treeView);
		this.splitContainer.Panel1.Controls.Add(this.lTitle);
		// 
		// splitContainer.Panel2
		// 
		this.splitContainer.Panel2.Controls.Add(this.lStatus);
		this.splitContainer.Panel2.Controls.Add(this.gbPredefined);
		this.splitContainer.Panel2.Controls.Add(this.gbEditSection);
		this.splitContainer.Panel2.Controls.Add(this.btnCancel);
		this.splitContainer.Panel2.Controls.Add(this.bSaveConfiguration);
		this.splitContainer.Panel2.Controls.Add(this.chbBasedOnCondition);
		this.splitContainer.Size = new System.Drawing.Size(784, 500);
		this.splitContainer.SplitterDistance = 300;
		this.splitContainer.TabIndex = 0;
		// 
		// lTitle
		// 
		this.lTitle.BackColor = System.Drawing.SystemColors.Window;
		this.lTitle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.lTitle.Dock = System.Windows.Forms.DockStyle.Top;
		this.lTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lTitle.Location = new System.Drawing.Point(0, 0);
		this.lTitle.Name = "lTitle";
		this.lTitle.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
		this.lTitle.Size = new System.Drawing.Size(300, 24);
		this.lTitle.TabIndex = 2;
		this.lTitle.Text = "Custom folders";
		this.lTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// chbEnabled
		// 
		this.chbEnabled.AutoSize = true;
		this.chbEnabled.Location = new System.Drawing.Point(10, 58);
		this.chbEnabled.Name = "chbEnabled";
		this.chbEnabled.Size = new System.Drawing.Size(70, 17);
		this.chbEnabled.TabIndex = 84;
		this.chbEnabled.Text = "Enabled";
		this.chbEnabled.UseVisualStyleBackColor = true;
		// 
		// lStatus
		// 
		this.lStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.lStatus.BackColor = System.Drawing.SystemColors.Control;
		this.lStatus.ForeColor = System.Drawing.Color.DarkGreen;
		this.lStatus.Location = new System.Drawing.Point(7, 362);
		this.lStatus.Name = "lStatus";
		this.lStatus.Size = new System.Drawing.Size(466, 16);
		this.lStatus.TabIndex = 3;
		this.lStatus.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		// 
		// gbPredefined
		// 
		this.gbPredefined.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.gbPredefined.Controls.Add(this.cbPredefined);
		this.gbPredefined.Controls.Add(this.bAddPredefined);
		this.gbPredefined.Location = new System.Drawing.Point(7, 382);
		this.gbPredefined.Name = "gbPredefined";
		this.gbPredefined.Size = new System.Drawing.Size(466, 60);
		this.gbPredefined.TabIndex = 3;
		this.gbPredefined.TabStop = false;
		this.gbPredefined.Text = "Predefined folders";
		// 
		// cbPredefined
		// 
		this.cbPredefined.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.cbPredefined.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
		this.cbPredefined.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
		this.cbPredefined.DropDownHeight = 200;
		this.cbPredefined.FormattingEnabled = true;
		this.cbPredefined.IntegralHeight = false;
		this.cbPredefined.Location = new System.Drawing.Point(9, 23);
		this.cbPredefined.Name = "cbPredefined";
		this.cbPredefined.Size = new System.Drawing.Size(367, 21);
		this.cbPredefined.TabIndex = 0;
		// 
		// bAddPredefined
		// 
		this.bAddPredefined.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.bAddPredefined.Location = new System.Drawing.Point(382, 22);
		this.bAddPredefined.Name = "bAddPredefined";
		this.bAddPredefined.Size = new System.Drawing.Size(75, 23);
		this.bAddPredefined.TabIndex = 60;
		this.bAddPredefined.Text = "Add";
		this.bAddPredefined.UseVisualStyleBackColor = true;
		this.bAddPredefined.Click += new System.EventHandler(this.bAddPredefined_Click);
		// 
		// gbEditSection
		// 
		this.gbEditSection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.gbEditSection.Controls.Add(this.chbEnabled);
		this.gbEditSection.Controls.Add(this.nudLimit);
		this.gbEditSection.Controls.Add(this.lUniquenessError);
		this.gbEditSection.Controls.Add(this.lLimit);
		this.gbEditSection.Controls.Add(this.chbOpenOnStartup);
		this.gbEditSection.Controls.Add(this.lIcon);
		this.gbEditSection.Controls.Add(this.bFolderIcon);
		this.gbEditSection.Controls.Add(this.lFolderName);
		this.gbEditSection.Controls.Add(this.pbeFolderCondition);
		this.gbEditSection.Controls.Add(this.lGridHint);
		this.gbEditSection.Controls.Add(this.FolderNameTextBox);
		this.gbEditSection.Controls.Add(this.gridView);
		this.gbEditSection.Controls.Add(this.lConditions);
		this.gbEditSection.Controls.Add(this.bRemoveCurrentSubfolder);
		this.gbEditSection.Controls.Add(this.btnSave);
		this.gbEditSection.Controls.Add(this.bCreateNewSubfolder);
		this.gbEditSection.Location = new System.Drawing.Point(7, 28);
		this.gbEditSection.Name = "gbEditSection";
		this.gbEditSection.Size = new System.Drawing.Size(466, 330);
		this.gbEditSection.TabIndex = 3;
		this.gbEditSection.TabStop = false;
		this.gbEditSection.Text = "Edit Subfolder";
		// 
		// nudLimit
		// 
		this.nudLimit.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.nudLimit.Location = new System.Drawing.Point(300, 56);
		this.nudLimit.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
		this.nudLimit.Name = "nudLimit";
		this.nudLimit.Size = new System.Drawing.Size(60, 20);
		this.nudLimit.TabIndex = 5;
		this.nudLimit.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		// 
		// lUniquenessError
		// 
		this.lUniquenessError.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.lUniquenessError.BackColor = System.Drawing.Color.White;
		this.lUniquenessError.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.lUniquenessError.ForeColor = System.Drawing.Color.DarkRed;
		this.lUniquenessError.Location = new System.Drawing.Point(9, 300);
		this.lUniquenessError.Name = "lUniquenessError";
		this.lUniquenessError.Size = new System.Drawing.Size(200, 21);
		this.lUniquenessError.TabIndex = 15;
		this.lUniquenessError.Text = "Folder Name is not unique";
		this.lUniquenessError.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.lUniquenessError.Visible = false;
		// 
		// lLimit
		// 
		this.lLimit.AutoSize = true;
		this.lLimit.Location = new System.Drawing.Point(200, 60);
		this.lLimit.Name = "lLimit";
		this.lLimit.Size = new System.Drawing.Size(90, 13);
		this.lLimit.TabIndex = 56;
		this.lLimit.Text = "Limit:";
		// 
		// chbOpenOnStartup
		// 
		this.chbOpenOnStartup.AutoSize = true;
		this.chbOpenOnStartup.Location = new System.Drawing.Point(10, 84);
		this.chbOpenOnStartup.Name = "chbOpenOnStartup";
		this.chbOpenOnStartup.Size = new System.Drawing.Size(130, 17);
		this.chbOpenOnStartup.TabIndex = 7;
		this.chbOpenOnStartup.Text = "Open on Folder startup";
		this.chbOpenOnStartup.UseVisualStyleBackColor = true;
		// 
		// lIcon
		// 
		this.lIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.lIcon.AutoSize = true;
		this.lIcon.Location = new System.Drawing.Point(340, 32);
		this.lIcon.Name = "lIcon";
		this.lIcon.Size = new System.Drawing.Size(60, 13);
		this.lIcon.TabIndex = 60;
		this.lIcon.Text = "Icon:";
		// 
		// bFolderIcon
		// 
		this.bFolderIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.bFolderIcon.BackgroundImage = SSMSToolsPackFeatures.Properties.Resources.GetBitmap18();
		this.bFolderIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
		this.bFolderIcon.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
		this.bFolderIcon.Location = new System.Drawing.Point(382, 28);
		this.bFolderIcon.Name = "bFolderIcon";
		this.bFolderIcon.Size = new System.Drawing.Size(24, 22);
		this.bFolderIcon.TabIndex = 10;
		this.bFolderIcon.UseVisualStyleBackColor = true;
		this.bFolderIcon.Click += new System.EventHandler(this.bFolderIcon_Click);
		// 
		// lFolderName
		// 
		this.lFolderName.AutoSize = true;
		this.lFolderName.Location = new System.Drawing.Point(3, 32);
		this.lFolderName.Name = "lFolderName";
		this.lFolderName.Size = new System.Drawing.Size(80, 13);
		this.lFolderName.TabIndex = 1;
		this.lFolderName.Text = "Folder name:";
		// 
		// pbeFolderCondition
		// 
		this.pbeFolderCondition.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.pbeFolderCondition.BackColor = System.Drawing.Color.Transparent;
		this.pbeFolderCondition.Controls.Add(this.CompareValue);
		this.pbeFolderCondition.Controls.Add(this.pbeOeFolderName);
		this.pbeFolderCondition.Controls.Add(this.ConditionType);
		this.pbeFolderCondition.Controls.Add(this.bAddConditionValue);
		this.pbeFolderCondition.Location = new System.Drawing.Point(6, 110);
		this.pbeFolderCondition.Name = "pbeFolderCondition";
		this.pbeFolderCondition.Size = new System.Drawing.Size(452, 32);
		this.pbeFolderCondition.TabIndex = 5;
		// 
		// CompareValue
		// 
		this.CompareValue.Location = new System.Drawing.Point(107, 3);
		this.CompareValue.Name = "CompareValue";
		this.CompareValue.Size = new System.Drawing.Size(260, 20);
		this.CompareValue.TabIndex = 7;
		// 
		// pbeOeFolderName
		// 
		this.pbeOeFolderName.BackColor = System.Drawing.Color.Transparent;
		this.pbeOeFolderName.Controls.Add(this.lOeFolderName);
		this.pbeOeFolderName.Controls.Add(this.ValueNameTextBox);
		this.pbeOeFolderName.Location = new System.Drawing.Point(107, 3);
		this.pbeOeFolderName.Name = "pbeOeFolderName";
		this.pbeOeFolderName.Size = new System.Drawing.Size(260, 22);
		this.pbeOeFolderName.TabIndex = 6;
		this.pbeOeFolderName.Visible = false;
		// 
		// lOeFolderName
		// 
		this.lOeFolderName.AutoSize = true;
		this.lOeFolderName.Location = new System.Drawing.Point(106, 4);
		this.lOeFolderName.Name = "lOeFolderName";
		this.lOeFolderName.Size = new System.Drawing.Size(56, 13);
		this.lOeFolderName.TabIndex = 29;
		this.lOeFolderName.Text = "Nested OE folder";
		// 
		// ValueNameTextBox
		// 
		this.ValueNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.ValueNameTextBox.Location = new System.Drawing.Point(160, 0);
		this.ValueNameTextBox.Name = "ValueNameTextBox";
		this.ValueNameTextBox.Size = new System.Drawing.Size(100, 20);
		this.ValueNameTextBox.TabIndex = 6;
		// 
		// ConditionType
		// 
		this.ConditionType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.ConditionType.DropDownWidth = 100;
		this.ConditionType.FormattingEnabled = true;
		this.ConditionType.Location = new System.Drawing.Point(1, 3);
		this.ConditionType.Name = "ConditionType";
		this.ConditionType.Size = new System.Drawing.Size(100, 21);
		this.ConditionType.TabIndex = 3;
		this.ConditionType.SelectionChangeCommitted += new System.EventHandler(this.ConditionType_SelectionChangeCommitted);
		// 
		// bAddConditionValue
		// 
		this.bAddConditionValue.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
		this.bAddConditionValue.Location = new System.Drawing.Point(372, 2);
		this.bAddConditionValue.Name = "bAddConditionValue";
		this.bAddConditionValue.Size = new System.Drawing.Size(75, 23);
		this.bAddConditionValue.TabIndex = 9;
		this.bAddConditionValue.Text = "Associate subfolder";
		this.bAddConditionValue.UseVisualStyleBackColor = true;
		this.bAddConditionValue.Click += new System.EventHandler(this.bAddConditionValue_Click);
		// 
		// lGridHint
		// 
		this.lGridHint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.lGridHint.Location = new System.Drawing.Point(9, 272);
		this.lGridHint.Name = "lGridHint";
		this.lGridHint.Size = new System.Drawing.Size(448, 16);
		this.lGridHint.TabIndex = 16;
		this.lGridHint.Text = "Subfolder selection hint";
		this.lGridHint.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		// 
		// FolderNameTextBox
		// 
		this.FolderNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.FolderNameTextBox.Location = new System.Drawing.Point(80, 29);
		this.FolderNameTextBox.Name = "FolderNameTextBox";
		this.FolderNameTextBox.Size = new System.Drawing.Size(235, 20);
		this.FolderNameTextBox.TabIndex = 4;
		// 
		// gridView
		// 
		this.gridView.AllowDrop = true;
		this.gridView.AllowUserToAddRows = false;
		this.gridView.AllowUserToDeleteRows = false;
		this.gridView.AllowUserToResizeRows = false;
		this.gridView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
		this.gridView.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader;
		this.gridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
		this.gridView.BackgroundColor = System.Drawing.Color.White;
		this.gridView.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
		dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
		dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
		dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
		dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Control;
		dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
		dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
		this.gridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
		this.gridView.ColumnHeadersHeight = 20;
		this.gridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
		dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
		dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
		dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
		dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
		dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
		dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
		this.gridView.DefaultCellStyle = dataGridViewCellStyle2;
		this.gridView.EnableHeadersVisualStyles = false;
		this.gridView.GridColor = System.Drawing.SystemColors.Control;
		this.gridView.Location = new System.Drawing.Point(9, 145);
		this.gridView.MultiSelect = false;
		this.gridView.Name = "gridView";
		this.gridView.ReadOnly = true;
		this.gridView.RowHeadersVisible = false;
		this.gridView.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
		this.gridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
		this.gridView.Size = new System.Drawing.Size(448, 120);
		this.gridView.TabIndex = 10;
		this.gridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.gridView_CellClick);
		// 
		// lConditions
		// 
		this.lConditions.AutoSize = true;
		this.lConditions.Location = new System.Drawing.Point(3, 128);
		this.lConditions.Name = "lConditions";
		this.lConditions.Size = new System.Drawing.Size(60, 13);
		this.lConditions.TabIndex = 12;
		this.lConditions.Text = "Conditions:";
		// 
		// bRemoveCurrentSubfolder
		// 
		this.bRemoveCurrentSubfolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.bRemoveCurrentSubfolder.Location = new System.Drawing.Point(301, 300);
		this.bRemoveCurrentSubfolder.Name = "bRemoveCurrentSubfolder";
		this.bRemoveCurrentSubfolder.Size = new System.Drawing.Size(75, 23);
		this.bRemoveCurrentSubfolder.TabIndex = 14;
		this.bRemoveCurrentSubfolder.Text = "Remove subfolder";
		this.bRemoveCurrentSubfolder.UseVisualStyleBackColor = true;
		this.bRemoveCurrentSubfolder.Click += new System.EventHandler(this.bRemoveCurrentSubfolder_Click);
		// 
		// btnSave
		// 
		this.btnSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.btnSave.Location = new System.Drawing.Point(382, 300);
		this.btnSave.Name = "btnSave";
		this.btnSave.Size = new System.Drawing.Size(75, 23);
		this.btnSave.TabIndex = 13;
		this.btnSave.Text = "Save";
		this.btnSave.UseVisualStyleBackColor = true;
		this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
		// 
		// bCreateNewSubfolder
		// 
		this.bCreateNewSubfolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.bCreateNewSubfolder.Location = new System.Drawing.Point(382, 300);
		this.bCreateNewSubfolder.Name = "bCreateNewSubfolder";
		this.bCreateNewSubfolder.Size = new System.Drawing.Size(75, 23);
		this.bCreateNewSubfolder.TabIndex = 13;
		this.bCreateNewSubfolder.Text = "Add subfolder";
		this.bCreateNewSubfolder.UseVisualStyleBackColor = true;
		this.bCreateNewSubfolder.Click += new System.EventHandler(this.bCreateNewSubfolder_Click);
		// 
		// btnCancel
		// 
		this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.btnCancel.FlatAppearance.BorderColor = System.Drawing.Color.Black;
		this.btnCancel.Location = new System.Drawing.Point(316, 470);
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.Size = new System.Drawing.Size(75, 23);
		this.btnCancel.TabIndex = 15;
		this.btnCancel.Text = "Cancel";
		this.btnCancel.UseVisualStyleBackColor = false;
		// 
		// bSaveConfiguration
		// 
		this.bSaveConfiguration.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.bSaveConfiguration.Location = new System.Drawing.Point(235, 470);
		this.bSaveConfiguration.Name = "bSaveConfiguration";
		this.bSaveConfiguration.Size = new System.Drawing.Size(75, 23);
		this.bSaveConfiguration.TabIndex = 14;
		this.bSaveConfiguration.Text = "OK";
		this.bSaveConfiguration.UseVisualStyleBackColor = false;
		this.bSaveConfiguration.Click += new System.EventHandler(this.bSaveConfiguration_Click);
		// 
		// label1
		// 
		this.label1.BackColor = System.Drawing.SystemColors.Control;
		this.label1.Dock = System.Windows.Forms.DockStyle.Top;
		this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.label1.Location = new System.Drawing.Point(0, 0);
		this.label1.Name = "label1";
		this.label1.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
		this.label1.Size = new System.Drawing.Size(784, 50);
		this.label1.TabIndex = 5;
		this.label1.Text = "Management of OE configuration";
		this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// toolTip
		// 
		this.toolTip.AutomaticDelay = 100;
		// 
		// CustomFoldersForm
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this.btnCancel;
		this.ClientSize = new System.Drawing.Size(784, 555);
		this.Controls.Add(this.splitContainer);
		this.Controls.Add(this.label1);
		this.Controls.Add(this.bottomPanel);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "CustomFoldersForm";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "CustomFoldersForm";
		this.Load += new System.EventHandler(this.OeCustomFoldersForm_Load);
		this.splitContainer.Panel1.ResumeLayout(false);
		this.splitContainer.Panel2.ResumeLayout(false);
		this.splitContainer.Panel2.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.splitContainer)).EndInit();
		this.splitContainer.ResumeLayout(false);
		this.gbPredefined.ResumeLayout(false);
		this.gbEditSection.ResumeLayout(false);
		this.gbEditSection.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.nudLimit)).EndInit();
		this.pbeFolderCondition.ResumeLayout(false);
		this.pbeFolderCondition.PerformLayout();
		this.pbeOeFolderName.ResumeLayout(false);
		this.pbeOeFolderName.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
		this.ResumeLayout(false);

	}

	private System.Windows.Forms.Panel bottomPanel;
	private System.Windows.Forms.TreeView treeView;
	private System.Windows.Forms.CheckBox chbBasedOnCondition;
	private System.Windows.Forms.SplitContainer splitContainer;
	private System.Windows.Forms.Label lGridHint;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.Button bCreateNewSubfolder;
	private System.Windows.Forms.TextBox FolderNameTextBox;
	private System.Windows.Forms.Label lFolderName;
	private System.Windows.Forms.Button bRemoveCurrentSubfolder;
	private System.Windows.Forms.Label lConditions;
	private System.Windows.Forms.DataGridView gridView;
	private System.Windows.Forms.Button bSaveConfiguration;
	private System.Windows.Forms.Button btnCancel;
	private System.Windows.Forms.Button btnSave;
	private System.Windows.Forms.Panel pbeFolderCondition;
	private System.Windows.Forms.Panel pbeOeFolderName;
	private System.Windows.Forms.Label lOeFolderName;
	private System.Windows.Forms.TextBox ValueNameTextBox;
	private System.Windows.Forms.ComboBox ConditionType;
	private System.Windows.Forms.TextBox CompareValue;
	private System.Windows.Forms.Button bAddConditionValue;
	private System.Windows.Forms.Label lTitle;
	private System.Windows.Forms.GroupBox gbEditSection;
	private System.Windows.Forms.Button bAddPredefined;
	private System.Windows.Forms.GroupBox gbPredefined;
	private System.Windows.Forms.ComboBox cbPredefined;
	private System.Windows.Forms.Label lStatus;
	private System.Windows.Forms.Button bFolderIcon;
	private System.Windows.Forms.Label lIcon;
	private System.Windows.Forms.CheckBox chbOpenOnStartup;
	private System.Windows.Forms.Label lLimit;
	private System.Windows.Forms.ToolTip toolTip;
	private System.Windows.Forms.Label lUniquenessError;
	private System.Windows.Forms.NumericUpDown nudLimit;
	private System.Windows.Forms.CheckBox chbEnabled;
}
