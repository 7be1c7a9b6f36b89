partial class RegexSearchView {
	/// <summary> 
	/// Required designer variable.
	/// </summary>
	private System.ComponentModel.IContainer components = null;

	/// <summary> 
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing) {
		if (disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Component Designer generated code

	/// <summary> 
	/// Required method for Designer support - do not modify 
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
		System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
		this.grdHeadings = new System.Windows.Forms.DataGridView();
		this.grdHeadingsLevelCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.grdHeadingsTextCol = new System.Windows.Forms.DataGridViewTextBoxColumn();
		this.label1 = new System.Windows.Forms.Label();
		this.panelQuery = new System.Windows.Forms.Panel();
		this.tbFilter = new System.Windows.Forms.TextBox();
		this.splitContainerLeftRight = new System.Windows.Forms.SplitContainer();
		this.rtbSqlContent = new System.Windows.Forms.RichTextBox();
		this.panelNavButtons = new System.Windows.Forms.Panel();
		this.textBox1 = new System.Windows.Forms.TextBox();
		this.dataGridViewImageColumn1 = new System.Windows.Forms.DataGridViewImageColumn();
		((System.ComponentModel.ISupportInitialize)(this.grdHeadings)).BeginInit();
		this.panelQuery.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.splitContainerLeftRight)).BeginInit();
		this.splitContainerLeftRight.Panel1.SuspendLayout();
		this.splitContainerLeftRight.Panel2.SuspendLayout();
		this.splitContainerLeftRight.SuspendLayout();
		this.SuspendLayout();
		// 
		// grdHeadings
		// 
		this.grdHeadings.AllowUserToAddRows = false;
		this.grdHeadings.AllowUserToDeleteRows = false;
		this.grdHeadings.AllowUserToResizeRows = false;
		this.grdHeadings.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader;
		this.grdHeadings.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
		this.grdHeadings.BackgroundColor = System.Drawing.Color.White;
		this.grdHeadings.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this.grdHeadings.CausesValidation = false;
		this.grdHeadings.ColumnHeadersHeight = 20;
		this.grdHeadings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.grdHeadingsLevelCol,
        this.grdHeadingsTextCol});
		dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
		dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Window;
		dataGridViewCellStyle7.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.ControlText;
		dataGridViewCellStyle7.SelectionBackColor = System.Drawing.SystemColors.Highlight;
		dataGridViewCellStyle7.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
		dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
		this.grdHeadings.DefaultCellStyle = dataGridViewCellStyle7;
		this.grdHeadings.Dock = System.Windows.Forms.DockStyle.Fill;
		this.grdHeadings.Location = new System.Drawing.Point(0, 0);
		this.grdHeadings.MultiSelect = false;
		this.grdHeadings.Name = "grdHeadings";
		this.grdHeadings.ReadOnly = true;
		this.grdHeadings.RowHeadersVisible = false;
		this.grdHeadings.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font("Arial", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.grdHeadings.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
		this.grdHeadings.Size = new System.Drawing.Size(322, 60);
		this.grdHeadings.TabIndex = 2;
		this.grdHeadings.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdHeadings_CellDoubleClick);
		this.grdHeadings.RowEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.grdHeadings_RowEnter);
		this.grdHeadings.KeyDown += new System.Windows.Forms.KeyEventHandler(this.grdHeadings_KeyDown);
		this.grdHeadings.KeyUp += new System.Windows.Forms.KeyEventHandler(this.grdHeadings_KeyUp);
		// 
		// grdHeadingsLevelCol
		// 
		this.grdHeadingsLevelCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
		this.grdHeadingsLevelCol.HeaderText = "Level";
		this.grdHeadingsLevelCol.Name = "grdHeadingsLevelCol";
		this.grdHeadingsLevelCol.ReadOnly = true;
		// 
		// grdHeadingsTextCol
		// 
		this.grdHeadingsTextCol.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
		this.grdHeadingsTextCol.HeaderText = "Heading";
		this.grdHeadingsTextCol.Name = "grdHeadingsTextCol";
		this.grdHeadingsTextCol.ReadOnly = true;
		this.grdHeadingsTextCol.Width = 70;
		// 
		// label1
		// 
		this.label1.BackColor = System.Drawing.Color.White;
		this.label1.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.label1.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.label1.ForeColor = System.Drawing.Color.DarkRed;
		this.label1.Location = new System.Drawing.Point(0, 60);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(322, 190);
		this.label1.TabIndex = 3;
		this.label1.Text = "Patterns\r\nFile Paths\r\nComments with Double Hyphens\r\nJobs\r\nVariables";
		this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
		// 
		// panelQuery
		// 
		this.panelQuery.BackColor = System.Drawing.Color.Black;
		this.panelQuery.Controls.Add(this.tbFilter);
		this.panelQuery.Dock = System.Windows.Forms.DockStyle.Top;
		this.panelQuery.Location = new System.Drawing.Point(0, 250);
		this.panelQuery.Name = "panelQuery";
		this.panelQuery.Size = new System.Drawing.Size(324, 40);
		this.panelQuery.TabIndex = 56;
		// 
		// tbFilter
		// 
		this.tbFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
					| System.Windows.Forms.AnchorStyles.Left)
					| System.Windows.Forms.AnchorStyles.Right)));
		this.tbFilter.BackColor = System.Drawing.SystemColors.Window;
		this.tbFilter.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this.tbFilter.Font = new System.Drawing.Font("Arial", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.tbFilter.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(127)))), ((int)(((byte)(128)))));
		this.tbFilter.Location = new System.Drawing.Point(0, 1);
		this.tbFilter.Multiline = true;
		this.tbFilter.Name = "tbFilter";
		this.tbFilter.ReadOnly = true;
		this.tbFilter.Size = new System.Drawing.Size(324, 38);
		this.tbFilter.TabIndex = 92;
		this.tbFilter.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
		// 
		// splitContainerLeftRight
		// 
		this.splitContainerLeftRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.splitContainerLeftRight.Dock = System.Windows.Forms.DockStyle.Fill;
		this.splitContainerLeftRight.Location = new System.Drawing.Point(0, 0);
		this.splitContainerLeftRight.Name = "splitContainerLeftRight";
		// 
		// splitContainerLeftRight.Panel1
		// 
		this.splitContainerLeftRight.Panel1.Controls.Add(this.grdHeadings);
		this.splitContainerLeftRight.Panel1.Controls.Add(this.label1);
		// 
		// splitContainerLeftRight.Panel2
		// 
		this.splitContainerLeftRight.Panel2.BackColor = System.Drawing.Color.OldLace;
		this.splitContainerLeftRight.Panel2.Controls.Add(this.rtbSqlContent);
		this.splitContainerLeftRight.Panel2.Controls.Add(this.panelQuery);
		this.splitContainerLeftRight.Panel2.Controls.Add(this.panelNavButtons);
		this.splitContainerLeftRight.Panel2.Controls.Add(this.textBox1);
		this.splitContainerLeftRight.Size = new System.Drawing.Size(325, 326);
		this.splitContainerLeftRight.SplitterDistance = 160;
		this.splitContainerLeftRight.TabIndex = 42;
		// 
		// rtbSqlContent
		// 
		this.rtbSqlContent.BackColor = System.Drawing.SystemColors.Window;
		this.rtbSqlContent.BorderStyle = System.Windows.Forms.BorderStyle.None;
		this.rtbSqlContent.Dock = System.Windows.Forms.DockStyle.Fill;
		this.rtbSqlContent.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.rtbSqlContent.Location = new System.Drawing.Point(0, 250);
		this.rtbSqlContent.Name = "rtbSqlContent";
		this.rtbSqlContent.ReadOnly = true;
		this.rtbSqlContent.Size = new System.Drawing.Size(324, 72);
		this.rtbSqlContent.TabIndex = 122;
		this.rtbSqlContent.Text = "";
		this.rtbSqlContent.WordWrap = false;
		// 
		// panelNavButtons
		// 
		this.panelNavButtons.AutoScroll = true;
		this.panelNavButtons.BackColor = System.Drawing.Color.LightGray;
		this.panelNavButtons.Dock = System.Windows.Forms.DockStyle.Top;
		this.panelNavButtons.Location = new System.Drawing.Point(0, 0);
		this.panelNavButtons.Name = "panelNavButtons";
		this.panelNavButtons.Size = new System.Drawing.Size(324, 250);
		this.panelNavButtons.TabIndex = 22;
		this.panelNavButtons.TabStop = true;
		this.panelNavButtons.MouseClick += new System.Windows.Forms.MouseEventHandler(this.panelNavButtons_MouseClick);
		// 
		// textBox1
		// 
		this.textBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
					| System.Windows.Forms.AnchorStyles.Left)
					| System.Windows.Forms.AnchorStyles.Right)));
		this.textBox1.BackColor = System.Drawing.SystemColors.Window;
		this.textBox1.Location = new System.Drawing.Point(0, 250);
		this.textBox1.Multiline = true;
		this.textBox1.Name = "textBox1";
		this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
		this.textBox1.Size = new System.Drawing.Size(324, 72);
		this.textBox1.TabIndex = 42;
		this.textBox1.Visible = false;
		// 
		// dataGridViewImageColumn1
		// 
		this.dataGridViewImageColumn1.HeaderText = "";
		this.dataGridViewImageColumn1.ImageLayout = System.Windows.Forms.DataGridViewImageCellLayout.Zoom;
		this.dataGridViewImageColumn1.Name = "dataGridViewImageColumn1";
		this.dataGridViewImageColumn1.ReadOnly = true;
		this.dataGridViewImageColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
		this.dataGridViewImageColumn1.ToolTipText = "View SQL";
		this.dataGridViewImageColumn1.Width = 42;
		// 
		// RegexSearchView
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(this.splitContainerLeftRight);
		this.Name = "NavControl";
		this.Size = new System.Drawing.Size(325, 326);
		((System.ComponentModel.ISupportInitialize)(this.grdHeadings)).EndInit();
		this.panelQuery.ResumeLayout(false);
		this.panelQuery.PerformLayout();
		this.splitContainerLeftRight.Panel1.ResumeLayout(false);
		this.splitContainerLeftRight.Panel2.ResumeLayout(false);
		this.splitContainerLeftRight.Panel2.PerformLayout();
		((System.ComponentModel.ISupportInitialize)(this.splitContainerLeftRight)).EndInit();
		this.splitContainerLeftRight.ResumeLayout(false);
		this.ResumeLayout(false);

	}

	#endregion
	private System.Windows.Forms.DataGridView grdHeadings;
	private System.Windows.Forms.DataGridViewTextBoxColumn grdHeadingsLevelCol;
	private System.Windows.Forms.DataGridViewTextBoxColumn grdHeadingsTextCol;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.Panel panelQuery;
	private System.Windows.Forms.TextBox tbFilter;
	private System.Windows.Forms.SplitContainer splitContainerLeftRight;
	private System.Windows.Forms.RichTextBox rtbSqlContent;
	private System.Windows.Forms.Panel panelNavButtons;
	private System.Windows.Forms.TextBox textBox1;
	private System.Windows.Forms.DataGridViewImageColumn dataGridViewImageColumn1;

}
