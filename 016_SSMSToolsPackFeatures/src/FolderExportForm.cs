using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SSMSToolsPackFeatures.ExcelExport;

public partial class FolderExportForm : Form
{
	private bool showColumns;

	private List<StatementBatch> selectedBatches;

	private IContainer components;

	private Button optionsButton;

	private Panel bottomStripPanel;

	private Button exportButton;

	private Label resultLabel;

	private TextBox resultTextBox;

	private CheckBox selectAllCheckBox;

	private Label selectAllLabel;

	private TextBox exportFolderTextBox;

	private Label columnsLabel;

	private CheckedListBox columnsListBox;

	private Button selectFolderButton;

	private Panel selectFolderPanel;

	private TextBox sqlTextBox;

	private TextBox memoTextBox;

	private Label sqlLabel;

	private Panel columnsPanel;

	private Panel sqlPanel;

	private Label multipleResultSetsLabel;

	public string InputText => showColumns ? "" : sqlTextBox.Text;

	public ulong SearchId => Convert.ToUInt64(this.resultTextBox.Text);

	public string FolderPath => exportFolderTextBox.Text;

	internal List<StatementBatch> GetSelectedItems()
	{
		return selectedBatches;
	}

	private void SelectFolderButton_Click(object sender, EventArgs e)
	{
		using var folderBrowserDialog = new FolderBrowserDialog();
		folderBrowserDialog.SelectedPath = ExcelExportSettings.a().LastUsedFolder;
		folderBrowserDialog.ShowNewFolderButton = true;
		folderBrowserDialog.Description = "Save Excel files to folder.";
		DialogResult dialogResult = folderBrowserDialog.ShowDialog();
		if (dialogResult == DialogResult.OK)
		{
			ExcelExportSettings.a().LastUsedFolder = folderBrowserDialog.SelectedPath;
			ExcelExportSettings.a().Save();
			this.exportFolderTextBox.Text = folderBrowserDialog.SelectedPath;
			exportButton.Enabled = true;
		}
	}

	private void SelectAllCheckBox_CheckedChanged(object sender, EventArgs e)
	{
		CheckBox checkBox = sender as CheckBox;
		bool @checked = checkBox.Checked;
		for (int i = 0; i < this.columnsListBox.Items.Count; i++)
		{
			this.columnsListBox.SetItemChecked(i, @checked);
		}
	}

	private void ExportButton_Click(object sender, EventArgs e)
	{
		ConfirmExport();
	}

	private void SqlTextBox_TextChanged(object sender, EventArgs e)
	{
		UpdateMemo();
	}

	private void UpdateMemo()
	{
		memoTextBox.Text = "Source: " + resultTextBox.Text + "\r\n\r\nSQL: " + sqlTextBox.Text;
	}

	private void ResultTextBox_TextChanged(object sender, EventArgs e)
	{
		UpdateMemo();
	}

	private void OptionsButton_Click(object sender, EventArgs e)
	{
		using ExcelExportOptionsPage optionsPage = new ExcelExportOptionsPage();
		optionsPage.ShowDialog();
	}

	private void Form_Shown(object sender, EventArgs e)
	{
		if (showColumns)
		{
			columnsListBox.Focus();
		}
		else
		{
			sqlTextBox.Focus();
		}
	}

	private void ResultTextBox_Leave(object sender, EventArgs e)
	{
		if (ulong.TryParse((sender as TextBox).Text, out var _))
		{
			return;
		}
		(sender as TextBox).Text = "0";
	}

	private void ResultTextBox_KeyUp(object sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.Return)
		{
			ConfirmExport();
		}
	}

	private void ConfirmExport()
	{
		if (exportFolderTextBox.Text == "")
		{
			MessageBox.Show(this, "You must select a folder where to the Excel files will be saved.", "Select Folder Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
		else if (showColumns && columnsListBox.CheckedItems.Count == 0)
		{
			MessageBox.Show("You must select at least one check box on the left hand side.");
		}
		else
		{
			foreach (object checkedItem in this.columnsListBox.CheckedItems)
			{
				selectedBatches.Add(checkedItem as StatementBatch);
			}
			DialogResult = DialogResult.OK;
			Close();
		}
	}

	private void InitializeSelection()
	{
		this.selectedBatches = new List<StatementBatch>();
		this.columnsPanel.Visible = this.showColumns;
		this.sqlPanel.Visible = !this.showColumns;
		if (this.showColumns)
		{
			b();
			this.selectAllCheckBox.Checked = true;
		}
		else
		{
			string text = ExportSettingsStore.v();
			string text2 = ExportSettingsStore.x();
			this.selectedBatches.Add(new StatementBatch(0, text, text2));
			UpdateMemo();
		}
		this.exportFolderTextBox.Text = ExcelExportSettings.a().LastUsedFolder;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.optionsButton = new System.Windows.Forms.Button();
		this.bottomStripPanel = new System.Windows.Forms.Panel();
		this.exportButton = new System.Windows.Forms.Button();
		this.resultLabel = new System.Windows.Forms.Label();
		this.resultTextBox = new System.Windows.Forms.TextBox();
		this.selectAllCheckBox = new System.Windows.Forms.CheckBox();
		this.selectAllLabel = new System.Windows.Forms.Label();
		this.exportFolderTextBox = new System.Windows.Forms.TextBox();
		this.columnsLabel = new System.Windows.Forms.Label();
		this.columnsListBox = new System.Windows.Forms.CheckedListBox();
		this.selectFolderButton = new System.Windows.Forms.Button();
		this.selectFolderPanel = new System.Windows.Forms.Panel();
		this.sqlTextBox = new System.Windows.Forms.TextBox();
		this.memoTextBox = new System.Windows.Forms.TextBox();
		this.sqlLabel = new System.Windows.Forms.Label();
		this.columnsPanel = new System.Windows.Forms.Panel();
		this.sqlPanel = new System.Windows.Forms.Panel();
		this.multipleResultSetsLabel = new System.Windows.Forms.Label();
		this.selectFolderPanel.SuspendLayout();
		this.columnsPanel.SuspendLayout();
		this.sqlPanel.SuspendLayout();
		base.SuspendLayout();
		this.optionsButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		this.optionsButton.BackColor = System.Drawing.SystemColors.Control;
		this.optionsButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 62);
		this.optionsButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.optionsButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.optionsButton.Location = new System.Drawing.Point(486, 49);
		this.optionsButton.Margin = new System.Windows.Forms.Padding(4);
		this.optionsButton.Name = "bbSelectFolder";
		this.optionsButton.Size = new System.Drawing.Size(348, 65);
		this.optionsButton.TabIndex = 35;
		this.optionsButton.Text = "Result";
		this.optionsButton.UseVisualStyleBackColor = false;
		this.optionsButton.Click += new System.EventHandler(OptionsButton_Click);
		this.bottomStripPanel.BackColor = System.Drawing.Color.FromArgb(0, 131, 132);
		this.bottomStripPanel.Dock = System.Windows.Forms.DockStyle.Left;
		this.bottomStripPanel.Location = new System.Drawing.Point(0, 550);
		this.bottomStripPanel.Margin = new System.Windows.Forms.Padding(4);
		this.bottomStripPanel.Name = "p9";
		this.bottomStripPanel.Size = new System.Drawing.Size(485, 22);
		this.bottomStripPanel.TabIndex = 156;
		this.exportButton.Anchor = System.Windows.Forms.AnchorStyles.Right | System.Windows.Forms.AnchorStyles.Bottom;
		this.exportButton.BackColor = System.Drawing.SystemColors.Control;
		this.exportButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 62);
		this.exportButton.ForeColor = System.Drawing.SystemColors.ControlText;
		this.exportButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.exportButton.Location = new System.Drawing.Point(480, 362);
		this.exportButton.Margin = new System.Windows.Forms.Padding(4);
		this.exportButton.Name = "bbOk";
		this.exportButton.Size = new System.Drawing.Size(481, 65);
		this.exportButton.TabIndex = 52;
		this.exportButton.Text = "Export";
		this.exportButton.UseVisualStyleBackColor = false;
		this.exportButton.Click += new System.EventHandler(ExportButton_Click);
		this.resultLabel.AutoSize = true;
		this.resultLabel.BackColor = System.Drawing.SystemColors.Control;
		this.resultLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.resultLabel.Location = new System.Drawing.Point(110, 35);
		this.resultLabel.Name = "label9";
		this.resultLabel.Size = new System.Drawing.Size(42, 36);
		this.resultLabel.TabIndex = 137;
		this.resultLabel.Text = "Result";
		this.resultTextBox.Location = new System.Drawing.Point(49, 49);
		this.resultTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
		this.resultTextBox.Name = "tbResult";
		this.resultTextBox.Size = new System.Drawing.Size(100, 28);
		this.resultTextBox.TabIndex = 134;
		this.resultTextBox.Text = "10";
		this.resultTextBox.TextChanged += new System.EventHandler(ResultTextBox_TextChanged);
		this.resultTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(ResultTextBox_KeyUp);
		this.resultTextBox.Leave += new System.EventHandler(ResultTextBox_Leave);
		this.selectAllCheckBox.AutoSize = true;
		this.selectAllCheckBox.BackColor = System.Drawing.Color.White;
		this.selectAllCheckBox.FlatAppearance.BorderColor = System.Drawing.Color.Black;
		this.selectAllCheckBox.Location = new System.Drawing.Point(4, 94);
		this.selectAllCheckBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
		this.selectAllCheckBox.Name = "chbDsSelectAll";
		this.selectAllCheckBox.Size = new System.Drawing.Size(35, 52);
		this.selectAllCheckBox.TabIndex = 82;
		this.selectAllCheckBox.UseVisualStyleBackColor = false;
		this.selectAllCheckBox.CheckedChanged += new System.EventHandler(SelectAllCheckBox_CheckedChanged);
		this.selectAllLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.selectAllLabel.BackColor = System.Drawing.Color.White;
		this.selectAllLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.selectAllLabel.Location = new System.Drawing.Point(0, 78);
		this.selectAllLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
		this.selectAllLabel.Name = "label10";
		this.selectAllLabel.Padding = new System.Windows.Forms.Padding(35, 0, 0, 0);
		this.selectAllLabel.Size = new System.Drawing.Size(419, 78);
		this.selectAllLabel.TabIndex = 34;
		this.selectAllLabel.Text = "Select / Deselect All";
		this.selectAllLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.exportFolderTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.exportFolderTextBox.BackColor = System.Drawing.SystemColors.Window;
		this.exportFolderTextBox.Location = new System.Drawing.Point(4, 4);
		this.exportFolderTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
		this.exportFolderTextBox.Name = "tbExportFolder";
		this.exportFolderTextBox.ReadOnly = true;
		this.exportFolderTextBox.Size = new System.Drawing.Size(551, 28);
		this.exportFolderTextBox.TabIndex = 22;
		this.columnsLabel.AutoSize = true;
		this.columnsLabel.BackColor = System.Drawing.SystemColors.Control;
		this.columnsLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.columnsLabel.Location = new System.Drawing.Point(417, 0);
		this.columnsLabel.Name = "label16";
		this.columnsLabel.Size = new System.Drawing.Size(149, 36);
		this.columnsLabel.TabIndex = 49;
		this.columnsLabel.Text = "Select Columns:";
		this.columnsListBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.columnsListBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.columnsListBox.CheckOnClick = true;
		this.columnsListBox.FormattingEnabled = true;
		this.columnsListBox.IntegralHeight = false;
		this.columnsListBox.Location = new System.Drawing.Point(0, 50);
		this.columnsListBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
		this.columnsListBox.Name = "lbColumns";
		this.columnsListBox.Size = new System.Drawing.Size(419, 529);
		this.columnsListBox.TabIndex = 40;
		this.columnsListBox.ThreeDCheckBoxes = true;
		this.selectFolderButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		this.selectFolderButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
		this.selectFolderButton.FlatAppearance.BorderSize = 0;
		this.selectFolderButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
		this.selectFolderButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
		this.selectFolderButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75f, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 62);
		this.selectFolderButton.Location = new System.Drawing.Point(552, 1);
		this.selectFolderButton.Margin = new System.Windows.Forms.Padding(4);
		this.selectFolderButton.Name = "bbSelect";
		this.selectFolderButton.Size = new System.Drawing.Size(151, 43);
		this.selectFolderButton.TabIndex = 36;
		this.selectFolderButton.Text = "Select";
		this.selectFolderButton.UseVisualStyleBackColor = true;
		this.selectFolderButton.Click += new System.EventHandler(SelectFolderButton_Click);
		this.selectFolderPanel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.selectFolderPanel.Controls.Add(this.selectFolderButton);
		this.selectFolderPanel.Controls.Add(this.exportFolderTextBox);
		this.selectFolderPanel.Location = new System.Drawing.Point(82, 451);
		this.selectFolderPanel.Margin = new System.Windows.Forms.Padding(4);
		this.selectFolderPanel.Name = "pSelectFolder";
		this.selectFolderPanel.Size = new System.Drawing.Size(520, 65);
		this.selectFolderPanel.TabIndex = 154;
		this.sqlTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.sqlTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.sqlTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 62);
		this.sqlTextBox.Location = new System.Drawing.Point(0, 78);
		this.sqlTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
		this.sqlTextBox.Multiline = true;
		this.sqlTextBox.Name = "tbSql";
		this.sqlTextBox.Size = new System.Drawing.Size(419, 262);
		this.sqlTextBox.TabIndex = 1;
		this.sqlTextBox.TextChanged += new System.EventHandler(SqlTextBox_TextChanged);
		this.memoTextBox.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.memoTextBox.BackColor = System.Drawing.Color.Gainsboro;
		this.memoTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
		this.memoTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 9f, System.Drawing.FontStyle.Regular, GraphicsUnit.Point, 62);
		this.memoTextBox.Location = new System.Drawing.Point(0, 114);
		this.memoTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
		this.memoTextBox.Multiline = true;
		this.memoTextBox.Name = "tbMemo";
		this.memoTextBox.ReadOnly = true;
		this.memoTextBox.Size = new System.Drawing.Size(419, 100);
		this.memoTextBox.TabIndex = 4;
		this.sqlLabel.AutoSize = true;
		this.sqlLabel.BackColor = System.Drawing.SystemColors.Control;
		this.sqlLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.sqlLabel.Location = new System.Drawing.Point(417, 0);
		this.sqlLabel.Name = "label18";
		this.sqlLabel.Size = new System.Drawing.Size(24, 36);
		this.sqlLabel.TabIndex = 1;
		this.sqlLabel.Text = "SQL:";
		this.columnsPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.columnsPanel.Controls.Add(this.selectAllCheckBox);
		this.columnsPanel.Controls.Add(this.selectAllLabel);
		this.columnsPanel.Controls.Add(this.columnsLabel);
		this.columnsPanel.Controls.Add(this.columnsListBox);
		this.columnsPanel.Location = new System.Drawing.Point(49, 138);
		this.columnsPanel.Margin = new System.Windows.Forms.Padding(4);
		this.columnsPanel.Name = "pColumns";
		this.columnsPanel.Size = new System.Drawing.Size(419, 352);
		this.columnsPanel.TabIndex = 147;
		this.sqlPanel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.sqlPanel.Controls.Add(this.sqlTextBox);
		this.sqlPanel.Controls.Add(this.memoTextBox);
		this.sqlPanel.Controls.Add(this.sqlLabel);
		this.sqlPanel.Location = new System.Drawing.Point(49, 138);
		this.sqlPanel.Margin = new System.Windows.Forms.Padding(4);
		this.sqlPanel.Name = "pTablesMemo";
		this.sqlPanel.Size = new System.Drawing.Size(419, 352);
		this.sqlPanel.TabIndex = 152;
		this.multipleResultSetsLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
		this.multipleResultSetsLabel.AutoSize = true;
		this.multipleResultSetsLabel.BackColor = System.Drawing.SystemColors.Control;
		this.multipleResultSetsLabel.ForeColor = System.Drawing.SystemColors.ControlText;
		this.multipleResultSetsLabel.Location = new System.Drawing.Point(54, 395);
		this.multipleResultSetsLabel.Name = "label2";
		this.multipleResultSetsLabel.Size = new System.Drawing.Size(185, 36);
		this.multipleResultSetsLabel.TabIndex = 164;
		this.multipleResultSetsLabel.Text = "Multiple Result Sets";
		base.AutoScaleDimensions = new System.Drawing.SizeF(7f, 15f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		base.ClientSize = new System.Drawing.Size(485, 519);
		base.Controls.Add(this.multipleResultSetsLabel);
		base.Controls.Add(this.optionsButton);
		base.Controls.Add(this.bottomStripPanel);
		base.Controls.Add(this.exportButton);
		base.Controls.Add(this.resultLabel);
		base.Controls.Add(this.resultTextBox);
		base.Controls.Add(this.selectFolderPanel);
		base.Controls.Add(this.columnsPanel);
		base.Controls.Add(this.sqlPanel);
		base.MinimumSize = new System.Drawing.Size(488, 488);
		base.Name = "ExcelExportConfigGridForm";
		base.ShowIcon = false;
		base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = "Export";
		base.Shown += new System.EventHandler(Form_Shown);
		this.selectFolderPanel.ResumeLayout(false);
		this.selectFolderPanel.PerformLayout();
		this.columnsPanel.ResumeLayout(false);
		this.columnsPanel.PerformLayout();
		this.sqlPanel.ResumeLayout(false);
		this.sqlPanel.PerformLayout();
		base.ResumeLayout(false);
		base.PerformLayout();
	}
}
