using static TestHost;
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Host;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Xunit;

public class FavouritesAndGridTests
{
    static object Settings(string type) => Type.GetType(type + ", SSMSAddIn").GetMethods().First(m => m.IsStatic && m.ReturnType.FullName == type).Invoke(null, null);

    static string ConnectionXml(string server, string database = null)
    {
        var text = new StringBuilder();
        var connection = new UIConnectionInfo { ServerName = server, UserName = "sa" };
        if (database != null) connection.AdvancedOptions["DATABASE"] = database;
        using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
            connection.SaveToStream(writer, true);
        return System.Security.SecurityElement.Escape(text.ToString());
    }

    // The favourites window shows a card (013 ConnectionBarControl) per saved connection.
    static ConnectionBarControl[] Cards(FavoritesView view) => view.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<ConnectionBarControl>().ToArray();

    static string TwoFavourites() =>
        "<f><c i=\"" + Guid.NewGuid() + "\" t=\"1\" s=\"0\">" + ConnectionXml("first-server") + "</c>" +
        "<c i=\"" + Guid.NewGuid() + "\" t=\"1\" s=\"1\">" + ConnectionXml("second-server", "master") + "</c></f>";

    // Favourite connections: at the start the feature creates its tool window and fills it from the
    // saved list; its command on the editor's menu adds the query window's connection, coloured by
    // the window colouring rules. Saving the list writes element names read from the hidden table,
    // which the stand-in answers with digits, not XML names, so the save stops there.
    [Fact]
    public void FavouritesLoadAtStartAndAddTakesTheWindowsConnection()
    {
        var settings = Settings("SSMSToolsPackFeatures.FavoriteConnections.FavoriteConnectionsSettings");
        var connList = settings.GetType().GetProperty("ConnList");
        var saved = "<f><c i=\"" + Guid.NewGuid() + "\" t=\"1\" s=\"0\">" + ConnectionXml("favourite-server") + "</c></f>";
        connList.SetValue(settings, saved);

        WithHost((host, connector) =>
        {
            var view = host.OwnedForms.SelectMany(f => f.Controls.OfType<FavoritesView>()).Single();
            Assert.Equal(new[] { "favourite-server" }, Cards(view).Select(card => Field<TextBox>(card, "serverTextBox").Text));

            var add = host.Editor.ContextMenuStrip.Items.OfType<ToolStripMenuItem>()
                .SelectMany(p => p.DropDownItems.OfType<ToolStripItem>()).Single(i => i.Text == "34263"); // its caption is hidden
            add.PerformClick();             // no connection in the query window: nothing is added
            Assert.Equal(saved, connList.GetValue(settings));

            // The new favourite takes the window colour of the connection's rules: a server-only rule
            // matches and the search goes on; a later rule that also names the database wins.
            var colouring = Settings("SSMSToolsPackFeatures.WindowColoring.WindowColoringSettings");
            void Set(string name, params string[] values)
            {
                var list = new System.Collections.Specialized.StringCollection();
                list.AddRange(values);
                colouring.GetType().GetProperty(name).SetValue(colouring, list);
            }
            colouring.GetType().GetProperty("Enabled").SetValue(colouring, true);
            Set("ServerName", "other", "^SEC.*", "second-server#master");
            Set("StripIsRegex", "False", "True", "False");
            Set("ColoringEnabled", "True", "True", "True");
            Set("StripColor", "-16776961", "-65536", "-16744448");  // blue, red, green
            var connection = new UIConnectionInfo { ServerName = "second-server" };
            connection.AdvancedOptions["DATABASE"] = "master";
            host.Queries[0].SetConnection(connection, null);
            var error = ErrorShown(add.PerformClick);
            Assert.StartsWith(typeof(XmlException).FullName, error);
            Assert.Contains("'3'", error);
            Assert.Equal(saved, connList.GetValue(settings));
            var added = ((System.Collections.IList)view.GetType().GetField("connections", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(view))[1];
            Assert.Equal(System.Drawing.Color.FromArgb(-16744448), added.GetType().GetField("CustomColor").GetValue(added));
        });
    }

    // The favourites' window: hidden at the start when the settings say so, shown by its command on
    // the add-in's toolbar, and its visibility saved when the host unloads the add-in.
    [Fact]
    public void FavouritesWindowShowsOnItsCommandAndItsVisibilityIsSavedAtUnload()
    {
        var settings = Settings("SSMSToolsPackFeatures.FavoriteConnections.FavoriteConnectionsSettings");
        var visible = settings.GetType().GetProperty("IsVisibleOnStartup");
        settings.GetType().GetProperty("ConnList").SetValue(settings, "<f/>");
        visible.SetValue(settings, false);

        WithHost((host, connector) =>
        {
            var window = host.OwnedForms.Single(f => f.Controls.OfType<FavoritesView>().Any());
            Assert.False(window.Visible);
            host.Controls.OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripItem>()).Single(i => i.Text == "34101").PerformClick();
            Assert.True(window.Visible);
            host.UnloadAddIn();
            Assert.True((bool)visible.GetValue(settings));
        });
    }

    // A favourite's card: new query opens a query window on its server and database.
    [Fact]
    public void NewQueryFromAFavouritesCardOpensAQueryWindowOnItsServer()
    {
        var settings = Settings("SSMSToolsPackFeatures.FavoriteConnections.FavoriteConnectionsSettings");
        settings.GetType().GetProperty("ConnList").SetValue(settings, TwoFavourites());

        WithHost((host, connector) =>
        {
            var view = host.OwnedForms.SelectMany(f => f.Controls.OfType<FavoritesView>()).Single();
            int before = host.Queries.Count;
            Field<Button>(Cards(view)[1], "newQueryButton").PerformClick();
            Assert.Equal(before + 1, host.Queries.Count);
            Assert.Equal("second-server", host.Queries.Last().Connection.ServerName);
            Assert.Equal("master", host.Queries.Last().Connection.AdvancedOptions["DATABASE"]);
        });
    }

    // A favourite's card: delete, answered Yes, takes the favourite off the list and its card out of
    // the window; saving the list then stops at the hidden element names (above), so the saved
    // setting keeps it.
    [Fact]
    public void DeleteFromAFavouritesCardRemovesIt()
    {
        var settings = Settings("SSMSToolsPackFeatures.FavoriteConnections.FavoriteConnectionsSettings");
        var connList = settings.GetType().GetProperty("ConnList");
        var saved = TwoFavourites();
        connList.SetValue(settings, saved);

        WithHost((host, connector) =>
        {
            var view = host.OwnedForms.SelectMany(f => f.Controls.OfType<FavoritesView>()).Single();
            var delete = Field<Button>(Cards(view)[0], "deleteButton");
            Assert.Throws<XmlException>(() => WhenOpen("MessageBoxForm", box => box.DialogResult = DialogResult.Yes, delete.PerformClick));
            Assert.Equal(new[] { "second-server" }, Cards(view).Select(card => Field<TextBox>(card, "serverTextBox").Text));
            Assert.Single(Field<System.Collections.IList>(view, "connections"));
            Assert.Equal(saved, connList.GetValue(settings));
        });
    }

    // Search in the results grid: the command on the query editor's toolbar opens the search form;
    // a search selects the matching cells of the window's result grids, and next/previous step
    // through them one by one.
    [Fact]
    public void GridSearchSelectsTheMatchingCellsAndStepsThroughThem()
    {
        var host = new HostWindow();
        host.LoadAddIn();
        host.Show();
        Application.DoEvents();
        Form form = null;
        try
        {
            var query = host.Queries[0];
            foreach (var row in new[] { "a needle", "hay", "needle too" }) query.Grid.Rows.Add(row);
            host.EditorWindow.Activate();
            host.Controls.OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripItem>()).Single(i => i.Text == "F").PerformClick();
            Application.DoEvents();
            form = Application.OpenForms.Cast<Form>().Single(f => f.GetType().Name == "SearchForm");
            T Field<T>(string name) => (T)form.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
            Field<TextBox>("searchTextBox").Text = "needle";
            Field<ComboBox>("scopeComboBox").SelectedIndex = 3;    // the fourth search type: the cell contains the text
            Field<Button>("searchButton").PerformClick();

            Assert.Equal(new long[] { 0, 2 }, query.Results.SelectedCells.Select(c => c.Y).ToArray());
            Assert.Equal("1/2", Field<Label>("matchInfoLabel").Text);
            Field<Button>("nextButton").PerformClick();
            Assert.Equal(new long[] { 2 }, query.Results.SelectedCells.Select(c => c.Y).ToArray());
            Assert.Equal("2/2", Field<Label>("matchInfoLabel").Text);
            Field<Button>("nextButton").PerformClick();         // past the last match nothing changes
            Assert.Equal("2/2", Field<Label>("matchInfoLabel").Text);
            Field<Button>("previousButton").PerformClick();
            Assert.Equal(new long[] { 0 }, query.Results.SelectedCells.Select(c => c.Y).ToArray());
            Assert.Equal("1/2", Field<Label>("matchInfoLabel").Text);
        }
        finally
        {
            form?.Close();
            host.Close();
            Application.DoEvents();
        }
    }

    // The insert-statements feature, created at the start, puts its commands on its popup of the menu bar; after a query
    // ran, the primary "insert statements" command (its caption is hidden: the key's digits) writes the focused grid's
    // selected row as quoted literals at the top of the query window.
    [Fact]
    public void TheInsertStatementsCommandWritesTheSelectedRowOfTheFocusedGridToTheEditor()
    {
        WithHost((host, connector) =>
        {
            host.EditorWindow.Activate();
            host.Editor.Text = "select 'a'";
            host.Dte.ExecuteCommand("Query.Execute");
            var grid = host.Queries[0].Results;
            grid.SelectedCells.Add(new Microsoft.SqlServer.Management.UI.Grid.BlockOfCells(0, 1));
            grid.Focus();
            Application.DoEvents();
            All(host.MenuBar.Items).Single(i => i.Text == "49618").PerformClick();

            Assert.StartsWith("'select ''a'''", host.Editor.Text);
        });
    }

}
