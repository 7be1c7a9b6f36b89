using static TestHost;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Host;
using Xunit;

public class OptionsDialogTests
{

    // The options command on the add-in's menu opens the options dialog with the built option
    // pages beside General; a page's setting changed in the dialog is saved by the dialog's OK.
    [Fact]
    public void TheOptionsCommandShowsTheBuiltPagesAndOkSavesAPageSetting()
    {
        var settings = EdPlus;
        var enabled = settings.GetType().GetProperty("Enabled");
        enabled.SetValue(settings, false);
        try
        {
            WithHost((host, connector) =>
            {
                string[] tabs = null;
                WhenOpen("OptionsForm", dialog =>
                {
                    var pages = Field<TabControl>(dialog, "tabsFeatures");
                    tabs = pages.TabPages.Cast<TabPage>().Select(t => t.Text).ToArray();
                    var editorPage = pages.TabPages[1].Controls.Cast<Control>().Single();
                    Field<CheckBox>(editorPage, "enabledCheckBox").Checked = true;
                    dialog.Controls.OfType<Button>().Single(b => b.Text == "Ok").PerformClick();
                }, All(host.MenuBar.Items).Single(i => i.Text == "Options").PerformClick);
                Assert.Equal(new[] { "General", "Editor", "Insert Statements", "Excel Export", "Format T-SQL" }, tabs);
                Assert.Equal(true, enabled.GetValue(settings));
            });
        }
        finally
        {
            enabled.SetValue(settings, false);
        }
    }
}
