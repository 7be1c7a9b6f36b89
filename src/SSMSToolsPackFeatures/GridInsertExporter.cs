/*
 * Builds a script of INSERT INTO [TableName] statements from every result grid in Grids, as a
 * background job, and then delivers it. GenerateInsertStatements walks the grids in order and
 * hands each one to GenerateInsertsStatementForOneResultset. It passes a shared StringBuilder and
 * the count of rows already done, so progress spans all grids. It checks cancellation between
 * grids and stores the builder in the job's Result on success. OutputInsertStatements must run
 * afterwards: it reads Result and writes it to the editor or the clipboard. It then resets
 * OutputTargetSettings and clears Grids.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using LinqToVS.Settings;
using Microsoft.SqlServer.Management.UI.Grid;
using SSMSToolsPackFeatures.InsertStatements;

internal sealed partial class GridInsertExporter : TextCopyBase
{
    #region Backgroung job

    private bool GenerateInsertStatements(DatabaseWorker backgroundJobData)
    {
        // When GridRowsNumber is null, the job ends as unsuccessful before any text is built; new
        // bool() evaluates to false. That total is the divisor for every progress percentage
        // below.
        bool backgroundJobResult; //true means that job completed successfully 
        //false means that the job has been cancelled or that some error has taken place

        if (backgroundJobData.GridRowsNumber == null)
        {
            //to avoid null refence exceptions and bugs
            return backgroundJobResult = new bool();
        }

        var strBuilder = new System.Text.StringBuilder();
        // This counts the rows of all earlier grids and is the starting value for the next grid's
        // progress count.
        long overallResultRows = 0;
        foreach (GridControl grid in Grids)
        {
            if (backgroundJobData.CancellationPending)
            {
                backgroundJobResult = false;
                return backgroundJobResult;
            }

            // For example, with grids of 100 and 200 rows, the second grid starts at 100 of 300,
            // so its first progress report is 33 percent.
            GenerateInsertsStatementForOneResultset(grid, Grids.IndexOf(grid) + 1, strBuilder, backgroundJobData, overallResultRows, backgroundJobData.GridRowsNumber.Value);
            overallResultRows += grid.GridStorage.NumRows();
        }

        if (backgroundJobData.CancellationPending)
        {
            backgroundJobResult = false;
            return backgroundJobResult;
        }

        // Cancellation is checked once more after the last grid, so a job cancelled during that
        // grid leaves Result unset.
        backgroundJobData.ReportProgress(100);

        backgroundJobResult = true;
        backgroundJobData.Result = strBuilder;

        return backgroundJobResult;
    }

    private bool OutputInsertStatements(DatabaseWorker backgroundJobData)
    {
        bool outputResult;

        // Without a Result, generation failed or was cancelled, so nothing is output and the state
        // is left as it is.
        if (backgroundJobData.Result == null)
        {
            return outputResult = false;
        }

        if (OutputTargetSettings == eOutputTargetSettings.ClipboardTargeted)
        {
            try
            {
                // The editor catalog is re-enabled in finally, even if the write throws.
                EditorAccessor.Catalog.SetEnabled(false, false);
                base.WriteOutput(backgroundJobData.Result.ToString());
            }
            finally
            {
                EditorAccessor.Catalog.SetEnabled(true, false);
            }
        }
        else if (OutputTargetSettings == eOutputTargetSettings.FileTargeted)
        {
            Clipboard.SetText(backgroundJobData.Result.ToString(), TextDataFormat.UnicodeText);

            _ = MessageBox.Show(
                "Insert Statements has copied the statements to the clipboard.",
                "Insert Statements Copied to Clipboard", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        // Resetting these makes the next export start with no target and no leftover grids; Grids
        // must not be cleared before generation reads it.
        OutputTargetSettings = eOutputTargetSettings.None;
        Grids.Clear();

        outputResult = true;
        return outputResult;
    }

    private void GenerateInsertsStatementForOneResultset(GridControl grid, int resultSetNum, System.Text.StringBuilder strBuilder, DatabaseWorker backgroundJobData, long overallResultRows, long overallRecordsNumber)
    {
        if (backgroundJobData.CancellationPending)
        {
            return;
        }

        StorageViewBase storage = UiExtensions.GetStorageView(grid);
        // This is NewLine.Length plus 50, for example 52 where NewLine is "\r\n". It is the number
        // of trailing characters cut off when the job is cancelled after the row loop.
        int futureStringBuilderAddition = Environment.NewLine.Length + 50;
        int gridColumnsNum = storage.NumColumns();
        long totalRows = storage.NumRows();

        InsertStatementsSettings settings = InsertStatementsSettings.GetInstance();
        bool trimValues = settings.TrimGridValues;
        long processedRows = overallResultRows;

        // With this setting, an empty result set gets only its header and footer markers and no
        // INSERT lines.
        if (settings.HaveTempTableForScriptResults)
        {
            if (totalRows == 0L)
            {
                strBuilder.
                    Append("--RESULT SET #").Append(resultSetNum).AppendLine(" data").AppendLine("--/RESULT SET").AppendLine();
                return;
            }

            strBuilder.
                Append("--RESULT SET #").Append(resultSetNum).AppendLine(". Insert statement(s) for it follow");
            strBuilder.
                Append("--Batch has ").Append(Grids.Count).AppendLine(" result sets");
        }

        //generate columns names to use for all rows
        List<string> colClauses = new List<string>(gridColumnsNum);

        // Column names are computed once and reused for every row of this grid.
        for (int colIndex = 0; colIndex < gridColumnsNum; colIndex++)
        {
            string colSimpleName = storage.GetColumnInfo(colIndex).GetName();

            // A repeated name gets its column index appended: two Id columns at indexes 0 and 3
            // become [Id] and [Id_3].
            if (colClauses.Contains("[" + colSimpleName + "]"))
            {
                colSimpleName = colSimpleName + "_" + colIndex;
            }

            colClauses.Add("[" + colSimpleName + "]");
        }

        //Start generating insert statements
        for (long rowIndex = 0; rowIndex < totalRows; rowIndex++)
        {
            // Cancellation is checked per row, so a long grid can stop partway, leaving a partly
            // written script that is never stored.
            if (backgroundJobData.CancellationPending)
            {
                return;
            }

            strBuilder.Append("INSERT INTO [TableName] (").Append(string.Join(", ", colClauses.ToArray())).Append(") VALUES (");

            for (int colIndex = 0; colIndex < gridColumnsNum; colIndex++)
            {
                //Crr = column resultset represents
                IColumnInfo crrColInfo = storage.GetColumnInfo(colIndex);

                // A null cell is written as NULL; any other value is passed to FormatValue using
                // its runtime type.
                object crrCellValue = UiExtensions.GetCellValue(storage, rowIndex, colIndex);

                if (crrCellValue == null)
                {
                    //special processing for Null values
                    strBuilder.Append("NULL");
                }
                else
                {
                    Type valType = crrCellValue.GetType();
                    // The type name is lowercased so that comparisons such as "date" and "time" in
                    // FormatValue match.
                    string dataTypeName = crrColInfo.GetDataTypeName().ToLower();

                    string sqlValueString = FormatValue(valType, crrCellValue, trimValues, dataTypeName);
                    strBuilder.Append(sqlValueString);
                }

                strBuilder.Append(", ");
            }

            //remove the trailing comma and space
            strBuilder.Remove(strBuilder.Length - 2, 2);
            strBuilder.AppendLine(");");

            // Progress is reported on rows 0, 287, 574 and so on, rather than on every row.
            if (rowIndex % 287 == 0)
            {
                // processedRows is read before it is incremented: for a row 287 that follows 100
                // earlier rows out of 1000 in total, this gives 38.7, which is reported as 38.
                decimal percent = (decimal)100 * processedRows / overallRecordsNumber;
                backgroundJobData.JobDescription = string.Format(
                    "Generate insert scriptng - result set # {0} : rows processed: {1}/{2}. Total over all packets and rows: {3}/{4} ",
                    resultSetNum, rowIndex, totalRows, processedRows, overallRecordsNumber);
                backgroundJobData.ReportProgress((int)percent);
            }

            processedRows = processedRows + 1;
        }

        backgroundJobData.JobDescription = string.Format(
            "Generate insert scriptng - result set # {0} : rows processed: {1}/{2}. Total over all packets and rows: {3}/{4} ",
            resultSetNum, totalRows, totalRows, processedRows, overallRecordsNumber);

        // On cancellation the trimmed text and the unchanged progress value are left behind, and
        // the footer is skipped.
        if (backgroundJobData.CancellationPending)
        {
            strBuilder.Remove(strBuilder.Length - futureStringBuilderAddition, futureStringBuilderAddition);
            backgroundJobData.ReportProgress(backgroundJobData.ProgressPercent);
            return;
        }

        // The settings instance is read again here; the footer block matches the header written
        // earlier under the same setting.
        if (InsertStatementsSettings.GetInstance().HaveTempTableForScriptResults)
        {
            strBuilder.AppendLine().Append("INSERT INTO ")
                .AppendLine(string.Join(", ", colClauses.ToArray()))
                .Append("--Batch has ").AppendLine(resultSetNum.ToString()).AppendLine().Append("--RESULT SET #")
                .Append(resultSetNum);
        }
        strBuilder.AppendLine().AppendLine("--/RESULT SET").AppendLine();
    }

    #endregion
}
