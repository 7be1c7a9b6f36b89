/*
 * Generates bulk INSERT script text from an open data reader and delivers it either into the
 * active editor document or onto the clipboard. Run reports progress around GenerateScript, and
 * OutputScript later takes the text from the worker's Result. PrintSpecifiedNumberOfStatements
 * writes one batch. The batch has an optional transaction opening, a header built from the page
 * cache's title and joined lines, and then up to bulkSize rows. Settings decide whether the rows
 * are joined as a value list or as union pieces, and whether closing, notification and
 * batch-separator lines follow. The reader must already be positioned on a row; it is advanced
 * after each printed row and closed once rows run out.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using SSMSToolsPackFeatures.InsertStatements;

internal sealed partial class BulkInsertScripter : ScriptWriterBase
{
    /// <summary>
    /// Returns true whenever GenerateScript returns without throwing, so a cancellation does not
    /// show up in this result.
    /// </summary>
    private bool Run(Triple worker)
    {
        worker.ReportProgress(1);
        GenerateScript(worker);
        worker.ReportProgress(100);
        return true;
    }

    private bool OutputScript(Triple worker)
    {
        // A null Result means nothing was generated, so neither output is attempted and false is
        // returned.
        if (worker.Result == null)
        {
            return false;
        }

        // Mode 3 inserts into the editor and mode 4 copies to the clipboard; any other mode
        // outputs nothing yet still returns true.
        if (mode == 3)
        {
            try
            {
                // Editor events are turned off during the insert and turned back on in finally, so
                // an exception from InsertText cannot leave them off.
                EditorContext.Events.SetEnabled(false, false);
                InsertText(worker.Result.ToString());
            }
            finally
            {
                EditorContext.Events.SetEnabled(true, false);
            }
        }
        else if (mode == 4)
        {
            Clipboard.SetText(worker.Result.ToString(), TextDataFormat.UnicodeText);
            MessageBox.Show(StringTable.GetString(36935), StringTable.GetString(36869), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        return true;
    }

    #region Statements printing methods

    /// <summary>
    /// Returns false on cancellation; a cancel seen inside the row loop exits before the
    /// transaction-closing and trailer lines are written.
    /// </summary>
    private bool PrintSpecifiedNumberOfStatements(DbDataReader sourceReader, TextWriter writer, PageCache table, ulong bulkSize, ulong queryNumber, Triple worker)
    {
        if (InsertStatementsSettings.GetInstance().WrapInTransaction)
        {
            //print opening of the transaction
            WriteLineTo(StringTable.GetString(45023), writer);
        }

        WriteLineTo(StringTable.GetString(44968) + table.GetTitle() + StringTable.GetString(44991) + table.JoinLines() + StringTable.GetString(44985), writer);

        // queryNumber is 1-based, so the counter carries rows from earlier batches: bulkSize 500
        // and queryNumber 3 start it at 1000.
        ulong statementsCounter = bulkSize * (queryNumber - 1);

        if (InsertStatementsSettings.GetInstance().UseValuesInsteadOfUnionALL)
        {
            WriteTo(StringTable.GetString(44987), writer);
        }

        //starts bulk loop
        for (ulong rowIndex = 0; rowIndex < bulkSize; rowIndex++)
        {
            if (InsertStatementsSettings.GetInstance().UseValuesInsteadOfUnionALL)
            {
                WriteTo(StringTable.GetString(44991), writer);
            }
            else
            {
                WriteTo(StringTable.GetString(44979), writer);
            }

            //prints row values
            PrintRowValues(sourceReader, writer);

            //increments counter
            statementsCounter++;

            // Status refreshes every 100 rows of the running total, for example at 1100 and 1200,
            // and re-reports the current Percent.
            if (statementsCounter % 100 == 0)
            {
                worker.StatusText = StringTable.GetString(44939) + statementsCounter.ToString();
                worker.ReportProgress(worker.Percent);
            }

            // The next row is read only after the current one is printed. When none remains, the
            // terminator is written, the reader is closed and the batch ends early.
            if (sourceReader.Read() == false)
            {
                if (InsertStatementsSettings.GetInstance().UseValuesInsteadOfUnionALL)
                {
                    WriteLineTo(StringTable.GetString(44985), writer);
                }
                else
                {
                    WriteLineTo("", writer);
                }

                sourceReader.Close();
                break;
            }

            if (InsertStatementsSettings.GetInstance().UseValuesInsteadOfUnionALL)
            {
                // Every row except the batch's last gets a separator; with bulkSize 3, rows 0 and
                // 1 get it and row 2 gets the terminator or an empty line.
                WriteLineTo(rowIndex < bulkSize - 1 ? StringTable.GetString(44954) : StringTable.GetString(44985), writer);
            }
            else
            {
                WriteLineTo(rowIndex < bulkSize - 1 ? StringTable.GetString(44951) : "", writer);
            }

            if (worker.CancellationPending)
            {
                return false;
            }
        }

        if (InsertStatementsSettings.GetInstance().WrapInTransaction)
        {
            WriteLineTo(StringTable.GetString(44904), writer);
        }

        if (InsertStatementsSettings.GetInstance().NotifyClientAfterBatchEnd)
        {
            WriteLineTo(StringTable.GetString(44896) + table.GetTitle() + StringTable.GetString(44918) + queryNumber.ToString() + StringTable.GetString(44865), writer);
        }

        if (InsertStatementsSettings.GetInstance().AddGO)
        {
            WriteLineTo(StringTable.GetString(44832) + Environment.NewLine, writer);
        }

        if (worker.CancellationPending)
        {
            return false;
        }

        // The final status shows the total rows written across all batches so far.
        worker.StatusText = StringTable.GetString(44939) + statementsCounter.ToString();
        return true;
    }

    #endregion

    /// <summary>
    /// Groups a run's connection, target table and row data; the constructor starts Rows as an
    /// empty list.
    /// </summary>
    private class BulkInsertParams
    {
        public string TableName;
        public string SchemaName;
        public UIConnectionInfo ConnectionInfo;
        public string ServerName;
        public string UserName;
        public string Text;
        public string Status;
        public ulong RowCount;
        public bool IncludeHeader;
        public List<TextRecord> Rows;

        public BulkInsertParams()
        {
            this.Rows = new List<TextRecord>();
        }
    }
}
