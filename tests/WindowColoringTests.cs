using static TestHost;
using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Host;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Xunit;

// window colouring (013 WindowColorizer, created by the connector at the start)
public class WindowColoringTests
{
    static StringCollection List(params string[] values) { var list = new StringCollection(); list.AddRange(values); return list; }

    [Fact]
    public void AfterARunEachQueryWindowGetsTheStripOfTheRuleItsConnectionMatches()
    {
        var settings = (ApplicationSettingsBase)Type.GetType("SSMSToolsPackFeatures.WindowColoring.WindowColoringSettings, SSMSAddIn").GetMethod("Get").Invoke(null, null);
        // A server-only rule, a later server|database rule that wins for that database, and a regex rule;
        // the colourizer reads the saved rules when it starts.
        settings["Enabled"] = true;
        settings["ServerName"] = List("PROD", "PROD|SALES", "TEST.*");
        settings["StripIsRegex"] = List("False", "False", "True");
        settings["ColoringEnabled"] = List("True", "True", "True");
        settings["StripDock"] = List("1", "2", "3");
        settings["StripColor"] = List(Color.Red.ToArgb().ToString(), Color.Blue.ToArgb().ToString(), Color.Green.ToArgb().ToString());
        settings.Save();
        try
        {
            WithHost((host, connector) =>
            {
                Assert.Contains(All(host.MenuBar.Items), i => i.Text == "Window Coloring");
                QueryWindow Open(string server, string database)
                {
                    var connection = new UIConnectionInfo { ServerName = server };
                    connection.AdvancedOptions["DATABASE"] = database;
                    return host.OpenQueryWindow(Path.Combine(Path.GetTempPath(), "Color" + server + database + ".sql"), "select 1", connection, 0);
                }
                var prod = Open("prod", "master");
                var sales = Open("prod", "sales");
                var test = Open("test7", "master");
                var other = Open("dev", "master");
                Control Strip(QueryWindow window) => window.Controls.Cast<Control>().LastOrDefault(c => c.GetType().Name == "TabHeaderControl");
                int Argb(QueryWindow window) => ((Color)Strip(window).GetType().GetMethod("GetBackColor").Invoke(Strip(window), null)).ToArgb();
                Assert.Null(Strip(prod));

                host.Dte.ExecuteCommand("Query.Execute");

                Assert.Equal((Color.Red.ToArgb(), DockStyle.Top), (Argb(prod), Strip(prod).Dock));
                Assert.Equal((Color.Blue.ToArgb(), DockStyle.Bottom), (Argb(sales), Strip(sales).Dock));
                Assert.Equal(DockStyle.Left, Strip(test).Dock);
                Assert.Null(Strip(other));

                settings["Enabled"] = false;                   // colouring off: the strips are hidden
                host.Dte.ExecuteCommand("Query.Execute");
                Assert.False(Strip(prod).Visible);
            });
        }
        finally
        {
            settings.Reset();
        }
    }

    // The command's page (016 WindowColoringForm): Ok with the strip size box emptied warns and
    // keeps the page open; the saved size stays.
    [Fact]
    public void OkWithAnEmptyStripSizeWarnsAndKeepsThePageOpen()
    {
        var settings = (ApplicationSettingsBase)Type.GetType("SSMSToolsPackFeatures.WindowColoring.WindowColoringSettings, SSMSAddIn").GetMethod("Get").Invoke(null, null);
        settings["ColorStripSize"] = 7;
        settings.Save();
        try
        {
            WithHost((host, connector) =>
            {
                string shown = null;
                var result = DialogResult.Abort;
                WhenOpen("WindowColoringForm", dialog =>
                {
                    Field<TextBox>(dialog, "txtStripSize").Text = "";
                    shown = ErrorShown(dialog.Controls.OfType<Button>().Single(b => b.Text == "Ok").PerformClick);
                    result = dialog.DialogResult;
                }, All(host.MenuBar.Items).Single(i => i.Text == "Window Coloring").PerformClick);
                Assert.Equal("Options_TXT_Reg_Posistion_Value_Alert", shown);
                Assert.Equal(DialogResult.None, result);
                Assert.Equal(7, settings["ColorStripSize"]);
            });
        }
        finally
        {
            settings.Reset();
        }
    }
}

// tab tools (013 TabRenamer, created by the connector at the start)
public class TabToolsTests
{
    [Fact]
    public void SortTabsOrdersTheQueryTabsByServerAndARunRenamesTheActiveTabFromItsScript()
    {
        var settings = EdPlus;
        settings["Enabled"] = true;
        settings["TabSortingOrder"] = "Server asc,Active,Title";
        settings["AutoRenameTabsToFirstNScriptChars"] = true;
        settings["AutoRenameTabsChoice"] = 0;
        settings["AutoRenameTabsToFirstNScriptCharsLineStart"] = 2;
        settings["AutoRenameTabsTakeFirstNChars"] = 12;
        try
        {
            WithHost((host, connector) =>
            {
                QueryWindow Open(string server, string text) =>
                    host.OpenQueryWindow(Path.Combine(Path.GetTempPath(), "Tab" + server + ".sql"), text, new UIConnectionInfo { ServerName = server }, 0);
                Open("srvC", "select 3");
                Open("srvA", "select 1");
                var b = Open("srvB", "\n\n   select name from sys.objects  ");

                All(host.MenuBar.Items).First(i => i.Text == "Sort tabs").PerformClick();

                // the first window has no connection and sorts first; the active one stays active
                Assert.Equal(new[] { "SQLQuery1.sql", "TabsrvA.sql", "TabsrvB.sql", "TabsrvC.sql" }, host.Documents.TabPages.Cast<TabPage>().Select(p => p.Text));
                Assert.Same(b, host.ActiveQuery);

                host.Dte.ExecuteCommand("Query.Execute");  // line 2 is blank: the next line's first 12 characters
                Assert.Equal("select name ", host.Documents.SelectedTab.Text);
            });
        }
        finally
        {
            settings.Reset();
        }
    }

    // "Rename tab" on the document tabs' menu: Enter in the rename dialog's box renames the active tab.
    [Fact]
    public void EnterInTheRenameDialogRenamesTheActiveTab()
    {
        var settings = EdPlus;
        settings["Enabled"] = true;
        try
        {
            WithHost((host, connector) =>
            {
                WhenOpen("LookupForm", dialog =>
                {
                    var box = Field<TextBox>(dialog, "_newNameTextBox");
                    box.Text = "Renamed";
                    typeof(Control).GetMethod("OnKeyPress", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(box, new object[] { new KeyPressEventArgs('\r') });
                }, host.Documents.ContextMenuStrip.Items.OfType<ToolStripItem>().Single(i => i.Text == "Rename tab").PerformClick);
                Assert.Equal("Renamed", host.Documents.SelectedTab.Text);
            });
        }
        finally
        {
            settings.Reset();
        }
    }
}
