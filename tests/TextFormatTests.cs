using static TestHost;
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class TextFormatTests
{
    [Fact]
    public void ReformatTSqlAddsTheSemicolonsAndOffersTheFirstParseError()
    {
        WithHost((host, connector) =>
        {
            // The settings' defaults are not in the first commit (formatting starts off), so the test turns it on.
            var settings = Type.GetType("SSMSToolsPackFeatures.TextFormat.TextFormatSettings, SSMSAddIn").GetMethod("Settings").Invoke(null, null);
            void Setting(string name, object value) => settings.GetType().GetProperty(name).SetValue(settings, value);
            Setting("Enabled", true);
            Setting("AddSemicolonsToStatements", true);
            Setting("FormatKeywords", false);
            Setting("FullyQualifyKeywords", false);
            var reformat = host.Editor.ContextMenuStrip.Items.OfType<ToolStripMenuItem>()
                .SelectMany(p => p.DropDownItems.OfType<ToolStripItem>()).Single(i => i.Text == "Reformat T-SQL");

            host.Editor.Text = "select name from sys.tables\nselect 1";
            host.EditorWindow.Activate();
            reformat.PerformClick();
            Assert.Equal("SELECT name\nFROM   sys.tables;\n\nSELECT 1;\n\n", host.Editor.Text.Replace(Environment.NewLine, "\n"));

            // A text that doesn't parse stays as it is: the notice lists the errors, and Yes goes to the first one.
            host.Editor.Text = "select 1\nselect from where";
            string notice = null;
            WhenOpen("MessageBoxForm", box =>
            {
                notice = Field<string>(box, "msgbox_text");
                box.Controls.OfType<Button>().Single(b => b.Text.Contains("Yes")).PerformClick();
            }, reformat.PerformClick);
            Assert.Equal("select 1\nselect from where", host.Editor.Text);
            Assert.Contains("Line 2, Column 8, Incorrect syntax near 'from'.", notice);
            Assert.Equal(16, host.Editor.SelectionStart);
        });
    }
}
