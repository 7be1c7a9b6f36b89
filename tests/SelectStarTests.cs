using System;
using System.Windows.Forms;
using Host;
using Microsoft.VisualStudio;
using Xunit;

public class SelectStarTests
{
    const VSConstants.VSStd2KCmdID Tab = VSConstants.VSStd2KCmdID.TAB, Enter = VSConstants.VSStd2KCmdID.RETURN;

    /// <summary>
    /// Loads the host with the add-in, turns SELECT * expansion on for the given keys, types the script, puts the caret
    /// after its star and sends the key through the query editor's command chain, as the host does with a key press.
    /// </summary>
    static string ExpandInEditor(int expandOn, string script, VSConstants.VSStd2KCmdID key, out bool handled)
    {
        var host = new HostWindow();
        host.LoadAddIn();
        host.Show();
        Application.DoEvents();
        // The settings' defaults are not in the first commit (expansion starts off), so the test turns it on.
        var settings = TestHost.EdPlus;
        void Set(string name, object value) => settings.GetType().GetProperty(name).SetValue(settings, value);
        try
        {
            Set("Enabled", true);
            Set("EnableExpandStar", expandOn);
            host.EditorWindow.Activate();       // the editor's window gets the focus: the add-in puts its filter on the editor's view
            host.Editor.Text = script;
            host.Editor.Select(script.IndexOf('*') + 1, 0);
            handled = host.Queries[0].View.Exec(key) == VSConstants.S_OK;
            return host.Editor.Text;
        }
        finally
        {
            Set("Enabled", false);
            host.Close();
            Application.DoEvents();
        }
    }

    [Fact]
    public void TabAfterTheStarExpandsItToTheColumnsOfTheTableVariable()
    {
        var text = ExpandInEditor(1, "DECLARE @t TABLE (id int, name varchar(10))\nSELECT * FROM @t", Tab, out bool handled);
        Assert.True(handled);
        Assert.Equal("DECLARE @t TABLE (id int, name varchar(10))\nSELECT id, name FROM @t", text);
    }

    [Theory]
    [InlineData(2, "DECLARE @t TABLE (id int)\nSELECT * FROM @t", "DECLARE @t TABLE (id int)\nSELECT id FROM @t")]
    // Two tables: every column takes its table's alias; a qualified star takes its own table's only.
    [InlineData(1, "DECLARE @t TABLE (id int)\nSELECT * FROM @t x, (SELECT 1 AS n) d", "DECLARE @t TABLE (id int)\nSELECT x.id, d.n FROM @t x, (SELECT 1 AS n) d")]
    [InlineData(1, "DECLARE @t TABLE (id int)\nSELECT d.* FROM @t x, (SELECT 1 AS n) d", "DECLARE @t TABLE (id int)\nSELECT d.n FROM @t x, (SELECT 1 AS n) d")]
    // A common table expression lists its columns in the script.
    [InlineData(1, "WITH c AS (SELECT 1 AS a, 2 AS b) SELECT * FROM c", "WITH c AS (SELECT 1 AS a, 2 AS b) SELECT a, b FROM c")]
    // A derived table's own column list names its columns.
    [InlineData(1, "SELECT * FROM (SELECT 1 AS x, 2 AS y) d(a, b)", "SELECT a, b FROM (SELECT 1 AS x, 2 AS y) d(a, b)")]
    public void TheStarTakesTheColumnsOfTheTablesItStandsFor(int expandOn, string script, string expected)
    {
        Assert.Equal(expected, ExpandInEditor(expandOn, script, expandOn == 2 ? Enter : Tab, out bool handled));
        Assert.True(handled);
    }

    [Theory]
    // Enter expands only when the setting allows it (1 = Tab only).
    [InlineData(1, "DECLARE @t TABLE (id int)\nSELECT * FROM @t", Enter)]
    // A database table's columns are the database's: the star stays.
    [InlineData(1, "SELECT * FROM sys.tables", Tab)]
    public void OtherwiseTheKeyGoesOnToTheEditor(int expandOn, string script, VSConstants.VSStd2KCmdID key)
    {
        Assert.Equal(script, ExpandInEditor(expandOn, script, key, out bool handled));
        Assert.False(handled);
    }

    // The export feature, created at the start, puts its commands on the add-in's menu; clicked after a query ran, "all
    // cells, a sheet per grid" writes the host's result grid to one workbook in the fast-save folder.
    [Fact]
    public void TheExcelExportCommandWritesTheHostsResultGridToAWorkbook()
    {
        var folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "p015-" + Guid.NewGuid());
        var settings = Type.GetType("SSMSToolsPackFeatures.ExcelExport.ExcelExportSettings, SSMSAddIn").GetMethod("GetInstance").Invoke(null, null);
        void Set(string name, object value) => settings.GetType().GetProperty(name).SetValue(settings, value);
        var host = new HostWindow();
        host.LoadAddIn();
        host.Show();
        Application.DoEvents();
        try
        {
            Set("FastSaveGridResults", true);
            Set("FastSaveGridResultsFolder", folder);
            Set("OpenExportedExcelFiles", false);
            host.EditorWindow.Activate();
            host.Editor.Text = "select 42";
            host.Dte.ExecuteCommand("Query.Execute");
            var export = System.Linq.Enumerable.Single(All(host.MenuBar.Items), i => i.Text == "All cells, a sheet per grid");
            export.PerformClick();

            var path = System.Linq.Enumerable.Single(System.IO.Directory.GetFiles(folder, "*.xlsx"));
            using (var zip = System.IO.Compression.ZipFile.OpenRead(path))
            using (var reader = new System.IO.StreamReader(zip.GetEntry("xl/worksheets/sheet1.xml").Open()))
            {
                var sheet = reader.ReadToEnd();
                Assert.Contains("<t>Result</t>", sheet);
                Assert.Contains("<t>select 42</t>", sheet);
            }
        }
        finally
        {
            Set("FastSaveGridResults", false);
            Set("FastSaveGridResultsFolder", "");
            Set("OpenExportedExcelFiles", true);
            host.Close();
            Application.DoEvents();
        }
    }

    static System.Collections.Generic.IEnumerable<ToolStripItem> All(ToolStripItemCollection items)
    {
        foreach (ToolStripItem item in items)
        {
            yield return item;
            if (item is ToolStripDropDownItem drop)
                foreach (var sub in All(drop.DropDownItems)) yield return sub;
        }
    }
}
