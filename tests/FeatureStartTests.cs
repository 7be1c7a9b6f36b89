using static TestHost;
using System;
using System.Linq;
using System.Windows.Forms;
using Host;
using Xunit;

public class FeatureStartTests
{
    [Fact]
    public void TheFormatFeatureRegistersItsCommandAtStartAndTheHostRunsIt()
    {
        WithHost((host, connector) =>
        {
            // Registered from the start: the command is in the host's command table and on the editor's menu.
            Assert.Contains(host.Dte.Commands.Cast<EnvDTE.Command>(), c => c.Name.EndsWith(".FormatKeywordsCommandID"));
            var item = host.Editor.ContextMenuStrip.Items.OfType<ToolStripMenuItem>()
                .SelectMany(p => p.DropDownItems.OfType<ToolStripItem>()).Single(i => i.Text == "Format Keywords");

            // The settings' defaults are not in the first commit (formatting starts off), so the test turns it on.
            var settings = Type.GetType("SSMSToolsPackFeatures.TextFormat.TextFormatSettings, SSMSAddIn").GetMethod("GetInstance").Invoke(null, null);
            void Set(string name, object value) => settings.GetType().GetProperty(name).SetValue(settings, value);
            Set("Enabled", true);
            Set("FormatKeywords", true);
            Set("SetToUpper", true);
            var keywords = new System.Collections.Specialized.StringCollection();
            keywords.AddRange(new[] { "SELECT", "FROM" });
            Set("ActiveKeyWords", keywords);

            host.Editor.Text = "select name from sys.tables";
            host.EditorWindow.Activate();
            item.PerformClick();                // the host runs the command, as a click on its menu item does
            Assert.Equal("SELECT name FROM sys.tables", host.Editor.Text);
        });
    }
}
