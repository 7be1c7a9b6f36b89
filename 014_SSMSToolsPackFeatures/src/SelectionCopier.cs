/*
 * Builds one text from every grid in bet and then sends it to an output chosen by bei. worker.f
 * carries state between the two steps: CollectRows reads it as a boxed long holding the total row
 * count and replaces it with a StringBuilder. DeliverResult then writes that text, clears bei and
 * bet, and returns false if worker.f is null.
 */
using System.Text;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.UI.Grid;

internal sealed partial class SelectionCopier : GridCopierBase
{
    private bool CollectRows(Trio worker)
    {
        if (worker.f == null)
            return false;

        // The unboxing cast needs a boxed long and throws InvalidCastException for a boxed int.
        long totalRows = (long)worker.f;
        var result = new StringBuilder();
        long rowOffset = 0;

        for (int i = 0; i < bet.Count; i++)
        {
            // Cancellation is checked before each grid; on cancel, worker.f still holds the row
            // count.
            if (worker.CancellationPending)
                return false;

            GridControl gridControl = bet[i];
            // Grids are numbered from 1, and rowOffset counts the rows of earlier grids; with
            // grids of 10 and 5 rows, the offsets are 0 and 10.
            this.c(gridControl, i + 1, result, worker, rowOffset, totalRows);
            rowOffset += gridControl.GridStorage.NumRows();
        }

        worker.ReportProgress(100);
        worker.f = result;
        return true;
    }

    private bool DeliverResult(Trio worker)
    {
        if (worker.f == null)
            return false;

        if (bei == ResourceLookup.GetIntAt(8))
        {
            try
            {
                // The finally block runs e(true, false) even if base.a throws.
                beh.ac.e(false, false);
                base.a(worker.f.ToString());
            }
            finally
            {
                beh.ac.e(true, false);
            }
        }
        else if (bei == ResourceLookup.GetIntAt(7))
        {
            Clipboard.SetText(worker.f.ToString(), TextDataFormat.UnicodeText);
            MessageBox.Show(ResourceStringLoader.GetString(49928), ResourceStringLoader.GetString(50128),
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        // The reset happens only when there was a result, so the next run starts with no mode and
        // no grids.
        bei = 0;
        bet.Clear();
        return true;
    }
}
