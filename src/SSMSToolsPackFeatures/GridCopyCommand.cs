/*
 * Copies the focused grid of the selected query tab as SQL text, either into the base text output
 * or onto the clipboard, after checking that the insert statements feature is enabled. Execute
 * always passes false as the flag. CopyFocusedGrid stores the destination on the base before
 * CopyToClipboardTextFile reads it.
 */
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.Grid;
using SSMSToolsPackFeatures.InsertStatements;

internal sealed partial class GridCopyCommand : GridCommandBase
{
    public override void Execute(int arg)
    {
        CopyFocusedGrid(arg, false);
    }

    public void CopyFocusedGrid(int arg, bool flag)
    {
        if (!InsertStatementsSettings.GetInstance().Enabled)
        {
            MessageBox.Show(StringTable.fh(59110), StringTable.fh(58891), MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        base.destination = arg;
        // The selected tab is refreshed first, so arr holds the grids of the current window.
        ExplorerContext.TabLocator.UpdateSelectedTab();
        arr = ExplorerContext.TabLocator.SelectedTab.GridTabHost.GridControls;

        // Only the first focused grid is used, and nothing happens when no grid has focus.
        var focusedGrid = arr.Where(r => r.Focused).FirstOrDefault();
        if (focusedGrid == null)
            return;

        string sql = ToInsertStatementsMultiRowSql(focusedGrid, flag);

        CopyToClipboardTextFile(sql);
    }

    private void CopyToClipboardTextFile(string sql)
    {
        // Destination 3 writes the text out, 4 copies it and shows a notice, and any other value
        // drops it.
        if (destination == 3)
        {
            InsertText(sql);
        }
        else if (destination == 4)
        {
            Clipboard.SetText(sql, TextDataFormat.UnicodeText);
            MessageBox.Show(StringTable.fh(58929), StringTable.fh(58977), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
