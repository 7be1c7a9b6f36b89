using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using EnvDTE;
using PostSharp.Patterns.Diagnostics;
using SSMSToolsPackFeatures.CrudGenerator;

[ComVisible(false)]
[Log]
public partial class CrudGeneratorCommand : PackageBase
{
    private ReplacementTextProcessor _CRUDGSPDoc;

    public override ApplicationSettingsBase Settings
    {
        get
        {
            return CRUDGeneratorSettings.GetProperties();
        }
    }

    private struct TableInfo
    {
        public string DatabaseName;
        public string TableName;
        public string SchemaName;
        public string OwnerName;
        public string ConnectionString;
        public string Alias;
        public string Comment;
    }

    /// <summary>
    /// Returns false only when cancellation is seen before the work starts. A cancel during
    /// generation still returns true, with an empty string in bgw.Data.
    /// </summary>
    public bool RunGeneration(ExportProgress bgw)
    {
        // Report Progress
        bgw.ReportProgress(2);

        // Are we cancelling?
        if (bgw.CancellationPending)
        {
            return false;
        }

        // Do the real work.
        bgw.Data = cl_GenerateCrudSprocsExec(bgw);

        // Report Progress
        bgw.ReportProgress(100);

        // Return
        return true;
    }

    /// <summary>
    /// Inserts bgw.Data at the very start of the active document rather than at the caret. Returns
    /// false when there is no active window or no text document.
    /// </summary>
    public bool InsertIntoEditor(ExportProgress bgw)
    {
        var dteWindow = Host.ScriptWindows.GetActiveWindow();

        // Make sure we have a valid dteWindow.
        if (dteWindow == null)
        {
            return false;
        }

        // Get the TextDocument of the dteWindow
        var txtdocTextDocument = ServiceLocator.GetTextDocument(dteWindow);

        // Make sure we have a valid txtdocTextDocument
        if (txtdocTextDocument == null)
        {
            return false;
        }

        // Paste in the file.
        txtdocTextDocument.StartPoint.CreateEditPoint().Insert(bgw.Data.ToString());

        // Return
        return true;
    }

    /// <summary>
    /// Reads bgw.Data as the TableInfo argument and returns the script text, which RunGeneration
    /// stores back into bgw.Data. Returns an empty string when cancelled and a message string when
    /// nothing comes back, so callers get text in every case.
    /// </summary>
    private string cl_GenerateCrudSprocsExec(ExportProgress bgw)
    {
        // Get the argument
        var bwoWorkObject = (TableInfo)bgw.Data;

        // Quote the owner and the schema
        var strOwner = bwoWorkObject.OwnerName == null
            ? "NULL"
            : "'" + bwoWorkObject.OwnerName.Replace("'", "''") + "'";
        // An empty schema is sent as NULL just like a null one, whereas the owner is quoted even
        // when empty and only a null owner becomes NULL.
        var strSchema = string.IsNullOrEmpty(bwoWorkObject.SchemaName)
            ? "NULL"
            : "'" + bwoWorkObject.SchemaName.Replace("'", "''") + "'";

        // Owner and schema are inlined as quoted literals with single quotes doubled, so a value
        // such as O'Brien is sent as 'O''Brien'.
        var strSqlPreamble = "";
        strSqlPreamble += "Exec CRUDGenerator_CreateSprocStrings " + strOwner + ", ";
        strSqlPreamble += strSchema + ", ";
        strSqlPreamble += CRUDGeneratorSettings.GetProperties().ColumnSortOrdinal ? "'Sort'" : "'Name'";

        var strSql = strSqlPreamble;

        // Start the output with a header for the table.
        var strSqlExec = "-- [" + bwoWorkObject.TableName + "]" + Environment.NewLine + "--" + Environment.NewLine + Environment.NewLine;

        // Are we cancelling?
        if (bgw.CancellationPending)
        {
            return string.Empty;
        }

        // Create the dataset.
        var dstDataSet = new DataSet();

        // Fill the DataSet
        using (var sqlConnect = new SqlConnection(bwoWorkObject.ConnectionString))
        {
            var sqlCommand = new SqlCommand(strSql, sqlConnect);

            // Set general execution timeout
            sqlCommand.CommandTimeout = CRUDGeneratorSettings.GetProperties().GeneralCommandTimeout;

            // Fill the data set
            var sqlDataAdapter = new SqlDataAdapter(sqlCommand);
            sqlDataAdapter.Fill(dstDataSet);
        }

        // Are we cancelling?
        if (bgw.CancellationPending)
        {
            return string.Empty;
        }

        // Update Progress
        bgw.ReportProgress(4);

        // Check we got a result
        if (dstDataSet.Tables.Count == 0)
        {
            return "No Rows were returned when doing a query on [" + bwoWorkObject.TableName + "]";
        }

        // Get the Queries and the Parameters
        var clQueries = dstDataSet.Tables[0];
        // Assumes that whenever any table comes back there are two: the first is the queries and
        // the second the parameters. A single result set would throw here.
        var clParameters = dstDataSet.Tables[1];

        // Check we got a result for Queries
        if (clQueries.Rows.Count == 0)
        {
            // A null owner reports the same text as an empty DataSet; otherwise the message names
            // schema, owner and table.
            if (bwoWorkObject.OwnerName == null)
            {
                return "No Rows were returned when doing a query on [" + bwoWorkObject.TableName + "]";
            }

            return "No Queries were created for [" + bwoWorkObject.SchemaName + "].[" + bwoWorkObject.OwnerName + "].[" + bwoWorkObject.TableName + "]";
        }

        // Progress step per query
        var iProgressIncrement = 100m / clQueries.Rows.Count;
        // Starts at 1, so the first row already reports one step. With 5 queries the step is 20,
        // giving 4 + 18 = 22 first and 4 + 90 = 94 on the last row, which stays below the final
        // 100.
        var iProgressRun = 1;

        // Write the sp
        foreach (DataRow dr in clQueries.Rows)
        {
            // Are we cancelling?
            if (bgw.CancellationPending)
            {
                return string.Empty;
            }

            // Update Progress
            bgw.ReportProgress(4 + Convert.ToInt16(iProgressIncrement * iProgressRun * 0.9m));

            var strSchemaName = dr["cs_SchemaName"].ToString();
            var strObjectName = dr["cs_ObjectName"].ToString();

            // Create local strReturnString to do the real work
            var strReturnStringInDoWork = "";

            var clRows = clParameters;

            // DataTable.Select filter expression: names are quoted with single quotes doubled so
            // that a name containing a quote still matches its own parameter rows.
            var strExp = "[cs_SchemaName] = '" + strSchemaName.Replace("'", "''") + "' and [cs_ObjectName] = '" + strObjectName.Replace("'", "''") + "'";

            var drRows = clRows.Select(strExp);

            // Shared by all four builders and by ApplyReplacements, so every part of one object
            // gets the same schema and object name.
            var dicEnclosing = new Dictionary<string, string>
                        {
                            {"{SchemaName}", strSchemaName},
                            {"{ObjectName}", strObjectName}
                        };

            // Execute the Select query
            if (CRUDGeneratorSettings.GetProperties().CreateSprocSelect)
            {
                strReturnStringInDoWork += DoWorkSelect(drRows, bwoWorkObject, bgw, dicEnclosing);
            }

            // Execute the Insert query
            if (CRUDGeneratorSettings.GetProperties().CreateSprocInsert)
            {
                strReturnStringInDoWork += DoWorkInsert(drRows, bwoWorkObject, bgw, dicEnclosing);
            }

            // Execute the Update query
            if (CRUDGeneratorSettings.GetProperties().CreateSprocUpdate)
            {
                strReturnStringInDoWork += DoWorkUpdate(drRows, bwoWorkObject, bgw, dicEnclosing);
            }

            // Execute the Delete query
            if (CRUDGeneratorSettings.GetProperties().CreateSprocDelete)
            {
                strReturnStringInDoWork += DoWorkDelete(drRows, bwoWorkObject, bgw, dicEnclosing);
            }

            // Create various sps from one string
            strReturnStringInDoWork = _CRUDGSPDoc.ApplyReplacements(strReturnStringInDoWork, bwoWorkObject.ConnectionString,
                dicEnclosing);

            // Add two lines between SPs to ensure white space
            strReturnStringInDoWork += Environment.NewLine;

            // Create the divider to add between string
            var strDivider = "";

            // Each object's block is followed by two GO lines and a blank line, which keeps every
            // procedure in its own batch.
            strDivider += strReturnStringInDoWork;
            strDivider += "GO";
            strDivider += Environment.NewLine;
            strDivider += "GO";
            strDivider += Environment.NewLine;
            strDivider += Environment.NewLine;

            // Add it to return strReturnStringInDoWork
            strReturnStringInDoWork = strDivider;

            // Output strReturnString
            strSqlExec += strReturnStringInDoWork;

            // Increment the count.
            iProgressRun += 1;
        }

        // Expand the indentation marker to the tab size.
        var iCurrentCaretPosition = 4;
        // Falls back to 4 spaces when the editor properties or the tab size cannot be read.
        var meGeneralWindow = Host.Dte.get_Properties("TextEditor", "General");

        if (meGeneralWindow != null)
        {
            iCurrentCaretPosition = Convert.ToInt32(meGeneralWindow.Item("DefaultTabSize")?.Value ?? 4);
        }

        // Every marker is replaced with one run of tab-size spaces, so the width follows the
        // editor setting at generation time.
        strSqlExec = strSqlExec.Replace("[[]]tsqltidy", new string(' ', iCurrentCaretPosition));

        // return it.
        return strSqlExec;
    }

    /// <summary>
    /// Returns the length suffix for a column type, for example decimal(18, 2), datetime2(7),
    /// varchar(max) for a max length of -1, or nvarchar(50). Any other type gets an empty string.
    /// The max length is used as given, so for nchar and nvarchar it is passed through unconverted.
    /// </summary>
    private string GetTypeLengthSuffix(string strTypeName, int iPrecision, int iScale, int iMaxLength, int iFractionalScale)
    {
        var strReturnValue = string.Empty;

        if (strTypeName == "decimal" || strTypeName == "numeric")
        {
            strReturnValue = "(" + iPrecision.ToString() + ", " + iScale.ToString() + ")";
        }
        else if (strTypeName == "time" || strTypeName == "datetime2" || strTypeName == "datetimeoffset")
        {
            strReturnValue = "(" + iFractionalScale.ToString() + ")";
        }
        else if (strTypeName == "char" || strTypeName == "varchar" || strTypeName == "nchar"
                 || strTypeName == "nvarchar" || strTypeName == "binary" || strTypeName == "varbinary")
        {
            if (iMaxLength == -1)
            {
                strReturnValue = "(max)";
            }
            else
            {
                strReturnValue = "(" + iMaxLength.ToString() + ")";
            }
        }

        return strReturnValue;
    }
}
