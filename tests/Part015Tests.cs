using System;
using System.Windows.Forms;
using Host;
using Microsoft.VisualStudio;
using Xunit;

public class Part015Tests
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
        var settings = Type.GetType("SSMSToolsPackFeatures.EdPlus.EdPlusSettings, SSMSAddIn").GetMethod("Default").Invoke(null, null);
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
}
