/*
 * Copies the focused grid of the selected query tab as SQL text once the insert statements feature
 * is enabled, sending it to the base text output or the clipboard. Execute sets the destination on
 * the base and collects the grids. It then calls CopyToClipboardTextFile, which reads that
 * destination.
 */
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.Grid;
using SSMSToolsPackFeatures.InsertStatements;

internal sealed partial class GridRowCopyCommand : GridCommandBase
{
    public override void Execute(int arg)
    {
        if (!InsertStatementsSettings.GetInstance().Enabled)
        {
            MessageBox.Show(StringTable.fh(59007), StringTable.fh(59292), MessageBoxButtons.OK, MessageBoxIcon.Information);
            return;
        }

        base.destination = arg;
        // The selected tab is refreshed so that arr lists the grids of the current window.
        ExplorerContext.TabLocator.UpdateSelectedTab();
        arr = ExplorerContext.TabLocator.SelectedTab.GridTabHost.GridControls;

        // Only the first focused grid counts; without one the command stops quietly.
        var focusedGrid = arr.Where(r => r.Focused).FirstOrDefault();
        if (focusedGrid == null)
            return;

        string sql = ToInsertStatementsSql(focusedGrid);

        CopyToClipboardTextFile(sql);
    }

    private void CopyToClipboardTextFile(string sql)
    {
        // Destination 3 inserts, 4 copies and confirms, and other values give no output.
        if (destination == 3)
        {
            base.InsertText(sql);
        }
        else if (destination == 4)
        {
            Clipboard.SetText(sql, TextDataFormat.UnicodeText);
            MessageBox.Show(StringTable.fh(59323), StringTable.fh(59377), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
