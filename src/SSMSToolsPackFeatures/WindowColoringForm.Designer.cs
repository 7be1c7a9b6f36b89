internal sealed partial class WindowColoringForm
{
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
        System.Windows.Forms.DataGridViewCellStyle columnHeaderCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle colorCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
        System.Windows.Forms.DataGridViewCellStyle textColorCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
        this.txtStripSize = new System.Windows.Forms.TextBox();
        this.lblStripSize = new System.Windows.Forms.Label();
        this.btnApplyColoring = new System.Windows.Forms.Button();
        this.lblRowCount = new System.Windows.Forms.Label();
        this.dgvColoring = new System.Windows.Forms.DataGridView();
        this.colServerName = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.colIsRegex = new System.Windows.Forms.DataGridViewCheckBoxColumn();
        this.colColoringEnabled = new System.Windows.Forms.DataGridViewCheckBoxColumn();
        this.ddlDockingColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
        this.colColor = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.colApplyColorsTo = new System.Windows.Forms.DataGridViewCheckBoxColumn();
        this.colCustomText = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.colCustomTextColor = new System.Windows.Forms.DataGridViewTextBoxColumn();
        this.chkIsEnabled = new System.Windows.Forms.CheckBox();
        this.txtRowCount = new System.Windows.Forms.TextBox();
        this.btnHelp = new System.Windows.Forms.Button();
        this.lblVersion = new System.Windows.Forms.Label();
        this.chkColorTab = new System.Windows.Forms.CheckBox();
        this.chkObjectExplorer = new System.Windows.Forms.CheckBox();
        this.lblNotice = new System.Windows.Forms.Label();
        this.chkExecAnim = new System.Windows.Forms.CheckBox();
        this.chkApplyColorToRegServers = new System.Windows.Forms.CheckBox();
        this.pnlOptions = new System.Windows.Forms.Panel();
        ((System.ComponentModel.ISupportInitialize)(this.dgvColoring)).BeginInit();
        this.pnlOptions.SuspendLayout();
        this.SuspendLayout();
        // 
        // txtStripSize
        // 
        this.txtStripSize.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txtStripSize.Location = new System.Drawing.Point(12, 12);
        this.txtStripSize.MaxLength = 2;
        this.txtStripSize.Name = "txtStripSize";
        this.txtStripSize.Size = new System.Drawing.Size(40, 20);
        this.txtStripSize.TabIndex = 3;
        this.txtStripSize.Text = "0";
        this.txtStripSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.txtStripSize.TextChanged += new System.EventHandler(this.txtSize_TextChanged);
        // 
        // lblStripSize
        // 
        this.lblStripSize.AutoSize = true;
        this.lblStripSize.Location = new System.Drawing.Point(58, 15);
        this.lblStripSize.Name = "lblStripSize";
        this.lblStripSize.Size = new System.Drawing.Size(84, 13);
        this.lblStripSize.TabIndex = 4;
        this.lblStripSize.Text = "Color strip size";
        // 
        // btnApplyColoring
        // 
        this.btnApplyColoring.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.btnApplyColoring.BackColor = System.Drawing.SystemColors.Control;
        this.btnApplyColoring.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        this.btnApplyColoring.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        this.btnApplyColoring.Location = new System.Drawing.Point(738, 10);
        this.btnApplyColoring.Name = "btnApplyColoring";
        this.btnApplyColoring.Size = new System.Drawing.Size(110, 25);
        this.btnApplyColoring.TabIndex = 4;
        this.btnApplyColoring.Text = "Apply colors";
        this.btnApplyColoring.UseVisualStyleBackColor = false;
        this.btnApplyColoring.Click += new System.EventHandler(this.btnApplyColoring_Click);
        // 
        // lblRowCount
        // 
        this.lblRowCount.AutoSize = true;
        this.lblRowCount.Location = new System.Drawing.Point(58, 41);
        this.lblRowCount.Name = "lblRowCount";
        this.lblRowCount.Size = new System.Drawing.Size(34, 13);
        this.lblRowCount.TabIndex = 6;
        this.lblRowCount.Text = "Rows";
        // 
        // dgvColoring
        // 
        this.dgvColoring.AllowUserToDeleteRows = false;
        this.dgvColoring.AllowUserToResizeRows = false;
        this.dgvColoring.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
        | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
        this.dgvColoring.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader;
        this.dgvColoring.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
        this.dgvColoring.BackgroundColor = System.Drawing.Color.White;
        this.dgvColoring.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
        columnHeaderCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        columnHeaderCellStyle.BackColor = System.Drawing.SystemColors.Control;
        columnHeaderCellStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        columnHeaderCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
        columnHeaderCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        columnHeaderCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        columnHeaderCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
        this.dgvColoring.ColumnHeadersDefaultCellStyle = columnHeaderCellStyle;
        this.dgvColoring.ColumnHeadersHeight = 40;
        this.dgvColoring.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
        this.dgvColoring.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.colServerName,
        this.colIsRegex,
        this.colColoringEnabled,
        this.ddlDockingColumn,
        this.colColor,
        this.colApplyColorsTo,
        this.colCustomText,
        this.colCustomTextColor});
        this.dgvColoring.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
        this.dgvColoring.EnableHeadersVisualStyles = false;
        this.dgvColoring.GridColor = System.Drawing.SystemColors.Control;
        this.dgvColoring.Location = new System.Drawing.Point(12, 66);
        this.dgvColoring.MultiSelect = false;
        this.dgvColoring.Name = "dgvColoring";
        this.dgvColoring.RowHeadersVisible = false;
        this.dgvColoring.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
        this.dgvColoring.RowTemplate.DividerHeight = 1;
        this.dgvColoring.RowTemplate.Height = 22;
        this.dgvColoring.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
        this.dgvColoring.Size = new System.Drawing.Size(836, 300);
        this.dgvColoring.TabIndex = 8;
        this.dgvColoring.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgvColoring_CellBeginEdit);
        this.dgvColoring.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvColoring_CellClick);
        this.dgvColoring.DefaultValuesNeeded += new System.Windows.Forms.DataGridViewRowEventHandler(this.dgvColoring_DefaultValuesNeeded);
        // 
        // colServerName
        // 
        this.colServerName.FillWeight = 100F;
        this.colServerName.HeaderText = "Server Name";
        this.colServerName.MinimumWidth = 150;
        this.colServerName.Name = "colServerName";
        this.colServerName.Width = 200;
        // 
        // colIsRegex
        // 
        this.colIsRegex.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
        this.colIsRegex.HeaderText = "Regex";
        this.colIsRegex.MinimumWidth = 45;
        this.colIsRegex.Name = "colIsRegex";
        this.colIsRegex.Resizable = System.Windows.Forms.DataGridViewTriState.False;
        this.colIsRegex.ToolTipText = "Treat the server name as a regular expression";
        this.colIsRegex.Width = 45;
        // 
        // colColoringEnabled
        // 
        this.colColoringEnabled.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
        this.colColoringEnabled.HeaderText = "Enabled";
        this.colColoringEnabled.MinimumWidth = 60;
        this.colColoringEnabled.Name = "colColoringEnabled";
        this.colColoringEnabled.Width = 60;
        // 
        // ddlDockingColumn
        // 
        this.ddlDockingColumn.AutoComplete = false;
        this.ddlDockingColumn.FillWeight = 60F;
        this.ddlDockingColumn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
        this.ddlDockingColumn.HeaderText = "Dock";
        this.ddlDockingColumn.Items.AddRange(new object[] {
        "Top",
        "Bottom",
        "Left",
        "Right"});
        this.ddlDockingColumn.MaxDropDownItems = 4;
        this.ddlDockingColumn.MinimumWidth = 80;
        this.ddlDockingColumn.Name = "ddlDockingColumn";
        this.ddlDockingColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
        this.ddlDockingColumn.Width = 80;
        // 
        // colColor
        // 
        colorCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        colorCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
        this.colColor.DefaultCellStyle = colorCellStyle;
        this.colColor.FillWeight = 50F;
        this.colColor.HeaderText = "Color";
        this.colColor.MinimumWidth = 60;
        this.colColor.Name = "colColor";
        this.colColor.ReadOnly = true;
        this.colColor.Resizable = System.Windows.Forms.DataGridViewTriState.False;
        this.colColor.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
        this.colColor.Width = 60;
        // 
        // colApplyColorsTo
        // 
        this.colApplyColorsTo.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
        this.colApplyColorsTo.FalseValue = "0";
        this.colApplyColorsTo.FillWeight = 50F;
        this.colApplyColorsTo.HeaderText = "Apply";
        this.colApplyColorsTo.MinimumWidth = 60;
        this.colApplyColorsTo.Name = "Apply";
        this.colApplyColorsTo.Resizable = System.Windows.Forms.DataGridViewTriState.True;
        this.colApplyColorsTo.TrueValue = "1";
        this.colApplyColorsTo.Width = 60;
        // 
        // colCustomText
        // 
        this.colCustomText.FillWeight = 80F;
        this.colCustomText.HeaderText = "Strip Text";
        this.colCustomText.MinimumWidth = 60;
        this.colCustomText.Name = "colCustomText";
        this.colCustomText.Width = 150;
        // 
        // colCustomTextColor
        // 
        this.colCustomTextColor.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.ColumnHeader;
        textColorCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
        textColorCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
        this.colCustomTextColor.DefaultCellStyle = textColorCellStyle;
        this.colCustomTextColor.HeaderText = "Text Color";
        this.colCustomTextColor.MinimumWidth = 65;
        this.colCustomTextColor.Name = "colCustomTextColor";
        this.colCustomTextColor.ReadOnly = true;
        this.colCustomTextColor.Resizable = System.Windows.Forms.DataGridViewTriState.False;
        this.colCustomTextColor.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
        this.colCustomTextColor.Width = 65;
        // 
        // chkIsEnabled
        // 
        this.chkIsEnabled.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.chkIsEnabled.AutoSize = true;
        this.chkIsEnabled.BackColor = System.Drawing.SystemColors.Control;
        this.chkIsEnabled.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        this.chkIsEnabled.ForeColor = System.Drawing.SystemColors.ControlText;
        this.chkIsEnabled.Location = new System.Drawing.Point(590, 380);
        this.chkIsEnabled.Name = "chkIsEnabled";
        this.chkIsEnabled.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
        this.chkIsEnabled.Size = new System.Drawing.Size(70, 17);
        this.chkIsEnabled.TabIndex = 14;
        this.chkIsEnabled.Text = "Enabled";
        this.chkIsEnabled.UseVisualStyleBackColor = false;
        // 
        // txtRowCount
        // 
        this.txtRowCount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.txtRowCount.Location = new System.Drawing.Point(12, 38);
        this.txtRowCount.MaxLength = 2;
        this.txtRowCount.Name = "txtRowCount";
        this.txtRowCount.ReadOnly = true;
        this.txtRowCount.Size = new System.Drawing.Size(40, 20);
        this.txtRowCount.TabIndex = 5;
        this.txtRowCount.Text = "0";
        this.txtRowCount.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        // 
        // btnHelp
        // 
        this.btnHelp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.btnHelp.BackColor = System.Drawing.SystemColors.Control;
        this.btnHelp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        this.btnHelp.FlatAppearance.BorderColor = System.Drawing.Color.Black;
        this.btnHelp.Location = new System.Drawing.Point(738, 39);
        this.btnHelp.Name = "btnHelp";
        this.btnHelp.Size = new System.Drawing.Size(110, 25);
        this.btnHelp.TabIndex = 9;
        this.btnHelp.Text = "Help";
        this.btnHelp.UseVisualStyleBackColor = false;
        this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
        // 
        // lblVersion
        // 
        this.lblVersion.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
        | System.Windows.Forms.AnchorStyles.Right)));
        this.lblVersion.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.lblVersion.Location = new System.Drawing.Point(12, 374);
        this.lblVersion.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
        this.lblVersion.Name = "lblVersion";
        this.lblVersion.Padding = new System.Windows.Forms.Padding(4);
        this.lblVersion.Size = new System.Drawing.Size(836, 50);
        this.lblVersion.TabIndex = 15;
        this.lblVersion.Visible = false;
        // 
        // chkColorTab
        // 
        this.chkColorTab.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.chkColorTab.AutoSize = true;
        this.chkColorTab.Location = new System.Drawing.Point(6, 2);
        this.chkColorTab.Name = "chkColorTab";
        this.chkColorTab.Size = new System.Drawing.Size(120, 17);
        this.chkColorTab.TabIndex = 10;
        this.chkColorTab.Text = "Color the query tab";
        this.chkColorTab.UseVisualStyleBackColor = true;
        this.chkColorTab.CheckedChanged += new System.EventHandler(this.chkColorTab_CheckedChanged);
        // 
        // chkObjectExplorer
        // 
        this.chkObjectExplorer.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.chkObjectExplorer.AutoSize = true;
        this.chkObjectExplorer.Location = new System.Drawing.Point(6, 25);
        this.chkObjectExplorer.Name = "chkObjectExplorer";
        this.chkObjectExplorer.Size = new System.Drawing.Size(160, 17);
        this.chkObjectExplorer.TabIndex = 11;
        this.chkObjectExplorer.Text = "Color the Object Explorer";
        this.chkObjectExplorer.UseVisualStyleBackColor = true;
        // 
        // lblNotice
        // 
        this.lblNotice.BackColor = System.Drawing.Color.White;
        this.lblNotice.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.lblNotice.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.lblNotice.ForeColor = System.Drawing.Color.DarkRed;
        this.lblNotice.Location = new System.Drawing.Point(200, 14);
        this.lblNotice.Name = "lblNotice";
        this.lblNotice.Size = new System.Drawing.Size(520, 44);
        this.lblNotice.TabIndex = 16;
        this.lblNotice.Text = "Changes are applied to newly opened windows.";
        this.lblNotice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // chkExecAnim
        // 
        this.chkExecAnim.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.chkExecAnim.AutoSize = true;
        this.chkExecAnim.Location = new System.Drawing.Point(200, 2);
        this.chkExecAnim.Name = "chkExecAnim";
        this.chkExecAnim.Size = new System.Drawing.Size(180, 17);
        this.chkExecAnim.TabIndex = 12;
        this.chkExecAnim.Text = "Show execution animation on tab";
        this.chkExecAnim.UseVisualStyleBackColor = true;
        // 
        // chkApplyColorToRegServers
        // 
        this.chkApplyColorToRegServers.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.chkApplyColorToRegServers.AutoSize = true;
        this.chkApplyColorToRegServers.Location = new System.Drawing.Point(200, 25);
        this.chkApplyColorToRegServers.Name = "chkApplyColorToRegServers";
        this.chkApplyColorToRegServers.Size = new System.Drawing.Size(200, 17);
        this.chkApplyColorToRegServers.TabIndex = 13;
        this.chkApplyColorToRegServers.Text = "Apply color to registered servers";
        this.chkApplyColorToRegServers.UseVisualStyleBackColor = true;
        // 
        // pnlOptions
        // 
        this.pnlOptions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.pnlOptions.Controls.Add(this.chkColorTab);
        this.pnlOptions.Controls.Add(this.chkApplyColorToRegServers);
        this.pnlOptions.Controls.Add(this.chkExecAnim);
        this.pnlOptions.Controls.Add(this.chkObjectExplorer);
        this.pnlOptions.Location = new System.Drawing.Point(12, 374);
        this.pnlOptions.Name = "pnlOptions";
        this.pnlOptions.Size = new System.Drawing.Size(560, 50);
        this.pnlOptions.TabIndex = 17;
        // 
        // WindowColoringForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(860, 432);
        this.Controls.Add(this.pnlOptions);
        this.Controls.Add(this.lblNotice);
        this.Controls.Add(this.dgvColoring);
        this.Controls.Add(this.btnHelp);
        this.Controls.Add(this.lblStripSize);
        this.Controls.Add(this.txtStripSize);
        this.Controls.Add(this.chkIsEnabled);
        this.Controls.Add(this.btnApplyColoring);
        this.Controls.Add(this.txtRowCount);
        this.Controls.Add(this.lblRowCount);
        this.Controls.Add(this.lblVersion);
        this.Margin = new System.Windows.Forms.Padding(3);
        this.Name = "WindowColoringForm";
        this.Text = "Window Coloring";
        this.Controls.SetChildIndex(this.lblVersion, 0);
        this.Controls.SetChildIndex(this.lblRowCount, 0);
        this.Controls.SetChildIndex(this.txtRowCount, 0);
        this.Controls.SetChildIndex(this.btnApplyColoring, 0);
        this.Controls.SetChildIndex(this.chkIsEnabled, 0);
        this.Controls.SetChildIndex(this.txtStripSize, 0);
        this.Controls.SetChildIndex(this.lblStripSize, 0);
        this.Controls.SetChildIndex(this.btnHelp, 0);
        this.Controls.SetChildIndex(this.dgvColoring, 0);
        this.Controls.SetChildIndex(this.lblNotice, 0);
        this.Controls.SetChildIndex(this.pnlOptions, 0);
        ((System.ComponentModel.ISupportInitialize)(this.dgvColoring)).EndInit();
        this.pnlOptions.ResumeLayout(false);
        this.pnlOptions.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    private System.Windows.Forms.TextBox txtStripSize;
    private System.Windows.Forms.Label lblStripSize;
    private System.Windows.Forms.Button btnApplyColoring;
    private System.Windows.Forms.Label lblRowCount;
    private System.Windows.Forms.DataGridView dgvColoring;
    private System.Windows.Forms.CheckBox chkIsEnabled;
    private System.Windows.Forms.TextBox txtRowCount;
    private System.Windows.Forms.Button btnHelp;
    private System.Windows.Forms.Label lblVersion;
    private System.Windows.Forms.CheckBox chkColorTab;
    private System.Windows.Forms.DataGridViewTextBoxColumn colServerName;
    private System.Windows.Forms.DataGridViewCheckBoxColumn colIsRegex;
    private System.Windows.Forms.DataGridViewCheckBoxColumn colColoringEnabled;
    private System.Windows.Forms.DataGridViewComboBoxColumn ddlDockingColumn;
    private System.Windows.Forms.DataGridViewTextBoxColumn colColor;
    private System.Windows.Forms.DataGridViewCheckBoxColumn colApplyColorsTo;
    private System.Windows.Forms.DataGridViewTextBoxColumn colCustomText;
    private System.Windows.Forms.DataGridViewTextBoxColumn colCustomTextColor;
    private System.Windows.Forms.CheckBox chkObjectExplorer;
    private System.Windows.Forms.Label lblNotice;
    private System.Windows.Forms.CheckBox chkExecAnim;
    private System.Windows.Forms.CheckBox chkApplyColorToRegServers;
    private System.Windows.Forms.Panel pnlOptions;
}
