/*
 * Builds one text from every grid in arr while reporting progress through an ExportProgress
 * worker, then hands it to the base text output or the clipboard, depending on arg. The worker's e
 * field carries the total row count into the build step and the finished StringBuilder out of it.
 * ToInsertStatementsMultiRowSql must therefore run before OutputInsertStatements.
 */
using System.Text;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.Grid;

internal sealed partial class GridExporter : GridCommandBase
{
    private bool ToInsertStatementsMultiRowSql(ExportProgress worker)
    {
        if (worker.e == null)
            return false;

        // On entry e must be a boxed long holding the row total; the cast throws for any other
        // type.
        long totalRows = (long)worker.e;

        var ss = new StringBuilder();

        // Rows in earlier grids, so each grid knows its offset: grids of 10 and 5 rows get offsets
        // 0 and 10.
        long runningTotalRows = 0;
        for (int r = 0; r < arr.Count; r += 1)
        {
            if (worker.CancellationPending)
                return false;

            GridControl gridControl = arr[r];
            // Grids are numbered from 1 here.
            CheckAndInsertSql(gridControl, r + 1, ss, worker, runningTotalRows, totalRows);
            runningTotalRows += gridControl.GridStorage.NumRows();
        }

        worker.ReportProgress(IntConstants.fl(57));

        // From here e holds the text, not the count.
        worker.e = ss;

        return true;
    }

    private bool OutputInsertStatements(ExportProgress worker)
    {
        if (worker.e == null)
            return false;

        if (arg == 3)
        {
            base.a(worker.e.ToString());
        }
        else if (arg == 4)
        {
            Clipboard.SetText(worker.e.ToString(), TextDataFormat.UnicodeText);
            MessageBox.Show(StringTable.fh(58422), StringTable.fh(58494), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        // State is reset for any arg, even one that gave no output.
        arg = 0;
        arr.Clear();

        return true;
    }
}
