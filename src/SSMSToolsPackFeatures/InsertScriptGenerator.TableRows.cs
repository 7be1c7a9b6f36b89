using System;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using Microsoft.Data.SqlClient;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using SSMSToolsPackFeatures.InsertStatements;

/// <summary>
/// The other half of the bulk-insert scripter (its start, script body and row writer are in no part; written from
/// their callers): 012 CommandBarManager's Object Explorer node menu runs it (as 012's StatementEditor) for the
/// selected table node. The table's rows are read on the node's connection and written as INSERT batches to a script
/// file; the file's path is what the output step delivers (3: the editor, 4: the clipboard).
/// </summary>
internal sealed partial class InsertScriptGenerator
{
    public InsertScriptGenerator(AddInConnector host)
    {
        this.PackageHost = host;
    }

    /// <summary>A table node's rows to the file [schema].[table].sql in the temp folder, on a worker in the progress window; other nodes: nothing.</summary>
    public override void Execute(int index)
    {
        this.savedIndex = index;
        ServiceLocator.ObjectExplorerService.GetSelectedNodes(out int count, out INodeInformation[] nodes);
        Urn urn = new Urn(nodes[0].Context);
        ExportState state = new ExportState { DatabaseName = urn.GetNameForType("Database"), SchemaName = urn.GetAttribute("Schema", "Table"), ObjectName = urn.GetNameForType("Table") };
        if (state.ObjectName == null)
            return;
        state.TableName = (state.SchemaName == null ? "" : QuoteName(state.SchemaName) + ".") + QuoteName(state.ObjectName);
        state.Text = Path.Combine(Path.GetTempPath(), state.TableName + ".sql");
        state.Connection = this.PackageHost.ObjectExplorer.SelectedConnection;
        ProgressForm progress = new ProgressForm(this.RunExport, this.DeliverResult, "Insert Statements", InsertStatementsSettings.Current().ClosePleaseWait);
        progress.SetPayload(state);
        progress.Start();
    }

    /// <summary>The script body: the table's rows, read on the node's connection, go to the script file; its path is the result.</summary>
    private void GenerateScript(DatabaseWorker worker)
    {
        ExportState state = (ExportState)worker.Tag;
        using (SqlConnection connection = SqlConnectionHelper.CreateConnection(SqlConnectionHelper.GetConnectionString(state.Connection)))
        {
            connection.Open();
            SqlCommand command = new SqlCommand("SELECT * FROM " + state.TableName, connection);
            using (SqlDataReader reader = command.ExecuteReader())
            using (TextWriter writer = this.CreateWriter(state.Text))
                state.IsCompleted = this.WriteInsertScript(reader, writer, state.TableName, worker);
        }
        if (state.IsCompleted)
            worker.Message = state.Text;
    }

    /// <summary>
    /// The reader's rows under the table's name: its columns make the batches' header, then batches of the settings'
    /// size follow until the reader runs out (the batch writer closes it); false when the run was cancelled.
    /// </summary>
    private bool WriteInsertScript(DbDataReader reader, TextWriter writer, string tableName, DatabaseWorker worker)
    {
        ItemRecord item = new ItemRecord(reader.FieldCount, tableName);
        DataTable schema = reader.GetSchemaTable();
        for (int index = 0; index < reader.FieldCount; index++)
            item.AddItem(QuoteName(reader.GetName(index)), true.Equals(schema.Rows[index]["IsAutoIncrement"]));
        if (!reader.Read())
            return true;
        for (ulong batch = 1UL; !reader.IsClosed; batch++)
        {
            if (!this.WriteInsertBatch(reader, writer, item, InsertStatementsSettings.Current().BatchSize, batch, worker))
                return false;
        }
        return true;
    }

    /// <summary>
    /// The row writer: the current row's values, comma separated in the header's column order; NULL for a null, text
    /// quoted (its quotes doubled, N before Unicode text), dates quoted in the settings' format, binary as 0x hex, bit
    /// as 1/0, numbers in the invariant culture, anything else quoted.
    /// </summary>
    private void PrintRowValues(DbDataReader reader, TextWriter writer)
    {
        string[] values = new string[reader.FieldCount];
        for (int index = 0; index < values.Length; index++)
            values[index] = reader.IsDBNull(index) ? "NULL" : Literal(reader.GetValue(index), reader.GetDataTypeName(index));
        this.WriteText(string.Join(", ", values), writer);
    }

    private static string Literal(object value, string typeName)
    {
        switch (value)
        {
            case string text:
                return (typeName.StartsWith("n", StringComparison.OrdinalIgnoreCase) ? "N'" : "'") + text.Replace("'", "''") + "'";
            case byte[] bytes:
                return "0x" + BitConverter.ToString(bytes).Replace("-", "");
            case bool flag:
                return flag ? "1" : "0";
            case DateTime date:
                return "'" + date.ToString(InsertStatementsSettings.Current().SelectedDateTimeFormat, CultureInfo.InvariantCulture) + "'";
            case byte _: case short _: case int _: case long _: case decimal _: case float _: case double _:
                return Convert.ToString(value, CultureInfo.InvariantCulture);
            default:
                return "'" + Convert.ToString(value, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
        }
    }

    private static string QuoteName(string name)
    {
        return "[" + name.Replace("]", "]]") + "]";
    }
}
