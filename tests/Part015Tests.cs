using System;
using System.Windows.Forms;
using Host;
using Xunit;

public class Part015Tests
{
    /// <summary>Loads the host with the add-in, turns SELECT * expansion on for the given keys, types the script and puts the caret after its star.</summary>
    static void InEditor(int expandOn, string script, Action<HostWindow, CodeEditor> act)
    {
        var host = new HostWindow();
        host.LoadAddIn();
        host.Show();
        Application.DoEvents();
        // The settings' defaults are not in the first commit (expansion starts off), so the test turns it on.
        var settings = Type.GetType("SSMSToolsPackFeatures.EdPlus.EdPlusSettings, SSMSAddIn").GetMethod("Default").Invoke(null, null);
        void Set(string name, object value) => settings.GetType().GetProperty(name).SetValue(settings, value);
        try
        {
            Set("Enabled", true);
            Set("EnableExpandStar", expandOn);
            host.EditorWindow.Activate();       // the editor's window gets the focus: the add-in puts its filter on the editor's view
            host.Editor.Text = script;
            host.Editor.Select(script.IndexOf('*') + 1, 0);
            act(host, (CodeEditor)host.Editor);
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
        InEditor(1, "DECLARE @t TABLE (id int, name varchar(10))\nSELECT * FROM @t", (host, editor) =>
        {
            editor.Press(Keys.Tab);
            Assert.Equal("DECLARE @t TABLE (id int, name varchar(10))\nSELECT id, name FROM @t", host.Editor.Text);
        });
    }

    [Theory]
    // Enter expands only when the setting allows it (1 = Tab only): here Enter is typed.
    [InlineData(1, "DECLARE @t TABLE (id int)\nSELECT * FROM @t", Keys.Enter, "DECLARE @t TABLE (id int)\nSELECT *\n FROM @t")]
    [InlineData(2, "DECLARE @t TABLE (id int)\nSELECT * FROM @t", Keys.Enter, "DECLARE @t TABLE (id int)\nSELECT id FROM @t")]
    // Two tables: every column takes its table's alias; a qualified star takes its own table's only.
    [InlineData(1, "DECLARE @t TABLE (id int)\nSELECT * FROM @t x, (SELECT 1 AS n) d", Keys.Tab, "DECLARE @t TABLE (id int)\nSELECT x.id, d.n FROM @t x, (SELECT 1 AS n) d")]
    [InlineData(1, "DECLARE @t TABLE (id int)\nSELECT d.* FROM @t x, (SELECT 1 AS n) d", Keys.Tab, "DECLARE @t TABLE (id int)\nSELECT d.n FROM @t x, (SELECT 1 AS n) d")]
    // A common table expression lists its columns in the script.
    [InlineData(1, "WITH c AS (SELECT 1 AS a, 2 AS b) SELECT * FROM c", Keys.Tab, "WITH c AS (SELECT 1 AS a, 2 AS b) SELECT a, b FROM c")]
    // A database table's columns are the database's: the star stays and the key is typed.
    [InlineData(1, "SELECT * FROM sys.tables", Keys.Tab, "SELECT *\t FROM sys.tables")]
    public void TheExpansionFollowsItsKeyAndTheTablesItStandsFor(int expandOn, string script, Keys key, string expected)
    {
        InEditor(expandOn, script, (host, editor) =>
        {
            editor.Press(key);
            Assert.Equal(expected, host.Editor.Text);
        });
    }
}
