/*
 * Lets the user pick an XML snippet file, loads each child of its root element into a DataTable
 * shown in a checkable grid, and returns the checked rows as TracedConstructor objects from
 * GetSnippetEntries. Clicking the first column, pressing Space or using the check-all box changes
 * row checks, and each path rewrites the "selected / total" label. Two flags coordinate the
 * handlers so that one handler's programmatic change is not undone by another. GetSnippetEntries
 * needs a loaded file, since the grid has no DataTable before LoadSnippets runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Xml;
using SSMSToolsPackFeatures.SqlSnippet;


public partial class SqlSnippetImportForm : Form
{
	/// <summary>
	/// Set while a row toggle unchecks checkAllCheckBox, so CheckAllCheckBox_CheckedChanged leaves
	/// every row value as it is.
	/// </summary>
	private bool updatingCheckAll;
	/// <summary>
	/// Set after a Space toggle; the next click on the first column is then ignored once and the
	/// flag is cleared.
	/// </summary>
	private bool skipNextCellClick;
	public SqlSnippetImportForm()
	{
		this.InitializeComponent();
		// This fires CheckAllCheckBox_CheckedChanged while the grid has no rows, so the count
		// label starts as "0 / 0".
		this.checkAllCheckBox.Checked = true;
		this.sqlPanel.Visible = false;
	}

	/// <summary>
	/// Each child of the root must have at least three child nodes, read by position; fewer throws,
	/// and BrowseButton_Click reports the error.
	/// </summary>
	private void LoadSnippets(string filePath)
	{
		DataTable table = new DataTable();
		table.Columns.Add("Check", typeof(Boolean));
		table.Columns["Check"].DefaultValue = true;
		table.Columns.Add("ID", typeof(String));
		table.Columns["ID"].DefaultValue = "";
		table.Columns.Add("SQLFile", typeof(String));
		table.Columns["SQLFile"].DefaultValue = "";
		table.Columns.Add("Sql", typeof(Boolean));
		table.Columns["Sql"].DefaultValue = true;
		table.Columns.Add("FilePath", typeof(String));
		table.Columns["FilePath"].DefaultValue = "";

		// Shortcuts are lowercased here and at the lookup below, so matching ignores case.
		List<String> shortcuts = SqlSnippetSettings.GetDefault().SqlSnippetShortCut.OfType<String>().Select((shortcut) => { return shortcut.ToLower(); }).ToList();

		XmlDocument document = new XmlDocument();
		// With no resolver, Load does not fetch external resources such as DTDs.
		document.XmlResolver = null;
		document.Load(this.pathTextBox.Text);

		foreach (XmlNode child in document.DocumentElement.ChildNodes)
		{
			string shortcut = child.ChildNodes[0].InnerText;
			string sqlValue = child.ChildNodes[1].InnerText;
			string sqlFile = child.ChildNodes[2].InnerText;
			int existingIndex = shortcuts.IndexOf(shortcut.ToLower());
			if (existingIndex >= 0)
			{
				// The XML's second node ("sqlValue") goes into "FilePath" and its third node into
				// "SQLFile"; the Boolean "Sql" column keeps its default of true.
				table.Rows.Add(true, shortcut, sqlFile, true, sqlValue);
			}
			else
			{
				table.Rows.Add(true, shortcut, sqlFile, true, sqlValue);
			}
		}

		snippetGrid.DataSource = table;

		string sn = table.Rows.Count.ToString();

		this.shortcutTextBox.DataBindings.Clear();
		// Both boxes bind to the same table as the grid, so they show the current row's SQLFile
		// and FilePath values as the selection moves.
		this.shortcutTextBox.DataBindings.Add("Text", table, "SQLFile");

		this.sqlTextBox.DataBindings.Clear();
		this.sqlTextBox.DataBindings.Add("Text", table, "FilePath");

		snippetGrid.Columns["Check"].HeaderText = "Check";
		snippetGrid.Columns["ID"].HeaderText = "Short Cut";
		snippetGrid.Columns["Sql"].HeaderText = "Sql";
		snippetGrid.Columns["Check"].Resizable = DataGridViewTriState.False;
		snippetGrid.Columns["Check"].SortMode = DataGridViewColumnSortMode.Automatic;
		snippetGrid.Columns["Check"].Width = 60;
		snippetGrid.Columns["ID"].SortMode = DataGridViewColumnSortMode.Automatic;
		snippetGrid.Columns["ID"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
		snippetGrid.Columns["SQLFile"].Visible = false;
		snippetGrid.Columns["FilePath"].Visible = false;
		snippetGrid.Columns["Sql"].Resizable = DataGridViewTriState.False;
		snippetGrid.Columns["Sql"].SortMode = DataGridViewColumnSortMode.Automatic;
		snippetGrid.Columns["Sql"].Width = 60;
		snippetGrid.Sort(snippetGrid.Columns["ID"], ListSortDirection.Ascending);
		// Every row starts checked, so selected equals total; for example 12 rows give "12 / 12".
		this.countLabel.Text = sn + " / " + sn;

	}

	/// <summary>
	/// Only rows whose Check is true are returned, mapping ID to ThirdValue, FilePath to FirstValue
	/// and SQLFile to SecondValue.
	/// </summary>
	internal IList<TracedConstructor> GetSnippetEntries()
	{
		return (snippetGrid.DataSource as DataTable).Rows
			.Cast<DataRow>()
			.Where<DataRow>( (row) => { return Convert.ToBoolean(row["Check"]); } )
			.Select<DataRow, TracedConstructor>( (row) => { return new TracedConstructor() { ThirdValue = row["ID"].ToString(), FirstValue = row["FilePath"].ToString(), SecondValue = row["SQLFile"].ToString() }; } ).ToList(); 
	}

	private void BrowseButton_Click(object sender, EventArgs e)
	{
		using (OpenFileDialog openFileDialog1 = new OpenFileDialog())
		{
			openFileDialog1.Title = "Select SQL Prompt SnippetFlie";
			openFileDialog1.Filter = "Snippet Files (*.XML)|*.xml";
			openFileDialog1.RestoreDirectory = false;
			openFileDialog1.Multiselect = false;

			if (openFileDialog1.ShowDialog() == DialogResult.OK)
			{
				this.pathTextBox.Text = openFileDialog1.FileName;
				try
				{
					this.LoadSnippets(this.pathTextBox.Text);
				}
				catch (Exception ex)
				{
					MessageBox.Show(this, "The file could not be loaded: " + ex.Message, this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}
	}

	private void SnippetGrid_CellClick(object sender, DataGridViewCellEventArgs e)
	{
		string sn;
		// Only clicks on the Check column of a data row toggle; header clicks have RowIndex -1.
		if ((e.RowIndex >= 0) && (e.ColumnIndex == 0))
		{
			if (skipNextCellClick)
			{
				skipNextCellClick = false;
				return;
			}
			DataGridView dataGridView = sender as DataGridView;
			dataGridView[0, e.RowIndex].Value = !Convert.ToBoolean(dataGridView[0, e.RowIndex].Value);
			int rows = snippetGrid.Rows.Count;
			sn = rows.ToString();
			updatingCheckAll = true;
			// Any single toggle unchecks check-all, even if all rows end up checked.
			this.checkAllCheckBox.Checked = false;
			updatingCheckAll = false;
			// The count is rebuilt by scanning every row; 10 rows with one unchecked give "9 /
			// 10".
			int selecrowindex = (from DataGridViewRow dr in snippetGrid.Rows where Convert.ToBoolean(dr.Cells["Check"].Value) == true select dr).Count();
			string selectedCount = selecrowindex.ToString();
			this.countLabel.Text = selectedCount + " / " + sn;
		}
	}

	private void SnippetGrid_KeyUp(object sender, KeyEventArgs e)
	{
		string sn;
		string s1;

		if (e.KeyCode == Keys.Space)
		{
			DataGridView dataGridView = sender as DataGridView;
			if (dataGridView.SelectedRows != null && dataGridView.SelectedRows.Count > 0)
			{
				foreach (DataGridViewRow dr in dataGridView.SelectedRows)
				{
					int i = dr.Index;
					// Each selected row flips on its own, so a mixed selection stays mixed.
					dataGridView[0, i].Value = !Convert.ToBoolean(dataGridView[0, i].Value);
				}
				int rows = snippetGrid.Rows.Count;
				sn = rows.ToString();
				updatingCheckAll = true;
				this.checkAllCheckBox.Checked = false;
				updatingCheckAll = false;
				skipNextCellClick = true;
				int selecrowindex = (from DataGridViewRow dr in snippetGrid.Rows where Convert.ToBoolean(dr.Cells["Check"].Value) == true select dr).Count();
				s1 = selecrowindex.ToString();
				this.countLabel.Text = s1 + " / " + sn;
			}
		}
	}

	private void CheckAllCheckBox_CheckedChanged(object sender, System.EventArgs e)
	{
		// The row values are changed only when the user changed the box: every row takes its
		// state, and the label becomes "n / n" or "0 / n".
		if (updatingCheckAll == false)
		{
			bool isChecked = this.checkAllCheckBox.Checked;

			foreach (DataGridViewRow dr in snippetGrid.Rows)
			{
				snippetGrid[0, dr.Index].Value = isChecked;
			}
			int rows = snippetGrid.Rows.Count;
			string sn = rows.ToString();
			if (isChecked)
			{
				this.countLabel.Text = sn + " / " + sn;
			}
			else
			{
				this.countLabel.Text = "0" + " / " + sn;
			}
		}
	}

	private void Form_Shown(object sender, System.EventArgs e)
	{
		// Clearing the current cell means no row is highlighted when the form first shows.
		snippetGrid.CurrentCell = null;
		browseButton.Focus();
	}

	private void SnippetGrid_RowEnter(object sender, DataGridViewCellEventArgs e)
	{
		DataGridView grid = sender as DataGridView;
		// The Sql panel is shown only when the entered row's SQLFile cell holds a value.
		if ((grid["SQLFile", e.RowIndex]).Value == null)
		{
			this.sqlPanel.Visible = false;
		}
		else
		{
			this.sqlPanel.Visible = true;
		}

		return;

	}
}
