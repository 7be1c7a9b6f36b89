/*
 * Builds a T-SQL insert script on a DatabaseWorker and then hands it to the user. RunExport
 * reports progress around GenerateScript, and DeliverResult later reads worker.Message and,
 * depending on savedIndex, puts it into the active document or onto the clipboard.
 * WriteInsertBatch writes one batch of rows from an open reader. The rows go either as one INSERT
 * followed by comma-separated rows or as separate INSERT statements joined by UNION ALL.
 * InsertStatementsSettings decides whether the batch also gets a transaction, a PRINT line and GO.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using SSMSToolsPackFeatures.InsertStatements;

internal sealed partial class InsertScriptGenerator : ExportBase
{
    private bool RunExport(DatabaseWorker worker)
    {
        // Progress starts at 1 and ends at ResourceTables.GetInt(66), the same number
        // WriteInsertBatch uses as its status-update interval.
        worker.ReportProgress(1);
        this.GenerateScript(worker);
        worker.ReportProgress(ResourceTables.GetInt(66));
        return true;
    }

    private bool DeliverResult(DatabaseWorker worker)
    {
        // A null Message means no script was produced, so nothing is delivered and false is
        // returned.
        if (worker.Message == null)
        {
            return false;
        }
        // savedIndex 3 inserts into the active document and 4 copies to the clipboard. Any other
        // value delivers nothing but still returns true.
        if (savedIndex == 3)
        {
            try
            {
                // The finally block always calls SetEnabled(true, false) again, even when writing the
                // script throws.
                PackageHost.Catalog.SetEnabled(false, false);
                base.InsertIntoActiveDocument(worker.Message.ToString());
            }
            finally
            {
                PackageHost.Catalog.SetEnabled(true, false);
            }
        }
        else if (savedIndex == 4)
        {
            Clipboard.SetText(worker.Message.ToString(), TextDataFormat.UnicodeText);
            MessageBox.Show("The text has been copied to the clipboard", "The operation is ended", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        return true;
    }

    /// <summary>
    /// The reader must already be on a row, because each pass prints the current row before calling
    /// Read. Returns false only when cancellation is pending, and true even if the reader runs out
    /// early.
    /// </summary>
    private bool WriteInsertBatch(DbDataReader reader, TextWriter writer, ItemRecord item, ulong batchSize, ulong batchNumber, DatabaseWorker worker)
    {
        if (InsertStatementsSettings.Current().WrapInTransaction)
        {
            this.WriteLine("BEGIN TRANSACTION" + Environment.NewLine, writer);
        }
        this.WriteLine(string.Concat(new string[] {
            "SET IDENTITY_INSERT ",
            item.GetLabel(),
            " ON" + Environment.NewLine,
            item.JoinItems(),
            " " + Environment.NewLine,
        }), writer);
        // Counts rows from earlier batches so the status shows a running total; for example,
        // batchSize 500 and batchNumber 3 start the count at 1000.
        ulong processed = batchSize * (batchNumber - 1UL);
        if (InsertStatementsSettings.Current().UseValuesInsteadOfUnionALL)
        {
            this.WriteText("INSERT INTO " + Environment.NewLine, writer);
        }
        for (ulong row = 0UL; row < batchSize; row += 1UL)
        {
            if (InsertStatementsSettings.Current().UseValuesInsteadOfUnionALL)
            {
                this.WriteText(" ", writer);
            }
            else
            {
                this.WriteText(" INSERT INTO ", writer);
            }
            this.PrintRowValues(reader, writer);
            processed += 1UL;
            // Status text is refreshed only every GetInt(66) rows, which keeps progress reporting
            // infrequent.
            if (processed % (ulong)ResourceTables.GetInt(66) == 0UL)
            {
                worker.Status = "Processed: " + processed.ToString();
                worker.ReportProgress(worker.Progress);
            }
            // When no row follows, the reader is closed and the loop stops without a separator, so
            // a short last batch still ends its statement.
            if (reader.Read() == false)
            {
                if (InsertStatementsSettings.Current().UseValuesInsteadOfUnionALL)
                {
                    this.WriteLine(Environment.NewLine, writer);
                }
                else
                {
                    this.WriteLine("", writer);
                }
                reader.Close();
                break;
            }
            if (InsertStatementsSettings.Current().UseValuesInsteadOfUnionALL)
            {
                // Only rows before the batch's last row get a separator, because the next batch
                // begins its own statement.
                this.WriteLine((row < batchSize - 1UL) ? " , " + Environment.NewLine : Environment.NewLine, writer);
            }
            else
            {
                this.WriteLine((row < batchSize - 1UL) ? "UNION ALL " + Environment.NewLine : "", writer);
            }
            if (worker.CancellationPending)
            {
                return false;
            }
        }
        if (InsertStatementsSettings.Current().WrapInTransaction)
        {
            this.WriteLine("COMMIT Transaction" + Environment.NewLine, writer);
        }
        if (InsertStatementsSettings.Current().NotifyClientAfterBatchEnd)
        {
            // The PRINT line reports the item label, the batch number, @@error and the current
            // time.
            this.WriteLine(string.Concat(new string[] {
                "PRINT '",
                item.GetLabel(),
                " Parts Inserted ",
                batchNumber.ToString(),
                " EROR: '+CAST(@@error as char) " + "+' ,Current time: '+convert(varchar(255),getdate(),108) " + Environment.NewLine,
            }), writer);
        }
        if (InsertStatementsSettings.Current().AddGO)
        {
            this.WriteLine("GO" + Environment.NewLine, writer);
        }
        if (worker.CancellationPending)
        {
            return false;
        }
        worker.Status = "Processed: " + processed.ToString();
        return true;
    }

    /// <summary>
    /// Holds the inputs and results of one export. Columns starts as an empty list so callers can
    /// add to it directly.
    /// </summary>
    private class ExportState
    {
        public string DatabaseName;
        public string TableName;
        public UIConnectionInfo Connection;
        public string SchemaName;
        public string ObjectName;
        public string Text;
        public string Status;
        public ulong RowCount;
        public bool IsCompleted;
        public List<StatementInfo> Columns;

        public ExportState()
        {
            this.Columns = new List<StatementInfo>();
        }
    }
}
