/*
 * Copies grid rows on a BackgroundWorker and delivers the text when the worker completes.
 * _DoWorkForGrid walks every grid in GridControls and appends each grid's text to one
 * StringBuilder, under a row limit passed as the worker argument. _FinishWorkForGrid sends that
 * text down the clipboard path chosen by savedIndex, then resets savedIndex and GridControls.
 */
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;
using Microsoft.SqlServer.Management.UI.Grid;

internal sealed partial class RowCopyWorker : SqlValueFormatterBase
{
    private bool _DoWorkForGrid(BackgroundWorker worker, DoWorkEventArgs e)
    {

        // A null argument ends the work with no result, so e.Result stays null and
        // _FinishWorkForGrid returns false.
        if (e.Argument == null)
        {
            return false;
        }

        long rowLimit = (long)e.Argument;
        StringBuilder stringBuilder = new StringBuilder();
        long numberOfRowsSoFar = 0;
        int result;

        for (result = 0; result < GridControls.Count; result++)
        {
            // Cancellation is checked once per grid, before that grid is parsed.
            if (worker.CancellationPending)
            {
                return false;
            }

            GridControl currentGrid = GridControls[result];

            // Grid numbers start at 1. numberOfRowsSoFar counts rows from earlier grids, so grids
            // of 10 and 5 rows see 0 and then 10.
            this._RunHelperForGridParser(currentGrid, result + 1, stringBuilder, worker, numberOfRowsSoFar, rowLimit);

            numberOfRowsSoFar += currentGrid.GridStorage.NumRows();
        }

        worker.ReportProgress(66);

        e.Result = stringBuilder;

        return true;
    }

    private bool _FinishWorkForGrid(RunWorkerCompletedEventArgs e)
    {
        if (e.Result == null)
        {
            return false;
        }

        if (savedIndex == 8)
        {
            try
            {
                PackageHost.QueryWindow.setShowStatementOutpt(false, false);
                base.PutTextOnClipboard(e.Result.ToString());
            }
            finally
            {
                PackageHost.QueryWindow.setShowStatementOutpt(true, false);
            }
        }
        else if (savedIndex == 7)
        {
            Clipboard.SetText(e.Result.ToString(), TextDataFormat.UnicodeText);
            MessageBox.Show("Insert statement copied to clipboard!", "Copy to Clipboard", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        // Both savedIndex and GridControls are reset after delivery, so a later run needs a fresh
        // mode and a fresh grid list.
        savedIndex = 0;

        GridControls.Clear();

        return true;
    }
}
