using System.Windows.Forms;

internal sealed partial class RegexSearchView
{
    /// <summary>The row entered shows its text in the plain text box.</summary>
    private void OnGridRowEnter(object sender, DataGridViewCellEventArgs e)
    {
        this.plainTextBox.Text = (this.grid[this.instanceColumn.Index, e.RowIndex].Value ?? "").ToString();
    }
}
