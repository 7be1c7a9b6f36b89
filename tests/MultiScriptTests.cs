using static TestHost;
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo;
using Xunit;

public class MultiScriptTests
{
    // Run a script on many databases, from the server's node menu: the dialog lists the server's
    // databases, which stops at the connection here (no SQL Server), before any window opens.
    [Fact]
    public void RunningTheScriptOnManyDatabasesReachesTheServersConnection()
    {
        WithHost((host, connector) =>
        {
            host.ActiveQuery.Editor.Text = "select 1";
            int windows = host.Queries.Count;
            var run = NodeMenuItem(host, host.Explorer.Nodes[0], "Run Script on Multiple Databases");    // (local)
            var error = Record.Exception(() => run.PerformClick());
            Assert.IsType<Microsoft.SqlServer.Management.Common.ConnectionFailureException>(error);
            Assert.Equal(windows, host.Queries.Count);
        });
    }

    // The dialog opens on the last profile, which holds a system database, while the saved setting
    // hides system databases: the profile shows them and keeps the database ticked (the setting,
    // read after it, hid them and dropped the database from the profile). The server is an offline
    // one holding master and shop, as no SQL Server is here.
    [Fact]
    public void TheLastProfilesSystemDatabaseStaysTickedWhenTheSettingHidesThem()
    {
        var server = new Server(new ServerConnection("s") { ServerVersion = new ServerVersion(15, 0) });
        ((ISfcHasConnection)server).ConnectionContext.Mode = SfcConnectionContextMode.Offline;
        foreach (var name in new[] { "master", "shop" })
        {
            var database = new Database(server, name);
            server.Databases.Add(database);
            SetReadOnly(database, "Status", DatabaseStatus.Normal);
            SetReadOnly(database, "IsSystemObject", name == "master");
        }
        var settings = (ApplicationSettingsBase)Type.GetType("SSMSToolsPackFeatures.RunScriptOnMultipleTargets.RunScriptOnMultipleTargetsSettings, SSMSAddIn").GetMethod("GetInstance").Invoke(null, null);
        settings["DBSaves"] = new StringCollection { "s||P||__User selection__||master#;#shop" };
        settings["LastSelectedGroup"] = "P";
        settings["ShowSystemDbs"] = 0;
        using (var form = (Form)Activator.CreateInstance(Type.GetType("MultiTargetScriptForm, SSMSAddIn"), server))
            Assert.Equal(new[] { "[master]", "[shop]" }, Field<CheckedListBox>(form, "DGUserDatabases").CheckedItems.Cast<object>().Select(d => d.ToString()));
    }

    /// <summary>A server-given property of an offline database, which SMO keeps as read.</summary>
    static void SetReadOnly(Database database, string name, object value)
    {
        var flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public;
        int id = (int)typeof(PropertyCollection).GetMethod("LookupID", flags, null, new[] { typeof(string) }, null).Invoke(database.Properties, new object[] { name });
        typeof(PropertyCollection).GetMethod("SetValue", flags, null, new[] { typeof(int), typeof(object) }, null).Invoke(database.Properties, new[] { id, value });
        typeof(PropertyCollection).GetMethod("SetRetrieved", flags, null, new[] { typeof(int), typeof(bool) }, null).Invoke(database.Properties, new object[] { id, true });
    }

    // Excel export of a table, from its node menu: the dialog takes the table, and the export runs
    // in the background up to the database's connection, where it stops (no SQL Server) and the
    // worker's error shows; no workbook is written.
    [Fact]
    public void ExportingATableToExcelRunsUpToItsConnection()
    {
        var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        Directory.CreateDirectory(folder);
        var settings = (ApplicationSettingsBase)Type.GetType("SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings, SSMSAddIn").GetMethod("GetInstance").Invoke(null, null);
        settings["LastUsedFolder"] = folder;
        WithHost((host, connector) =>
        {
            var export = NodeMenuItem(host, host.Explorer.Nodes[0].Nodes[0].Nodes[0].Nodes[0], "Export Tables to Excel");    // (local) / Databases / master / Customers
            WhenOpen("ExcelExportForm", form => Field<Button>(form, "okButton").PerformClick(), export.PerformClick);

            Assert.StartsWith("Task failed with following error:\r\nSnix_Connect", ProgressResult());    // the SQL client's network layer
            Assert.Empty(Directory.GetFiles(folder));
        });
    }

    // Search data, from a database's node menu: the text selected in the query window is searched
    // in the database's tables in the background, which stops at loading them (no SQL Server); the
    // worker's error shows and no script window opens.
    [Fact]
    public void SearchingADatabasesDataRunsUpToItsConnection()
    {
        WithHost((host, connector) =>
        {
            host.ActiveQuery.Editor.Text = "select 'needle'";
            host.ActiveQuery.Editor.Select(8, 6);
            int windows = host.Queries.Count;
            var search = NodeMenuItem(host, host.Explorer.Nodes[0].Nodes[0].Nodes[0], "Search Data");    // (local) / Databases / master
            search.PerformClick();

            Assert.StartsWith("Task failed with following error:", ProgressResult());    // the SQL client opening its connection (its Windows-only pool identity, under Mono)
            Assert.Equal(windows, host.Queries.Count);
        });
    }
}
