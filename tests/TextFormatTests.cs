using static TestHost;
using System;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class TextFormatTests
{
    [Fact]
    public void ReformatTSqlKeepsTheTextAddsOneSemicolonAStatementAndOffersTheFirstParseError()
    {
        // The settings' defaults are not in the first commit (formatting starts off), so the test turns it on;
        // the keyword index is built from the active keywords at the start.
        var settings = Type.GetType("SSMSToolsPackFeatures.TextFormat.TextFormatSettings, SSMSAddIn").GetMethod("Settings").Invoke(null, null);
        void Setting(string name, object value) => settings.GetType().GetProperty(name).SetValue(settings, value);
        Setting("Enabled", true);
        Setting("AddSemicolonsToStatements", true);
        Setting("FormatKeywords", false);
        Setting("SetToUpper", true);
        Setting("FullyQualifyKeywords", false);
        Setting("ActiveKeyWords", new StringCollection { "SELECT" });
        WithHost((host, connector) =>
        {
            var reformat = host.Editor.ContextMenuStrip.Items.OfType<ToolStripMenuItem>()
                .SelectMany(p => p.DropDownItems.OfType<ToolStripItem>()).Single(i => i.Text == "Reformat T-SQL");
            host.EditorWindow.Activate();

            // The comment, the line breaks and the case stay; IF ... ELSE, its two statements and the last one end once each.
            host.Editor.Text = "-- note\nif 1 = 1\n  select name from sys.tables\nelse\n  select 1;\nselect 2";
            reformat.PerformClick();
            Assert.Equal("-- note\nif 1 = 1\n  select name from sys.tables;\nelse\n  select 1;\nselect 2;", host.Editor.Text.Replace(Environment.NewLine, "\n"));

            // Semicolons off: only the active keyword's case changes.
            Setting("AddSemicolonsToStatements", false);
            Setting("FormatKeywords", true);
            host.Editor.Text = "-- note\nselect name from sys.tables select 1";
            reformat.PerformClick();
            Assert.Equal("-- note\nSELECT name from sys.tables SELECT 1", host.Editor.Text.Replace(Environment.NewLine, "\n"));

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

    [Fact]
    public void TheOptionsDialogKeepsAKeywordWhoseSpecialCellWasClicked()
    {
        var settings = Type.GetType("SSMSToolsPackFeatures.TextFormat.TextFormatSettings, SSMSAddIn").GetMethod("Settings").Invoke(null, null);
        void Setting(string name, object value) => settings.GetType().GetProperty(name).SetValue(settings, value);
        Setting("FormatKeywords", true);
        Setting("ActiveKeyWords", new StringCollection { "FROM", "SELECT" });
        Setting("InactiveKeyWords", new StringCollection());
        WithHost((host, connector) =>
        {
            WhenOpen("FormatOptionsDialog", dialog =>
            {
                // A click on the first row's Special cell, then on another row, then Apply.
                var grid = Field<DataGridView>(dialog, "dgd_Variables");
                var cell = grid.GetCellDisplayRectangle(2, 0, false);
                var click = new MouseEventArgs(MouseButtons.Left, 1, cell.X + cell.Width / 2, cell.Y + cell.Height / 2, 0);
                foreach (var name in new[] { "OnMouseDown", "OnMouseUp" })
                    typeof(Control).GetMethod(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid, new object[] { click });
                grid.CurrentCell = grid.Rows[1].Cells[0];
                dialog.Controls.OfType<Button>().Single(b => b.Text == "Apply").PerformClick();
            }, All(host.MenuBar.Items).Single(i => i.Text == "Formatting Options...").PerformClick);
            Assert.Equal(new[] { "FROM", "SELECT" }, ((StringCollection)settings.GetType().GetProperty("ActiveKeyWords").GetValue(settings)).Cast<string>());
        });
    }
}
