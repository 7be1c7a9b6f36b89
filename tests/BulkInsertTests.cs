using static TestHost;
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

public class BulkInsertTests
{
    // The bulk-insert scripter, from a table's node menu: the table's rows are read in the background
    // on the node's connection, where it stops (no SQL Server); the worker's error shows and no
    // script file is written.
    [Fact]
    public void ScriptingATablesRowsRunsUpToItsConnection()
    {
        WithHost((host, connector) =>
        {
            string file = Path.Combine(Path.GetTempPath(), "[Customers].sql");
            File.Delete(file);
            var script = NodeMenuItem(host, host.Explorer.Nodes[0].Nodes[0].Nodes[0].Nodes[0], "Generate Insert Statements");    // (local) / Databases / master / Customers
            script.PerformClick();

            Assert.StartsWith("Task failed with following error:", ProgressResult());    // the SQL client opening its connection (its Windows-only pool identity, under Mono)
            Assert.False(File.Exists(file));
        });
    }

    // The script body over a reader (a DataTable's, no server): text quoted with its quote doubled,
    // binary as hex, bit as 1/0, NULLs; three rows in batches of two make two batches, each closed
    // by its notice and GO.
    [Fact]
    public void TheScriptWritesTheRowsInBatches()
    {
        var settings = (System.Configuration.ApplicationSettingsBase)Type.GetType("SSMSToolsPackFeatures.InsertStatements.InsertStatementsSettings, SSMSAddIn").GetMethod("Current").Invoke(null, null);
        Set(settings, "BatchSize", 2UL);
        var table = new DataTable();
        table.Columns.Add("Id", typeof(int)).AutoIncrement = true;
        table.Columns.Add("Name", typeof(string));
        table.Columns.Add("Data", typeof(byte[]));
        table.Columns.Add("Flag", typeof(bool));
        table.Rows.Add(1, "O'Brien", new byte[] { 0x01, 0xAB }, true);
        table.Rows.Add(2, null, null, false);
        table.Rows.Add(3, "x", new byte[0], true);
        var generator = Type.GetType("InsertScriptGenerator, SSMSAddIn");
        var writer = new StringWriter();
        DbDataReader reader = table.CreateDataReader();
        bool done = (bool)generator.GetMethod("WriteInsertScript", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(Activator.CreateInstance(generator, BindingFlags.Public | BindingFlags.Instance, null, new object[] { null }, null), new object[] { reader, writer, "[dbo].[T]", new DatabaseWorker() });
        Set(settings, "BatchSize", 50UL);

        string script = writer.ToString();
        Assert.True(done);
        Assert.True(reader.IsClosed);
        Assert.Contains("1, 'O''Brien', 0x01AB, 1", script);
        Assert.Contains("2, NULL, NULL, 0", script);
        Assert.Contains("3, 'x', 0x, 1", script);
        Assert.Equal(2, script.Split('\n').Count(line => line == "GO"));
        Assert.Contains("[dbo].[T] Parts Inserted 2", script);
    }
}
