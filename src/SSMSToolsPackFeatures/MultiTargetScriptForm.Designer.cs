using System;

partial class MultiTargetScriptForm {

    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiTargetScriptForm));
        DGUserDatabases = new System.Windows.Forms.CheckedListBox();
        lbServersHeader = new System.Windows.Forms.Label();
        lbSearchSelectHeader = new System.Windows.Forms.Label();
        btnExecute = new System.Windows.Forms.Button();
        toolTipUpdate = new System.Windows.Forms.ToolTip(components);
        chkCreateNewSWindowForEveryDb = new System.Windows.Forms.CheckBox();
        chkSelect = new System.Windows.Forms.CheckBox();
        chkLoadSystemDBsInSelector = new System.Windows.Forms.CheckBox();
        chkExecuteForEveryDB = new System.Windows.Forms.CheckBox();
        checkBox1 = new System.Windows.Forms.CheckBox();
        chkSelectAllNew = new System.Windows.Forms.CheckBox();
        lbDatabasesHeader = new System.Windows.Forms.Label();
        pnlSelectAll = new System.Windows.Forms.Panel();
        cmbDbSaves = new System.Windows.Forms.ComboBox();
        btnDelete = new System.Windows.Forms.Button();
        panel1 = new System.Windows.Forms.Panel();
        btnSaveAsNew = new System.Windows.Forms.Button();
        btnEdit = new System.Windows.Forms.Button();
        textBoxSem = new System.Windows.Forms.TextBox();
        btnSave = new System.Windows.Forms.Button();
        lblServerName = new System.Windows.Forms.Label();
        radExecuteScriptMode = new System.Windows.Forms.RadioButton();
        radExecuteScriptOne = new System.Windows.Forms.RadioButton();
        linkOpenSelectionView = new System.Windows.Forms.LinkLabel();
        lvUnavailableDatabases = new System.Windows.Forms.ListView();
        columnHeader3 = new System.Windows.Forms.ColumnHeader();
        columnHeader4 = new System.Windows.Forms.ColumnHeader();
        pnlSelectAll.SuspendLayout();
        this.SuspendLayout();
        // 
        // DGUserDatabases
        // 
        DGUserDatabases.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
        DGUserDatabases.BackColor = System.Drawing.Color.White;
        DGUserDatabases.CheckOnClick = true;
        DGUserDatabases.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        DGUserDatabases.ForeColor = System.Drawing.SystemColors.ControlText;
        DGUserDatabases.FormattingEnabled = true;
        DGUserDatabases.IntegralHeight = false;
        DGUserDatabases.Location = new System.Drawing.Point(27, 136);
        DGUserDatabases.Name = "DGUserDatabases";
        DGUserDatabases.Size = new System.Drawing.Size(260, 190);
        DGUserDatabases.Sorted = true;
        DGUserDatabases.TabIndex = 0;
        DGUserDatabases.ItemCheck += DGUserDatabases_ItemCheck;
        // 
        // lbServersHeader
        // 
        lbServersHeader.AutoSize = true;
        lbServersHeader.BackColor = System.Drawing.SystemColors.Control;
        lbServersHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        lbServersHeader.ForeColor = System.Drawing.SystemColors.ControlText;
        lbServersHeader.Location = new System.Drawing.Point(9, 90);
        lbServersHeader.Name = "lbServersHeader";
        lbServersHeader.Size = new System.Drawing.Size(117, 16);
        lbServersHeader.TabIndex = 1;
        lbServersHeader.Text = "Belongs to server:";
        // 
        // lbSearchSelectHeader
        // 
        lbSearchSelectHeader.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
        lbSearchSelectHeader.AutoSize = true;
        lbSearchSelectHeader.BackColor = System.Drawing.SystemColors.Control;
        lbSearchSelectHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        lbSearchSelectHeader.ForeColor = System.Drawing.SystemColors.ControlText;
        lbSearchSelectHeader.Location = new System.Drawing.Point(9, 10);
        lbSearchSelectHeader.Name = "lbSearchSelectHeader";
        lbSearchSelectHeader.Size = new System.Drawing.Size(165, 16);
        lbSearchSelectHeader.TabIndex = 3;
        lbSearchSelectHeader.Text = "Select databases by name:";
        // 
        // btnExecute
        // 
        btnExecute.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
        btnExecute.BackColor = System.Drawing.SystemColors.Control;
        btnExecute.DialogResult = System.Windows.Forms.DialogResult.OK;
        btnExecute.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        btnExecute.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        btnExecute.Location = new System.Drawing.Point(229, 466);
        btnExecute.Name = "btnExecute";
        btnExecute.Size = new System.Drawing.Size(62, 26);
        btnExecute.TabIndex = 2;
        btnExecute.Text = "Execute";
        btnExecute.UseVisualStyleBackColor = false;
        btnExecute.Click += new System.EventHandler(this.btnExecute_Click);
        // 
        // toolTipUpdate
        // 
        toolTipUpdate.AutomaticDelay = 50;
        toolTipUpdate.AutoPopDelay = 294;
        toolTipUpdate.InitialDelay = 50;
        toolTipUpdate.ReshowDelay = 16;
        // 
        // chkCreateNewSWindowForEveryDb
        // 
        chkCreateNewSWindowForEveryDb.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
        chkCreateNewSWindowForEveryDb.AutoSize = true;
        chkCreateNewSWindowForEveryDb.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        chkCreateNewSWindowForEveryDb.Location = new System.Drawing.Point(27, 370);
        chkCreateNewSWindowForEveryDb.Name = "chkCreateNewSWindowForEveryDb";
        chkCreateNewSWindowForEveryDb.Size = new System.Drawing.Size(205, 20);
        chkCreateNewSWindowForEveryDb.TabIndex = 1;
        chkCreateNewSWindowForEveryDb.Text = "New window for every database";
        toolTipUpdate.SetToolTip(chkCreateNewSWindowForEveryDb, "Opens a new query window for every database");
        chkCreateNewSWindowForEveryDb.UseVisualStyleBackColor = true;
        // 
        // chkSelect
        // 
        chkSelect.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
        chkSelect.AutoSize = true;
        chkSelect.Enabled = false;
        chkSelect.Location = new System.Drawing.Point(100, 60);
        chkSelect.Name = "chkSelect";
        chkSelect.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
        chkSelect.Size = new System.Drawing.Size(135, 17);
        chkSelect.TabIndex = 23;
        chkSelect.Text = "Use new window";
        toolTipUpdate.SetToolTip(chkSelect, resources.GetString("chkSelect.ToolTip"));
        chkSelect.UseVisualStyleBackColor = true;
        // 
        // chkLoadSystemDBsInSelector
        // 
        chkLoadSystemDBsInSelector.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
        chkLoadSystemDBsInSelector.AutoSize = true;
        chkLoadSystemDBsInSelector.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        chkLoadSystemDBsInSelector.Location = new System.Drawing.Point(27, 332);
        chkLoadSystemDBsInSelector.Name = "chkLoadSystemDBsInSelector";
        chkLoadSystemDBsInSelector.Size = new System.Drawing.Size(100, 34);
        chkLoadSystemDBsInSelector.TabIndex = 92;
        chkLoadSystemDBsInSelector.Text = "Load system \r\ndatabases";
        toolTipUpdate.SetToolTip(chkLoadSystemDBsInSelector, "Saved for the next use");
        chkLoadSystemDBsInSelector.UseVisualStyleBackColor = true;
        chkLoadSystemDBsInSelector.CheckedChanged += chkLoadSystemDBsInSelector_CheckedChanged;
        // 
        // chkExecuteForEveryDB
        // 
        chkExecuteForEveryDB.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
        chkExecuteForEveryDB.AutoSize = true;
        chkExecuteForEveryDB.Checked = true;
        chkExecuteForEveryDB.CheckState = System.Windows.Forms.CheckState.Checked;
        chkExecuteForEveryDB.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        chkExecuteForEveryDB.Location = new System.Drawing.Point(27, 392);
        chkExecuteForEveryDB.Name = "chkExecuteForEveryDB";
        chkExecuteForEveryDB.Size = new System.Drawing.Size(162, 20);
        chkExecuteForEveryDB.TabIndex = 87;
        chkExecuteForEveryDB.Text = "Add database tracking";
        toolTipUpdate.SetToolTip(chkExecuteForEveryDB, "Saved for the next use");
        chkExecuteForEveryDB.UseVisualStyleBackColor = true;
        // 
        // checkBox1
        // 
        checkBox1.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left);
        checkBox1.AutoSize = true;
        checkBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        checkBox1.Location = new System.Drawing.Point(32, 414);
        checkBox1.Name = "checkBox1";
        checkBox1.Size = new System.Drawing.Size(102, 34);
        checkBox1.TabIndex = 146;
        checkBox1.Text = "Add database \r\nsuffix";
        toolTipUpdate.SetToolTip(checkBox1, "Saved for the next use");
        checkBox1.UseVisualStyleBackColor = true;
        // 
        // chkSelectAllNew
        // 
        chkSelectAllNew.BackColor = System.Drawing.Color.White;
        chkSelectAllNew.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
        chkSelectAllNew.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        chkSelectAllNew.Location = new System.Drawing.Point(-1, -1);
        chkSelectAllNew.Name = "chkSelectAllNew";
        chkSelectAllNew.Size = new System.Drawing.Size(20, 20);
        chkSelectAllNew.TabIndex = 9;
        chkSelectAllNew.UseVisualStyleBackColor = false;
        chkSelectAllNew.CheckedChanged += chkSelectAllNew_CheckedChanged;
        // 
        // lbDatabasesHeader
        // 
        lbDatabasesHeader.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
        lbDatabasesHeader.BackColor = System.Drawing.Color.White;
        lbDatabasesHeader.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        lbDatabasesHeader.Location = new System.Drawing.Point(16, -1);
        lbDatabasesHeader.Name = "lbDatabasesHeader";
        lbDatabasesHeader.Size = new System.Drawing.Size(242, 20);
        lbDatabasesHeader.TabIndex = 13;
        lbDatabasesHeader.Text = "Select target databases:";
        lbDatabasesHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        lbDatabasesHeader.Click += lbDatabasesHeader_Click;
        // 
        // pnlSelectAll
        // 
        pnlSelectAll.Anchor = (System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
        pnlSelectAll.BackColor = System.Drawing.Color.White;
        pnlSelectAll.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        pnlSelectAll.Controls.Add(lbDatabasesHeader);
        pnlSelectAll.Controls.Add(chkSelectAllNew);
        pnlSelectAll.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        pnlSelectAll.Location = new System.Drawing.Point(27, 115);
        pnlSelectAll.Name = "pnlSelectAll";
        pnlSelectAll.Size = new System.Drawing.Size(260, 22);
        pnlSelectAll.TabIndex = 50;
        // 
        // cmbDbSaves
        // 
        cmbDbSaves.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
        cmbDbSaves.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        cmbDbSaves.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        cmbDbSaves.FormattingEnabled = true;
        cmbDbSaves.Location = new System.Drawing.Point(27, 30);
        cmbDbSaves.Margin = new System.Windows.Forms.Padding(2);
        cmbDbSaves.MaxDropDownItems = 15;
        cmbDbSaves.Name = "cmbDbSaves";
        cmbDbSaves.Size = new System.Drawing.Size(140, 24);
        cmbDbSaves.TabIndex = 3;
        cmbDbSaves.SelectedIndexChanged += cmbDbSaves_SelectedIndexChanged;
        // 
        // btnDelete
        // 
        btnDelete.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
        btnDelete.BackColor = System.Drawing.SystemColors.Control;
        btnDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        btnDelete.Location = new System.Drawing.Point(235, 57);
        btnDelete.Name = "btnDelete";
        btnDelete.Size = new System.Drawing.Size(56, 26);
        btnDelete.TabIndex = 7;
        btnDelete.Text = "Delete";
        btnDelete.UseVisualStyleBackColor = false;
        btnDelete.Click += btnDelete_Click;
        // 
        // panel1
        // 
        panel1.BackColor = System.Drawing.Color.FromArgb(0, 127, 128);
        panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
        panel1.Location = new System.Drawing.Point(0, 495);
        panel1.Margin = new System.Windows.Forms.Padding(2);
        panel1.Name = "panel1";
        panel1.Size = new System.Drawing.Size(300, 5);
        panel1.TabIndex = 122;
        // 
        // btnSaveAsNew
        // 
        btnSaveAsNew.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
        btnSaveAsNew.BackColor = System.Drawing.SystemColors.Control;
        btnSaveAsNew.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        btnSaveAsNew.Location = new System.Drawing.Point(235, 29);
        btnSaveAsNew.Name = "btnSaveAsNew";
        btnSaveAsNew.Size = new System.Drawing.Size(56, 26);
        btnSaveAsNew.TabIndex = 6;
        btnSaveAsNew.Text = "New";
        btnSaveAsNew.UseVisualStyleBackColor = false;
        btnSaveAsNew.Click += btnSaveAsNew_Click;
        // 
        // btnEdit
        // 
        btnEdit.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
        btnEdit.BackColor = System.Drawing.SystemColors.Control;
        btnEdit.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        btnEdit.Location = new System.Drawing.Point(171, 29);
        btnEdit.Name = "btnEdit";
        btnEdit.Size = new System.Drawing.Size(56, 26);
        btnEdit.TabIndex = 5;
        btnEdit.Text = "Edit";
        btnEdit.UseVisualStyleBackColor = false;
        btnEdit.Click += btnEdit_Click;
        // 
        // textBoxSem
        // 
        textBoxSem.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
        textBoxSem.Location = new System.Drawing.Point(27, 30);
        textBoxSem.Name = "textBoxSem";
        textBoxSem.Size = new System.Drawing.Size(140, 20);
        textBoxSem.TabIndex = 4;
        textBoxSem.Visible = false;
        textBoxSem.KeyUp += textBoxSem_KeyUp;
        // 
        // btnSave
        // 
        btnSave.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
        btnSave.BackColor = System.Drawing.SystemColors.Control;
        btnSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        btnSave.Location = new System.Drawing.Point(171, 29);
        btnSave.Name = "btnSave";
        btnSave.Size = new System.Drawing.Size(56, 26);
        btnSave.TabIndex = 5;
        btnSave.Text = "Save";
        btnSave.UseVisualStyleBackColor = false;
        btnSave.Visible = false;
        btnSave.Click += btnSave_Click;
        // 
        // lblServerName
        // 
        lblServerName.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
        lblServerName.AutoSize = true;
        lblServerName.BackColor = System.Drawing.SystemColors.Control;
        lblServerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        lblServerName.ForeColor = System.Drawing.SystemColors.ControlText;
        lblServerName.Location = new System.Drawing.Point(140, 90);
        lblServerName.Name = "lblServerName";
        lblServerName.Size = new System.Drawing.Size(125, 16);
        lblServerName.TabIndex = 22;
        lblServerName.Text = "NO_SERVER_NAME";
        // 
        // radExecuteScriptMode
        // 
        radExecuteScriptMode.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
        radExecuteScriptMode.AutoSize = true;
        radExecuteScriptMode.Checked = true;
        radExecuteScriptMode.Location = new System.Drawing.Point(160, 424);
        radExecuteScriptMode.Name = "radExecuteScriptMode";
        radExecuteScriptMode.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
        radExecuteScriptMode.Size = new System.Drawing.Size(131, 17);
        radExecuteScriptMode.TabIndex = 56;
        radExecuteScriptMode.TabStop = true;
        radExecuteScriptMode.Text = "Multiple databases";
        radExecuteScriptMode.UseVisualStyleBackColor = true;
        // 
        // radExecuteScriptOne
        // 
        radExecuteScriptOne.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
        radExecuteScriptOne.AutoSize = true;
        radExecuteScriptOne.Location = new System.Drawing.Point(190, 444);
        radExecuteScriptOne.Name = "radExecuteScriptOne";
        radExecuteScriptOne.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
        radExecuteScriptOne.Size = new System.Drawing.Size(101, 17);
        radExecuteScriptOne.TabIndex = 42;
        radExecuteScriptOne.Text = "One database";
        radExecuteScriptOne.UseVisualStyleBackColor = true;
        // 
        // linkOpenSelectionView
        // 
        linkOpenSelectionView.ActiveLinkColor = System.Drawing.Color.DarkRed;
        linkOpenSelectionView.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
        linkOpenSelectionView.BackColor = System.Drawing.Color.White;
        linkOpenSelectionView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        linkOpenSelectionView.LinkColor = System.Drawing.Color.DarkRed;
        linkOpenSelectionView.Location = new System.Drawing.Point(160, 330);
        linkOpenSelectionView.Name = "linkOpenSelectionView";
        linkOpenSelectionView.Size = new System.Drawing.Size(127, 34);
        linkOpenSelectionView.TabIndex = 113;
        linkOpenSelectionView.TabStop = true;
        linkOpenSelectionView.Text = "Big database selection window";
        linkOpenSelectionView.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        linkOpenSelectionView.Visible = false;
        linkOpenSelectionView.VisitedLinkColor = System.Drawing.Color.DarkRed;
        linkOpenSelectionView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(linkOpenSelectionView_LinkClicked);
        // 
        // lvUnavailableDatabases
        // 
        lvUnavailableDatabases.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right);
        lvUnavailableDatabases.BackColor = System.Drawing.Color.WhiteSmoke;
        lvUnavailableDatabases.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        lvUnavailableDatabases.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { columnHeader3, columnHeader4 });
        lvUnavailableDatabases.GridLines = true;
        lvUnavailableDatabases.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        lvUnavailableDatabases.HideSelection = false;
        lvUnavailableDatabases.Location = new System.Drawing.Point(27, 136);
        lvUnavailableDatabases.MultiSelect = false;
        lvUnavailableDatabases.Name = "lvUnavailableDatabases";
        lvUnavailableDatabases.Size = new System.Drawing.Size(260, 190);
        lvUnavailableDatabases.TabIndex = 264;
        lvUnavailableDatabases.UseCompatibleStateImageBehavior = false;
        lvUnavailableDatabases.View = System.Windows.Forms.View.Details;
        lvUnavailableDatabases.Visible = false;
        lvUnavailableDatabases.ItemSelectionChanged += lvUnavailableDatabases_ItemSelectionChanged;
        // 
        // columnHeader3
        // 
        columnHeader3.Text = "IsSel";
        columnHeader3.Width = 50;
        // 
        // columnHeader4
        // 
        columnHeader4.Text = "Name";
        columnHeader4.Width = 150;
        // 
        // MultiTargetScriptForm
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(300, 500);
        Controls.Add(checkBox1);
        Controls.Add(lvUnavailableDatabases);
        Controls.Add(linkOpenSelectionView);
        Controls.Add(chkExecuteForEveryDB);
        Controls.Add(radExecuteScriptOne);
        Controls.Add(radExecuteScriptMode);
        Controls.Add(lblServerName);
        Controls.Add(chkLoadSystemDBsInSelector);
        Controls.Add(btnEdit);
        Controls.Add(panel1);
        Controls.Add(btnDelete);
        Controls.Add(chkCreateNewSWindowForEveryDb);
        Controls.Add(DGUserDatabases);
        Controls.Add(pnlSelectAll);
        Controls.Add(btnExecute);
        Controls.Add(lbSearchSelectHeader);
        Controls.Add(lbServersHeader);
        Controls.Add(btnSaveAsNew);
        Controls.Add(chkSelect);
        Controls.Add(btnSave);
        Controls.Add(cmbDbSaves);
        Controls.Add(textBoxSem);
        MinimumSize = new System.Drawing.Size(316, 539);
        Name = "frmDBSelector";
        ShowIcon = false;
        StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        Text = "Run PowerShell Script on Selected Databases ";
        FormClosing += new System.Windows.Forms.FormClosingEventHandler(MultiTargetScriptForm_FormClosing);
        pnlSelectAll.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();

    }

    private System.Windows.Forms.CheckedListBox DGUserDatabases;
    private System.Windows.Forms.Label lbServersHeader;
    private System.Windows.Forms.Label lbSearchSelectHeader;
    private System.Windows.Forms.Button btnExecute;
    private System.Windows.Forms.ToolTip toolTipUpdate;
    private System.Windows.Forms.CheckBox chkSelectAllNew;
    private System.Windows.Forms.Label lbDatabasesHeader;
    private System.Windows.Forms.Panel pnlSelectAll;
    private System.Windows.Forms.ComboBox cmbDbSaves;
    private System.Windows.Forms.CheckBox chkCreateNewSWindowForEveryDb;
    private System.Windows.Forms.Button btnDelete;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.CheckBox chkSelect;
    private System.Windows.Forms.Button btnSaveAsNew;
    private System.Windows.Forms.Button btnEdit;
    private System.Windows.Forms.TextBox textBoxSem;
    private System.Windows.Forms.Button btnSave;
    private System.Windows.Forms.CheckBox chkLoadSystemDBsInSelector;
    private System.Windows.Forms.Label lblServerName;
    private System.Windows.Forms.RadioButton radExecuteScriptMode;
    private System.Windows.Forms.RadioButton radExecuteScriptOne;
    private System.Windows.Forms.CheckBox chkExecuteForEveryDB;
    private System.Windows.Forms.LinkLabel linkOpenSelectionView;
    private System.Windows.Forms.ListView lvUnavailableDatabases;
    private System.Windows.Forms.ColumnHeader columnHeader3;
    private System.Windows.Forms.ColumnHeader columnHeader4;
    private System.Windows.Forms.CheckBox checkBox1;
}
