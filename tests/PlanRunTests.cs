using static TestHost;
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class PlanRunTests
{
    [Fact]
    public void RunStatementAtCursorSelectsTheStatementUnderTheCaretAndExecutesIt() => WithHost((host, connector) =>
    {
        var settings = Type.GetType("SSMSToolsPackFeatures.EdPlus.EdPlusSettings, SSMSAddIn").GetMethod("Default").Invoke(null, null);
        settings.GetType().GetProperty("Enabled").SetValue(settings, true);
        host.Editor.Text = "select a from t\nupdate t\n  set a = 2\n  where a = 1\nselect b from u";
        host.EditorWindow.Activate();
        host.Editor.Select(host.Editor.Text.IndexOf("set a"), 0);       // the caret inside the second statement

        All(host.MenuBar.Items).Single(i => i.Text == "Run statement").PerformClick();

        // The statement is selected (the caret stays at its end), and the host's Query.Execute ran the selection.
        Assert.Equal("update t\n  set a = 2\n  where a = 1", host.Editor.SelectedText);
        Assert.Equal("update t\n  set a = 2\n  where a = 1", host.ActiveQuery.Grid.Rows[0].Cells[0].Value);
    });
}
