/*
 * Turns rows from a data reader into batched insert script text and delivers the finished script.
 * process writes one batch: an optional transaction opener, a header built from the session label
 * and joined entries, one fragment per row in VALUES or UNION ALL form depending on settings, then
 * optional trailing statements. Progress and a status string go to the worker as rows are counted.
 * OutputScript sends the worker's accumulated text to the active editor or the clipboard, chosen
 * by Threshold.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Windows.Forms;

using SSMSToolsPackFeatures.InsertStatements;

internal sealed partial class InsertScriptWriter : TextOutputHelper
{
    private class ExportJob
    {
        public string SourceTable;
        public string TargetTable;
        public Microsoft.SqlServer.Management.Smo.RegSvrEnum.UIConnectionInfo ConnectionInfo;
        public string ServerName;
        public string DatabaseName;
        public string ScriptText;
        public string StatusMessage;
        public ulong RowCount;
        public bool IsCompleted;
        public List<StatementBatch> Rows;

        /// <summary>
        /// Rows starts empty, so a new job never holds a null list.
        /// </summary>
        public ExportJob()
        {
            Rows = new List<StatementBatch>();
        }
    }

    #region Private Functions

    /// <summary>
    /// Reports progress 1, calls c, then reports ConstantProvider.fn(68); it always returns true.
    /// </summary>
    private bool PrepareToRun(Duo worker)
    {
        worker.ReportProgress(1);
        c(worker);
        worker.ReportProgress(ConstantProvider.fn(68));
        return true;
    }

    /// <summary>
    /// Returns false only when worker.f is null; with any Threshold other than 3 or 4 it outputs
    /// nothing yet still returns true.
    /// </summary>
    private bool OutputScript(Duo worker)
    {
        bool result;
        if (worker.f == null)
        {
            result = false;
        }
        else
        {
            if (Threshold == 3)
            {
                // The second EditorAccessor.ae.e call sits in finally, so it runs even if
                // inserting the text throws.
                try
                {
                    EditorAccessor.ae.e(false, false);
                    base.InsertIntoActiveEditor(worker.f.ToString());
                }
                finally
                {
                    EditorAccessor.ae.e(true, false);
                }
            }
            else if (Threshold == 4)
            {
                Clipboard.SetText(worker.f.ToString(), TextDataFormat.UnicodeText);
                MessageBox.Show(StringTable.fj(54205), StringTable.fj(54271), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            result = true;
        }
        return result;
    }

    private bool process(DbDataReader reader, TextWriter stream, SessionState2 info, ulong insertCountInOneBatch, ulong insertCountForThisBranch, Duo worker)
    {
        if (InsertStatementsSettings.GetInstance().WrapInTransaction)
        {
            WriteLineAndFlush(StringTable.fj(51269), stream);
        }
        WriteLineAndFlush(StringTable.fj(51282) + info.GetLabel() + StringTable.fj(51301) + info.JoinEntries() + StringTable.fj(51299), stream);
        // Continues the row count across batches, so insertCountForThisBranch is 1-based: with 100
        // rows per batch and branch 3, num starts at 200 and the first row here is counted as 201.
        ulong num = insertCountInOneBatch * (insertCountForThisBranch - 1ul);
        if (InsertStatementsSettings.GetInstance().UseValuesInsteadOfUnionALL)
        {
            WriteAndFlush(StringTable.fj(51297), stream);
        }
        for (ulong i = 0uL; i < insertCountInOneBatch; i++)
        {
            if (InsertStatementsSettings.GetInstance().UseValuesInsteadOfUnionALL)
            {
                WriteAndFlush(StringTable.fj(51301), stream);
            }
            else
            {
                WriteAndFlush(StringTable.fj(51305), stream);
            }
            g(reader, stream);
            num++;
            // Status text and progress are only refreshed every ConstantProvider.fn(68) rows, not
            // on every row.
            if (num % (ulong)ConstantProvider.fn(68) == 0uL)
            {
                worker.g = StringTable.fj(51313) + num;
                worker.ReportProgress(worker.i);
            }
            // The row is written before Read, so the reader must already be on a row when process
            // is called. When rows run out, the list is closed and the reader is closed, but the
            // trailing statements below are still written.
            if (!reader.Read())
            {
                if (InsertStatementsSettings.GetInstance().UseValuesInsteadOfUnionALL)
                {
                    WriteLineAndFlush(StringTable.fj(51299), stream);
                }
                else
                {
                    WriteLineAndFlush("", stream);
                }
                reader.Close();
                break;
            }
            if (InsertStatementsSettings.GetInstance().UseValuesInsteadOfUnionALL)
            {
                // Rows before the last slot of the batch get a separator; the last slot gets the
                // closing text.
                WriteLineAndFlush(i < insertCountInOneBatch - 1ul ? StringTable.fj(51328) : StringTable.fj(51299), stream);
            }
            else
            {
                WriteLineAndFlush(i < insertCountInOneBatch - 1ul ? StringTable.fj(51341) : "", stream);
            }
            // Cancelling returns at once, so the trailing statements for this batch are not
            // written.
            if (worker.CancellationPending)
            {
                return false;
            }
        }
        if (InsertStatementsSettings.GetInstance().WrapInTransaction)
        {
            WriteLineAndFlush(StringTable.fj(51346), stream);
        }
        if (InsertStatementsSettings.GetInstance().NotifyClientAfterBatchEnd)
        {
            WriteLineAndFlush(StringTable.fj(51354) + info.GetLabel() + StringTable.fj(51372) + insertCountForThisBranch + StringTable.fj(51387), stream);
        }
        if (InsertStatementsSettings.GetInstance().AddGO)
        {
            WriteLineAndFlush(StringTable.fj(51418) + Environment.NewLine, stream);
        }
        if (worker.CancellationPending)
        {
            return false;
        }
        worker.g = StringTable.fj(51313) + num;
        return true;
    }

    #endregion
}
