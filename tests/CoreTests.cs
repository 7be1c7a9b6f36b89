using static TestHost;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using EnvDTE80;
using Host;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.ConnectionDlg;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.TextManager.Interop;
using Xunit;

// The core: each job driven through the host stand-in, as the add-in's start joins it.
public class CoreTests
{
    static void WaitFor(Func<bool> done)
    {
        var until = DateTime.Now.AddSeconds(30);
        while (!done() && DateTime.Now < until) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
        Assert.True(done(), "timed out");
    }

    static UIConnectionInfo Connection(string server, string database)
    {
        var ci = new UIConnectionInfo { ServerName = server, AuthenticationType = 1, UserName = "probe", Password = "probe" };
        UIConnectionInfoUtil.SetDatabaseName(ci, database);
        return ci;
    }

    static T Find<T>(Control root, Func<T, bool> match = null) where T : Control => ControlTree.GetAllChildren(root).OfType<T>().First(match ?? (c => true));

    [Fact]
    public void TheAddInIdentityComesFromTheConnectorsAttributes()
    {
        WithHost((host, connector) =>
        {
            Assert.Equal("SSMSToolsPack.Connect", connector.CurrentAddIn.ProgID);
            Assert.Equal("0E4C5F0B-4B5B-4F36-9C55-6A3C2E1D7B10", connector.CurrentAddIn.Guid);
            Assert.StartsWith("AddInForSSMS", connector.CurrentAddIn.Name);
            Assert.Equal("16.0.0.0", GarveBexUtil.InfoTable.Rows[0]["Value"]);   // the host version, read from the host's file
        });
        // A type without a ProgID gives no identity.
        Assert.Throws<InvalidOperationException>(() => new VisualStudioAddIn(null, typeof(CoreTests)));
    }

    [Fact]
    public void ANamedCommandShowsOnTheToolbarRunsAndFollowsTheFocusedWindow()
    {
        WithHost((host, connector) =>
        {
            var registry = connector.Controller.Builder;
            int runs = 0;
            var command = registry.CreateCommand(vsCommandControlType.vsCommandControlTypeButton, "Probe", "Probe", "Probe tip", 0, "Global::Ctrl+Shift+F9");
            command.SetClickHandler(() => ++runs > 0);
            Assert.Equal("SSMSToolsPackExtBarId", connector.Controller.ToolBar.Name);
            Assert.Contains(host.Explorer.ContextMenuStrip.Items.Cast<ToolStripItem>(), i => i.Text == "Tools");
            var button = ((Ctl)Fwd.Plain(command.AddButton(connector.Controller.ToolBar))).Item;
            Assert.Equal(new object[] { "Global::Ctrl+Shift+F9" }, (object[])host.Dte.Commands.Find("SSMSToolsPack.Connect.Probe").Bindings);
            button.PerformClick();
            Assert.Equal(1, runs);

            // Created again: the old command is removed first; a binding ending in "Editor" is not set.
            registry.CreateCommand(vsCommandControlType.vsCommandControlTypeButton, "Probe", "Probe", "", 0, "Text Editor");
            Assert.Single(host.Dte.Commands.Cast<EnvDTE.Command>(), c => c.Name == "SSMSToolsPack.Connect.Probe");
            Assert.Empty((object[])host.Dte.Commands.Find("SSMSToolsPack.Connect.Probe").Bindings);

            // The add-in's toolbar buttons work only in a document window.
            host.ExplorerWindow.Activate();
            Assert.False(button.Enabled);
            host.EditorWindow.Activate();
            Assert.True(button.Enabled);

            registry.ReleaseCommands();
            Assert.Null(host.Dte.Commands.Find("SSMSToolsPack.Connect.Probe", false));
        });
    }

    [Fact]
    public void AStudioCommandsEventsReachTheBoundHandlersAndCanCancelIt()
    {
        WithHost((host, connector) =>
        {
            var seen = new List<string>();
            connector.CommandEvents.BindCommand("Query.Execute",
                (string guid, int id, ref object i, ref object o, ref bool cancel) => { seen.Add("before"); cancel = host.Editor.Text == "drop table t"; },
                (string guid, int id, ref object i, ref object o) => seen.Add("after"));
            connector.CommandEvents.BindCommand("No.Such.Command", null, null);   // skipped
            host.Editor.Text = "select 1";
            host.Dte.ExecuteCommand("Query.Execute");
            host.Editor.Text = "drop table t";
            host.Dte.ExecuteCommand("Query.Execute");
            Assert.Equal(new[] { "before", "after", "before" }, seen);
            Assert.Equal(1, host.Grid.Rows.Count);

            var file = Path.GetTempFileName();
            connector.CommandEvents.ExportCommandList(file);
            Assert.Contains("Name: Query.Execute\r\n", File.ReadAllText(file));
        });
    }

    [Fact]
    public void TheEditorsCommandsPassTheAddInsFilterToTheDispatchersHandlers()
    {
        WithHost((host, connector) =>
        {
            var view = host.Queries[0].View;
            host.ExplorerWindow.Activate();
            host.EditorWindow.Activate();
            host.ExplorerWindow.Activate();
            host.EditorWindow.Activate();
            Assert.Equal(1, view.Filters);   // one filter a view, however often it gets the focus

            IVsTextView got = null;
            bool consume = true;
            CommandDispatcher.CommandHandler handler = (id, v, arg) => { got = v; return consume; };
            CommandDispatcher.AddHandler(VSConstants.VSStd2KCmdID.RETURN, handler);
            try
            {
                Assert.Equal(VSConstants.S_OK, view.Exec(VSConstants.VSStd2KCmdID.RETURN));
                Assert.Same(view, Fwd.Plain(got));
                consume = false;   // not handled: the editor gets it
                Assert.NotEqual(VSConstants.S_OK, view.Exec(VSConstants.VSStd2KCmdID.RETURN));
                Assert.NotEqual(VSConstants.S_OK, view.Exec(VSConstants.VSStd2KCmdID.TAB));
            }
            finally { CommandDispatcher.RemoveHandler(VSConstants.VSStd2KCmdID.RETURN, handler); }
        });
    }

    [Fact]
    public void AScriptOpensInAQueryWindowWhoseViewTheListenersGet()
    {
        WithHost((host, connector) =>
        {
            var registered = new List<IVsTextView>();
            var selected = new List<IVsTextView>();
            connector.TextManagerEvents.AddOnRegisterHandler(v => { registered.Add(v); return true; });
            connector.SelectionEvents.AddHandler(v => { selected.Add(v); return true; });
            var file = Path.Combine(Path.GetTempPath(), "part005.sql");
            File.WriteAllText(file, "select 1");
            var ci = Connection("srv", "db");

            var window = connector.ScriptWindows.OpenScriptWindow(file, ci);
            var query = host.ActiveQuery;
            Assert.Equal("part005.sql", window.Caption);
            Assert.Equal("select 1", query.Editor.Text);
            Assert.Same(ci, connector.ScriptWindows.CurrentConnectionInfo);
            Assert.Same(query.View, Fwd.Plain(registered.Single()));
            Assert.Same(query.View, Fwd.Plain(selected.Last()));
            Assert.Same(query.View, Fwd.Plain(connector.ScriptWindows.GetTextView(Fwd.Wrap<EnvDTE.Document>(host.Dte.ActiveDocument))));

            // Open already: the window comes to the front, no second one.
            host.EditorWindow.Activate();
            connector.ScriptWindows.OpenScriptWindow(file, ci);
            Assert.Same(query, host.ActiveQuery);
            Assert.Equal(2, host.Queries.Count);
        });
    }

    [Fact]
    public void NewScriptWindowsTakeTheActiveConnectionAndASharedWindowHasNone()
    {
        WithHost((host, connector) =>
        {
            var ci = Connection("srv", "db");
            host.Queries[0].SetConnection(ci, null);
            host.EditorWindow.Activate();
            connector.ScriptWindows.CreateScriptForActiveConnection();
            Assert.NotSame(host.Queries[0], host.ActiveQuery);
            Assert.Same(ci, host.ActiveQuery.Connection);

            // Without a connection the factory opens in mode 1 and is put back after.
            connector.ScriptWindows.OpenScriptWindow(Path.Combine(Path.GetTempPath(), "none.sql"), null);
            Assert.Equal((OpenFileModeEnum)1, host.ActiveQuery.OpenMode);
            Assert.Equal(OpenFileModeEnum.Normal, host.Scripts.OpenFileMode);
            Assert.Null(connector.ScriptWindows.CurrentConnectionInfo);

            // A window connected to several servers reports no single connection.
            host.Queries[0].Window.Activate();
            Assert.Same(ci, connector.ScriptWindows.CurrentConnectionInfo);
            host.Queries[0].ConnectionInfoList.Add(Connection("srv2", "db"));
            Assert.Null(connector.ScriptWindows.CurrentConnectionInfo);
        });
    }

    [Fact]
    public void AWindowsFlagIsKeptOnItsDocumentsFrameAndAWindowWithoutADocumentHasNone()
    {
        WithHost((host, connector) =>
        {
            host.EditorWindow.Activate();
            var query = connector.Dte.ActiveWindow;
            Assert.False(connector.ScriptWindows.GetWindowFlag(query));
            Assert.Equal(VSConstants.S_OK, connector.ScriptWindows.SetWindowFlag(query));
            Assert.True(connector.ScriptWindows.GetWindowFlag(query));

            // The main window holds no document, so it has no frame and no flag.
            Assert.False(connector.ScriptWindows.GetWindowFlag(ScriptWindowManager.MainWindow));
            Assert.NotEqual(VSConstants.S_OK, connector.ScriptWindows.SetWindowFlag(ScriptWindowManager.MainWindow));
        });
    }

    [Fact]
    public void TheResultTabsOfTheActiveQueryAreSearchedCellByCell()
    {
        WithHost((host, connector) =>
        {
            foreach (var sql in new[] { "select name from sys.tables", "select 2" })
            {
                host.Editor.Text = sql;
                host.Dte.ExecuteCommand("Query.Execute");
            }
            host.EditorWindow.Activate();
            connector.TabLocator.UpdateSelectedTab();
            var tabs = connector.TabLocator.SelectedTab;
            Assert.NotNull(tabs.MessagesTab);
            Assert.Same(tabs.TabControl, connector.TabLocator.GetTabForDocument(Fwd.Wrap<EnvDTE.Document>(host.Dte.ActiveDocument)).TabControl);

            var found = tabs.GridTabHost.FindMatchingCells("SYS.", MatchMode.AnyColumn, TabGridHost.SearchScope.Cells, false);
            Assert.Equal(new[] { 0L }, found.Select(f => f.Value.OriginalY));
            Assert.Equal(1, found[0].Value.OriginalX);
            Assert.Equal(1, tabs.GridTabHost.FindMatchingCells(@"^select \d$", MatchMode.RegEx, TabGridHost.SearchScope.Cells, false).Single().Value.OriginalY);
            // Storage column 0 holds the row numbers and is not searched.
            Assert.Empty(tabs.GridTabHost.FindMatchingCells("1", MatchMode.WholeColumn, TabGridHost.SearchScope.Cells, false));
            // Within a selected block over both columns every column of the block is searched.
            host.Queries[0].Results.SelectedCells.Add(new Microsoft.SqlServer.Management.UI.Grid.BlockOfCells(0, 0) { Width = 2, Height = 2 });
            Assert.Equal(2, tabs.GridTabHost.FindMatchingCells("select", MatchMode.AnyColumn, TabGridHost.SearchScope.Cells, true).Count);
            Assert.Null(connector.TabLocator.GetTabForDocument(null));
        });
    }

    [Fact]
    public void SelectingAnExplorerNodeShowsTheAddInsNodeMenu()
    {
        WithHost((host, connector) =>
        {
            string clicked = null;
            connector.ObjectExplorer.CurrentNode.AddChild(new ExplorerMenuNode("Script node", label => clicked = label));
            connector.ObjectExplorer.CurrentNode.AddChild(new ExplorerMenuNode("Tables only", ObjectExplorerBridge.NodeTypes.Table, label => clicked = label));
            var master = host.Explorer.Nodes[0].Nodes[0].Nodes[0];
            host.Explorer.SelectedNode = master;
            var node = (ExplorerNode)master.Tag;
            Assert.Same(connector.ObjectExplorer.CurrentNode, node.Menu.Children["OESelectionChanged"]);

            var menu = host.Explorer.ContextMenuStrip;
            menu.Show(host.Explorer, 0, 0);
            var items = menu.Items.OfType<ToolStripMenuItem>().SelectMany(i => i.DropDownItems.OfType<ToolStripItem>()).ToList();
            menu.Close();
            Assert.DoesNotContain(items, i => i.Text == "Tables only");   // the node's type is not known to the menu
            items.Single(i => i.Text == "Script node").PerformClick();
            Assert.Equal("Script node", clicked);

            Assert.Equal("(local)", connector.ObjectExplorer.GetConnectionInfo(node).ServerName);
            Assert.Null(connector.ObjectExplorer.GetConnectionInfo(null));
        });
    }

    [Fact]
    public void TheCatalogRefreshRunsUpToItsConnectionUnlessARuleSkipsTheServer()
    {
        WithHost((host, connector) =>
        {
            var catalog = connector.Catalog;
            catalog.SetRules(new List<ItemInfo> { new ItemInfo { Title = "skipped", Description = "" } });
            Assert.False(catalog.TryConnect(Connection("SKIPPED", "db")));
            Assert.False(catalog.TryConnect(null));

            // No SQL Server here, and the SQL client needs Windows: the refresh's worker fails at its connection.
            var folder = Path.Combine(Path.GetTempPath(), "part005-failed");
            Directory.CreateDirectory(folder);
            catalog.SetPinnedKeys(new[] { "127.0.0.1,1.db" }, folder);
            Assert.True(catalog.TryConnect(Connection("127.0.0.1,1", "db")));
            WaitFor(() => Application.OpenForms.OfType<ProgressForm>().Any(f => ControlTree.GetAllChildren(f).Any(c => c.Text.StartsWith("Task failed"))));
            Assert.False(File.Exists(Path.Combine(folder, catalog.SanitizeFileName("127.0.0.1,1.db"))));   // no partial cache file is kept
            Application.OpenForms.OfType<ProgressForm>().Single().Close();
            catalog.SetEnabled(true, true);
            Assert.Empty(catalog.LookupEntries("127.0.0.1,1", "db", "", false));
        });
    }

    [Fact]
    public void APinnedDatabaseIsReadFromItsCacheFileWhenItsQueryWindowGetsTheFocus()
    {
        WithHost((host, connector) =>
        {
            var catalog = connector.Catalog;
            var folder = Path.Combine(Path.GetTempPath(), "part005-cache");
            Directory.CreateDirectory(folder);
            // The cache file, under the name the catalogue writes it; one line a record: id, owner, name, data, kind, hash, position.
            using (var writer = new StreamWriter(new GZipStream(File.Create(Path.Combine(folder, catalog.SanitizeFileName("srv.db"))), CompressionMode.Compress)))
            {
                writer.WriteLine("7\"dbo\"Customers\"AQ==\"\"AA==\"0");
                writer.WriteLine("7\"dbo\"Customers\"AQ==\"CustomerId\"AA==\"1");
                writer.WriteLine("references\"9\"OrderSummary\"Orders\"AQ==\"dbo.Orders");   // a dependency: tag, id, owner, name, data, target
            }
            catalog.SetPinnedKeys(new[] { "SRV.db" }, folder);
            catalog.SetEnabled(true, false);
            var ci = Connection("srv", "db");
            ci.ServerType = new Guid("9F48529C-1F40-48c4-8079-043D8F29F5CE");
            host.Queries[0].SetConnection(ci, null);

            host.ExplorerWindow.Activate();
            host.EditorWindow.Activate();   // a selection change with a connected query window
            WaitFor(() => catalog.LookupEntries("srv", "db", "customerid", true, "customers").Any());
            Assert.Equal(new[] { "CustomerId", "Customers" }, catalog.LookupEntries("SRV", "db", "cust", false).Select(n => n.Name).OrderBy(n => n));
            Assert.Equal(1, catalog.LookupEntries("srv", "db", "customerid", true, "customers").Single().Index);
            WaitFor(() => catalog.LookupEntries("srv", "db", "orders", true, "ordersummary").Any());   // the dependency, read after the records
            WaitFor(() => !Application.OpenForms.OfType<ProgressForm>().Any());
        });
    }

    // A pinned database's records go to its cache file as lines that the cache reader reads back.
    [Fact]
    public void TheCatalogueWritesItsCacheLinesAsItsReaderReadsThem()
    {
        foreach (var (record, line) in new[] { ("ScriptRecord", "7\"dbo\"Customers\"AQ==\"CustomerId\"AA==\"1"), ("DependencyRecord", "references\"9\"OrderSummary\"Orders\"AQ==\"dbo.Orders") })
            Assert.Equal(line, typeof(ServerCatalog).GetNestedType(record, BindingFlags.NonPublic).GetConstructor(new[] { typeof(string) }).Invoke(new object[] { line }).ToString());
    }

    [Fact]
    public void ThePlanSearchFindsOperatorsByNameAndPropertyAndRevealsThem()
    {
        // Nothing in the first commit creates the plan search; it is driven here on the plan the host shows.
        WithHost((host, connector) =>
        {
            host.Editor.Text = "select * from Orders join Customers on 1 = 1";
            host.Dte.ExecuteCommand("Query.DisplayEstimatedExecutionPlan");
            var search = new ControlWrapperCollection(host.ActiveQuery).ControlWrappers.Single();

            var byProperty = search.FindNodesWithMode("customers", MatchMode.Contains).Single();
            Assert.Equal(2, byProperty.Offset);
            Assert.Equal("Object", byProperty.Name);
            Assert.Equal(new long[] { 2, 1 }, search.FindNodesWithMode("table", MatchMode.StartsWith).Where(m => m.Name == "StartsWith").Select(m => m.Offset));
            Assert.Empty(search.FindNodesWithMode("orders", MatchMode.None));

            search.RevealNode(2);
            Assert.Equal(2, ((Microsoft.SqlServer.Management.SqlMgmt.ShowPlan.NodeDisplay)search.Graph.SelectedObject).ID);
            search.Graph.hScrollBar.Visible = false;   // a plan that fits the view shows no scroll bar
            search.RevealNode(1);
            Assert.Equal(1, ((Microsoft.SqlServer.Management.SqlMgmt.ShowPlan.NodeDisplay)search.Graph.SelectedObject).ID);
            Assert.Equal("Node with ID = '9' not found.", Assert.Throws<Exception>(() => search.RevealNode(9)).Message);
        });
    }

    [Fact]
    public void TheProgressWindowCancelsItsWorkAndRunsItAgain()
    {
        int runs = 0;
        WithHost((host, connector) =>   // the window shows over the host's main window
        {
            using (var form = new ProgressForm(worker => { runs++; while (!worker.CancellationPending) System.Threading.Thread.Sleep(10); return false; }, "Probe"))
            {
                var result = Find<Label>(form, l => l.Name == "resultLabel");
                form.StartWorker(false);
                Assert.Same(host, form.Owner);
                for (int run = 1; run <= 2; run++)
                {
                    WaitFor(() => runs == run);
                    Find<Button>(form, b => b.Name == "cancelButton").PerformClick();
                    WaitFor(() => result.Text == "User cancelled.");
                    Find<Button>(form, b => b.Name == "runButton").PerformClick();   // hidden while it runs, shown again after
                }
                WaitFor(() => runs == 3);
                Find<Button>(form, b => b.Name == "cancelButton").PerformClick();
                WaitFor(() => result.Text == "User cancelled.");
            }
        });
    }

    [Fact]
    public void TheHotkeyFormBuildsTheShortcutFromItsParts()
    {
        // Nothing in the first commit opens this form yet; its separator is a hidden value.
        string plus = StringResolver.ResolveString(12543);
        using (var form = new HotkeyForm("Format", "Alt+Control+K"))
            Assert.Equal("Alt" + plus + "Control" + plus + "K", form.ShortCut);
        using (var form = new HotkeyForm("Format", "Delete"))
            Assert.Equal("Delete", form.ShortCut);
        using (var form = new HotkeyForm("Format"))
            Assert.Equal("Format", form.Hint);
    }

    [Fact]
    public void TheItemPickerReturnsTheRowPickedWithEnterAndNothingOnEscape()
    {
        // Nothing in the first commit opens the picker yet.
        foreach (var key in new[] { Keys.Enter, Keys.Escape })
            using (var picker = new ItemPickerForm())
            {
                picker.AddItems(new List<ResourceNode> { new ResourceNode("Customers", new byte[] { 1 }), new ResourceNode("Orders", new byte[] { 1 }) });
                picker.Show();
                Application.DoEvents();
                var grid = Find<DataGridView>(picker);
                grid.CurrentCell = grid.Rows[1].Cells[0];
                typeof(ItemPickerForm).GetMethod("_grid_KeyUp", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(picker, new object[] { grid, new KeyEventArgs(key) });
                Assert.Equal(key == Keys.Enter ? "Orders" : null, picker.SelectedItem?.Name);
                Assert.Equal(key == Keys.Enter ? DialogResult.OK : DialogResult.Cancel, picker.DialogResult);
            }
    }

    [Fact]
    public void TheCrashReportShowsTheEnvironmentAndTheException()
    {
        WithHost((host, connector) =>
        {
            using (var form = new CrashReportForm(new InvalidOperationException("probe failure")))
            {
                var grid = Find<DataGridView>(form);
                Assert.Equal(GarveBexUtil.InfoTable.Rows.Count, grid.Rows.Count);
                Assert.Equal("LocaleID", grid.Rows[1].Cells[1].Value);
                Assert.Equal("1033", grid.Rows[1].Cells[2].Value);
                var details = Find<RichTextBox>(form).Text;
                Assert.Contains("probe failure", details);
                Assert.Contains(" : SSMSAddIn, Version=", details);
                Assert.DoesNotContain("Microsoft.VisualStudio.Shell", details);
                Assert.False(Find<Button>(form, b => b.Name == "btnOVersturen").Visible);   // no support: nothing to send
            }
        });
    }

    [Fact]
    public void AFeaturesSettingsGroupRoundTripsThroughXml()
    {
        WithHost((host, connector) =>
        {
            var feature = connector.Handlers.OfType<SqlFormatPackage>().Single();
            var settings = feature.Settings;
            foreach (System.Configuration.SettingsProperty p in settings.Properties)
                settings[p.Name] = settings[p.Name] ?? (p.PropertyType == typeof(string) ? "" : p.PropertyType == typeof(bool) ? (object)false : Strings());
            settings["FormatKeywordsShortCut"] = "Ctrl+K";
            settings["Enabled"] = true;
            settings["ActiveKeyWords"] = Strings("SELECT", "FROM");
            var text = new StringWriter();
            using (var writer = new XmlTextWriter(text))
            {
                writer.WriteStartElement("Settings");
                feature.WriteXml(writer);
                writer.WriteEndElement();
            }
            settings["Enabled"] = false;
            settings["ActiveKeyWords"] = Strings("X");
            var doc = new XmlDocument();
            doc.LoadXml(text.ToString().Replace("</SettingsGroup>", "<Property><Name>Gone</Name><Value>1</Value><Name>System.Int32</Name></Property></SettingsGroup>"));
            feature.ReadXml(doc);
            Assert.Equal(true, settings["Enabled"]);
            Assert.Equal("Ctrl+K", settings["FormatKeywordsShortCut"]);
            Assert.Equal(new[] { "SELECT", "FROM" }, ((StringCollection)settings["ActiveKeyWords"]).Cast<string>());
        });
    }

    [Fact]
    public void ASettingsGroupWithAnUnsetValueRoundTripsUnderACommaDecimalCulture()
    {
        WithHost((host, connector) =>
        {
            var feature = connector.Handlers.OfType<CommandBarManager>().Single();
            var settings = feature.Settings;
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            object formats = settings["DateTimeFormats"], size = settings["MaxBinarySize"];
            try
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                settings["DateTimeFormats"] = null;   // a string list with no value
                settings["MaxBinarySize"] = 2.5m;
                var text = new StringWriter();
                using (var writer = new XmlTextWriter(text))
                {
                    writer.WriteStartElement("Settings");
                    feature.WriteXml(writer);
                    writer.WriteEndElement();
                }
                settings["MaxBinarySize"] = 5m;
                var doc = new XmlDocument();
                doc.LoadXml(text.ToString());
                feature.ReadXml(doc);
                Assert.Equal(2.5m, settings["MaxBinarySize"]);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                settings["DateTimeFormats"] = formats;
                settings["MaxBinarySize"] = size;
            }
        });
    }

    static StringCollection Strings(params string[] items) { var s = new StringCollection(); s.AddRange(items); return s; }
}
