/*
 * A dialog that loads SQL snippets from the settings XML into a sorted grid and lets the user tick
 * which ones to apply, either by clicking, by a key on selected rows, or with a select-all box. It
 * also lets the user pick an export file path. Two flags coordinate the handlers: one stops the
 * select-all box from overwriting every row when the code itself clears it, and one stops a key
 * toggle from being undone by the click that follows. The caller reads GetExportPath and
 * GetSelectedSnippets after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using SSMSToolsPackFeatures.SqlSnippet;

public class SnippetManagerForm : Form
{
	/// <summary>
	/// While true, SelectAll_CheckedChanged does nothing, so the grid handlers can clear the
	/// select-all box without resetting every Apply value.
	/// </summary>
	private bool suppressSelectAll;

	/// <summary>
	/// Set after a key toggle so the next Apply-column click is ignored once instead of flipping
	/// the same row back.
	/// </summary>
	private bool skipNextCellClick;

	private string exportFileName;

	private IContainer components;

	private Panel logoPanel;

	private DataGridView grid;

	private SplitContainer splitContainer;

	private Button okButton;

	private Button cancelButton;

	private Button exportButton;

	private Label fileNameLabel;

	private TextBox pathTextBox;

	private RichTextBox snippetTextBox;

	private CheckBox selectAllCheckBox;

	private Label visibleLabel;

	private Label countLabel;

	private Panel separatorPanel;

	private TextBox shortcutTextBox;

	/// <summary>
	/// Builds the backing table from the settings XML; every imported row starts with Apply set to
	/// true. Values go into Rows.Add by position, in the order the columns were added. The label is
	/// then set to "N Snippets / N", for example "7 Snippets / 7".
	/// </summary>
	private void LoadSnippets()
	{
		DataTable dataTable = new DataTable();
		dataTable.Columns.Add("Apply", typeof(bool));
		dataTable.Columns.Add("Title", typeof(string));
		dataTable.Columns.Add("Enabled", typeof(bool));
		dataTable.Columns.Add("Snippet", typeof(string));
		dataTable.Columns.Add("Shortcut", typeof(string));
		dataTable.Columns["Apply"].DefaultValue = true;
		dataTable.Columns["Title"].DefaultValue = "";
		dataTable.Columns["Enabled"].DefaultValue = true;
		dataTable.Columns["Snippet"].DefaultValue = "";
		dataTable.Columns["Shortcut"].DefaultValue = "";
		foreach (XElement item in XDocument.Parse(SqlSnippetSettings.Instance().SqlSnippets).Root.Elements("sqlSnippet"))
		{
			string sub = item.Element("snippetName").Value;
			string sub2 = item.Element("snippetFile").Value;
			bool value = bool.Parse(item.Element("applySnippet").Value);
			string sub3 = item.Element("snippetText").Value;
			dataTable.Rows.Add(true, sub, value, sub2, sub3);
		}
		grid.DataSource = dataTable;
		grid.Columns["Apply"].HeaderText = "Apply";
		grid.Columns["Apply"].SortMode = DataGridViewColumnSortMode.Automatic;
		grid.Columns["Apply"].Resizable = DataGridViewTriState.False;
		grid.Columns["Apply"].Width = ResourceTables.GetInt(68);
		grid.Columns["Title"].HeaderText = "Click column header to sort by title";
		grid.Columns["Title"].AutoSizeMode = (DataGridViewAutoSizeColumnMode)ResourceTables.GetInt(30);
		grid.Columns["Title"].SortMode = DataGridViewColumnSortMode.Automatic;
		grid.Sort(grid.Columns["Title"], ListSortDirection.Ascending);
		grid.Columns["Enabled"].Visible = false;
		grid.Columns["Snippet"].Visible = false;
		grid.Columns["Shortcut"].Visible = false;
		this.snippetTextBox.DataBindings.Clear();
		// Binding the text boxes to the table makes them show the fields of the grid's current row
		// as the selection moves.
		this.snippetTextBox.DataBindings.Add("Text", dataTable, "Snippet");
		this.shortcutTextBox.DataBindings.Clear();
		this.shortcutTextBox.DataBindings.Add("Text", dataTable, "Shortcut");
		int count = dataTable.Rows.Count;
		string text2 = count.ToString();
		this.countLabel.Text = text2 + " Snippets / " + text2;
	}

	internal string GetExportPath()
	{
		return pathTextBox.Text;
	}

	/// <summary>
	/// Filters on the hidden Enabled column, not on Apply, so rows with Apply cleared are still
	/// returned, carrying their Apply value. The table is read directly, so rows come back in table
	/// order, not in the grid's sorted order.
	/// </summary>
	internal IList<DocumentInfo> GetSelectedSnippets()
	{
		return ((from dataRow in Enumerable.Cast<DataRow>((grid.DataSource as DataTable).Rows)
			where Convert.ToBoolean(dataRow["Enabled"])
			select new DocumentInfo(dataRow["Title"].ToString(), dataRow["Shortcut"].ToString(), Convert.ToBoolean(dataRow["Apply"]), dataRow["Snippet"].ToString(), null)).ToList());
	}

	private void ExportButton_Click(object sender, EventArgs e)
	{
		using (SaveFileDialog saveFileDialog = new SaveFileDialog())
		{
			saveFileDialog.Title = "Export Snippet Manager xml";
			saveFileDialog.OverwritePrompt = true;
			saveFileDialog.RestoreDirectory = false;
			saveFileDialog.FileName = exportFileName;
			saveFileDialog.Filter = "All XML Files (*.xml)|*.xml";
			// The path changes only when the user confirms; on cancel the previous value stays,
			// which starts as an empty string.
			if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				pathTextBox.Text = saveFileDialog.FileName;
			}
		}
	}

	private void Grid_CellClick(object sender, DataGridViewCellEventArgs e)
	{
		// A row index of -1 is the header, so sorting clicks never toggle a row, and only column 0
		// (Apply) reacts.
		if (e.RowIndex >= 0 && e.ColumnIndex == 0)
		{
			if (skipNextCellClick)
			{
				skipNextCellClick = false;
			}
			else
			{
				DataGridView dataGridView = sender as DataGridView;
				dataGridView[0, e.RowIndex].Value = Convert.ToBoolean(dataGridView[0, e.RowIndex].Value) == false;
				int count = grid.Rows.Count;
				string value2 = count.ToString();
				// Recounts ticked rows; with 3 of 10 ticked, the label reads "3 Snippets / 10".
				count = Enumerable.Count(Enumerable.Where<DataGridViewRow>(Enumerable.Cast<DataGridViewRow>(grid.Rows), (DataGridViewRow row) => Convert.ToBoolean(row.Cells["Apply"].Value)));
				string value = count.ToString();
				this.countLabel.Text = value + " Snippets / " + value2;
				suppressSelectAll = true;
				this.selectAllCheckBox.Checked = false;
				suppressSelectAll = false;
			}
		}
	}

	private void Grid_KeyUp(object sender, KeyEventArgs e)
	{
		if ((int)e.KeyCode == ResourceTables.GetInt(43))
		{
			DataGridView dataGridView = sender as DataGridView;
			// Every selected row is flipped on its own, so with one ticked and one unticked row
			// selected, the two swap states.
			if (dataGridView.SelectedRows != null && dataGridView.SelectedRows.Count > 0)
			{
				foreach (DataGridViewRow selectedRow in dataGridView.SelectedRows)
				{
					int index = selectedRow.Index;
					dataGridView[0, index].Value = Convert.ToBoolean(dataGridView[0, index].Value) == false;
				}
				int count = grid.Rows.Count;
				string value2 = count.ToString();
				count = Enumerable.Count(Enumerable.Where<DataGridViewRow>(Enumerable.Cast<DataGridViewRow>(grid.Rows), (DataGridViewRow row) => Convert.ToBoolean(row.Cells["Apply"].Value)));
				string value = count.ToString();
				this.countLabel.Text = value + " Snippets / " + value2;
				suppressSelectAll = true;
				this.selectAllCheckBox.Checked = false;
				suppressSelectAll = false;
				skipNextCellClick = true;
			}
		}
	}

	private void SelectAll_CheckedChanged(object sender, EventArgs e)
	{
		if (!suppressSelectAll)
		{
			bool flag = this.selectAllCheckBox.Checked;
			foreach (DataGridViewRow row in grid.Rows)
			{
				// Writes through the grid so every row, visible or not, gets the same Apply value.
				grid[0, row.Index].Value = flag;
			}
			int count = grid.Rows.Count;
			string text = count.ToString();
			if (flag)
			{
				this.countLabel.Text = text + " Snippets / " + text;
			}
			else
			{
				// Unchecking shows "*" rather than 0 as the applied count.
				this.countLabel.Text = "* / " + text;
			}
		}
	}

	private void Form_Shown(object sender, EventArgs e)
	{
		// Clearing the current cell leaves no row highlighted on open, and putting the caret at
		// the end of the path shows the end of a long path.
		grid.CurrentCell = null;
		pathTextBox.Focus();
		pathTextBox.SelectionStart = pathTextBox.Text.Length;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Layout is suspended and the grid and split container are inside BeginInit/EndInit while
	/// their properties are set, so layout runs once at the end. OK and Cancel close the dialog
	/// through their DialogResult values, and Enter triggers OK.
	/// </summary>
	private void InitializeComponent()
	{
		logoPanel = new Panel();
		grid = new DataGridView();
		splitContainer = new SplitContainer();
		this.snippetTextBox = new RichTextBox();
		this.separatorPanel = new Panel();
		this.shortcutTextBox = new TextBox();
		okButton = new Button();
		cancelButton = new Button();
		this.exportButton = new Button();
		this.fileNameLabel = new Label();
		this.pathTextBox = new TextBox();
		this.selectAllCheckBox = new CheckBox();
		this.visibleLabel = new Label();
		this.countLabel = new Label();
		((System.ComponentModel.ISupportInitialize)grid).BeginInit();
		((System.ComponentModel.ISupportInitialize)splitContainer).BeginInit();
		splitContainer.Panel1.SuspendLayout();
		splitContainer.Panel2.SuspendLayout();
		splitContainer.SuspendLayout();
		SuspendLayout();
		logoPanel.BackColor = System.Drawing.Color.FromArgb(0, ResourceTables.GetInt(127), ResourceTables.GetInt(128));
		logoPanel.Dock = DockStyle.Bottom;
		logoPanel.Location = new System.Drawing.Point(0, ResourceTables.GetInt(129));
		logoPanel.Margin = new Padding(2);
		logoPanel.Name = "logo_warpraster";
		logoPanel.Size = new System.Drawing.Size(ResourceTables.GetInt(102), 5);
		logoPanel.TabIndex = ResourceTables.GetInt(38);
		grid.AllowUserToAddRows = false;
		grid.AllowUserToDeleteRows = false;
		grid.AllowUserToResizeColumns = false;
		grid.AllowUserToResizeRows = false;
		grid.BackgroundColor = System.Drawing.Color.White;
		grid.BorderStyle = BorderStyle.None;
		grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		grid.Dock = DockStyle.Fill;
		grid.Location = new System.Drawing.Point(0, 0);
		grid.Name = "grid";
		grid.ReadOnly = true;
		grid.RowHeadersVisible = false;
		grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		grid.Size = new System.Drawing.Size(ResourceTables.GetInt(130), ResourceTables.GetInt(131));
		grid.TabIndex = ResourceTables.GetInt(132);
		grid.CellClick += Grid_CellClick;
		grid.KeyUp += new KeyEventHandler(this.Grid_KeyUp);
		splitContainer.Anchor = (AnchorStyles)ResourceTables.GetInt(27);
		splitContainer.BorderStyle = BorderStyle.FixedSingle;
		splitContainer.Location = new System.Drawing.Point(12, ResourceTables.GetInt(133));
		splitContainer.Name = "splitContainer1";
		splitContainer.Panel1.Controls.Add(grid);
		splitContainer.Panel2.Controls.Add(this.snippetTextBox);
		splitContainer.Panel2.Controls.Add(this.separatorPanel);
		splitContainer.Panel2.Controls.Add(this.shortcutTextBox);
		splitContainer.Size = new System.Drawing.Size(ResourceTables.GetInt(64), ResourceTables.GetInt(134));
		splitContainer.SplitterDistance = ResourceTables.GetInt(135);
		splitContainer.TabIndex = ResourceTables.GetInt(117);
		this.snippetTextBox.BorderStyle = BorderStyle.None;
		this.snippetTextBox.Dock = DockStyle.Fill;
		this.snippetTextBox.Location = new System.Drawing.Point(0, 0);
		this.snippetTextBox.Name = "rtxt_snippet";
		this.snippetTextBox.ReadOnly = true;
		this.snippetTextBox.Size = new System.Drawing.Size(ResourceTables.GetInt(136), ResourceTables.GetInt(137));
		this.snippetTextBox.TabIndex = 0;
		this.snippetTextBox.Text = "";
		this.separatorPanel.BackColor = System.Drawing.Color.Black;
		this.separatorPanel.Dock = DockStyle.Bottom;
		this.separatorPanel.Location = new System.Drawing.Point(0, ResourceTables.GetInt(137));
		this.separatorPanel.Name = "logocolor";
		this.separatorPanel.Size = new System.Drawing.Size(ResourceTables.GetInt(136), 1);
		this.separatorPanel.TabIndex = ResourceTables.GetInt(138);
		this.shortcutTextBox.BorderStyle = BorderStyle.None;
		this.shortcutTextBox.Dock = DockStyle.Bottom;
		this.shortcutTextBox.Location = new System.Drawing.Point(0, ResourceTables.GetInt(139));
		this.shortcutTextBox.Multiline = true;
		this.shortcutTextBox.Name = "txt_shortcut";
		this.shortcutTextBox.ReadOnly = true;
		this.shortcutTextBox.Size = new System.Drawing.Size(ResourceTables.GetInt(136), ResourceTables.GetInt(71));
		this.shortcutTextBox.TabIndex = ResourceTables.GetInt(86);
		okButton.Anchor = (AnchorStyles)ResourceTables.GetInt(35);
		okButton.BackColor = System.Drawing.SystemColors.Control;
		okButton.DialogResult = DialogResult.OK;
		okButton.FlatAppearance.BorderColor = System.Drawing.Color.Black;
		okButton.Font = new System.Drawing.Font("Microsoft Sans Serif", ResourceTables.GetFloat(0), FontStyle.Regular, GraphicsUnit.Point, (byte)ResourceTables.GetInt(60));
		okButton.ForeColor = System.Drawing.SystemColors.ControlText;
		okButton.Location = new System.Drawing.Point(ResourceTables.GetInt(140), ResourceTables.GetInt(141));
		okButton.Margin = new Padding(2);
		okButton.Name = "b_ok";
		okButton.Size = new System.Drawing.Size(ResourceTables.GetInt(58), ResourceTables.GetInt(63));
		okButton.TabIndex = ResourceTables.GetInt(142);
		okButton.Text = "&OK";
		okButton.UseVisualStyleBackColor = false;
		cancelButton.Anchor = (AnchorStyles)ResourceTables.GetInt(35);
		cancelButton.BackColor = System.Drawing.SystemColors.Control;
		cancelButton.DialogResult = DialogResult.Cancel;
		cancelButton.FlatAppearance.BorderColor = System.Drawing.Color.Black;
		cancelButton.Font = new System.Drawing.Font("Microsoft Sans Serif", ResourceTables.GetFloat(0), FontStyle.Regular, GraphicsUnit.Point, (byte)ResourceTables.GetInt(60));
		cancelButton.ForeColor = System.Drawing.SystemColors.ControlText;
		cancelButton.Location = new System.Drawing.Point(ResourceTables.GetInt(143), ResourceTables.GetInt(141));
		cancelButton.Margin = new Padding(2);
		cancelButton.Name = "b_cancel";
		cancelButton.Size = new System.Drawing.Size(ResourceTables.GetInt(58), ResourceTables.GetInt(63));
		cancelButton.TabIndex = ResourceTables.GetInt(144);
		cancelButton.Text = "Ca&ncel";
		cancelButton.UseVisualStyleBackColor = false;
		exportButton.Anchor = (AnchorStyles)ResourceTables.GetInt(52);
		exportButton.BackColor = System.Drawing.SystemColors.Control;
		exportButton.FlatAppearance.BorderColor = System.Drawing.Color.Black;
		exportButton.Font = new System.Drawing.Font("Microsoft Sans Serif", ResourceTables.GetFloat(0), FontStyle.Regular, GraphicsUnit.Point, (byte)ResourceTables.GetInt(60));
		exportButton.ForeColor = System.Drawing.SystemColors.ControlText;
		exportButton.Location = new System.Drawing.Point(ResourceTables.GetInt(145), ResourceTables.GetInt(80));
		exportButton.Margin = new Padding(2);
		exportButton.Name = "b_export";
		exportButton.Size = new System.Drawing.Size(27, ResourceTables.GetInt(42));
		exportButton.TabIndex = ResourceTables.GetInt(147);
		exportButton.Text = "&Export Selection";
		exportButton.UseVisualStyleBackColor = false;
		exportButton.Click += new EventHandler(this.ExportButton_Click);
		fileNameLabel.AutoSize = true;
		fileNameLabel.Location = new System.Drawing.Point(ResourceTables.GetInt(52), ResourceTables.GetInt(27));
		fileNameLabel.Name = "lbl_filename";
		fileNameLabel.Size = new System.Drawing.Size(ResourceTables.GetInt(148), 13);
		fileNameLabel.TabIndex = ResourceTables.GetInt(149);
		fileNameLabel.Text = "Export Filename";
		pathTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
		pathTextBox.Location = new System.Drawing.Point(ResourceTables.GetInt(65), 12);
		pathTextBox.Name = "txt_path";
		pathTextBox.ReadOnly = true;
		pathTextBox.Size = new System.Drawing.Size(ResourceTables.GetInt(150), ResourceTables.GetInt(22));
		pathTextBox.TabIndex = ResourceTables.GetInt(151);
		pathTextBox.Text = "";
		selectAllCheckBox.Anchor = (AnchorStyles)ResourceTables.GetInt(44);
		selectAllCheckBox.AutoSize = true;
		selectAllCheckBox.Location = new System.Drawing.Point(ResourceTables.GetInt(43), ResourceTables.GetInt(152));
		selectAllCheckBox.Name = "selAll";
		selectAllCheckBox.Size = new System.Drawing.Size(ResourceTables.GetInt(153), ResourceTables.GetInt(76));
		selectAllCheckBox.TabIndex = ResourceTables.GetInt(41);
		selectAllCheckBox.Text = "Enable / Disable all (CTRL+ALT+C)";
		selectAllCheckBox.UseVisualStyleBackColor = true;
		selectAllCheckBox.CheckedChanged += new EventHandler(this.SelectAll_CheckedChanged);
		visibleLabel.Anchor = (AnchorStyles)ResourceTables.GetInt(44);
		visibleLabel.AutoSize = true;
		visibleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", ResourceTables.GetFloat(9), FontStyle.Regular, GraphicsUnit.Point, (byte)ResourceTables.GetInt(60));
		visibleLabel.Location = new System.Drawing.Point(ResourceTables.GetInt(154), ResourceTables.GetInt(155));
		visibleLabel.Name = "lbl_selected";
		visibleLabel.Size = new System.Drawing.Size(ResourceTables.GetInt(156), ResourceTables.GetInt(30));
		visibleLabel.TabIndex = ResourceTables.GetInt(157);
		visibleLabel.Text = "Items visible:";
		countLabel.Anchor = (AnchorStyles)ResourceTables.GetInt(44);
		countLabel.AutoSize = true;
		countLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", ResourceTables.GetFloat(9), FontStyle.Regular, GraphicsUnit.Point, (byte)ResourceTables.GetInt(60));
		countLabel.Location = new System.Drawing.Point(ResourceTables.GetInt(158), ResourceTables.GetInt(155));
		countLabel.Name = "lbl_show";
		countLabel.Size = new System.Drawing.Size(ResourceTables.GetInt(58), ResourceTables.GetInt(30));
		countLabel.TabIndex = ResourceTables.GetInt(159);
		countLabel.Text = "1 / 1";
		base.AcceptButton = okButton;
		base.AutoScaleDimensions = new System.Drawing.SizeF(ResourceTables.GetFloat(7), ResourceTables.GetFloat(8));
		base.AutoScaleMode = AutoScaleMode.Font;
		base.ClientSize = new System.Drawing.Size(ResourceTables.GetInt(102), ResourceTables.GetInt(103));
		base.Controls.Add(countLabel);
		base.Controls.Add(visibleLabel);
		base.Controls.Add(selectAllCheckBox);
		base.Controls.Add(pathTextBox);
		base.Controls.Add(fileNameLabel);
		base.Controls.Add(exportButton);
		base.Controls.Add(okButton);
		base.Controls.Add(cancelButton);
		base.Controls.Add(splitContainer);
		base.Controls.Add(logoPanel);
		base.MinimumSize = new System.Drawing.Size(ResourceTables.GetInt(160), ResourceTables.GetInt(161));
		base.Name = "frmManager";
		base.ShowIcon = false;
		base.StartPosition = FormStartPosition.CenterScreen;
		Text = "Export / Import Sql Snippet Manager";
		Shown += new EventHandler(this.Form_Shown);
		((System.ComponentModel.ISupportInitialize)grid).EndInit();
		splitContainer.Panel1.ResumeLayout(false);
		splitContainer.Panel2.ResumeLayout(false);
		splitContainer.Panel2.PerformLayout();
		((System.ComponentModel.ISupportInitialize)splitContainer).EndInit();
		splitContainer.ResumeLayout(false);
		ResumeLayout(false);
		PerformLayout();
	}
}
