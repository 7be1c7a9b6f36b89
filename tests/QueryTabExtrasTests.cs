using static TestHost;
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Host;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Xunit;

// the EdPlus feature's jobs that stand only in 013 EdPlusWorkspaceManager
public class QueryTabExtrasTests
{
    static QueryWindow OpenOnMaster(HostWindow host)
    {
        var connection = new UIConnectionInfo { ServerName = "(local)", AuthenticationType = 0 };   // as the Object Explorer's server
        UIConnectionInfoUtil.SetDatabaseName(connection, "master");
        return host.OpenQueryWindow(null, "select *\nfrom dbo.Customers", connection, OpenFileModeEnum.Normal);
    }

    // Tools > Show Object Definition reads the name under the caret and asks the window's connection
    // for its definition: it stops at opening the connection (the SQL client's pool identity,
    // Windows-only under Mono), and no query window opens.
    [Fact]
    public void ShowObjectDefinitionRunsUpToTheWindowsConnection() => WithHost((host, connector) =>
    {
        EdPlus["Enabled"] = true;
        try
        {
            var query = OpenOnMaster(host);
            query.Editor.SelectionStart = query.Editor.Text.IndexOf("Customers") + 2;
            int windows = host.Documents.TabCount;

            var stop = ErrorShown(All(host.MenuBar.Items).Single(i => i.Text == "Show Object Definition").PerformClick);

            Assert.Contains("NotImplementedException", stop);
            Assert.Contains("DbConnectionPoolIdentity", stop);
            Assert.Equal(windows, host.Documents.TabCount);
        }
        finally { EdPlus["Enabled"] = false; }
    });

    // Tools > the settings item opens the options dialog; its OK applies the window colouring again:
    // the (local) window, opened after the colourizer's last pass, gets its rule's strip.
    [Fact]
    public void TheToolsSettingsItemOpensTheOptionsDialogAndItsOkRecolorsTheWindows()
    {
        var settings = (ApplicationSettingsBase)Type.GetType("SSMSToolsPackFeatures.WindowColoring.WindowColoringSettings, SSMSAddIn").GetMethod("Get").Invoke(null, null);
        StringCollection List(string value) { var list = new StringCollection(); list.Add(value); return list; }
        settings["Enabled"] = true;
        settings["ServerName"] = List("(LOCAL)");
        settings["StripIsRegex"] = List("False");
        settings["ColoringEnabled"] = List("True");
        settings["StripDock"] = List("1");
        settings["StripColor"] = List(Color.Red.ToArgb().ToString());
        settings.Save();
        try
        {
            WithHost((host, connector) =>
            {
                var query = OpenOnMaster(host);
                Control Strip() => query.Controls.Cast<Control>().LastOrDefault(c => c.GetType().Name == "TabHeaderControl");
                Assert.Null(Strip());

                WhenOpen("OptionsForm", dialog => dialog.Controls.OfType<Button>().Single(b => b.Text == "Ok").PerformClick(),
                    All(host.MenuBar.Items).Single(i => i.Text == "SSMSToolsPack SSMSToolsPack Settings").PerformClick);

                Assert.Equal(Color.Red.ToArgb(), ((Color)Strip().GetType().GetMethod("GetBackColor").Invoke(Strip(), null)).ToArgb());
            });
        }
        finally
        {
            settings.Reset();
        }
    }

    // After a run (Query > Execute) the query window's status bar shows the start time after its
    // first item, in one label however often it runs.
    [Fact]
    public void ARunShowsItsStartTimeInTheStatusBar() => WithHost((host, connector) =>
    {
        EdPlus["Enabled"] = true;
        EdPlus["ShowStartTime"] = 1;
        try
        {
            host.Dte.ExecuteCommand("Query.Execute");
            host.Dte.ExecuteCommand("Query.Execute");

            var items = host.ActiveQuery.Controls.OfType<StatusStrip>().Single().Items;
            Assert.Equal(2, items.Count);
            Assert.Matches(@"^SSMSToolsPack - \d\d:\d\d:\d\d\.\d\d\d$", items[1].Text);
        }
        finally
        {
            EdPlus["Enabled"] = false;
            EdPlus["ShowStartTime"] = 0;
        }
    });
}
