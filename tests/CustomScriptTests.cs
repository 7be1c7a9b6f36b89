using static TestHost;
using System;
using System.Collections.Specialized;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Host;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Xunit;

public class CustomScriptTests
{
    [Fact]
    public void AScriptRunOnTheSelectedExplorerNodeOpensAQueryWindowWithTheNodesValuesAndRunsThere()
    {
        // The settings' defaults are not in the first commit (the feature starts off): one script, set to run.
        var settings = Type.GetType("SSMSToolsPackFeatures.RunCustomScript.RunCustomScriptSettings, SSMSAddIn").GetMethod("GetDefault").Invoke(null, null);
        void Set(string name, params string[] values)
        {
            var list = new StringCollection();
            list.AddRange(values);
            settings.GetType().GetProperty(name).SetValue(settings, list);
        }
        settings.GetType().GetProperty("Enabled").SetValue(settings, true);
        Set("ScriptNames", "Object info");
        Set("ScriptSQL", "use [/Database/]\\\"select '/Object/', '/Server/'");
        Set("RunScript", "True");
        Set("External", "False");
        Set("ScriptNodes", "0");
        Set("ScriptPosition", "1");

        WithHost((host, connector) =>
        {
            var scripts = (ToolStripMenuItem)NodeMenuItem(host, host.Explorer.Nodes[0].Nodes[0].Nodes[0], "Custom Scripts");    // (local) / Databases / master
            scripts.DropDownItems.OfType<ToolStripItem>().Single(i => i.Text == "Object info").PerformClick();

            var query = host.ActiveQuery;
            Assert.Equal(2, host.Queries.Count);
            // The stored quote sequence is a line break; each key has the node's value.
            Assert.Equal("use [master]\nselect 'master', '(local)'", query.Editor.Text);
            Assert.Equal("master", UIConnectionInfoUtil.GetDatabaseName(query.Connection));
            Assert.Equal("(local)", query.Connection.ServerName);
            // A script set to run is executed in its window (the host's execution gives back its text as a row).
            for (int i = 0; i < 50 && query.Grid.Rows.Count == 0; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            Assert.Equal(query.Editor.Text, query.Grid.Rows[0].Cells[0].Value);
        });
    }

    // The settings page on the add-in's menu: a script checked in the left-out list is not saved, the
    // others keep their values, and the node menu lists the saved scripts anew.
    [Fact]
    public void ThePageLeavesOutACheckedScriptAndTheNodeMenuFollows()
    {
        var settings = Type.GetType("SSMSToolsPackFeatures.RunCustomScript.RunCustomScriptSettings, SSMSAddIn").GetMethod("GetDefault").Invoke(null, null);
        StringCollection Get(string name) => (StringCollection)settings.GetType().GetProperty(name).GetValue(settings);
        void Set(string name, params string[] values)
        {
            var list = new StringCollection();
            list.AddRange(values);
            settings.GetType().GetProperty(name).SetValue(settings, list);
        }
        Set("ScriptNames", "first", "second");
        Set("ScriptSQL", "select 1", "select 2");
        Set("RunScript", "True", "False");
        Set("External", "False", "False");
        Set("ScriptNodes", "0", "0");
        Set("ScriptPosition", "1", "2");

        WithHost((host, connector) =>
        {
            // The node menu, opened once before the page, shows both scripts.
            Assert.Equal(2, ((ToolStripMenuItem)NodeMenuItem(host, host.Explorer.Nodes[0], "Custom Scripts")).DropDownItems.Count);
            var popup = host.MenuBar.Items.OfType<ToolStripMenuItem>().SelectMany(i => i.DropDownItems.OfType<ToolStripMenuItem>()).Single(i => i.Text == "55263");
            WhenOpen("ScriptSettingsForm", dialog =>
            {
                var leftOut = Field<CheckedListBox>(dialog, "checkedListBoxDisabled");
                leftOut.SetItemChecked(leftOut.Items.IndexOf("first"), true);
                dialog.Controls.OfType<Button>().Single(b => b.Text == "Ok").PerformClick();
            }, popup.DropDownItems.OfType<ToolStripItem>().Single(i => i.Text == "55217").PerformClick);

            Assert.Equal(new[] { "second" }, Get("ScriptNames").Cast<string>());
            Assert.Equal(new[] { "select 2" }, Get("ScriptSQL").Cast<string>());
            Assert.Equal(new[] { "False" }, Get("RunScript").Cast<string>());
            Assert.Equal(new[] { "2" }, Get("ScriptPosition").Cast<string>());

            var scripts = (ToolStripMenuItem)NodeMenuItem(host, host.Explorer.Nodes[0], "Custom Scripts");
            Assert.Equal(new[] { "second" }, scripts.DropDownItems.OfType<ToolStripItem>().Select(i => i.Text));
        });
    }

    // A script added on the page is saved unchecked (kept, not external, not run) with the SQL typed in its cell.
    [Fact]
    public void ThePageSavesAnAddedScriptWithTheSqlTypedInItsCell()
    {
        var settings = Type.GetType("SSMSToolsPackFeatures.RunCustomScript.RunCustomScriptSettings, SSMSAddIn").GetMethod("GetDefault").Invoke(null, null);
        StringCollection Get(string name) => (StringCollection)settings.GetType().GetProperty(name).GetValue(settings);
        foreach (string name in new[] { "ScriptNames", "ScriptSQL", "RunScript", "External", "ScriptNodes", "ScriptPosition" })
            settings.GetType().GetProperty(name).SetValue(settings, new StringCollection());

        WithHost((host, connector) =>
        {
            var popup = host.MenuBar.Items.OfType<ToolStripMenuItem>().SelectMany(i => i.DropDownItems.OfType<ToolStripMenuItem>()).Single(i => i.Text == "55263");
            WhenOpen("ScriptSettingsForm", dialog =>
            {
                var grid = Field<DataGridView>(dialog, "dataGridViewParams");
                var table = (DataTable)grid.DataSource;
                var row = table.NewRow();    // as the grid's new row adds it
                row["Name"] = "added";
                table.Rows.Add(row);
                var added = grid.Rows.Cast<DataGridViewRow>().Single(r => r.DataBoundItem is DataRowView v && v.Row == row);
                grid.CurrentCell = added.Cells[9];   // typed in the row's SQL cell, then the current cell moves on
                grid.BeginEdit(false);
                grid.EditingControl.Text = "select 3";
                grid.NotifyCurrentCellDirty(true);
                grid.CurrentCell = added.Cells[7];
                dialog.Controls.OfType<Button>().Single(b => b.Text == "Ok").PerformClick();
            }, popup.DropDownItems.OfType<ToolStripItem>().Single(i => i.Text == "55217").PerformClick);

            int i = Get("ScriptNames").IndexOf("added");   // (Mono's grid also adds an empty row for its new-row line)
            Assert.Equal("select 3", Get("ScriptSQL")[i]);
            Assert.Equal("False", Get("RunScript")[i]);
            Assert.Equal("False", Get("External")[i]);
        });
    }
}
