using static TestHost;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Host;
using Xunit;

public class CrudGeneratorTests
{
    static ApplicationSettingsBase Settings =>
        (ApplicationSettingsBase)Type.GetType("SSMSToolsPackFeatures.CrudGenerator.CRUDGeneratorSettings, SSMSAddIn").GetMethod("GetProperties").Invoke(null, null);


    // The generator on a table node: its procedure runs on the node's connection in the background,
    // which stops at the connection here (no SQL Server); the worker's error shows and nothing is
    // inserted into the editor.
    [Fact]
    public void TheGeneratorOnATableNodeRunsUpToItsConnectionAndInsertsNothingWhenItFails()
    {
        WithHost((host, connector) =>
        {
            var query = host.ActiveQuery;
            query.Editor.Text = "select 1";
            host.Explorer.SelectedNode = host.Explorer.Nodes[0].Nodes[0].Nodes[0].Nodes[0];    // (local) / Databases / master / Customers
            var menu = host.Explorer.ContextMenuStrip;
            menu.Show(host.Explorer, 0, 0);
            var generate = All(menu.Items).Single(i => i.Text == "CRUD Generator");
            menu.Close();
            generate.PerformClick();

            var progress = Application.OpenForms.OfType<ProgressForm>().Single();
            var result = Field<Label>(progress, "resultLabel");
            for (int i = 0; i < 1500 && (result.Text == "" || result.Text == "Running..."); i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            Assert.StartsWith("Task failed with following error:", result.Text);
            Assert.Equal("select 1", query.Editor.Text);
            progress.Close();
        });
    }

    // The settings page from the query editor's context menu: a template typed on the insert tab is
    // saved on Ok, and the page shows it when it opens again.
    [Fact]
    public void ThePageSavesAnInsertTemplateAndShowsItAgain() => WithHost((host, connector) =>
    {
        string shown = null;
        void Ok(Form dialog)
        {
            var template = Field<RichTextBox>(dialog, "insertTemplateTextBox");
            if (shown == null) { shown = template.Text; template.Text = "insert into {ObjectName}"; }
            else shown = template.Text;
            dialog.Controls.OfType<Button>().Single(b => b.Text == "Ok").PerformClick();
        }
        var open = All(host.Editor.ContextMenuStrip.Items).Single(i => i.Text == "&CRUD Gen Sproc Context Menu");
        WhenOpen("CrudSettingsForm", Ok, open.PerformClick);
        Assert.Equal("insert into {ObjectName}", Settings["InsertTemplate"]);
        WhenOpen("CrudSettingsForm", Ok, open.PerformClick);
        Assert.Equal("insert into {ObjectName}", shown);
    });
}
