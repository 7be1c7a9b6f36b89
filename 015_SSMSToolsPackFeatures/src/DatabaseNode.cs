/*
 * Wraps a record set as a tree node, taking its title from the record set and building the image
 * keys and tooltip from its row count and item names.
 */
using System.Windows.Forms;

internal sealed class DatabaseNode : ObjectNode, IDatabaseNode
{
  private RecordSet recordSet;

  public DatabaseNode()
  {
  }

  public DatabaseNode(RecordSet recordSet) : base(recordSet.GetTitle())
  {
    // Must come first, because the RefreshText calls below return this stored record set.
    this.SetRecordSet(recordSet);
    this.ImageKey = CustomFoldersPanel.SettingsKey + this.RefreshText().GetRowCount().ToString();
    this.SelectedImageKey = CustomFoldersPanel.SettingsKey + this.RefreshText().GetRowCount().ToString();
    this.ToolTipText = this.RefreshText().JoinItemNames();
  }

  public new RecordSet RefreshText() => recordSet;

  private void SetRecordSet(RecordSet value) => this.recordSet = value;
}
