using System;
using System.Data;
using System.Windows.Forms;
using SSMSToolsPackFeatures.RunCustomScript;

internal sealed partial class ScriptSettingsForm
{
  /// <summary>The row whose script the script box shows.</summary>
  private DataRow scriptRow;

  /// <summary>
  /// One row per saved script, in the columns SaveSettings reads: 1 nodes, 2 left out, 3 position,
  /// 6 external, 7 name, 8 run, 9 SQL; 0 is the row's number, 4 and 5 the name and position as
  /// saved. The left-out list names the same scripts.
  /// </summary>
  private void FillGrid() {
    this.isUpdating = true;
    DataTable table = new DataTable();
    foreach (string column in new[] { "Nr", "Nodes", "Delete", "Position", "Saved name", "Saved position", "External", "Name", "Run", "SQL" })
      table.Columns.Add(column, column == "Delete" || column == "External" || column == "Run" ? typeof(bool) : typeof(string));
    // A row the user adds starts unchecked in the check-box columns, which SaveSettings reads as booleans.
    foreach (string column in new[] { "Delete", "External", "Run" })
      table.Columns[column].DefaultValue = false;
    this.checkedListBoxDisabled.Items.Clear();
    foreach (string name in RunCustomScriptSettings.GetInstance().ScriptNames) {
      ScriptEntry entry = new ScriptEntry(name);
      table.Rows.Add((table.Rows.Count + 1).ToString(), entry.GetNodeFlag().ToString(), false, entry.GetPosition().ToString(), name, entry.GetPosition().ToString(), entry.IsExternal(), name, entry.ShouldRunScript(), entry.GetSql());
      this.checkedListBoxDisabled.Items.Add(name);
    }
    this.dataGridViewParams.DataSource = table;
    this.scriptRow = null;
    this.richTextBoxHelp.Text = "";
    this.isUpdating = false;
  }

  /// <summary>Keeps the script box's text in the row it came from and shows the current row's script.</summary>
  private void UpdateSelection(DataGridView grid) {
    if (this.isUpdating)
      return;
    // Only a script typed in the box goes back to its row, so SQL typed in the row's cell stays.
    if (this.scriptRow != null && this.scriptRow.RowState != DataRowState.Detached && this.richTextBoxHelp.Modified)
      this.scriptRow[9] = this.richTextBoxHelp.Text;
    DataRowView current = grid.CurrentRow == null ? null : grid.CurrentRow.DataBoundItem as DataRowView;
    this.scriptRow = current == null ? null : current.Row;
    this.richTextBoxHelp.Text = this.scriptRow == null ? "" : this.scriptRow[9].ToString();
    this.richTextBoxHelp.Modified = false;
  }

  /// <summary>A script checked in the list is left out when the settings are saved.</summary>
  private void OnDisabledItemCheck(object sender, ItemCheckEventArgs e) {
    string name = this.checkedListBoxDisabled.Items[e.Index].ToString();
    foreach (DataRow row in ((DataTable) this.dataGridViewParams.DataSource).Rows) {
      if (row[7].ToString() == name)
        row[2] = e.NewValue == CheckState.Checked;
    }
  }
}
