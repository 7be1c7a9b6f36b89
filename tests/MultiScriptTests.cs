using static TestHost;
using System;
using System.Linq;
using System.Windows.Forms;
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
            host.Explorer.SelectedNode = host.Explorer.Nodes[0];    // (local)
            var menu = host.Explorer.ContextMenuStrip;
            menu.Show(host.Explorer, 0, 0);
            var run = All(menu.Items).Single(i => i.Text == "Run Script on Multiple Databases");
            menu.Close();
            var error = Record.Exception(() => run.PerformClick());
            Assert.IsType<Microsoft.SqlServer.Management.Common.ConnectionFailureException>(error);
            Assert.Equal(windows, host.Queries.Count);
        });
    }
}
