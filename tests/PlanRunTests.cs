using static TestHost;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Host;
using Microsoft.SqlServer.Management.SqlMgmt.ShowPlan;
using Xunit;

public class PlanRunTests
{
    [Fact]
    public void RunStatementAtCursorSelectsTheStatementUnderTheCaretAndExecutesIt() => WithEdPlus(host =>
    {
        EdPlus("Enabled", true);
        host.Editor.Text = "select a from t\nupdate t\n  set a = 2\n  where a = 1\nselect b from u";
        host.EditorWindow.Activate();
        host.Editor.Select(host.Editor.Text.IndexOf("set a"), 0);       // the caret inside the second statement

        All(host.MenuBar.Items).Single(i => i.Text == "Run statement").PerformClick();

        // The statement is selected (the caret stays at its end), and the host's Query.Execute ran the selection.
        Assert.Equal("update t\n  set a = 2\n  where a = 1", host.Editor.SelectedText);
        Assert.Equal("update t\n  set a = 2\n  where a = 1", host.ActiveQuery.Grid.Rows[0].Cells[0].Value);

        // Up to the cursor: from the statement's start to the caret (a setting of its own).
        EdPlus("RunStatementAtCursorOnlyUpToCursor", true);
        host.Editor.Select(host.Editor.Text.IndexOf("= 2"), 0);
        All(host.MenuBar.Items).Single(i => i.Text == "Run up to cursor").PerformClick();
        Assert.Equal("update t\n  set a ", host.ActiveQuery.Grid.Rows[1].Cells[0].Value);

        // A caret on a long line, past the end of its statement, where the statement found starts after the caret: nothing runs.
        host.Editor.Text = "select 1 -- " + new string('x', 400) + "\nselect 2";
        host.Editor.Select(395, 0);
        Assert.DoesNotContain("Exception", ErrorShown(All(host.MenuBar.Items).Single(i => i.Text == "Run up to cursor").PerformClick));
        Assert.Equal(2, host.ActiveQuery.Grid.Rows.Count);
    });

    static void EdPlus(string name, object value) => TestHost.EdPlus[name] = value;

    static void WithEdPlus(Action<HostWindow> body) => WithHost((host, connector) =>
    {
        try { body(host); }
        finally { EdPlus("Enabled", false); EdPlus("CheckForDeleteNoWhere", false); EdPlus("RunStatementAtCursorOnlyUpToCursor", false); }
    });

    [Fact]
    public void ARiskyStatementIsListedBeforeItRunsAndRunsOnlyWhenConfirmed() => WithEdPlus(host =>
    {
        EdPlus("Enabled", true);
        EdPlus("CheckForDeleteNoWhere", true);
        host.Editor.Text = "select a from t\ndelete from t\ndelete from u where a = 1";
        host.EditorWindow.Activate();
        string[] listed = null;
        var answer = Keys.Enter;                                    // Enter and Escape cancel, Ctrl+C confirms (OK)
        var timer = new Timer { Interval = 50 };
        timer.Tick += delegate
        {
            var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "SelectionForm");
            if (dialog == null) return;
            listed = Controls(dialog).OfType<DataGridView>().Single().Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();
            dialog.GetType().GetMethod("SelectionForm_KeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(dialog, new object[] { dialog, new KeyEventArgs(answer) });
        };
        try
        {
            timer.Start();
            host.Dte.ExecuteCommand("Query.Execute");
            Assert.Equal(new[] { "DELETE|delete from t|2 (Column l1)" }, listed);
            Assert.Equal(0, host.ActiveQuery.Grid.Rows.Count);      // cancelled

            answer = Keys.Escape;
            host.Dte.ExecuteCommand("Query.Execute");
            Assert.Equal(0, host.ActiveQuery.Grid.Rows.Count);      // cancelled

            answer = Keys.Control | Keys.C;
            host.Dte.ExecuteCommand("Query.Execute");
            Assert.Equal(1, host.ActiveQuery.Grid.Rows.Count);      // confirmed: it ran
        }
        finally { timer.Dispose(); }
    });

    static IEnumerable<Control> Controls(Control parent) => parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));

    static void SetProperty(NodeDisplay node, string name, string value)
    {
        var properties = node.NodeOriginal.Properties;
        if (properties.Find(name, false) is System.ComponentModel.PropertyDescriptor old) properties.Remove(old);
        properties.Add(new PlanProperty(name, value));
    }

    [Fact]
    public void ThePlanWideRulesReportThePlansThatCrossTheirThresholds() => WithHost((host, connector) =>
    {
        var settings = Type.GetType("SSMSToolsPackFeatures.SqlEPA.EPACustomSettings, SSMSAddIn").GetMethod("Default").Invoke(null, null);
        var maxOperators = settings.GetType().GetProperty("MaxNumberOfPlanOperators");
        var old = maxOperators.GetValue(settings);
        var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
        settings.GetType().GetProperty("Enabled").SetValue(settings, true);
        host.Editor.Text = "select * from a join b on 1 = 1 join c on 1 = 1 join d on 1 = 1";
        host.Dte.ExecuteCommand("Query.DisplayEstimatedExecutionPlan");
        var nodes = Controls(host.ActiveQuery).OfType<GraphControl>().Single().Nodes.Cast<NodeDisplay>().ToList();   // 5 operators
        SetProperty(nodes[1], "PhysicalOp", "Key Lookup");
        SetProperty(nodes[3], "PhysicalOp", "Key Lookup");       // node 2 lies between the lookups
        SetProperty(nodes[1], "2487", "4");                      // the summed cost (its key hidden: the key's digits), over 8
        SetProperty(nodes[2], "2487", "5");
        string[] Run()
        {
            All(host.MenuBar.Items).First(i => i.Text == "5767").PerformClick();
            var tip = Controls(host.ActiveQuery).Single(c => c.GetType().Name == "FloatingTip");
            return Controls(tip).OfType<RichTextBox>().Select(t => t.Text).ToArray();
        }
        try
        {
            maxOperators.SetValue(settings, 4);
            var found = Run();
            Assert.Equal(new[] { "1609", "1680", "2144" }, found.Select(t => t.Split('\n').Last()).OrderBy(c => c));
            Assert.Contains("\n21565Table Scan\n", found.Single(t => t.EndsWith("1680")));

            maxOperators.SetValue(settings, 5);                  // 5 operators are not over 5, a cost of 8 not over 8
            SetProperty(nodes[2], "2487", "4");
            Assert.Equal(new[] { "1680" }, Run().Select(t => t.Split('\n').Last()));

            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            SetProperty(nodes[2], "2487", "3.5");                // the plan's decimal point on a comma-decimal locale: 7.5, not 39
            Assert.Equal(new[] { "1680" }, Run().Select(t => t.Split('\n').Last()));
        }
        finally { maxOperators.SetValue(settings, old); System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
    });
}

public class PlanAnalyzerSettingsTests
{
    [Fact]
    public void TheAnalyzersSettingsPageShowsTheThresholdsAndSavesThem() => WithHost((host, connector) =>
    {
        var settings = Type.GetType("SSMSToolsPackFeatures.SqlEPA.EPACustomSettings, SSMSAddIn").GetMethod("Default").Invoke(null, null);
        var maxOperators = settings.GetType().GetProperty("MaxNumberOfPlanOperators");
        var maxSort = settings.GetType().GetProperty("MaxRowsForSort");
        var old = maxOperators.GetValue(settings);
        var oldSort = maxSort.GetValue(settings);
        string shown = null;
        try
        {
            WhenOpen("EpaSettingsForm", dialog =>
            {
                var box = Field<TextBox>(dialog, "maxPlanOperatorsTextBox");
                shown = box.Text;
                box.Text = "7";
                var sort = Field<TextBox>(dialog, "maxRowsForSortTextBox");     // a sort limit typed key by key
                sort.Text = "";
                foreach (char key in "12345")
                    typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sort, new object[] { Message.Create(sort.Handle, 0x0102, (IntPtr)key, IntPtr.Zero) });
                dialog.Controls.OfType<Button>().Single(b => b.Text == "Ok").PerformClick();
            }, host.Controls.OfType<ToolStrip>().SelectMany(t => All(t.Items)).First(i => i.Text == "5849").PerformClick);     // the analyzer's settings, on the add-in's toolbar
            Assert.Equal(old.ToString(), shown);
            Assert.Equal(7, maxOperators.GetValue(settings));
            Assert.Equal(12345, maxSort.GetValue(settings));
        }
        finally { maxOperators.SetValue(settings, old); maxSort.SetValue(settings, oldSort); }
    });

    // A threshold box left empty keeps its setting; the thresholds after it are still saved, and
    // a period typed in a threshold box is refused.
    [Fact]
    public void AnEmptyThresholdBoxKeepsItsSettingAndTheOthersAreSaved() => WithHost((host, connector) =>
    {
        var settings = Type.GetType("SSMSToolsPackFeatures.SqlEPA.EPACustomSettings, SSMSAddIn").GetMethod("Default").Invoke(null, null);
        var maxSort = settings.GetType().GetProperty("MaxRowsForSort");
        var maxMemory = settings.GetType().GetProperty("MaxCompileMemory");
        var oldSort = maxSort.GetValue(settings);
        var oldMemory = maxMemory.GetValue(settings);
        bool periodRefused = false;
        try
        {
            WhenOpen("EpaSettingsForm", dialog =>
            {
                var period = new KeyPressEventArgs('.');
                dialog.GetType().GetMethod("NumericTextBox_KeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dialog, new object[] { Field<TextBox>(dialog, "maxRowsForSortTextBox"), period });
                periodRefused = period.Handled;
                Field<TextBox>(dialog, "maxRowsForSortTextBox").Text = "";
                Field<TextBox>(dialog, "maxCompileMemoryTextBox").Text = "7";
                dialog.Controls.OfType<Button>().Single(b => b.Text == "Ok").PerformClick();
            }, host.Controls.OfType<ToolStrip>().SelectMany(t => All(t.Items)).First(i => i.Text == "5849").PerformClick);     // the analyzer's settings, on the add-in's toolbar
            Assert.True(periodRefused);
            Assert.Equal(oldSort, maxSort.GetValue(settings));
            Assert.Equal(7, maxMemory.GetValue(settings));
        }
        finally { maxSort.SetValue(settings, oldSort); maxMemory.SetValue(settings, oldMemory); }
    });
}
