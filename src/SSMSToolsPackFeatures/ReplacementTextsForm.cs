/*
 * Shows text replacement keys in a grid and saves the user-defined ones to the shared global
 * replacement settings. The constructor stores the package context, builds the controls, then
 * loads the table. Four built-in rows come first, with values taken from the context, followed by
 * custom rows read from three parallel lists in the global settings. ApplySettings checks the
 * keys, rewrites those lists from the table, rebuilds the grid and asks the context to
 * CheckControls. The rich text box is bound to the hidden Value column, so it edits the value of
 * the selected row.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

public class ReplacementTextsForm : SettingsDialogBase
{
	/// <summary>
	/// Supplies the database name, connection name and current user for the built-in rows, and
	/// receives CheckControls after a save.
	/// </summary>
	private PackageContext _ReplacementTextsSettings;
	private IContainer components = null;
	private SplitContainer splitContainer1;
	private DataGridView ReplacementsDataGridView;
	private Panel panel1;
	private RichTextBox HelperTextRichTextBox;
	private CheckBox ReplaceEnabledCheckBox;
	private Label label3;

	public ReplacementTextsForm(PackageContext RelacementTextsSettings)
	{
		this._ReplacementTextsSettings = RelacementTextsSettings;
		this.InitializeComponent();
		// Must run after InitializeComponent, because it writes to the checkbox and the grid,
		// which are created there.
		this.OnLoad();
	}
	private void OnLoad()
	{
		this.LocalSettings = SSMSToolsPackFeatures.ReplacementTexts.GlobalReplacementTextsSettings.GetInstance();
		this.ReplaceEnabledCheckBox.Checked = SSMSToolsPackFeatures.ReplacementTexts.GlobalReplacementTextsSettings.GetInstance().Enabled;
		this.SetupReplacementKeyValueTable();
	}
	private void SetupReplacementKeyValueTable()
	{
		// Detaches the old table so the grid rebinds cleanly when this runs again after a save.
		this.ReplacementsDataGridView.DataSource = null;
		DataTable dataTable = new DataTable();
		dataTable.Columns.Add("Key", typeof(string));
		dataTable.Columns["Key"].DefaultValue = string.Empty;
		dataTable.Columns.Add("SQL Evaluation", typeof(bool));
		dataTable.Columns["SQL Evaluation"].DefaultValue = false;
		dataTable.Columns.Add("Delete", typeof(bool));
		dataTable.Columns["Delete"].DefaultValue = false;
		dataTable.Columns.Add("Value", typeof(string));
		dataTable.Columns["Value"].DefaultValue = string.Empty;
		// Built-in rows use fixed keys, and their Delete cell is false. The #DATE# row holds only
		// display text, not a date.
		DataRowCollection rows = dataTable.Rows;
		object[] databaseNameRow = new object[4];
		databaseNameRow[0] = "#DBNAME#";
		databaseNameRow[1] = false;
		databaseNameRow[2] = false;
		databaseNameRow[3] = this._ReplacementTextsSettings.GetDatabaseName();
		rows.Add(databaseNameRow);
		DataRowCollection rows2 = dataTable.Rows;
		object[] connectionNameRow = new object[4];
		connectionNameRow[0] = "#DBCONNECTIONNAME#";
		connectionNameRow[1] = false;
		connectionNameRow[2] = false;
		connectionNameRow[3] = this._ReplacementTextsSettings.GetConnectionName();
		rows2.Add(connectionNameRow);
		DataRowCollection rows3 = dataTable.Rows;
		object[] currentUserRow = new object[4];
		currentUserRow[0] = "#CURRENT_USER#";
		currentUserRow[1] = false;
		currentUserRow[2] = false;
		currentUserRow[3] = this._ReplacementTextsSettings.GetCurrentUser();
		rows3.Add(currentUserRow);
		DataRowCollection rows4 = dataTable.Rows;
		object[] dateRow = new object[4];
		dateRow[0] = "#DATE#";
		dateRow[1] = false;
		dateRow[2] = false;
		dateRow[3] = "Current date";
		rows4.Add(dateRow);
		// Custom entries are read by the same index i from ReplacementKeys, ReplacementValueIsSQL
		// (stored as strings) and ReplacementValues.
		int count = SSMSToolsPackFeatures.ReplacementTexts.GlobalReplacementTextsSettings.GetInstance().ReplacementKeys.Count;
		for (int i = 0; i < count; i++)
		{
			DataRowCollection rows5 = dataTable.Rows;
			object[] entryRow = new object[4];
			entryRow[0] = SSMSToolsPackFeatures.ReplacementTexts.GlobalReplacementTextsSettings.GetInstance().ReplacementKeys[i];
			entryRow[1] = Convert.ToBoolean(SSMSToolsPackFeatures.ReplacementTexts.GlobalReplacementTextsSettings.GetInstance().ReplacementValueIsSQL[i]);
			entryRow[2] = false;
			entryRow[3] = SSMSToolsPackFeatures.ReplacementTexts.GlobalReplacementTextsSettings.GetInstance().ReplacementValues[i];
			rows5.Add(entryRow);
		}
		// Clearing first is needed because a second binding on Text would make Add throw. The rich
		// text box then follows the table's current row.
		this.HelperTextRichTextBox.DataBindings.Clear();
		this.HelperTextRichTextBox.DataBindings.Add("Text", dataTable, "Value");
		this.ReplacementsDataGridView.DataSource = dataTable;
		this.ReplacementsDataGridView.Columns["Key"].HeaderText = "Key";
		this.ReplacementsDataGridView.Columns["Key"].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
		this.ReplacementsDataGridView.Columns["SQL Evaluation"].HeaderText = "Is SQL?";
		this.ReplacementsDataGridView.Columns["SQL Evaluation"].AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
		this.ReplacementsDataGridView.Columns["SQL Evaluation"].Resizable = DataGridViewTriState.False;
		this.ReplacementsDataGridView.Columns["SQL Evaluation"].ToolTipText = "This column is only an Indicator";
		this.ReplacementsDataGridView.Columns["Delete"].HeaderText = "Delete";
		this.ReplacementsDataGridView.Columns["Delete"].AutoSizeMode = DataGridViewAutoSizeColumnMode.ColumnHeader;
		this.ReplacementsDataGridView.Columns["Delete"].Resizable = DataGridViewTriState.False;
		// Values are hidden in the grid and are edited only through the bound rich text box.
		this.ReplacementsDataGridView.Columns["Value"].Visible = false;
		this.ReplacementsDataGridView.Columns["Key"].SortMode = DataGridViewColumnSortMode.Automatic;
		this.ReplacementsDataGridView.CurrentCell = null;
	}
	protected override bool ApplySettings()
	{
		foreach (DataGridViewRow dataGridViewRow in this.ReplacementsDataGridView.Rows)
		{
			DataGridViewCell dataGridViewCell = dataGridViewRow.Cells[0];
			// Skips the grid's trailing new-row entry, whose key cell is empty. For example, "#X"
			// and "X#" both fail the check below, and the save is cancelled with that cell put
			// into edit mode.
			if (dataGridViewRow.Index != this.ReplacementsDataGridView.Rows.Count - 1)
			{
				string key = dataGridViewRow.Cells[0].Value.ToString();
				if (!key.StartsWith("#") || !key.EndsWith("#"))
				{
					MessageBox.Show("The replacement key: " + key + " should end with a #", "Attention", MessageBoxButtons.OK, MessageBoxIcon.Error);
					this.ReplacementsDataGridView.CurrentCell = dataGridViewCell;
					this.ReplacementsDataGridView.BeginEdit(true);
					return false;
				}
			}
		}
		SSMSToolsPackFeatures.ReplacementTexts.GlobalReplacementTextsSettings.GetInstance().Enabled = this.ReplaceEnabledCheckBox.Checked;
		// The lists are cleared and refilled in step, so their indexes stay aligned. Rows marked
		// Delete and built-in keys are left out, and the SQL flag is saved as "True" or "False".
		SSMSToolsPackFeatures.ReplacementTexts.GlobalReplacementTextsSettings.GetInstance().ReplacementKeys.Clear();
		SSMSToolsPackFeatures.ReplacementTexts.GlobalReplacementTextsSettings.GetInstance().ReplacementValueIsSQL.Clear();
		SSMSToolsPackFeatures.ReplacementTexts.GlobalReplacementTextsSettings.GetInstance().ReplacementValues.Clear();
		foreach (object obj in ((DataTable)this.ReplacementsDataGridView.DataSource).Rows)
		{
			DataRow dataRow = (DataRow)obj;
			string key = dataRow["Key"].ToString();
			if (!Convert.ToBoolean(dataRow["Delete"]) && !this.IsBuiltInKey(key))
			{
				SSMSToolsPackFeatures.ReplacementTexts.GlobalReplacementTextsSettings.GetInstance().ReplacementKeys.Add(key);
				SSMSToolsPackFeatures.ReplacementTexts.GlobalReplacementTextsSettings.GetInstance().ReplacementValueIsSQL.Add(Convert.ToBoolean(dataRow["SQL Evaluation"]).ToString());
				SSMSToolsPackFeatures.ReplacementTexts.GlobalReplacementTextsSettings.GetInstance().ReplacementValues.Add(dataRow["Value"].ToString());
			}
		}
		// Rebuilding drops the deleted rows, resets the Delete boxes and restores the built-in
		// rows.
		this.SetupReplacementKeyValueTable();
		this._ReplacementTextsSettings.CheckControls();
		return base.ApplySettings();
	}
	private void ReplacementKeyValueGridView_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
	{
		// Runs after every binding. Built-in rows become read-only, while a null key (the new row)
		// counts as empty and stays editable.
		foreach (object obj in this.ReplacementsDataGridView.Rows)
		{
			DataGridViewRow dataGridViewRow = (DataGridViewRow)obj;
			object key = dataGridViewRow.Cells[0].Value;
			if (key == null)
			{
				key = "";
			}
			dataGridViewRow.ReadOnly = this.IsBuiltInKey(key.ToString());
		}
	}
	/// <summary>
	/// Exact, case-sensitive match against the four keys that SetupReplacementKeyValueTable adds
	/// and that ApplySettings never saves.
	/// </summary>
	private bool IsBuiltInKey(string key)
	{
		bool result;
		if (key != "#DBNAME#" && key != "#DBCONNECTIONNAME#" && key != "#CURRENT_USER#" && key != "#DATE#")
		{
			result = false;
		}
		else
		{
			result = true;
		}
		return result;
	}
	protected override void Dispose(bool disposing)
	{
		if (disposing)
		{
			if (this.components != null)
			{
				this.components.Dispose();
			}
		}
		base.Dispose(disposing);
	}
	/// <summary>
	/// Besides laying out the controls, this wires DataBindingComplete, which the read-only marking
	/// of rows depends on.
	/// </summary>
	private void InitializeComponent()
	{
		this.splitContainer1 = new SplitContainer();
		this.ReplacementsDataGridView = new DataGridView();
		this.panel1 = new Panel();
		this.HelperTextRichTextBox = new RichTextBox();
		this.label3 = new Label();
		this.ReplaceEnabledCheckBox = new CheckBox();
		((ISupportInitialize)this.splitContainer1).BeginInit();
		this.splitContainer1.Panel1.SuspendLayout();
		this.splitContainer1.Panel2.SuspendLayout();
		this.splitContainer1.SuspendLayout();
		((ISupportInitialize)this.ReplacementsDataGridView).BeginInit();
		this.panel1.SuspendLayout();
		base.SuspendLayout();
		this.splitContainer1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
		this.splitContainer1.Location = new Point(49, 49);
		this.splitContainer1.Name = "splitContainer1";
		this.splitContainer1.Panel1.Controls.Add(this.ReplacementsDataGridView);
		this.splitContainer1.Panel2.Controls.Add(this.panel1);
		this.splitContainer1.Size = new Size(677, 660);
		this.splitContainer1.SplitterDistance = 366;
		this.splitContainer1.TabIndex = 103;
		this.ReplacementsDataGridView.AllowUserToDeleteRows = false;
		this.ReplacementsDataGridView.AllowUserToResizeRows = false;
		this.ReplacementsDataGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.ColumnHeader;
		this.ReplacementsDataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCellsExceptHeaders;
		this.ReplacementsDataGridView.BackgroundColor = Color.White;
		this.ReplacementsDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		this.ReplacementsDataGridView.Dock = DockStyle.Fill;
		this.ReplacementsDataGridView.EditMode = DataGridViewEditMode.EditOnEnter;
		this.ReplacementsDataGridView.Location = new Point(0, 0);
		this.ReplacementsDataGridView.Margin = new Padding(2);
		this.ReplacementsDataGridView.Name = "ReplacementsDataGridView";
		this.ReplacementsDataGridView.RowHeadersVisible = false;
		this.ReplacementsDataGridView.RowTemplate.Height = 25;
		this.ReplacementsDataGridView.Size = new Size(366, 660);
		this.ReplacementsDataGridView.TabIndex = 87;
		this.ReplacementsDataGridView.DataBindingComplete += this.ReplacementKeyValueGridView_DataBindingComplete;
		this.panel1.BorderStyle = BorderStyle.FixedSingle;
		this.panel1.Controls.Add(this.HelperTextRichTextBox);
		this.panel1.Controls.Add(this.label3);
		this.panel1.Dock = DockStyle.Fill;
		this.panel1.Location = new Point(0, 0);
		this.panel1.Name = "panel1";
		this.panel1.Size = new Size(307, 660);
		this.panel1.TabIndex = 95;
		this.HelperTextRichTextBox.AcceptsTab = true;
		this.HelperTextRichTextBox.BackColor = SystemColors.Window;
		this.HelperTextRichTextBox.BorderStyle = BorderStyle.None;
		this.HelperTextRichTextBox.DetectUrls = false;
		this.HelperTextRichTextBox.Dock = DockStyle.Fill;
		this.HelperTextRichTextBox.Font = new Font("Consolas", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
		this.HelperTextRichTextBox.ForeColor = SystemColors.ControlText;
		this.HelperTextRichTextBox.Location = new Point(0, 0);
		this.HelperTextRichTextBox.Name = "HelperTextRichTextBox";
		this.HelperTextRichTextBox.Size = new Size(303, 594);
		this.HelperTextRichTextBox.TabIndex = 201;
		this.HelperTextRichTextBox.Text = "";
		this.HelperTextRichTextBox.WordWrap = false;
		this.label3.Dock = DockStyle.Bottom;
		this.label3.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, 0);
		this.label3.Location = new Point(0, 594);
		this.label3.Name = "label3";
		this.label3.Size = new Size(303, 62);
		this.label3.TabIndex = 91;
		this.label3.Text = "Notes:\r\n#DBNAME#, #DBCONNECTIONNAME#, #CURRENT_USER#, #DATE# always overide custom entries";
		this.label3.TextAlign = ContentAlignment.MiddleLeft;
		this.ReplaceEnabledCheckBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
		this.ReplaceEnabledCheckBox.AutoSize = true;
		this.ReplaceEnabledCheckBox.BackColor = SystemColors.Control;
		this.ReplaceEnabledCheckBox.FlatAppearance.BorderColor = Color.Black;
		this.ReplaceEnabledCheckBox.ForeColor = SystemColors.ControlText;
		this.ReplaceEnabledCheckBox.Location = new Point(75, 76);
		this.ReplaceEnabledCheckBox.Name = "ReplaceEnabledCheckBox";
		this.ReplaceEnabledCheckBox.Padding = new Padding(5, 0, 0, 0);
		this.ReplaceEnabledCheckBox.Size = new Size(243, 25);
		this.ReplaceEnabledCheckBox.TabIndex = 74;
		this.ReplaceEnabledCheckBox.Text = "Replacements texts inside script tasks are enabled";
		this.ReplaceEnabledCheckBox.UseVisualStyleBackColor = false;
		base.AutoScaleDimensions = new SizeF(96f, 96f);
		base.AutoScaleMode = AutoScaleMode.Dpi;
		base.ClientSize = new Size(775, 755);
		base.Controls.Add(this.ReplaceEnabledCheckBox);
		base.Controls.Add(this.splitContainer1);
		base.Name = "GlobalReplacementTextsSettingsDlg";
		this.Text = "SSMSToolsPackFeatures Global - Replacement texts Settings";
		base.Controls.SetChildIndex(this.splitContainer1, 0);
		base.Controls.SetChildIndex(this.ReplaceEnabledCheckBox, 0);
		this.splitContainer1.Panel1.ResumeLayout(false);
		this.splitContainer1.Panel2.ResumeLayout(false);
		((ISupportInitialize)this.splitContainer1).EndInit();
		this.splitContainer1.ResumeLayout(false);
		((ISupportInitialize)this.ReplacementsDataGridView).EndInit();
		this.panel1.ResumeLayout(false);
		base.ResumeLayout(false);
		base.PerformLayout();
	}
}
