using static TestHost;
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

// Results-grid scripting and copying: the variants joined to the grid menu of 012's CommandBarManager, run from the
// host stand-in's results grid.
public class GridCopyTests
{
    static Type AddInType(string name) => Type.GetType(name + ", SSMSAddIn", true);

    static void WaitFor(Func<bool> done)
    {
        var until = DateTime.Now.AddSeconds(30);
        while (!done() && DateTime.Now < until) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
        Assert.True(done(), "timed out");
    }

    // The export commands (016 GridInsertExporter) script every row of the query window's grids as INSERTs on a
    // worker. The commands pass the hidden 18/19, neither destination (3 the editor, 4 the clipboard), so the
    // script goes nowhere; with 3 it lands at the top of the query window.
    [Fact]
    public void TheExportCommandsScriptTheGridsRowsAsInserts()
    {
        WithHost((host, connector) =>
        {
            host.EditorWindow.Activate();
            host.Editor.Text = "select 1";
            host.Dte.ExecuteCommand("Query.Execute");
            host.Editor.Text = "select 'a'";
            host.Dte.ExecuteCommand("Query.Execute");

            All(host.MenuBar.Items).Single(i => i.Text == "50373").PerformClick();
            WaitFor(() => !Application.OpenForms.OfType<ProgressForm>().Any());
            Assert.Equal("select 'a'", host.Editor.Text);

            AddInType("GridInsertExporter").GetMethod("Execute").Invoke(Activator.CreateInstance(AddInType("GridInsertExporter"), connector), new object[] { 3 });
            WaitFor(() => !Application.OpenForms.OfType<ProgressForm>().Any());
            Assert.Contains("INSERT INTO [TableName] ([Result]) VALUES (select 1);" + Environment.NewLine + "INSERT INTO [TableName] ([Result]) VALUES (select 'a');", host.Editor.Text);
            Assert.StartsWith("--RESULT SET #1.", host.Editor.Text);
            Assert.Contains(Environment.NewLine + "--Batch has 1 result sets" + Environment.NewLine, host.Editor.Text);

            // 4: the clipboard, with a notice
            string notice = null;
            var timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
                if (box == null) return;
                timer.Stop();
                notice = box.Text;
                box.Close();
            };
            timer.Start();
            AddInType("GridInsertExporter").GetMethod("Execute").Invoke(Activator.CreateInstance(AddInType("GridInsertExporter"), connector), new object[] { 4 });
            WaitFor(() => notice != null && !Application.OpenForms.OfType<ProgressForm>().Any());
            Assert.Equal("Insert Statements Copied to Clipboard", notice);
            Assert.Contains("INSERT INTO [TableName] ([Result]) VALUES (select 'a');", Clipboard.GetText());
        });
    }
}
