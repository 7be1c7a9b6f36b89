// Host stand-in: a small WinForms program that plays the part of the SQL editor host (a Visual Studio shell) for
// the add-in and nothing more. It holds no add-in logic. Its main window has a menu bar, toolbars, an Object
// Explorer tree and query windows (an editor with its result tabs); it loads the add-in's package the way the host does (create,
// SetSite, which calls Initialize) and on close lets it disconnect (IVsPackage.Close, which disposes it).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.SqlServer.Management.Smo.RegSvrEnum;
using Microsoft.SqlServer.Management.UI.VSIntegration;
using Microsoft.SqlServer.Management.UI.VSIntegration.Editors;
using Microsoft.VisualStudio.CommandBars;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.TextManager.Interop;

namespace Host
{
    public sealed class HostWindow : Form
    {
        const string Caption = "SQL editor host (stand-in)";
        public MenuStrip MenuBar { get; } = new MenuStrip();
        public TreeView Explorer { get; } = new TreeView { Dock = DockStyle.Fill };
        /// <summary>The document well: one tab a query window.</summary>
        public TabControl Documents { get; } = new TabControl { Dock = DockStyle.Fill };
        public List<QueryWindow> Queries { get; } = new List<QueryWindow>();
        public QueryWindow ActiveQuery => Documents.SelectedTab?.Controls.OfType<QueryWindow>().FirstOrDefault();
        /// <summary>The first query window's editor and results grid.</summary>
        public RichTextBox Editor => Queries[0].Editor;
        public DataGridView Grid => Queries[0].Grid;
        /// <summary>The query editors' context menu (the bar "SQL Files Editor Context"), on every query window's editor.</summary>
        public ContextMenuStrip EditorMenu { get; } = new ContextMenuStrip();
        public ScriptFactory Scripts { get; }
        public Site ServiceSite { get; } = new Site();
        public Dte Dte { get; }
        public Win EditorWindow { get; }
        public Win ExplorerWindow { get; }
        public MonitorSelection Selection { get; }
        public TextManager TextManager { get; } = new TextManager();
        public Microsoft.SqlServer.Management.SqlStudio.Explorer.ObjectExplorerService ObjectExplorer { get; }
        public Package Package { get; private set; }
        readonly SplitContainer split = new SplitContainer { Dock = DockStyle.Fill };
        /// <summary>The document well as the shell's window layout sees it: a view a query window, in tab order.</summary>
        public Microsoft.VisualStudio.PlatformUI.Shell.ViewGroup DocumentViews { get; } = new Microsoft.VisualStudio.PlatformUI.Shell.ViewGroup();

        public HostWindow()
        {
            Text = Caption;
            Width = 1000; Height = 700;
            split.Panel1.Controls.Add(Explorer);
            split.Panel2.Controls.Add(Documents);
            Controls.Add(split);
            Controls.Add(MenuBar);
            MainMenuStrip = MenuBar;
            Explorer.ContextMenuStrip = new ContextMenuStrip();

            Dte = new Dte(this);
            Selection = new MonitorSelection(this);
            Scripts = new ScriptFactory(this);
            EditorWindow = AddQueryWindow(null).Window;
            ExplorerWindow = new Win(this, Explorer, null, "Object Explorer");
            Explorer.Enter += (s, e) => Dte.Activate(ExplorerWindow);
            Documents.SelectedIndexChanged += (s, e) => { if (ActiveQuery != null) { Microsoft.VisualStudio.PlatformUI.Shell.ViewManager.Instance.ActiveView = ActiveQuery.Frame.FrameView; Dte.Activate(ActiveQuery.Window); } };
            Microsoft.VisualStudio.PlatformUI.Shell.ViewManager.Instance.ActiveView = Queries[0].Frame.FrameView;   // the first query window is the active view at start
            DocumentViews.Selected += view => ShowDocument(((QueryWindow)((Microsoft.VisualStudio.PlatformUI.Shell.View)view).Content).Window);
            DocumentViews.Reordered += () =>
            {
                var selected = Documents.SelectedTab;
                var pages = DocumentViews.Children.Select(view => ((QueryWindow)((Microsoft.VisualStudio.PlatformUI.Shell.View)view).Content).Parent).ToArray();
                for (int i = 0; i < pages.Length; i++) Documents.Controls.SetChildIndex(pages[i], i);
                Documents.SelectedTab = selected;
                Documents.Invalidate();
            };

            var bars = Dte.CommandBars;
            var menu = bars.Map(new Bar(bars, "MenuBar", MenuBar.Items, true));
            foreach (var name in new[] { "File", "Edit", "View", "Query", "Tools", "Window", "Help" })
            {
                var popup = (Popup)menu.Controls.Add(MsoControlType.msoControlPopup, null, null, null, false);
                popup.Caption = "&" + name;
                bars.Map(popup.CommandBar).Name = name;
            }
            var standard = bars.Add("Standard", null, null, false);
            var sqlEditor = bars.Add("SQL Editor", null, null, false);
            bars.Map(new Bar(bars, "SQL Files Editor Context", EditorMenu.Items, true));
            bars.Map(new Bar(bars, "Object Explorer Context", Explorer.ContextMenuStrip.Items, true));
            Documents.ContextMenuStrip = new ContextMenuStrip();
            bars.Map(new Bar(bars, "Easy MDI Document Window", Documents.ContextMenuStrip.Items, true));
            bars.Map(new Bar(bars, "SQL Results Grid Tab Context", (Grid.ContextMenuStrip = new ContextMenuStrip()).Items, true));

            var cmds = Dte.Commands;
            cmds.Add("View.ObjectExplorer", "&Object Explorer", "Object Explorer", Guid.Empty, () => ExplorerWindow.Activate())
                .AddControl(bars.get_Item("View"), 1);
            cmds.Add("Query.Execute", "E&xecute", "Execute", Guid.Empty, () => ActiveQuery?.Execute())
                .AddControl(sqlEditor, 1);
            cmds.Add("Query.DisplayEstimatedExecutionPlan", "Display Estimated Execution &Plan", "Display Estimated Execution Plan", Guid.Empty, () => ActiveQuery?.ShowPlan())
                .AddControl(sqlEditor, 2);
            cmds.Add("File.NewQuery", "&New Query", "New Query", Guid.Empty, () => NewQuery()).AddControl(bars.get_Item("File"), 1);
            cmds.Add("File.Exit", "E&xit", "Exit", Guid.Empty, Close).AddControl(bars.get_Item("File"), 2);

            ServiceSite.Add(typeof(EnvDTE.DTE), Dte);
            ServiceSite.Add(typeof(SDTE), Dte);
            ServiceSite.Add(typeof(SVsActivityLog), new ActivityLog());
            ServiceSite.Add(typeof(SVsProfferCommands), new ProfferCommands(this));
            ServiceSite.Add(typeof(SVsShellMonitorSelection), Selection);
            ServiceSite.Add(typeof(SVsTextManager), TextManager);
            ServiceSite.Add(typeof(SVsUIShell), new UIShell(this));
            ServiceSite.Add(typeof(IVsRunningDocumentTable), new RunningDocuments(this));
            ServiceSite.Add(typeof(IVsUIShellOpenDocument), new OpenDocuments(this));
            ServiceSite.Add(typeof(Microsoft.VisualStudio.ComponentModelHost.SComponentModel), new ComponentModel());
            ObjectExplorer = new Microsoft.SqlServer.Management.SqlStudio.Explorer.ObjectExplorerService(Explorer);
            ServiceSite.Add(typeof(Microsoft.SqlServer.Management.UI.VSIntegration.ObjectExplorer.IObjectExplorerService), ObjectExplorer);
            ExplorerTree.Fill(Explorer, ObjectExplorer);
        }

        /// <summary>A new query window in the document well, for the file (a new SQLQueryN.sql when null).</summary>
        QueryWindow AddQueryWindow(string fileName)
        {
            var query = new QueryWindow();
            query.Editor.ContextMenuStrip = EditorMenu;
            query.Window = new Win(this, query.Editor, fileName ?? Path.Combine(Path.GetTempPath(), "SQLQuery" + (Queries.Count + 1) + ".sql"));
            query.Editor.Enter += (s, e) => Dte.Activate(query.Window);
            query.Grid.Enter += (s, e) => Dte.Activate(query.Window);
            Queries.Add(query);
            var tab = new TabPage(query.Window.Caption);
            tab.Controls.Add(query);
            var title = new Microsoft.VisualStudio.Platform.WindowManagement.WindowFrameTitle { Title = query.Window.Caption };
            title.Changed += text => tab.Text = text;
            query.Frame.FrameView = new Microsoft.VisualStudio.PlatformUI.Shell.View { Content = query, Title = title, Parent = DocumentViews };
            DocumentViews.Children.Add(query.Frame.FrameView);
            Documents.TabPages.Add(tab);
            return query;
        }

        /// <summary>Opens a query window with the text and connection, tells the text manager's listeners of its view, activates it and raises DocumentOpened.</summary>
        public QueryWindow OpenQueryWindow(string fileName, string text, UIConnectionInfo connection, OpenFileModeEnum mode)
        {
            var query = AddQueryWindow(fileName);
            query.Editor.Text = text;
            query.OpenMode = mode;
            if (connection != null) query.SetConnection(connection, null);
            TextManager.RegisterView(Fwd.Wrap<IVsTextView>(query.View));
            query.Window.Activate();
            Dte.Events.Docs.RaiseOpened(query.Window.Document);
            return query;
        }

        /// <summary>File > New Query: an empty query window on the connection of the selected Object Explorer node when the tree is the active
        /// window (else of the active query window).</summary>
        public QueryWindow NewQuery() => OpenQueryWindow(null, "",
            Dte.ActiveWindow == ExplorerWindow && Explorer.SelectedNode?.Tag is ExplorerNode node ? node.UIConnection : ActiveQuery?.Connection, OpenFileModeEnum.Normal);

        /// <summary>Shows a failed command's error (its first lines; all of it on the console), as the host does, and goes on.</summary>
        public static void ShowError(Exception e)
        {
            Console.Error.WriteLine(e);
            MessageBox.Show(string.Join("\n", e.ToString().Split('\n').Take(12)), Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public QueryWindow FindQuery(string path) => Queries.FirstOrDefault(q => string.Equals(q.Window.Document.FullName, path, StringComparison.OrdinalIgnoreCase));

        /// <summary>Brings the query window of <paramref name="w"/> to the front of the document well.</summary>
        public void ShowDocument(Win w) => Documents.SelectedTab = Queries.FirstOrDefault(q => q.Window == w)?.Parent as TabPage ?? Documents.SelectedTab;

        /// <summary>Puts a toolbar under the menu bar and the toolbars already there.</summary>
        public void AddToolbar(ToolStrip strip)
        {
            Controls.Add(strip);
            strip.BringToFront();
            split.BringToFront();
        }

        /// <summary>Fills the host's service cache, creates the add-in's package and sites it; SetSite calls its Initialize.</summary>
        public void LoadAddIn()
        {
            if (Package != null) return;
            ServiceCache.ServiceProvider = ServiceSite;
            ServiceCache.VSMonitorSelection = Fwd.Wrap<Microsoft.SqlServer.Management.UI.VSIntegration.IVsMonitorSelection>(Selection);
            ServiceCache.MainShellWindow = this;
            ServiceCache.ScriptFactory = Scripts;
            var pkg = new SSMSToolsPack.Connect();
            int hr = ((IVsPackage)pkg).SetSite(ServiceSite);
            if (hr != 0) throw new InvalidOperationException($"SetSite failed (0x{hr:X8})");
            Package = pkg;
            Dte.Events.Dte.RaiseStartupComplete();
        }

        /// <summary>Shuts the package down as the host does at exit.</summary>
        public void UnloadAddIn()
        {
            if (Package == null) return;
            var pkg = (IVsPackage)Package;
            Package = null;
            Dte.Events.Dte.RaiseBeginShutdown();
            pkg.Close(); // disposes the package; it then refuses SetSite(null) (E_UNEXPECTED), so none follows
        }

        protected override void OnLoad(EventArgs e) { base.OnLoad(e); split.SplitterDistance = 250; LoadAddIn(); }
        protected override void OnFormClosed(FormClosedEventArgs e) { UnloadAddIn(); base.OnFormClosed(e); }
        protected override void Dispose(bool disposing) { if (disposing) UnloadAddIn(); base.Dispose(disposing); }
    }

    static class Program
    {
        /// <summary>Runs the host. An optional argument (or HOST_AUTOCLOSE) closes it after that many seconds.</summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            var w = new HostWindow();
            Application.ThreadException += (o, e) => HostWindow.ShowError(e.Exception);
            var secs = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("HOST_AUTOCLOSE");
            if (double.TryParse(secs, out var s) && s > 0)
            {
                var t = new Timer { Interval = (int)(s * 1000) };
                t.Tick += (o, e) => { t.Stop(); w.Close(); };
                t.Start();
            }
            Application.Run(w);
        }
    }
}
