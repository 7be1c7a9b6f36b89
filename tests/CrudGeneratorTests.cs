using static TestHost;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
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
            var generate = NodeMenuItem(host, host.Explorer.Nodes[0].Nodes[0].Nodes[0].Nodes[0], "CRUD Generator");    // (local) / Databases / master / Customers
            generate.PerformClick();

            Assert.StartsWith("Task failed with following error:", ProgressResult());
            Assert.Equal("select 1", query.Editor.Text);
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
            Field<TabControl>(dialog, "settingsTabControl").SelectedTab = (TabPage)template.Parent.Parent;
            if (shown == null) { shown = template.Text; template.Text = "insert into {ObjectName}"; template.DataBindings["Text"].WriteValue(); }
            else shown = template.Text;
            dialog.Controls.OfType<Button>().Single(b => b.Text == "Ok").PerformClick();
        }
        var open = All(host.Editor.ContextMenuStrip.Items).Single(i => i.Text == "&CRUD Gen Sproc Context Menu");
        WhenOpen("CrudSettingsForm", Ok, open.PerformClick);
        Assert.Equal("insert into {ObjectName}", Settings["InsertTemplate"]);
        WhenOpen("CrudSettingsForm", Ok, open.PerformClick);
        Assert.Equal("insert into {ObjectName}", shown);
    });

    // A timeout typed on the general tab is saved on Ok, and the page shows it when it opens again.
    [Fact]
    public void ThePageSavesTheGeneralTimeoutAndShowsItAgain() => WithHost((host, connector) =>
    {
        var before = Settings["GeneralCommandTimeout"];
        string shown = null;
        void Ok(Form dialog)
        {
            var timeout = Field<TextBox>(dialog, "timeoutTextBox");
            if (shown == null) { shown = timeout.Text; timeout.Text = "90"; }
            else shown = timeout.Text;
            dialog.Controls.OfType<Button>().Single(b => b.Text == "Ok").PerformClick();
        }
        var open = All(host.Editor.ContextMenuStrip.Items).Single(i => i.Text == "&CRUD Gen Sproc Context Menu");
        try
        {
            WhenOpen("CrudSettingsForm", Ok, open.PerformClick);
            Assert.Equal(90, Settings["GeneralCommandTimeout"]);
            WhenOpen("CrudSettingsForm", Ok, open.PerformClick);
            Assert.Equal("90", shown);
        }
        finally { Settings["GeneralCommandTimeout"] = before; }
    });

    // A template added on the page is saved with its four statements on Ok, and comes back with
    // them when the page opens again.
    [Fact]
    public void ATemplateAddedOnThePageComesBackWithItsStatements() => WithHost((host, connector) =>
    {
        Settings["CrudTemplates"] = "<bookmarks />";
        string[] boxes = { "selectTemplateTextBox", "insertTemplateTextBox", "updateTemplateTextBox", "deleteTemplateTextBox" };
        string[] shown = null;
        int opened = 0, rows = 0;
        void Ok(Form dialog)
        {
            var templates = Field<BindingSource>(dialog, "templateBindingSource");
            if (opened++ == 0)
            {
                Field<Button>(dialog, "addTemplateButton").PerformClick();
                templates.Position = 1;
                // On its tab, each box hands its text to the selected template as the focus leaves it.
                foreach (var name in boxes)
                {
                    var box = Field<RichTextBox>(dialog, name);
                    Field<TabControl>(dialog, "settingsTabControl").SelectedTab = (TabPage)box.Parent.Parent;
                    box.Text = name;
                    box.DataBindings["Text"].WriteValue();
                }
            }
            else
            {
                rows = templates.Count;
                templates.Position = 1;
                shown = boxes.Select(box => Field<RichTextBox>(dialog, box).Text).ToArray();
            }
            dialog.Controls.OfType<Button>().Single(b => b.Text == "Ok").PerformClick();
        }
        var open = All(host.Editor.ContextMenuStrip.Items).Single(i => i.Text == "&CRUD Gen Sproc Context Menu");
        WhenOpen("CrudSettingsForm", Ok, open.PerformClick);
        WhenOpen("CrudSettingsForm", Ok, open.PerformClick);
        Assert.Equal(2, rows);
        Assert.Equal(boxes, shown);
    });
}
