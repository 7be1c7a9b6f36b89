#pragma warning disable 1591

partial class RunScriptForm
{
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RunScriptForm));
        this.databasesListBox = new System.Windows.Forms.CheckedListBox();
        this.databasesLabel = new System.Windows.Forms.Label();
        this.serverLabel = new System.Windows.Forms.Label();
        this.okButton = new System.Windows.Forms.Button();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.newWindowPerDatabaseCheckBox = new System.Windows.Forms.CheckBox();
        this.allDatabasesCheckBox = new System.Windows.Forms.CheckBox();
        this.showSystemDatabasesCheckBox = new System.Windows.Forms.CheckBox();
        this.progressTrackingCheckBox = new System.Windows.Forms.CheckBox();
        this.selectAllCheckBox = new System.Windows.Forms.CheckBox();
        this.selectAllLabel = new System.Windows.Forms.Label();
        this.selectAllPanel = new System.Windows.Forms.Panel();
        this.groupsComboBox = new System.Windows.Forms.ComboBox();
        this.deleteGroupButton = new System.Windows.Forms.Button();
        this.bottomPanel = new System.Windows.Forms.Panel();
        this.newGroupButton = new System.Windows.Forms.Button();
        this.renameGroupButton = new System.Windows.Forms.Button();
        this.groupNameTextBox = new System.Windows.Forms.TextBox();
        this.saveGroupButton = new System.Windows.Forms.Button();
        this.serverNameLabel = new System.Windows.Forms.Label();
        this.executeRadioButton = new System.Windows.Forms.RadioButton();
        this.groupRadioButton = new System.Windows.Forms.RadioButton();
        this.unavailableDatabasesListView = new System.Windows.Forms.ListView();
        this.databaseNameColumn = new System.Windows.Forms.ColumnHeader();
        this.statusColumn = new System.Windows.Forms.ColumnHeader();
        this.unavailableDatabasesLinkLabel = new System.Windows.Forms.LinkLabel();
        this.selectAllPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // databasesListBox
        // 
        this.databasesListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.databasesListBox.BackColor = System.Drawing.Color.White;
        this.databasesListBox.CheckOnClick = true;
        this.databasesListBox.Font = new System.Drawing.Font(StringTable.fh(9036), IntConstants.fn(4), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(IntConstants.fl(50))));
        this.databasesListBox.ForeColor = System.Drawing.SystemColors.ControlText;
        this.databasesListBox.FormattingEnabled = true;
        this.databasesListBox.IntegralHeight = false;
        this.databasesListBox.Location = new System.Drawing.Point(12, IntConstants.fl(102));
        this.databasesListBox.Name = StringTable.fh(9063);
        this.databasesListBox.Size = new System.Drawing.Size(IntConstants.fl(366), IntConstants.fl(58));
        this.databasesListBox.Sorted = true;
        this.databasesListBox.TabIndex = 0;
        this.databasesListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.databasesListBox_ItemCheck);
        // 
        // databasesLabel
        // 
        this.databasesLabel.AutoSize = true;
        this.databasesLabel.BackColor = System.Drawing.SystemColors.Control;
        this.databasesLabel.Font = new System.Drawing.Font(StringTable.fh(9036), IntConstants.fn(4), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(IntConstants.fl(50))));
        this.databasesLabel.ForeColor = System.Drawing.SystemColors.ControlText;
        this.databasesLabel.Location = new System.Drawing.Point(9, IntConstants.fl(89));
        this.databasesLabel.Name = StringTable.fh(9078);
        this.databasesLabel.Size = new System.Drawing.Size(IntConstants.fl(367), 13);
        this.databasesLabel.TabIndex = 1;
        this.databasesLabel.Text = StringTable.fh(9087);
        // 
        // serverLabel
        // 
        this.serverLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.serverLabel.AutoSize = true;
        this.serverLabel.BackColor = System.Drawing.SystemColors.Control;
        this.serverLabel.Font = new System.Drawing.Font(StringTable.fh(9036), IntConstants.fn(4), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(IntConstants.fl(50))));
        this.serverLabel.ForeColor = System.Drawing.SystemColors.ControlText;
        this.serverLabel.Location = new System.Drawing.Point(9, 10);
        this.serverLabel.Name = StringTable.fh(8344);
        this.serverLabel.Size = new System.Drawing.Size(IntConstants.fl(115), 13);
        this.serverLabel.TabIndex = 3;
        this.serverLabel.Text = StringTable.fh(8353);
        // 
        // okButton
        // 
        this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.okButton.BackColor = System.Drawing.SystemColors.Control;
        this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.okButton.Font = new System.Drawing.Font(StringTable.fh(9036), IntConstants.fn(4), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(IntConstants.fl(50))));
        this.okButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.okButton.Location = new System.Drawing.Point(IntConstants.fl(22), IntConstants.fl(368));
        this.okButton.Name = StringTable.fh(8386);
        this.okButton.Size = new System.Drawing.Size(IntConstants.fl(86), IntConstants.fl(85));
        this.okButton.TabIndex = 2;
        this.okButton.Text = StringTable.fh(8388);
        this.okButton.UseVisualStyleBackColor = false;
        this.okButton.Click += new System.EventHandler(this.okButton_Click);
        // 
        // toolTip
        // 
        this.toolTip.AutomaticDelay = IntConstants.fl(57);
        this.toolTip.AutoPopDelay = IntConstants.fl(369);
        this.toolTip.InitialDelay = IntConstants.fl(57);
        this.toolTip.ReshowDelay = IntConstants.fl(38);
        // 
        // newWindowPerDatabaseCheckBox
        // 
        this.newWindowPerDatabaseCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.newWindowPerDatabaseCheckBox.AutoSize = true;
        this.newWindowPerDatabaseCheckBox.Font = new System.Drawing.Font(StringTable.fh(9036), IntConstants.fn(4), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(IntConstants.fl(50))));
        this.newWindowPerDatabaseCheckBox.Location = new System.Drawing.Point(12, IntConstants.fl(370));
        this.newWindowPerDatabaseCheckBox.Name = StringTable.fh(8396);
        this.newWindowPerDatabaseCheckBox.Size = new System.Drawing.Size(IntConstants.fl(371), 17);
        this.newWindowPerDatabaseCheckBox.TabIndex = 1;
        this.newWindowPerDatabaseCheckBox.Text = StringTable.fh(8420);
        this.toolTip.SetToolTip(this.newWindowPerDatabaseCheckBox, StringTable.fh(8204));
        this.newWindowPerDatabaseCheckBox.UseVisualStyleBackColor = true;
        // 
        // allDatabasesCheckBox
        // 
        this.allDatabasesCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.allDatabasesCheckBox.AutoSize = true;
        this.allDatabasesCheckBox.Enabled = false;
        this.allDatabasesCheckBox.Location = new System.Drawing.Point(IntConstants.fl(372), IntConstants.fl(373));
        this.allDatabasesCheckBox.Name = StringTable.fh(8297);
        this.allDatabasesCheckBox.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
        this.allDatabasesCheckBox.Size = new System.Drawing.Size(83, 17);
        this.allDatabasesCheckBox.TabIndex = 8;
        this.allDatabasesCheckBox.Text = StringTable.fh(8315);
        this.toolTip.SetToolTip(this.allDatabasesCheckBox, resources.GetString(StringTable.fh(8583)));
        this.allDatabasesCheckBox.UseVisualStyleBackColor = true;
        // 
        // showSystemDatabasesCheckBox
        // 
        this.showSystemDatabasesCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.showSystemDatabasesCheckBox.AutoSize = true;
        this.showSystemDatabasesCheckBox.Font = new System.Drawing.Font(StringTable.fh(9036), IntConstants.fn(4), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(IntConstants.fl(50))));
        this.showSystemDatabasesCheckBox.Location = new System.Drawing.Point(12, IntConstants.fl(374));
        this.showSystemDatabasesCheckBox.Name = StringTable.fh(8601);
        this.showSystemDatabasesCheckBox.Size = new System.Drawing.Size(IntConstants.fl(261), 17);
        this.showSystemDatabasesCheckBox.TabIndex = 19;
        this.showSystemDatabasesCheckBox.Text = StringTable.fh(8616);
        this.toolTip.SetToolTip(this.showSystemDatabasesCheckBox, StringTable.fh(8639));
        this.showSystemDatabasesCheckBox.UseVisualStyleBackColor = true;
        this.showSystemDatabasesCheckBox.CheckedChanged += new System.EventHandler(this.showSystemDatabasesCheckBox_CheckedChanged);
        // 
        // progressTrackingCheckBox
        // 
        this.progressTrackingCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.progressTrackingCheckBox.AutoSize = true;
        this.progressTrackingCheckBox.Checked = true;
        this.progressTrackingCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
        this.progressTrackingCheckBox.Font = new System.Drawing.Font(StringTable.fh(9036), IntConstants.fn(4), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(IntConstants.fl(50))));
        this.progressTrackingCheckBox.Location = new System.Drawing.Point(12, IntConstants.fl(95));
        this.progressTrackingCheckBox.Name = StringTable.fh(8657);
        this.progressTrackingCheckBox.Size = new System.Drawing.Size(IntConstants.fl(143), 17);
        this.progressTrackingCheckBox.TabIndex = IntConstants.fl(93);
        this.progressTrackingCheckBox.Text = StringTable.fh(8682);
        this.toolTip.SetToolTip(this.progressTrackingCheckBox, StringTable.fh(8639));
        this.progressTrackingCheckBox.UseVisualStyleBackColor = true;
        // 
        // selectAllCheckBox
        // 
        this.selectAllCheckBox.BackColor = System.Drawing.Color.White;
        this.selectAllCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.selectAllCheckBox.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        this.selectAllCheckBox.Location = new System.Drawing.Point(-1, -1);
        this.selectAllCheckBox.Name = StringTable.fh(8458);
        this.selectAllCheckBox.Size = new System.Drawing.Size(IntConstants.fl(38), IntConstants.fl(38));
        this.selectAllCheckBox.TabIndex = 9;
        this.selectAllCheckBox.UseVisualStyleBackColor = false;
        this.selectAllCheckBox.CheckedChanged += new System.EventHandler(this.selectAllCheckBox_CheckedChanged);
        // 
        // selectAllLabel
        // 
        this.selectAllLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.selectAllLabel.BackColor = System.Drawing.Color.White;
        this.selectAllLabel.Font = new System.Drawing.Font(StringTable.fh(9036), IntConstants.fn(4), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(IntConstants.fl(50))));
        this.selectAllLabel.Location = new System.Drawing.Point(IntConstants.fl(16), -1);
        this.selectAllLabel.Name = StringTable.fh(8469);
        this.selectAllLabel.Size = new System.Drawing.Size(IntConstants.fl(375), 18);
        this.selectAllLabel.TabIndex = 13;
        this.selectAllLabel.Text = StringTable.fh(8480);
        this.selectAllLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.selectAllLabel.Click += new System.EventHandler(this.selectAllLabel_Click);
        // 
        // selectAllPanel
        // 
        this.selectAllPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.selectAllPanel.BackColor = System.Drawing.Color.White;
        this.selectAllPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.selectAllPanel.Controls.Add(this.selectAllLabel);
        this.selectAllPanel.Controls.Add(this.selectAllCheckBox);
        this.selectAllPanel.Font = new System.Drawing.Font(StringTable.fh(9036), IntConstants.fn(4), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(IntConstants.fl(50))));
        this.selectAllPanel.Location = new System.Drawing.Point(12, 89);
        this.selectAllPanel.Name = StringTable.fh(8493);
        this.selectAllPanel.Size = new System.Drawing.Size(IntConstants.fl(366), 19);
        this.selectAllPanel.TabIndex = 14;
        // 
        // groupsComboBox
        // 
        this.groupsComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.groupsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.groupsComboBox.Font = new System.Drawing.Font(StringTable.fh(9036), IntConstants.fn(4), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(IntConstants.fl(50))));
        this.groupsComboBox.FormattingEnabled = true;
        this.groupsComboBox.Location = new System.Drawing.Point(12, IntConstants.fl(93));
        this.groupsComboBox.Margin = new System.Windows.Forms.Padding(2);
        this.groupsComboBox.MaxDropDownItems = 15;
        this.groupsComboBox.Name = StringTable.fh(8502);
        this.groupsComboBox.Size = new System.Drawing.Size(IntConstants.fl(376), IntConstants.fl(46));
        this.groupsComboBox.TabIndex = 3;
        this.groupsComboBox.SelectedIndexChanged += new System.EventHandler(this.groupsComboBox_SelectedIndexChanged);
        // 
        // deleteGroupButton
        // 
        this.deleteGroupButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.deleteGroupButton.BackColor = System.Drawing.SystemColors.Control;
        this.deleteGroupButton.Font = new System.Drawing.Font(StringTable.fh(9036), IntConstants.fn(4), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(IntConstants.fl(50))));
        this.deleteGroupButton.Location = new System.Drawing.Point(IntConstants.fl(307), IntConstants.fl(49));
        this.deleteGroupButton.Name = StringTable.fh(8518);
        this.deleteGroupButton.Size = new System.Drawing.Size(IntConstants.fl(146), IntConstants.fl(211));
        this.deleteGroupButton.TabIndex = 7;
        this.deleteGroupButton.Text = StringTable.fh(8534);
        this.deleteGroupButton.UseVisualStyleBackColor = false;
        this.deleteGroupButton.Click += new System.EventHandler(this.deleteGroupButton_Click);
        // 
        // bottomPanel
        // 
        this.bottomPanel.BackColor = System.Drawing.Color.FromArgb(0, IntConstants.fl(102), IntConstants.fl(103));
        this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
        this.bottomPanel.Location = new System.Drawing.Point(0, IntConstants.fl(65));
        this.bottomPanel.Margin = new System.Windows.Forms.Padding(2);
        this.bottomPanel.Name = StringTable.fh(8543);
        this.bottomPanel.Size = new System.Drawing.Size(IntConstants.fl(377), 5);
        this.bottomPanel.TabIndex = 18;
        // 
        // newGroupButton
        // 
        this.newGroupButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.newGroupButton.BackColor = System.Drawing.SystemColors.Control;
        this.newGroupButton.Font = new System.Drawing.Font(StringTable.fh(9036), IntConstants.fn(4), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(IntConstants.fl(50))));
        this.newGroupButton.Location = new System.Drawing.Point(IntConstants.fl(307), IntConstants.fl(53));
        this.newGroupButton.Name = StringTable.fh(8544);
        this.newGroupButton.Size = new System.Drawing.Size(IntConstants.fl(146), IntConstants.fl(211));
        this.newGroupButton.TabIndex = 6;
        this.newGroupButton.Text = StringTable.fh(8563);
        this.newGroupButton.UseVisualStyleBackColor = false;
        this.newGroupButton.Click += new System.EventHandler(this.newGroupButton_Click);
        // 
        // renameGroupButton
        // 
        this.renameGroupButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.renameGroupButton.BackColor = System.Drawing.SystemColors.Control;
        this.renameGroupButton.Font = new System.Drawing.Font(StringTable.fh(9036), IntConstants.fn(4), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(IntConstants.fl(50))));
        this.renameGroupButton.Location = new System.Drawing.Point(IntConstants.fl(257), IntConstants.fl(53));
        this.renameGroupButton.Name = StringTable.fh(8567);
        this.renameGroupButton.Size = new System.Drawing.Size(IntConstants.fl(146), IntConstants.fl(211));
        this.renameGroupButton.TabIndex = 5;
        this.renameGroupButton.Text = StringTable.fh(8573);
        this.renameGroupButton.UseVisualStyleBackColor = false;
        this.renameGroupButton.Click += new System.EventHandler(this.renameGroupButton_Click);
        // 
        // groupNameTextBox
        // 
        this.groupNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.groupNameTextBox.Location = new System.Drawing.Point(12, IntConstants.fl(93));
        this.groupNameTextBox.Name = StringTable.fh(56960);
        this.groupNameTextBox.Size = new System.Drawing.Size(IntConstants.fl(376), IntConstants.fl(38));
        this.groupNameTextBox.TabIndex = 4;
        this.groupNameTextBox.Visible = false;
        this.groupNameTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.groupNameTextBox_KeyUp);
        // 
        // saveGroupButton
        // 
        this.saveGroupButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.saveGroupButton.BackColor = System.Drawing.SystemColors.Control;
        this.saveGroupButton.Font = new System.Drawing.Font(StringTable.fh(9036), IntConstants.fn(4), System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(IntConstants.fl(50))));
        this.saveGroupButton.Location = new System.Drawing.Point(IntConstants.fl(257), IntConstants.fl(53));
        this.saveGroupButton.Name = StringTable.fh(56981);
        this.saveGroupButton.Size = new System.Drawing.Size(IntConstants.fl(146), IntConstants.fl(211));
        this.saveGroupButton.TabIndex = 5;
        this.saveGroupButton.Text = StringTable.fh(56998);
        this.saveGroupButton.UseVisualStyleBackColor = false;
        this.saveGroupButton.Visible = false;
        this.saveGroupButton.Click += new System.EventHandler(this.saveGroupButton_Click);
        // 
        // serverNameLabel
        // 
        this.serverNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.serverNameLabel.AutoSize = true;
        this.serverNameLabel.BackColor = System.Drawing.SystemColors.Control;
        this.serverNameLabel.Font = new System.Drawing.Font(StringTable.fh(9036), IntConstants.fn(4), System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(IntConstants.fl(50))));
        this.serverNameLabel.ForeColor = System.Drawing.SystemColors.ControlText;
        this.serverNameLabel.Location = new System.Drawing.Point(IntConstants.fl(108), IntConstants.fl(89));
        this.serverNameLabel.Name = StringTable.fh(57003);
        this.serverNameLabel.Size = new System.Drawing.Size(IntConstants.fl(221), 13);
        this.serverNameLabel.TabIndex = IntConstants.fl(38);
        this.serverNameLabel.Text = StringTable.fh(57013);
        // 
        // executeRadioButton
        // 
        this.executeRadioButton.AutoSize = true;
        this.executeRadioButton.Location = new System.Drawing.Point(IntConstants.fl(378), IntConstants.fl(379));
        this.executeRadioButton.Name = StringTable.fh(57026);
        this.executeRadioButton.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
        this.executeRadioButton.Size = new System.Drawing.Size(IntConstants.fl(70), 17);
        this.executeRadioButton.TabIndex = IntConstants.fl(53);
        this.executeRadioButton.Text = StringTable.fh(57033);
        this.executeRadioButton.UseVisualStyleBackColor = true;
        // 
        // groupRadioButton
        // 
        this.groupRadioButton.AutoSize = true;
        this.groupRadioButton.Checked = true;
        this.groupRadioButton.Location = new System.Drawing.Point(IntConstants.fl(380), IntConstants.fl(169));
        this.groupRadioButton.Name = StringTable.fh(57051);
        this.groupRadioButton.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
        this.groupRadioButton.Size = new System.Drawing.Size(IntConstants.fl(381), 17);
        this.groupRadioButton.TabIndex = IntConstants.fl(211);
        this.groupRadioButton.TabStop = true;
        this.groupRadioButton.Text = StringTable.fh(57053);
        this.groupRadioButton.UseVisualStyleBackColor = true;
        // 
        // unavailableDatabasesListView
        // 
        this.unavailableDatabasesListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.unavailableDatabasesListView.BackColor = System.Drawing.Color.WhiteSmoke;
        this.unavailableDatabasesListView.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.unavailableDatabasesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.databaseNameColumn,
        this.statusColumn});
        this.unavailableDatabasesListView.GridLines = true;
        this.unavailableDatabasesListView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
        this.unavailableDatabasesListView.HideSelection = false;
        this.unavailableDatabasesListView.Location = new System.Drawing.Point(IntConstants.fl(110), IntConstants.fl(240));
        this.unavailableDatabasesListView.MultiSelect = false;
        this.unavailableDatabasesListView.Name = StringTable.fh(57072);
        this.unavailableDatabasesListView.Size = new System.Drawing.Size(IntConstants.fl(106), IntConstants.fl(141));
        this.unavailableDatabasesListView.TabIndex = 28;
        this.unavailableDatabasesListView.UseCompatibleStateImageBehavior = false;
        this.unavailableDatabasesListView.View = System.Windows.Forms.View.Details;
        this.unavailableDatabasesListView.Visible = false;
        this.unavailableDatabasesListView.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.unavailableDatabasesListView_ItemSelectionChanged);
        // 
        // databaseNameColumn
        // 
        this.databaseNameColumn.Text = StringTable.fh(56834);
        this.databaseNameColumn.Width = IntConstants.fl(57);
        // 
        // statusColumn
        // 
        this.statusColumn.Text = StringTable.fh(56837);
        this.statusColumn.Width = IntConstants.fl(309);
        // 
        // unavailableDatabasesLinkLabel
        // 
        this.unavailableDatabasesLinkLabel.ActiveLinkColor = System.Drawing.Color.DarkRed;
        this.unavailableDatabasesLinkLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right)));
        this.unavailableDatabasesLinkLabel.BackColor = System.Drawing.Color.White;
        this.unavailableDatabasesLinkLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.unavailableDatabasesLinkLabel.LinkColor = System.Drawing.Color.DarkRed;
        this.unavailableDatabasesLinkLabel.Location = new System.Drawing.Point(IntConstants.fl(110), IntConstants.fl(382));
        this.unavailableDatabasesLinkLabel.Name = StringTable.fh(56847);
        this.unavailableDatabasesLinkLabel.Size = new System.Drawing.Size(IntConstants.fl(106), IntConstants.fl(46));
        this.unavailableDatabasesLinkLabel.TabIndex = 27;
        this.unavailableDatabasesLinkLabel.TabStop = true;
        this.unavailableDatabasesLinkLabel.Text = StringTable.fh(56867);
        this.unavailableDatabasesLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.unavailableDatabasesLinkLabel.Visible = false;
        this.unavailableDatabasesLinkLabel.VisitedLinkColor = System.Drawing.Color.DarkRed;
        this.unavailableDatabasesLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.unavailableDatabasesLinkLabel_LinkClicked);
        // 
        // RunScriptForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(IntConstants.fn(2), IntConstants.fn(3));
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(IntConstants.fl(377), IntConstants.fl(383));
        this.Controls.Add(this.unavailableDatabasesListView);
        this.Controls.Add(this.unavailableDatabasesLinkLabel);
        this.Controls.Add(this.progressTrackingCheckBox);
        this.Controls.Add(this.executeRadioButton);
        this.Controls.Add(this.groupRadioButton);
        this.Controls.Add(this.serverNameLabel);
        this.Controls.Add(this.showSystemDatabasesCheckBox);
        this.Controls.Add(this.renameGroupButton);
        this.Controls.Add(this.bottomPanel);
        this.Controls.Add(this.deleteGroupButton);
        this.Controls.Add(this.newWindowPerDatabaseCheckBox);
        this.Controls.Add(this.databasesListBox);
        this.Controls.Add(this.selectAllPanel);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.serverLabel);
        this.Controls.Add(this.databasesLabel);
        this.Controls.Add(this.newGroupButton);
        this.Controls.Add(this.allDatabasesCheckBox);
        this.Controls.Add(this.saveGroupButton);
        this.Controls.Add(this.groupsComboBox);
        this.Controls.Add(this.groupNameTextBox);
        this.MinimumSize = new System.Drawing.Size(IntConstants.fl(263), IntConstants.fl(384));
        this.Name = StringTable.fh(56894);
        this.ShowIcon = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        this.Text = StringTable.fh(56914);
        this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.RunScriptForm_FormClosing);
        this.selectAllPanel.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.CheckedListBox databasesListBox;
    private System.Windows.Forms.Label databasesLabel;
    private System.Windows.Forms.Label serverLabel;
    private System.Windows.Forms.Button okButton;
    private System.Windows.Forms.ToolTip toolTip;
    private System.Windows.Forms.CheckBox selectAllCheckBox;
    private System.Windows.Forms.Label selectAllLabel;
    private System.Windows.Forms.Panel selectAllPanel;
    private System.Windows.Forms.ComboBox groupsComboBox;
    private System.Windows.Forms.CheckBox newWindowPerDatabaseCheckBox;
    private System.Windows.Forms.Button deleteGroupButton;
    private System.Windows.Forms.Panel bottomPanel;
    private System.Windows.Forms.CheckBox allDatabasesCheckBox;
    private System.Windows.Forms.Button newGroupButton;
    private System.Windows.Forms.Button renameGroupButton;
    private System.Windows.Forms.TextBox groupNameTextBox;
    private System.Windows.Forms.Button saveGroupButton;
    private System.Windows.Forms.CheckBox showSystemDatabasesCheckBox;
    private System.Windows.Forms.Label serverNameLabel;
    private System.Windows.Forms.RadioButton executeRadioButton;
    private System.Windows.Forms.RadioButton groupRadioButton;
    private System.Windows.Forms.CheckBox progressTrackingCheckBox;
    private System.Windows.Forms.ListView unavailableDatabasesListView;
    private System.Windows.Forms.ColumnHeader databaseNameColumn;
    private System.Windows.Forms.ColumnHeader statusColumn;
    private System.Windows.Forms.LinkLabel unavailableDatabasesLinkLabel;
}

#pragma warning restore 1591
