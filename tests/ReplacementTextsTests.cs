using static TestHost;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Host;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Xunit;

public class ReplacementTextsTests
{
    static ApplicationSettingsBase Settings =>
        (ApplicationSettingsBase)Type.GetType("SSMSToolsPackFeatures.ReplacementTexts.GlobalReplacementTextsSettings, SSMSAddIn").GetMethod("Instance").Invoke(null, null);

    static void Set(string name, object value) => Settings.GetType().GetProperty(name).SetValue(Settings, value);

    /// <summary>The saved entries (key, value, is SQL), set before the add-in starts and reads them.</summary>
    static void SetEntries(params string[] entries)
    {
        StringCollection Column(int column)
        {
            var list = new StringCollection();
            list.AddRange(entries.Where((e, i) => i % 3 == column).ToArray());
            return list;
        }
        Set("Enabled", true);
        Set("ReplacementKeys", Column(0));
        Set("ReplacementValues", Column(1));
        Set("ReplacementValueIsSQL", Column(2));
    }

    [Fact]
    public void TheQueryWindowsKeysGetTheirValuesAndASqlEntryRunsOnTheWindowsConnection()
    {
        SetEntries("#KEY#", "value of key", "False", "#SQL#", "select 1", "True");
        try
        {
            WithHost((host, connector) =>
            {
                // Port 1 on this machine: nothing listens, so the SQL entry stops at its connection.
                var connection = new UIConnectionInfo { ServerName = "127.0.0.1,1", AuthenticationType = 1, UserName = "probe", Password = "probe" };
                var query = host.OpenQueryWindow(null, "select '#KEY#', '$ServerName$', '$Time$'\r\nselect #SQL#", connection, OpenFileModeEnum.Normal);
                var replace = All(host.Editor.ContextMenuStrip.Items).Single(i => i.Text == "Replace Texts");
                replace.PerformClick();

                var lines = query.Editor.Text.Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
                // $ServerName$ is the server name of the window's connection, $Time$ the time on the 24-hour clock.
                Assert.StartsWith("select 'value of key', '127.0.0.1,1', '" + DateTime.Now.ToString("HH") + ":", lines[0]);
                Assert.StartsWith("--SSMSTOOLSPACKERROR: An error occured when replacing SQL QUERY: #SQL# with error: ", lines[1]);

                // Turned off, the feature leaves the text as it is.
                Set("Enabled", false);
                query.Editor.Text = "select '#KEY#'";
                replace.PerformClick();
                Assert.Equal("select '#KEY#'", query.Editor.Text);
            });
        }
        finally
        {
            Set("Enabled", true);
        }
    }

    [Fact]
    public void AnEntryAddedInTheEditorIsReplacedInTheQueryWindow()
    {
        SetEntries();
        try
        {
            WithHost((host, connector) =>
            {
                var connection = new UIConnectionInfo { ServerName = "127.0.0.1,1", AuthenticationType = 1, UserName = "probe", Password = "probe" };
                UIConnectionInfoUtil.SetDatabaseName(connection, "db");
                var query = host.OpenQueryWindow(null, "select '#NEW#'", connection, OpenFileModeEnum.Normal);
                object shownDatabase = null;
                WhenOpen("ReplacementTextsForm", editor =>
                {
                    var table = (DataTable)Field<DataGridView>(editor, "ReplacementsDataGridView").DataSource;
                    shownDatabase = table.Rows[0]["Value"];
                    table.Rows.Add("#NEW#", false, false, "new value");
                    editor.Controls.OfType<Button>().Single(b => b.Text == "Ok").PerformClick();
                }, All(host.MenuBar.Items).Single(i => i.Text == "Replacement Texts").PerformClick);
                // The editor lists #DBNAME# first, with the active window's database.
                Assert.Equal("db", shownDatabase);

                All(host.Editor.ContextMenuStrip.Items).Single(i => i.Text == "Replace Texts").PerformClick();
                Assert.Equal("select 'new value'", query.Editor.Text);
            });
        }
        finally
        {
            // The editor saved its entry in the user's settings: the test leaves none behind.
            SetEntries();
            Settings.Save();
        }
    }

    // The new-query template: File > New Query opens an empty window, which gets the
    // template with the replacement texts' keys replaced; with the template off it stays empty.
    [Fact]
    public void ANewQueryWindowHoldsTheTemplateWithItsKeysReplaced()
    {
        SetEntries("#KEY#", "value of key", "False");
        var template = (ApplicationSettingsBase)Type.GetType("SSMSToolsPackFeatures.NewQueryTemplate.NewQueryTemplateSettings, SSMSAddIn").GetMethod("Instance").Invoke(null, null);
        var text = template["NewQueryTemplate"];
        template["Enabled"] = true;
        template["NewQueryTemplate"] = "-- #KEY#\r\nBEGIN TRAN\r\n\r\nROLLBACK";
        try
        {
            WithHost((host, connector) =>
            {
                var newQuery = All(host.MenuBar.Items).Single(i => i.Text == "&New Query");
                newQuery.PerformClick();
                Application.DoEvents();
                Assert.Equal(2, host.Queries.Count);
                Assert.Equal("-- value of key\nBEGIN TRAN\n\nROLLBACK", host.ActiveQuery.Editor.Text);
                Assert.Equal(host.ActiveQuery.Editor.GetFirstCharIndexFromLine(2), host.ActiveQuery.Editor.SelectionStart);    // line 3, column 1

                template["Enabled"] = false;
                newQuery.PerformClick();
                Application.DoEvents();
                Assert.Equal("", host.ActiveQuery.Editor.Text);
            });
        }
        finally
        {
            template["NewQueryTemplate"] = text;
            SetEntries();
        }
    }
}
